/*
 * Uploads every block of a batch over HTTP, either one after another on the calling thread or by
 * queuing them to the shared worker threads, as chosen by FileTransferConfig.IsThreadUpload.
 * Blocks are gathered file by file in batch order and sent to the batch Url through the Proxy set
 * by the caller. In sequential mode the first failure stops the loop and is rethrown as a Comm
 * CenterException naming the file and block. In threaded mode Start blocks, polling every 500 ms,
 * until the MExecBatch has a response for each queued block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.NetLibrary.Center2.Properties;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Http;
using BRIRITOR.Common;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Upload
{
    /// <summary>
    /// 使用Http方式上传文件块。
    /// </summary>
    internal class BHttpUpload
    {
        #region 公共属性。

        /// <summary>
        /// Gets or sets the proxy.
        /// </summary>
        /// <value>The proxy.</value>
        public MNetProxy Proxy { get; set; }

        #endregion

        #region 公共方法。

        private delegate void UploadBlockEventHandle();

        /// <summary>
        /// 开始Http方式上传文件块。
        /// </summary>
        /// <param name="uploadBatch">上传模型。</param>
        public void Start(MBatchInfo uploadBatch)
        {
            // A null list, from a Complate batch or one without items, makes both upload paths
            // return without sending anything.
            var myUploadBlocks = GetUploadBlocks(uploadBatch);
            if (FileTransferConfig.IsThreadUpload) { UploadBlockInThread(uploadBatch.BatchId, myUploadBlocks, uploadBatch.Url); return; }
            UploadBlockCollection(uploadBatch.BatchId, myUploadBlocks, uploadBatch.Url);
        }
        #endregion

        #region 私有任务处理方法。

        /// <summary>
        /// 从传输模型中获取所有需要上传的数据块。
        /// </summary>
        /// <param name="uploadBatch"></param>
        /// <returns></returns>
        private List<MBlockInfo> GetUploadBlocks(MBatchInfo uploadBatch)
        {
            if (uploadBatch.State == TransferStates.Complate) { return null; }
            if (uploadBatch.Items == null) { return null; }

            var myUploadBlocks = new List<MBlockInfo>();
            foreach (var myFileInfo in uploadBatch.Items)
            {
                // Files with no blocks are skipped; if every file lacks blocks the result is an
                // empty list, not null.
                if (myFileInfo.Items == null || myFileInfo.Items.Count == 0) { continue; }
                myUploadBlocks.AddRange(myFileInfo.Items);
            }
            return myUploadBlocks;
        }

        /// <summary>
        /// 采用线程方式上传文件块。
        /// </summary>
        /// <param name="batchId">批次的唯一编号。</param>
        /// <param name="myUploadBlocks">需要上传的块。</param>
        /// <param name="uploadUrl">上传的Url。</param>
        private void UploadBlockInThread(string batchId, List<MBlockInfo> myUploadBlocks, string uploadUrl)
        {
            // An empty list returns before anything is queued; otherwise the wait below would
            // never end, because MExecBatch is marked complete only when a block reports to it.
            if (myUploadBlocks == null || myUploadBlocks.Count == 0) { return; }
            // The batch expects exactly as many responses as blocks queued here; e.g. with 7
            // blocks it is marked complete on the 7th AddResponseItem, whether each block
            // succeeded or failed.
            var execBatch = new MExecBatch(batchId, myUploadBlocks.Count);
            var myBlockCollection = new List<MExecBlock>();
            foreach (var myBlock in myUploadBlocks)
            {
                var execBlock = new MExecBlock();
                execBlock.Owner = myBlock;
                execBlock.UploadUrl = uploadUrl;
                // Each queued block carries its own URL and proxy because the worker threads are
                // shared across batches and hold no per-batch state.
                execBlock.Proxy = Proxy;
                execBlock.IsException = false;
                execBlock.ExecBatch = execBatch;
                myBlockCollection.Add(execBlock);
            }

            BUploadThreadManage.AddBlocks(execBatch, myBlockCollection);
            // Completion is polled every 500 ms; block failures are recorded on the MExecBatch
            // rather than thrown here.
            do { System.Threading.Thread.Sleep(500); } while (!execBatch.IsComplete);
        }

        /// <summary>
        /// 采用循环依次上传的方式上传块。
        /// </summary>
        /// <param name="batchId">批次的唯一编号。</param>
        /// <param name="myUploadBlocks">需要上传的块。</param>
        /// <param name="uploadUrl">上传的Url。</param>
        private void UploadBlockCollection(string batchId, List<MBlockInfo> myUploadBlocks, string uploadUrl)
        {
            // An empty list is not rejected here; the loop simply runs zero times.
            if (myUploadBlocks == null) { return; }
            MBlockInfo myBlock = null;
            try
            {
                // UploadBlock is called directly on this instance without Init, so no worker
                // thread is started on this path.
                var uploadThreadManager = new BHttpUploadThread();
                foreach (var block in myUploadBlocks)
                {
                    // myBlock tracks the block in progress so the catch can name its file id and
                    // block id.
                    myBlock = block;
                    uploadThreadManager.UploadBlock(batchId, block, uploadUrl, Proxy);
                }
            }
            catch (Exception ex)
            {
                string exceptionMsg = string.Format(Resources.H106, myBlock.Owner.FileId, myBlock.BlockId, ex.ToString());
                throw new CenterException(exceptionMsg, ExceptionTypes.Comm);
            }
        }
        #endregion

    }

}
