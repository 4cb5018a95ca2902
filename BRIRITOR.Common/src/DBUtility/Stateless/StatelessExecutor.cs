namespace BRIRITOR.Common.DBUtility.Stateless
{
    /// <summary>
    /// 无状态执行器（StatelessExecuteEventHandle 的参数类型）。
    /// </summary>
    public class StatelessExecutor
    {
    }
}
