/*
 * Six data types for code table columns; String is 0, the default.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 字段类型
    /// </summary>
    public enum FieldTypes
    {
        String,
        Integer,
        Long,
        Decimal,
        Date,
        Bool,
    }
}
