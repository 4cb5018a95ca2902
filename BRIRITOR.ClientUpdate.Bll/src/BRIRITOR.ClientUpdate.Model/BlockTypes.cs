/*
 * Seven progress block kinds, numbered 0 (Total) to 6 (Complate) by declaration order.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 进度块类型
    /// </summary>
    public enum BlockTypes
    {
        Total,
        Main,
        Code,
        UpdateCode,
        Single,
        Container,
        Complate,
    }
}
