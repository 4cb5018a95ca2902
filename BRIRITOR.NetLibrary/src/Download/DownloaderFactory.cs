/*
 * Maps a DownloaderType value to a new IDownloader implementation; HttpWeb is the only value
 * handled and yields a WebClientDownloader.
 */
using System.Runtime.CompilerServices;

namespace BRIRITOR.NetLibrary.Download
{
    /// <summary>下载类型的工厂
    /// </summary>
    public static class DownloaderFactory
    {
        /// <summary>创建下载器
        /// </summary>
        /// <param name="myType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDownloader CreateDownloader(BRIRITOR.NetLibrary.Download.Model.DownloaderType myType)
        {
            IDownloader myDownloader = null;
            switch (myType)
            {
                case Model.DownloaderType.HttpWeb:
                    myDownloader = new BRIRITOR.NetLibrary.Download.HttpWeb.WebClientDownloader();
                    break;
                default:
                    // Any other value throws a DownloadException whose message is the H201
                    // resource text formatted with that value.
                    throw new DownloadException(string.Format(Properties.Resources.H201, myType), ExceptionTypes.ArgumentOutOfRange);
            }
            return myDownloader;
        }
    }
}
