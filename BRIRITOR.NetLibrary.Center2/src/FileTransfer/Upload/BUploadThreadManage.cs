/*
 * Holds one process-wide pool of upload workers and the queue of blocks they share. AddBlocks
 * creates the pool on first use, sized by FileTransferConfig.HttpUploadThreadCount, enqueues the
 * blocks under m_LockObj and then wakes each worker. Workers pull blocks through GetUploadBlock,
 * which takes the same lock and returns null on an empty queue so the worker parks. Errors that
 * end a worker loop are forwarded to the static AfterException event.
 */
using System.Collections.Generic;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Upload
{
    /// <summary>
    /// 文件上传的线程管理集合。
    /// </summary>
    internal static class BUploadThreadManage
    {
        #region 静态构造函数。

        static BUploadThreadManage()
        {
            m_BlockQueue = new Queue<MExecBlock>();
            m_LockObj= new object();
        }
        #endregion

        #region 静态字段。
        /// <summary>
        /// Null until the first AddBlocks; once created, the pool is kept for the life of the
        /// process, so its size is fixed at that point.
        /// </summary>
        private static List<BHttpUploadThread> m_TheadCollection;
        private static Queue<MExecBlock> m_BlockQueue;
        /// <summary>
        /// Guards m_BlockQueue between the enqueuing caller and the worker threads.
        /// </summary>
        private static object m_LockObj;
        #endregion

        #region 静态事件。

        /// <summary>
        /// 线程处理时发生异常时的事件。
        /// </summary>
        public static event CommExceptionEventHandle AfterException;
        #endregion

        #region 公共方法。

        /// <summary>
        /// 将块加入队列中，让处理线程进行处理。
        /// </summary>
        /// <param name="myExecBatch">区块批次。</param>
        /// <param name="myCollection">块信息集合。</param>
        public static void AddBlocks(MExecBatch myExecBatch, List<MExecBlock> myCollection)
        {
            if (myCollection == null) { return; }
            InitThread();

            lock (m_LockObj)
            {
                // All blocks from one call are enqueued under a single lock, so another caller's
                // blocks cannot be interleaved with them.
                foreach (var block in myCollection) { m_BlockQueue.Enqueue(block); }
            }
            // Each worker is woken even when there are fewer blocks than workers; the extra ones
            // find the queue empty and park again.
            foreach (var thread in m_TheadCollection) { thread.Start(); }
        }
        #endregion

        #region 私有方法。

        /// <summary>
        /// 初始化线程。
        /// </summary>
        private static void InitThread()
        {
            if (m_TheadCollection!= null) { return; }
            m_TheadCollection = new List<BHttpUploadThread>();

            // With the default count of 2, two workers are created and started here.
            for (int i = 0; i < FileTransferConfig.HttpUploadThreadCount; i++)
            {
                var uploadThread = new BHttpUploadThread();
                uploadThread.OnReadBlock = GetUploadBlock;
                uploadThread.AfterException = OnThreadCommException;
                uploadThread.Init();
                m_TheadCollection.Add(uploadThread);
            }
        }
        private static void OnThreadCommException(CommException ex)
        {
            // With no subscriber the error is discarded.
            if (AfterException != null) { AfterException(ex); }
        }
        /// <summary>
        /// 在队列中获取上传块。
        /// </summary>
        /// <returns></returns>
        private static MExecBlock GetUploadBlock()
        {
            lock (m_LockObj)
            {
                // Returning null instead of blocking lets the worker wait on its own event until
                // Start signals it.
                if (m_BlockQueue.Count == 0) { return null; }
                var myBlock = m_BlockQueue.Dequeue();
                return myBlock;
            }
        }

        #endregion
    }
}
