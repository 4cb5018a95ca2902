
namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 下载方式
    /// </summary>
    public enum DownloadTypes
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 下载码
        /// </summary>
        DownloadCode = 1,
        /// <summary>
        /// 消息ID号
        /// </summary>
        MessageId = 2,
        /// <summary>
        /// 本地代码
        /// </summary>
        LocalCode = 3
    }
}
