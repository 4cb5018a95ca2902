/*
 * Sends a single block as an HTTP request and, when used as a worker, runs a background loop that
 * pulls queued blocks and sends them. UploadBlock covers StartIndex..EndIndex of the owning file's
 * Body, adds headers with batch id, file id, block order and an MD5 of that byte range, posts it
 * through HttpMessager and has BFileResponseDeal analyse the reply. For worker use, OnReadBlock
 * and AfterException are set, Init starts the thread, and Start wakes it whenever blocks are
 * queued. An upload failure is recorded on its block, which is still reported to its MExecBatch,
 * while an exception outside that ends the loop and goes to AfterException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRIRITOR.NetLibrary.Center2.Properties;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Http;
using BRIRITOR.Common.Security;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Upload
{
    /// <summary>
    /// Http方式上传块的线程管理器。
    /// </summary>
    internal class BHttpUploadThread
    {
        #region 私有字段。
        private Thread m_QueueThread;
        /// <summary>
        /// Created unsignalled in Init; Start signals it to wake the worker.
        /// </summary>
        private ManualResetEvent m_ThreadReset;
        private BFileResponseDeal m_ResponseManager;
        #endregion

        #region 构造函数。

        /// <summary>
        /// Initializes a new instance of the <see cref="BHttpUploadThread"/> class.
        /// </summary>
        public BHttpUploadThread()
            : base()
        {
            m_ResponseManager = new BFileResponseDeal();
}

        #endregion

        #region 公共属性。
        /// <summary>
        /// Gets or sets the on read block.
        /// </summary>
        /// <value>The on read block.</value>
        public ReadBlockEventHandle OnReadBlock { get; set; }

        /// <summary>
        /// Gets or sets the after exception.
        /// </summary>
        /// <value>The after exception.</value>
        public CommExceptionEventHandle AfterException { get; set; }
        #endregion

        #region 私有处理方法。

        /// <summary>
        /// 循环获取上传块并执行处理。
        /// </summary>
        private void LoopExectMsg()
        {
            try
            {
                // The loop has no exit of its own; the thread ends only when an exception leaves
                // the loop, or with the process, since it is a background thread.
                while (true)
                {
                    m_ThreadReset.Reset();
                    var myBlock = OnReadBlock();
                    // An empty queue parks the thread until Start signals again. Reset comes before
                    // the read so that an earlier signal does not keep it spinning.
                    if (myBlock == null) { m_ThreadReset.WaitOne(); continue; }
                    BeginUploadBlock(myBlock);
                }
            }
            catch(Exception ex)
            {
                // With no AfterException handler the error is not reported, and the worker thread
                // still ends.
                if (AfterException != null)
                {
                    var centerEx = new CenterException(string.Format(Resources.H109, ex.ToString()), ExceptionTypes.Comm);
                    AfterException(centerEx);
                }
            }
        }
        private void BeginUploadBlock(MExecBlock myBlock)
        {
            try
            {
                UploadBlock(myBlock.ExecBatch.BatchId, myBlock.Owner, myBlock.UploadUrl, myBlock.Proxy);
            }
            catch (Exception ex)
            {
                // Per-block errors are caught here so one failed block does not stop the worker.
                myBlock.IsException = true;
                myBlock.ExcetpionInfo = ex.ToString();
            }

            // The block is reported on success and on failure alike, which lets the batch reach
            // its block count and be marked complete.
            myBlock.ExecBatch.AddResponseItem(myBlock);
        }

        /// <summary>
        /// 生成上传块协议头中的所有键值对数据。
        /// </summary>
        /// <param name="batchId">批次编号。</param>
        /// <param name="model">块信息。</param>
        /// <param name="myUploadMsg">上传块内容。</param>
        /// <returns></returns>
        private List<string> CreateFileBlockHeaders(string batchId, MBlockInfo model, MHttpMessage myUploadMsg)
        {
            // EndIndex is inclusive: a block with StartIndex 0 and EndIndex 1023 covers 1024
            // bytes.
            int bodyLength = model.EndIndex - model.StartIndex + 1;
            // The hash covers only this block's range of the file body, so each block can be
            // checked on its own.
            string md5 = Irreversible.GetMd5(model.Owner.Body, model.StartIndex, bodyLength);
            var headers = new List<string>();

            // Each header is a single name:value string.
            headers.Add("filetransferoperation:upload");
            headers.Add("filetransferoperation.batchId:" + batchId);
            headers.Add("filetransferoperation.file.Id:" + model.Owner.FileId);
            headers.Add("filetransferoperation.file.block.order:" + model.BlockId);            
            headers.Add("filetransferoperation.file.block.md5:" + md5);    
            return headers;
        }

        /// <summary>
        /// 生成网络上传的消息。
        /// </summary>
        /// <param name="model">块信息。</param>
        /// <returns></returns>
        private MHttpMessage CreateUploadMessage(MBlockInfo model)
        {
            var uploadMsg = new MHttpMessage();
            uploadMsg.Body = model.Owner.Body;
            uploadMsg.StartIndex = model.StartIndex;
            uploadMsg.EndIndex = model.EndIndex;
            // Marks the message as covering only the StartIndex..EndIndex range of the shared file
            // body rather than the whole of it.
            uploadMsg.IsWholeBody = false;
            return uploadMsg;
        }

        /// <summary>
        /// 生成块的MD5校验信息。
        /// </summary>
        /// <param name="myModel">上传内容。</param>
        /// <returns></returns>
        private string CreateBlockMd5(MHttpMessage myModel)
        {
            string md5;
            if(myModel.IsWholeBody)
            {
                md5 = Irreversible.GetMd5(myModel.Body);
            }
            else
            {
                var bodyLength = myModel.EndIndex - myModel.StartIndex + 1;
                md5 = Irreversible.GetMd5(myModel.Body, myModel.StartIndex, bodyLength);
            }
            return md5;
        }
        #endregion

        #region 公共处理方法。

        /// <summary>
        /// 初始化线程。
        /// </summary>
        public void Init()
        {
            // Init must run before Start, since Start signals the event created here.
            m_ThreadReset = new ManualResetEvent(false);
            m_QueueThread = new Thread(new ThreadStart(LoopExectMsg));
            // As a background thread the worker does not keep the process alive.
            m_QueueThread.IsBackground = true;
            m_QueueThread.Start();
        }

        /// <summary>
        /// 启动线程工作。
        /// </summary>
        public void Start()
        {
            // Wakes the worker if it is parked on an empty queue; a busy worker keeps reading the
            // queue regardless.
            m_ThreadReset.Set();
        }

        /// <summary>
        /// 上传文件块。
        /// </summary>
        /// <param name="batchId">批次编号。</param>
        /// <param name="model">数据块。</param>
        /// <param name="uploadUrl">上传Url地址。</param>
        /// <param name="myProxy">代理设置。</param>
        public void UploadBlock(string batchId, MBlockInfo model, string uploadUrl, MNetProxy myProxy)
        {
            var httpMsggage = CreateUploadMessage(model);
            var headers = CreateFileBlockHeaders(batchId, model, httpMsggage);
            var msgManager = new HttpMessager();
            msgManager.Proxy = myProxy;
            msgManager.URL = uploadUrl;
            msgManager.Headers = headers;
            string receiveMsg = msgManager.StartRequest(httpMsggage);
            // Any exception from the request or from analysing the reply propagates to the caller:
            // BeginUploadBlock on a worker, or UploadBlockCollection in sequential mode.
            m_ResponseManager.AnalyseResult(receiveMsg);
        }
        #endregion
    }
}
