/*
 * Nine ways a code table is updated; values follow declaration order, so Standard is 0.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码更新方式
    /// </summary>
    public enum CodeUpdateTypes
    {
        Standard,
        Force,
        Once,
        LocalForce,
        LocalJudge,
        LocalMapping,
        LocalChild,
        LocalMore,
        OnlyLocalReport,
    }
}
