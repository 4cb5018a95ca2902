namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    /// <summary>
    /// 记录状态
    /// </summary>
    public enum RecordStates
    {
        /// <summary>
        /// 所有  包括即将失效和已过期
        /// </summary>
        All = 1,
        /// <summary>
        /// 未下载
        /// </summary>
        NoDownload = 2,
        /// <summary>
        /// 已下载
        /// </summary>
        Downloaded = 3
    }
}
