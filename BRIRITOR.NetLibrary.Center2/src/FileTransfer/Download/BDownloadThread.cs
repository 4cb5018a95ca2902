/*
 * Runs one background worker that takes file records from the OnReadFile callback, downloads each
 * over HTTP into its batch's save directory, checks the MD5, and decompresses the file in place
 * when it was sent compressed. Init must be called first: it builds the wait event and starts the
 * thread, and Start then wakes the thread whenever new work has been queued. Each record goes back
 * to its DownloadOwner, either through CancelFile or through AddResult with any error. The loop
 * runs until an exception escapes it, and that exception is passed to AfterException.
 */
using System;
using System.Threading;
using System.IO;

using BRIRITOR.NetLibrary.Download;
using BRIRITOR.NetLibrary.Download.Model;
using BRIRITOR.NetLibrary.Center2.Model.File;
using MFileInfo = BRIRITOR.NetLibrary.Center2.Model.File.MFileInfo;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Download
{
    /// <summary>
    /// 下载子线程对象
    /// </summary>
    internal class BDownloadThread
    {
        Thread m_QueueThread;
        /// <summary>
        /// Manual-reset event, created unsignalled by Init; Start sets it and the loop resets it
        /// before each read.
        /// </summary>
        ManualResetEvent m_ThreadReset;

        BFileResponseDeal m_ResponseManager;
        /// <summary>
        /// Created lazily by CompressManager on first use, from IsNeedDownload or
        /// UnCompressFileBoyd.
        /// </summary>
        BCommonDeal m_CompressManager;

        /// <summary>
        /// 处理解压的管理类
        /// </summary>
        BCommonDeal CompressManager
        {
            get
            {
                if (m_CompressManager == null)
                    m_CompressManager = new BCommonDeal();
                return m_CompressManager;
            }
        }

        /// <summary>
        /// 获取或设置读取文件事件
        /// </summary>
        public ReadFileEventHandle OnReadFile { get; set; }

        /// <summary>
        /// 获取或设置线程异常处理
        /// </summary>
        public DownloadThreadEventHandle AfterException { get; set; }

        /// <summary>
        /// 线程处理
        /// </summary>
        private void LoopExectMsg()
        {
            try
            {
                while (true)
                {
                    // Reset before the queue is read, so a Start that comes after an empty read
                    // leaves the event set and the wait below returns.
                    m_ThreadReset.Reset();
                    // A null result means nothing is pending, so the thread sleeps instead of
                    // spinning.
                    MFileInfo item = OnReadFile();
                    if (item == null)
                    {
                        m_ThreadReset.WaitOne();
                    }
                    else
                        BeginDownloadFile(item);
                }
            }
            catch (Exception ex)
            {
                // Reaching here ends the loop, so this worker stops for good; the error is
                // reported only when a handler is attached.
                if (AfterException != null)
                {
                    CenterException comEx = new CenterException(string.Format(Resources.H111, ex.ToString()), ExceptionTypes.BizDeal);
                    AfterException(comEx, this);
                }
            }
        }

        /// <summary>
        /// Each item ends up in exactly one of CancelFile or AddResult, so the owner can count
        /// every file.
        /// </summary>
        private void BeginDownloadFile(MFileInfo myModel)
        {
            //当前批已经处理异常则不下载
            if (myModel.DownloadOwner.IsExcetion)
            {
                myModel.DownloadOwner.CancelFile(myModel);
                return;
            }

            // Stays null on success, so AddResult gets null for a good file and the caught error
            // for a failed one.
            Exception ex = null;
            try
            {
                DownloadFile(myModel);
            }
            catch (Exception e)
            {
                ex = e;
            }
            //通知文件下载完成
            myModel.DownloadOwner.AddResult(myModel, ex);
        }

        /// <summary>
        /// 获取下载器
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private IDownloader GetFileDownloader(TransferModes model)
        {
            // Every TransferModes value, Http or not, gets the HttpWeb downloader.
            switch (model)
            {
                case TransferModes.Http:
                    return DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
                default:
                    return DownloaderFactory.CreateDownloader(DownloaderType.HttpWeb);
            }
        }

        /// <summary>
        /// 下载完毕后判断文件是否正确
        /// </summary>
        /// <param name="myFile"></param>
        private void FileValidate(MFileInfo myFile)
        {
            if (!File.Exists(myFile.FilePath))
                throw new CenterException(string.Format(Resources.H113, myFile.FilePath), ExceptionTypes.BizDeal);

            // The digest is taken on the bytes as transferred, before any decompression, so
            // FileMd5 must match those bytes.
            string md5 = BRIRITOR.Common.IO.FileInfo.GetFileMd5(myFile.FilePath);
            if (md5 != myFile.FileMd5)
                throw new CenterException(string.Format(Resources.H114, myFile.FilePath), ExceptionTypes.BizDeal);
        }

        private void UnCompressFileBoyd(string filePath)
        {
            if (!File.Exists(filePath))
                return;
            // The whole file is read into memory and overwritten with the decompressed bytes.
            byte[] data = File.ReadAllBytes(filePath);
            byte[] result = CompressManager.DeCompressBody(data);
            File.WriteAllBytes(filePath, result);
        }

        /// <summary>
        /// 判断是否需要重新下载的方法实现
        /// </summary>
        /// <param name="myFile"></param>
        /// <returns></returns>
        private bool IsNeedDownload(MFileInfo myFile)
        {
            if (!File.Exists(myFile.FilePath))
                return true;
            string md5;
            // A compressed file that was already fetched has been decompressed in place, so its
            // digest comes from CompressManager.GetCompressMd5 instead of the plain file MD5 that
            // FileValidate uses.
            if (myFile.IsCompressTranfer)
                md5 = CompressManager.GetCompressMd5(myFile.FilePath);
            else
                md5 = BRIRITOR.Common.IO.FileInfo.GetFileMd5(myFile.FilePath);
            if (myFile.FileMd5 == md5)
                return false;
            return true;
        }

        #region 对外接口

        /// <summary>
        /// 启动线程
        /// </summary>
        public void Init()
        {
            m_ResponseManager = new BFileResponseDeal();

            // Starts unsignalled, so an empty first read blocks until Start is called.
            m_ThreadReset = new ManualResetEvent(false);
            m_QueueThread = new Thread(LoopExectMsg);

            m_QueueThread.IsBackground = true;
            // A background thread does not keep the process alive at exit.
            m_QueueThread.Start();
        }

        /// <summary>
        /// Only signals the worker; calling it before Init fails because m_ThreadReset is still
        /// null.
        /// </summary>
        public void Start()
        {
            m_ThreadReset.Set();
        }

        /// <summary>
        /// 单批文件下载
        /// </summary>
        /// <param name="myFile"></param>
        public void DownloadFile(MFileInfo myFile)
        {
            //检查当前文件是否存在，如果存在比较MD5是否一致，一致则略过下载
            myFile.FilePath = myFile.DownloadOwner.SaveDir + myFile.FileName;
            // FilePath is a plain concatenation, so SaveDir must end with a separator: for example
            // "dir\" + "a.bin" gives "dir\a.bin".
            bool isDownload = IsNeedDownload(myFile);
            if (!isDownload) return;
            IDownloader downloader = GetFileDownloader(myFile.DownloadOwner.Detail.TransferMode);
            // For example, Url "base" and FileId 42 give "base/42".
            string url = myFile.DownloadOwner.Detail.Url + @"/" + myFile.FileId;
            //下载文件
            downloader.FileDownload(url, myFile.FilePath);
            // Throws when the file is missing or its MD5 differs; the exception reaches
            // BeginDownloadFile, which reports it, and decompression is skipped.
            FileValidate(myFile);

            if (myFile.IsCompressTranfer)
                UnCompressFileBoyd(myFile.FilePath);
        }

        #endregion
    }
}
