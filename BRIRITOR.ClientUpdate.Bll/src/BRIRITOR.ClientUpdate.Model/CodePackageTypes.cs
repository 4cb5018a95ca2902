/*
 * Four code package kinds, valued 0 (Xml) through 3 (InnerScript) by order.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码包类型
    /// </summary>
    public enum CodePackageTypes
    {
        Xml,
        StandardScript,
        ExtendScript,
        InnerScript,
    }
}
