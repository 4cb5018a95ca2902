/*
 * Execution outcomes; None is 0, so an unset field of this type reads as None.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 执行结果
    /// </summary>
    public enum ExecResultTypes
    {
        None,
        Success,
        Failure,
        Warning,
        WaitExit,
        Ignore,
    }
}
