/*
 * Sends and receives file batches through the center, and counts batches. SendFiles and
 * ReceiveFiles run their upload or download flow inside BeginComm. BeginComm sets the inherited
 * State to Start, records completion with the flow's result, and hands any exception to
 * SetExceptionState instead of rethrowing it itself. Each flow gets a new ReportMessager built
 * from Proxy, BaseUrl and CommAuth, and forwards its debugging events to this instance's debug
 * log. GetBatchCount uses the same kind of sender directly, outside BeginComm, so its exceptions
 * reach the caller unhandled.
 */
#region
using System;
using System.Collections.Generic;
//通用
//本库组件
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Bll;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.FileTransfer;
using BRIRITOR.NetLibrary.Center2.Properties;
using BRIRITOR.NetLibrary.Center2.Model.Report;
#endregion
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 文件发送类
    /// </summary>
    public class FileMessager : MessagerAbstract
    {
        #region 构造器
        public FileMessager()
        {
            // Defaults to the application's base directory. In this class only the download flow
            // reads it, so a change affects later ReceiveFiles calls.
            DownloadBaseDir = System.AppDomain.CurrentDomain.BaseDirectory;
        }
        #endregion
        #region 私有变量
        private MCommAuth m_CommAuth;
        #endregion
        #region 属性
        //Center通讯类型
        public override int CommType { get { return 34; } }
        //中心基础地址
        public string BaseUrl { get; set; }
        //身份验证信息
        public MCommAuth CommAuth
        {
            get
            {
                // An unset CommAuth throws when a sender is built. Inside SendFiles and
                // ReceiveFiles that exception is caught by BeginComm, while GetBatchCount lets it
                // escape.
                if (m_CommAuth == null) throw new CenterException(string.Empty, "CommAuth");
                return m_CommAuth;
            }
            set { m_CommAuth = value; }
        }
        /// <summary>
        /// 支持多线程下载文件的自动合并，如果每个线程保存到不同的文件夹，则要在此指定，否则不能合并成功
        /// </summary>
        public string DownloadBaseDir { get; set; }
        #endregion
        #region 公共方法
        /// <summary>
        /// 发送文件
        /// </summary>
        /// <param name="myBatch">批次信息</param>
        public string SendFiles(MBatchInfo myBatch)
        {
            if (myBatch == null) throw new CenterException(ExceptionTypes.Argument, "myBatch");
            // An empty batch is refused up front as a Comm-type error, so no upload is started
            // with nothing to send.
            if (myBatch.Items.Count == 0) throw new CenterException(Resources.H119, ExceptionTypes.Comm);
            string myDownloadCode = string.Empty;
            // The delegate writes to the captured local, so the code returned is whatever that
            // local held when BeginComm finished. If the upload throws before assigning it, the
            // return value stays string.Empty.
            BeginComm(delegate()
            {
                BUploadFlow myUpload = CreateUploadManager();
                myDownloadCode = myUpload.Start(myBatch);
                return myDownloadCode;
            });
            return myDownloadCode;
        }
        /// <summary>
        /// 接受文件
        /// </summary>
        /// <param name="myConfig">接受配置</param>
        public List<MBatchResult> ReceiveFiles(MBatchDownload myConfig)
        {
            if (myConfig == null) throw new CenterException(ExceptionTypes.Argument, "myConfig");
            // Stays null if the download flow throws before returning, because BeginComm deals
            // with the failure itself.
            List<MBatchResult> myResult = null;
            BeginComm(delegate()
            {
                BDownloadFlow myDownLoadFlow = CreateDownloadManager();
                myResult = myDownLoadFlow.StartReceive(myConfig);
                return myResult;
            });
            return myResult;
        }
        /// <summary>
        /// 查询批次数量
        /// </summary>
        /// <returns>文件批次数量</returns>
        public int GetBatchCount(MCenterQuery myQuery)
        {
            if(myQuery == null) throw new CenterException(ExceptionTypes.Argument, "myQuery");
            ReportMessager myReport = CreateCommManager();
            // The single query is wrapped in a one-element array because the count call takes an
            // array of queries.
            int batchCount = myReport.GetReportCount(new MCenterQuery[]{myQuery});
            return batchCount;
        }
        #endregion
        #region 私有方法
        //开始通讯(具体操作参照SendFiles()方法)
        private void BeginComm(FileCommDealEventHandle beginFileComm)
        {
            try
            {
                // State becomes Start before the operation runs. Completion or failure then
                // replaces it.
                this.State = CommStates.Start;
                //处理文件操作
                object sendResult = beginFileComm();
                //设置成功状态(成功状态也可以处理部分未成功的操作)
                this.SetCommComplete(sendResult);
            }
            catch (CenterException ex)
            {
                // CenterException derives from CommException, so C# requires it to be caught
                // first. Both branches pass the exception on unchanged with the same flag.
                SetExceptionState(ex, true);
            }
            catch (CommException ex)
            {
                SetExceptionState(ex, true);
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as a Comm-type CenterException, with the
                // original kept as the inner exception.
                CenterException myEx = new CenterException(ex.Message, ex, ExceptionTypes.Comm);
                SetExceptionState(myEx, true);
            }
        }
        //创建文件上传组建
        private BUploadFlow CreateUploadManager()
        {
            BUploadFlow myManager = new BUploadFlow();
            myManager.CommManager = CreateCommManager();
            //转交上传组件通讯过程中的调试事件
            myManager.OnCommDebugging = delegate(MessagerAbstract sender, StepTypes stepType, string stepKeyWord, object msg)
            {
                // Debug steps raised by the upload flow are logged under this messager, and the
                // sender argument is ignored. The message and the keyword swap positions between
                // the two signatures.
                this.WriteCommDebugLog(stepType, msg, stepKeyWord);
            };
            return myManager;
        }
        //创建一个文件下载组件
        private BDownloadFlow CreateDownloadManager()
        {
            BDownloadFlow myManager = new BDownloadFlow();
            myManager.CommManager = CreateCommManager();
            // The flow gets the directory value when it is created, so reassigning DownloadBaseDir
            // during a download does not reach it.
            myManager.DownloadBaseDir = this.DownloadBaseDir;
            //转交文件下载组件通讯过程中的调试事件
            myManager.OnCommDebugging = delegate(MessagerAbstract sender, StepTypes stepType, string stepKeyWord, object msg)
            {
                this.WriteCommDebugLog(stepType, msg, stepKeyWord);
            };
            return myManager;
        }
        //将参数传递给通讯组件
        private ReportMessager CreateCommManager()
        {
            ReportMessager myCommManager = new ReportMessager();
            myCommManager.Proxy = this.Proxy;
            myCommManager.BaseUrl = this.BaseUrl;
            myCommManager.CommAuth = this.CommAuth;
            return myCommManager;
        }
        #endregion
        #region 接口方法
        public override object Send(IBizMessage model)
        {
            MBatchInfo myBatch = model as MBatchInfo;
            // Null or anything other than an MBatchInfo is rejected. Otherwise the download code
            // from SendFiles is returned as the object result.
            if (myBatch == null) throw new CenterException(Resources.H003, ExceptionTypes.Argument);
            string myDownloadCode = SendFiles(myBatch);
            return myDownloadCode;
        }
        public override object Receive(IBizCondition sender)
        {
            MBatchDownload myConfig = sender as MBatchDownload;
            // Receiving needs an MBatchDownload. The returned list may be null when the download
            // failed inside BeginComm.
            if (myConfig == null) throw new CenterException(Resources.H004, ExceptionTypes.Argument);
            List<MBatchResult> myBatch = ReceiveFiles(myConfig);
            return myBatch;
        }
        #endregion
    }
}
