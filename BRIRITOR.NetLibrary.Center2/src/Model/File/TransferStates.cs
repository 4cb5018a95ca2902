namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum TransferStates
    {
        /// <summary>
        /// Zero, so an unset TransferStates field reads as None.
        /// </summary>
        None = 0,
        /// <summary>
        /// 处理
        /// </summary>
        Process = 1,
        /// <summary>
        /// 完成
        /// </summary>
        Complate =2
    }
}
