using System;
using BRIRITOR.NetLibrary.Download;
namespace BRIRITOR.NetLibrary.Download
{
    /// <summary>
    /// Http方式下载
    /// </summary>
    public interface IDownloader
    {
        /// <summary>
        /// Same MNetProxy type as INetMessager.Proxy, so one proxy setting can be handed to both.
        /// </summary>
        MNetProxy Proxy { get; set; }
        /// <summary>
        /// 正在下载时触发的事件
        /// </summary>
        event BRIRITOR.NetLibrary.DownloadEventHandle OnDownloadProgressChanged;
        /// <summary>
        /// 下载发生状态变更后触发
        /// </summary>
        event BRIRITOR.NetLibrary.DownloadEventHandle AfterDownloadStateChanged;
        /// <summary>
        /// 下载处理结束后触发
        /// </summary>
        event BRIRITOR.NetLibrary.DownloadEventHandle AfterDownloadCompleted;
        /// <summary>
        /// Returns void, as does the async form. Progress, state and outcome reach callers through
        /// the three download events and the MFileInfo they carry.
        /// </summary>
        void FileDownload(string fileUrl, string saveFilePath);
        void FileDownloadAsync(string fileUrl, string saveFilePath);
        void CancelDownload();
        bool IsBreakpoint();
    }

}
namespace BRIRITOR.NetLibrary.Download.Model
{
    /// <summary>
    /// 下载文件状态码
    /// </summary>
    public enum DownloadState
    {
        /// <summary>
        /// 未初使化状态
        /// </summary>
        None = 0,
        /// <summary>
        /// 获取文件大小
        /// </summary>
        GetLength = 1,
        /// <summary>
        /// 文件已建立，如果是断点续传，已经没有此状态的
        /// </summary>
        Create = 2,
        /// <summary>
        /// 文件正在下载未完成
        /// </summary>
        Process = 3,
        /// <summary>
        /// 文件成功下载
        /// </summary>
        Success = 4,
        /// <summary>
        /// 文件下载失败
        /// </summary>
        Fail = 5,
        /// <summary>
        /// 下载完成
        /// </summary>
        Complete = 6,
        /// <summary>
        /// 下载异常
        /// </summary>
        Exception = 7,
        /// <summary>
        /// 下载已暂停
        /// </summary>
        Suspend = 8
    }
    /// <summary>
    /// 下载方式，目前只有HttpWeb
    /// </summary>
    public enum DownloaderType
    {
        /// <summary>
        /// This is the only member and is also zero, so an unset DownloaderType field already means
        /// HttpWeb.
        /// </summary>
        HttpWeb = 0
    }
}
namespace BRIRITOR.NetLibrary.Http
{
    /// <summary>
    /// Http提交方式
    /// </summary>
    public enum HtttpMethods
    {
        /// <summary>
        /// 使用POST，提交的查询参数位置在RequestStream
        /// </summary>
        POST,
        /// <summary>
        /// 使用GET，提交的查询参数位置在URL后部
        /// </summary>
        GET
    }
}
