/*
 * Enumerations that describe how a model property maps to a database column: its value type, its
 * sort direction, where the field comes from, and the join keyword used for source tables.
 */
namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 模型属性的数据类型。
    /// </summary>
    public enum AttributeTypes
    {
        String,
        NString,
        Char,
        DateTime,
        Int32,
        Int64,
        Single,
        Double,
        Decimal,
        Boolean,
        Binary,
        Image
    }

    /// <summary>
    /// 字段的排序方式（名称即SQL中的排序关键字）。
    /// </summary>
    public enum SortedTypes
    {
        /// <summary>
        /// Because it is first, None is the default SortedType of a new MFieldInfo until something
        /// else is assigned.
        /// </summary>
        None,
        ASC,
        DESC
    }

    /// <summary>
    /// 字段的来源类型。
    /// </summary>
    public enum SourceTypes
    {
        RelationTable
    }

    /// <summary>
    /// 来源表的连接方式（名称即SQL中的连接关键字）。
    /// </summary>
    public enum JoinChars
    {
        Join
    }
}
