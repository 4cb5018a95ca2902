/*
 * Downloads a file over HTTP, either on the calling thread or on background threads, by delegating
 * the per-block transfer to a FileDownload instance. Both entry points first probe the URL for its
 * length and for range support, then have BFileCacheManage split the file into MBlock items. The
 * synchronous path downloads these blocks one after another. The asynchronous path starts one
 * thread per block and forwards the file's progress, state and completion events to this class's
 * own events. The most recently started file is kept in m_CurrentFile, which InitDownloadThread
 * and IsBreakpoint read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using BRIRITOR.NetLibrary.Download.Model;
using BRIRITOR.NetLibrary.Download;
using System.Threading;

namespace BRIRITOR.NetLibrary.Download.HttpWeb
{
    class WebClientDownloader : IDownloader
    {
        /// <summary>
        /// The file from the last FileDownload or FileDownloadAsync call; each new call overwrites
        /// it.
        /// </summary>
        private MFileInfo m_CurrentFile = null;
        /// <summary>
        /// Created once in the constructor and shared by every download, so its IsEnable flag and
        /// proxy apply to all blocks.
        /// </summary>
        private FileDownload m_DownloadInstance = null;
        private MNetProxy m_Proxy = null;

        public WebClientDownloader()
        {
            m_DownloadInstance = new FileDownload();
        }

        #region IDownloader Members

        public event DownloadEventHandle OnDownloadProgressChanged;
        public event DownloadEventHandle AfterDownloadStateChanged;
        public event DownloadEventHandle AfterDownloadCompleted;

        public MNetProxy Proxy
        {
            get { return m_Proxy; }
            set 
            { 
                // The proxy is pushed into the block downloader as well, so block requests use the
                // same proxy as the length probes here.
                m_Proxy = value;
                m_DownloadInstance.Proxy = value;
            }
        }

        //得到下载文件大小(不支持断点的情况)
        private long GetDownloadFileLength(string url)
        {            
            // Sends a plain GET and reads ContentLength from the response headers, closing the
            // response in finally whether or not GetResponse throws.
            WebResponse myResp = null;
            long fileLength = 0;
            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(url);
                if (m_Proxy != null)
                    httpReq.Proxy = m_Proxy.GetWebProxy();
                myResp = httpReq.GetResponse();
                fileLength = myResp.ContentLength;
            }
            finally
            {
                if (myResp != null)
                    myResp.Close();
            }
            return fileLength;
        }

        //发起一次请求
        private void InitDownloadFile(MFileInfo sender)
        {
            try
            {
                bool isBreakpoint;
                // This overload also reports whether the server honours range requests, and that
                // result is stored on the file before the block list is built.
                sender.FileLength = GetDownloadFileLength(sender.Url, out isBreakpoint);
                sender.IsBreakpoint = isBreakpoint;//是否支持断点需要根据GetDownloadFileLength的结果进行比较后才能知道
                BFileCacheManage bll = new BFileCacheManage();
                sender.Items = bll.UpdateFileCacheFile(sender, false);
            }
            catch (Exception ex)
            {
                m_CurrentFile.SetFileException(ex);
                throw new DownloadException(ex, ExceptionTypes.Comm);
            }
        }

        //开始下载文件
        private void BeginDownloadFile(MFileInfo sender)
        {
            // Blocks are downloaded in list order on the calling thread; the first failed block's
            // exception is rethrown, and the remaining blocks are not attempted.
            foreach (MBlock block in sender.Items)
            {

                m_DownloadInstance.BeginDownload(block);
                if (block.State == DownloadState.Fail)
                    throw block.BlockException;
            }
        }

        /// <summary>
        /// Probes the URL with a range request starting at byte 0. A 206 Partial Content answer
        /// means ranges are supported, and any other status clears isBreakpoint; if the ranged
        /// request throws, it retries without a range and treats ranges as unsupported.
        /// </summary>
        private long GetDownloadFileLength(string url, out bool isBreakpoint)
        {            
            WebResponse myResp = null;
            long fileLength = 0;
            isBreakpoint = true;
            try
            {
                HttpWebRequest httpReq = (HttpWebRequest)HttpWebRequest.Create(url);
                if (m_Proxy != null)
                    httpReq.Proxy = m_Proxy.GetWebProxy();
                // AddRange(0) asks for bytes 0 to the end, so a supporting server still reports
                // the whole length in ContentLength.
                httpReq.AddRange(0);
                myResp = httpReq.GetResponse();
                fileLength = myResp.ContentLength;
                if (((HttpWebResponse)myResp).StatusCode != HttpStatusCode.PartialContent)
                    isBreakpoint = false;
            }
            catch
            {
                // An exception from this fallback request is not caught and propagates to the
                // caller after the finally block runs.
                isBreakpoint = false;
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(url);
                if (m_Proxy != null)
                    httpReq.Proxy = m_Proxy.GetWebProxy();
                myResp = httpReq.GetResponse();
                fileLength = myResp.ContentLength;
            }
            finally
            {
                if (myResp != null)
                    myResp.Close();
            }
            return fileLength;
        }

        //发起一次请求
        private void InitDownloadThread(object sender)
        {
            // The thread argument is not read; the file comes from m_CurrentFile, so a later
            // FileDownloadAsync call made before this thread runs changes which file it works on.
            try
            {
                bool isBreakpoint;
                m_CurrentFile.FileLength = GetDownloadFileLength(m_CurrentFile.Url, out isBreakpoint);
                m_CurrentFile.IsBreakpoint = isBreakpoint;//是否支持断点需要根据GetDownloadFileLength的结果进行比较后才能知道
                BFileCacheManage bll = new BFileCacheManage();
                m_CurrentFile.Items = bll.UpdateFileCacheFile(m_CurrentFile, true);
            }
            catch (Exception ex)
            {
                m_CurrentFile.SetFileException(ex);
                if (AfterDownloadCompleted != null)
                    AfterDownloadCompleted(m_CurrentFile);
                // Errors in the probe or block setup are reported through AfterDownloadCompleted
                // on this thread instead of being thrown, since no caller is waiting for them.
                return;
            }
            //开始下载文件
            for (int i = 0; i < m_CurrentFile.Items.Count; i++)
            {
                // Each block gets its own thread running FileDownload.BeginDownload, and none of
                // these threads is joined here.
                Thread downloadThread = new Thread(new ParameterizedThreadStart(m_DownloadInstance.BeginDownload));
                downloadThread.Name = "DownloadThread" + i.ToString();
                downloadThread.Start(m_CurrentFile.Items[i]);
            }

        }

        /// <summary>
        /// Forwards the file's event to subscribers of this downloader; the null check skips the
        /// call when nobody has subscribed.
        /// </summary>
        void myFile_OnDownloadProgressChanged(MFileInfo model)
        {
            if (OnDownloadProgressChanged != null)
                OnDownloadProgressChanged(model);
        }

        void myFile_AfterDownloadStateChanged(MFileInfo model)
        {
            if (AfterDownloadStateChanged != null)
                AfterDownloadStateChanged(model);
        }

        void myFile_AfterDownloadCompleted(MFileInfo model)
        {
            if (AfterDownloadCompleted != null)
                AfterDownloadCompleted(model);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileUrl"></param>
        /// <returns></returns>
        public void FileDownload(string fileUrl, string saveFilePath)
        {
            if (string.IsNullOrEmpty(fileUrl))
                throw new DownloadException(ExceptionTypes.ArgumentNull, "fileUrl");
            if (string.IsNullOrEmpty(saveFilePath))
                throw new DownloadException(ExceptionTypes.ArgumentNull, "saveFilePath");

            // Set to true before each download so that a CancelDownload from an earlier call does
            // not carry over.
            m_DownloadInstance.IsEnable = true;
            
            MFileInfo file = new MFileInfo();
            file.Url = fileUrl;
            file.LocalPath = saveFilePath;
            m_CurrentFile = file;
            file.SetFileState(DownloadState.Create);
            // Runs synchronously: a probe or cache failure surfaces here as a DownloadException
            // with ExceptionTypes.Comm.
            InitDownloadFile(m_CurrentFile);            
            BeginDownloadFile(m_CurrentFile);
        }

        /// <summary>
        /// 异步文件下载
        /// </summary>
        /// <param name="fileUrl"></param>
        /// <returns></returns>
        public void FileDownloadAsync(string fileUrl, string saveFilePath)
        {
            if (string.IsNullOrEmpty(fileUrl))
                throw new DownloadException(ExceptionTypes.ArgumentNull, "fileUrl");
            if (string.IsNullOrEmpty(saveFilePath))
                throw new DownloadException(ExceptionTypes.ArgumentNull, "saveFilePath");

            m_DownloadInstance.IsEnable = true;

            MFileInfo file = new MFileInfo();
            m_CurrentFile = file;
            // Only the asynchronous path wires the file's events to this downloader's events.
            file.AfterDownloadCompleted += new DownloadEventHandle(myFile_AfterDownloadCompleted);
            file.OnDownloadProgressChanged += new DownloadEventHandle(myFile_OnDownloadProgressChanged);
            file.AfterDownloadStateChanged += new DownloadEventHandle(myFile_AfterDownloadStateChanged);
            file.Url = fileUrl;
            file.LocalPath = saveFilePath;            
            file.SetFileState(DownloadState.Create);
            Thread downloadFileThread = new Thread(new ParameterizedThreadStart(InitDownloadThread));            
            downloadFileThread.Start(file);            
        }

        public void CancelDownload()
        {
            // Clears the shared flag on the block downloader, which FileDownload and
            // FileDownloadAsync set back to true when they start.
            m_DownloadInstance.IsEnable = false;
        }

        /// <summary>
        /// 文件下载是否支持断点.文件完成下载前结果无效
        /// </summary>
        /// <returns></returns>
        public bool IsBreakpoint()
        {
            // With no file started yet, this returns true.
            if (m_CurrentFile == null)
                return true;
            return m_CurrentFile.IsBreakpoint;
        }

        #endregion
    }
}
