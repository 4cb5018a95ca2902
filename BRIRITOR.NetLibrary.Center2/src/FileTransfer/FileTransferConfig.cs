/*
 * Process-wide static settings for file transfer: whether uploads and downloads go through worker
 * threads, how many threads each uses, and the path templates for batch downloads. The two thread
 * counts start at 2. Their setters reject any value outside 1 to 5 with an ArgumentOutOfRange
 * CenterException and leave the old value in place. The IsThread flags default to false, so
 * transfers run on the caller's thread unless one is set.
 */
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
    /// <summary>
    /// 文件传输的配置信息类。
    /// </summary>
    public static class FileTransferConfig
    {
        /// <summary>
        /// Http文件块并发上传的线程数。
        /// </summary>
        private static int s_HttpUploadThreadCount = 2;
        /// <summary>
        /// 文件下载并发下载线程数。
        /// </summary>
        private static int s_DownloadThreadCount = 2;

        #region 文件上传参数。

        /// <summary>
        /// 是否使用线程方式上传。
        /// </summary>
        public static bool IsThreadUpload { get; set; }

        /// <summary>
        /// Http文件块并发上传的线程数。
        /// 默认为2，取值范围为1-5。
        /// </summary>
        public static int HttpUploadThreadCount
        {
            get
            {
                return s_HttpUploadThreadCount;
            }
            set
            {
                // BUploadThreadManage reads this only when it first creates its worker pool, so a
                // change made after the first threaded upload does not change how many workers
                // run.
                if (value < 1 || value > 5) { throw new CenterException(ExceptionTypes.ArgumentOutOfRange, Resource.I011); }
                s_HttpUploadThreadCount = value;
            }
        }

        #endregion

        #region 文件下载参数。

        /// <summary>
        /// 是否使用线程方式下载。
        /// </summary>
        public static bool IsThreadDownload { get; set; }

        /// <summary>
        /// 文件下载并发下载线程数。
        /// 默认为2，取值范围为1-5。
        /// </summary>
        public static int DownloadThreadCount
        {
            get
            {
                return s_DownloadThreadCount;
            }
            set
            {
                // Same bounds as the upload count: 1 and 5 are accepted, while 0 or 6 throws and
                // leaves the count unchanged.
                if (value < 1 || value > 5) { throw new CenterException(ExceptionTypes.ArgumentOutOfRange, Resource.I012); }
                s_DownloadThreadCount = value;
            }
        }

        /// <summary>
        /// 批次下载的临时目录格式：{0}下载根目录(以分隔符结尾)，{1}下载时间，{2}来源ID，{3}业务编码，{4}批次ID；以分隔符结尾。
        /// </summary>
        public static string DownloadTempDir { get; } = "{0}Download/{4}.temp/";

        /// <summary>
        /// 批次下载完成后，从临时目录中去掉此文字即为正式目录。
        /// </summary>
        public static string DownloadReplaceString { get; } = ".temp";
        #endregion
    }

}
