namespace BRIRITOR.Log.ClientProvideLib
{
    /// <summary>
    /// 日志状态（ILogOperator 的 stateId，正常为0，不正常非0；名称见 BLogDebug.LogStateNames）
    /// </summary>
    public enum LogStates
    {
        /// <summary>
        /// 信息
        /// </summary>
        Info = 0,
        /// <summary>
        /// 调试
        /// </summary>
        Debug = 1,
        /// <summary>
        /// 成功
        /// </summary>
        Success = 2,
        /// <summary>
        /// 完成
        /// </summary>
        Completed = 3,
        /// <summary>
        /// 失败
        /// </summary>
        Failure = 4,
        /// <summary>
        /// 异常
        /// </summary>
        Exception = 7
    }
}
