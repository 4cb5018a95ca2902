using BRIRITOR.NetLibrary.Center2.FileTransfer.Download;
using BRIRITOR.NetLibrary.Center2.Model.File;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 下载完成
    /// </summary>
    /// <param name="model"></param>
    internal delegate void DownloadEventHandle(MBatchResult model);
    /// <summary>
    /// 下载发生异常
    /// </summary>
    /// <param name="ex"></param>
    /// <param name="myThread"></param>
    internal delegate void DownloadThreadEventHandle(CommException ex, BDownloadThread myThread);
}
