/*
 * Keeps one process-wide pool of BDownloadThread workers that pull files from a shared queue. On
 * first use, Start builds the pool; on later calls it tops the pool back up to
 * FileTransferConfig.DownloadThreadCount. It then enqueues the files under m_LockObj and starts
 * every worker, and each worker fetches work through ReadDownloadFile. A worker that reports a
 * communication error is dropped from the pool, and the error is passed to AfterException.
 */
using System.Collections.Generic;
using System.Collections;

using BRIRITOR.NetLibrary.Download;
using BRIRITOR.NetLibrary.Download.Model;
using BRIRITOR.NetLibrary.Center2.Model.File;
using MFileInfo = BRIRITOR.NetLibrary.Center2.Model.File.MFileInfo;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Download
{
    /// <summary>
    /// 文件下载线程管理类
    /// </summary>
    internal static class BDownloadThreadManage
    {
        static List<BDownloadThread> m_TheadCollection;
        static Queue<MFileInfo> m_BlockQueue;
        static object m_LockObj;

        #region 线程接口

        /// <summary>
        /// 获取或设置线程异常处理
        /// </summary>
        public static CommExceptionEventHandle AfterException { get; set; }

        /// <summary>
        /// 开始队列工作
        /// </summary>
        public static void Start(List<MFileInfo> myCollection)
        {
            // A null list does nothing and does not create the pool.
            if (myCollection == null)
                return;
            InitThread();
            lock (m_LockObj)
            {
                foreach (MFileInfo item in myCollection)
                    m_BlockQueue.Enqueue(item);
            }
            foreach (BDownloadThread thread in m_TheadCollection)
                thread.Start();
        }

        #endregion

        #region 处理线程队列

        private static void InitThread()
        {
            int addCount = 0;
            // The first call creates the lock, the queue and the list, plus the full thread count.
            // Later calls only add back threads removed after errors; with a count of 5 and 3
            // remaining threads, 2 are added.
            if (m_TheadCollection == null)
            {
                m_LockObj = new object();
                m_BlockQueue = new Queue<MFileInfo>();
                m_TheadCollection = new List<BDownloadThread>();
                addCount = FileTransferConfig.DownloadThreadCount;
            }
            else
                addCount = FileTransferConfig.DownloadThreadCount - m_TheadCollection.Count;
            if (addCount <= 0)
                return;
            for (int i = 0; i < addCount; i++)
            {
                BDownloadThread thread = new BDownloadThread();
                thread.OnReadFile = ReadDownloadFile;
                thread.AfterException = OnThreadCommException;
                thread.Init();
                m_TheadCollection.Add(thread);
            }
        }

        /// <summary>
        /// The removed thread is no longer started by Start, and InitThread replaces it on the next
        /// call.
        /// </summary>
        private static void OnThreadCommException(CommException ex, BDownloadThread myThread)
        {
            //忽略当前异常线程
            m_TheadCollection.Remove(myThread);
            //处理通知客户端
            if (AfterException != null)
                AfterException(ex);
        }

        /// <summary>
        /// 从队列获取下载批
        /// </summary>
        /// <returns></returns>
        private static MFileInfo ReadDownloadFile()
        {
            lock (m_LockObj)
            {
                // An empty queue gives null instead of waiting for more files.
                if (m_BlockQueue.Count == 0)
                    return null;
                MFileInfo model = m_BlockQueue.Dequeue();
                return model;
            }
        }

        #endregion
    }
}
