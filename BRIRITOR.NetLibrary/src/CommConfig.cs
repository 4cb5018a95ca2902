namespace BRIRITOR.NetLibrary
{
    /// <summary>
    /// 下载分块配置
    /// </summary>
    internal static class CommConfig
    {
        /// <summary>
        /// 分块下载的最大线程数
        /// </summary>
        public const int MaxThreadCount = 5;
        /// <summary>
        /// 文件分块下载的最小长度(字节)
        /// </summary>
        public const long MinBlockLegnth = 1024 * 1024;
    }
}
