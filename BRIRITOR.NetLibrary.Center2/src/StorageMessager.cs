/*
 * Runs storage operations against the center: batch file upload, stored-file query, download and
 * delete, and a storage space query. Upload goes through a FileMessager. Query, delete and space
 * query build an MCenterReport with the file request manager, send it through a new
 * ReportMessager's ReportComm, and parse the raw reply with the file response manager. Download
 * runs a BDownloadFlow inside BeginComm, so this instance's state and exception handling cover it.
 * Each helper is created per call and copies Proxy, BaseUrl and CommAuth from this instance, so
 * these must be set before any operation.
 */
using System;
using System.Runtime.CompilerServices;

using BRIRITOR.NetLibrary;
using BRIRITOR.NetLibrary.Center2.FileTransfer;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 存储类通讯实现类
    /// </summary>
    public class StorageMessager : MessagerAbstract
    {
        /// <summary>
        /// 通讯验证信息
        /// </summary>
        MCommAuth m_CommAuth;

        /// <summary>
        /// 创建请求的管理器
        /// </summary>
        BCreateFileRequest m_RequestManager;
        /// <summary>
        /// 回复查询结果管理器
        /// </summary>
        BFileResponseDeal m_ResponseManager;

        /// <summary>
        /// 基础的连接URL地址
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// 通讯验证信息
        /// </summary>
        public MCommAuth CommAuth
        {
            get
            {
                if (m_CommAuth == null)
                    throw new CenterException(StringX.H001, ExceptionTypes.AttributeNull);
                return m_CommAuth;
            }
            set
            {
                m_CommAuth = value;
            }
        }

        /// <summary>
        ///获取或设置，下载的根目录
        /// </summary>
        public string DownloadBaseDir { get; set; }

        /// <summary>
        /// 存储类的通讯初始化
        /// </summary>
        public StorageMessager()
            : base()
        {
            //默认值
            DownloadBaseDir = AppDomain.CurrentDomain.BaseDirectory;

            // Both managers are created once here and shared by every call. The request manager
            // builds MCenterReport requests; the response manager parses the raw replies that
            // ReportComm returns.
            m_RequestManager = new BCreateFileRequest();
            m_ResponseManager = new BFileResponseDeal();
        }

        /// <summary>
        /// 通讯类型
        /// </summary>
        public override int CommType
        {
            get
            {
                // Fixed value for every StorageMessager; ReportMessager returns 32.
                return 35;
            }
        }

        /// <summary>
        /// 批次文件上传
        /// </summary>
        /// <param name="myBatch">上传批次参数</param>
        /// <returns>返回批次ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string StorageFileUpload(MBatchInfo myBatch)
        {
            if (myBatch == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H001);

            //设置为永久文件
            myBatch.StorageMode = StorageModes.Permanent;
            //创建文件管理器
            FileMessager myFileManager = this.CreateFileManager();
            // The batch object passed in keeps StorageMode set to Permanent after this call,
            // because the caller's object itself is changed. Upload does not go through BeginComm,
            // so this instance's State is not updated and errors from SendFiles reach the caller
            // directly.
            string myBatchId = myFileManager.SendFiles(myBatch);
            return myBatchId;
        }

        /// <summary>
        /// 批次文件查询
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MStorageCollection StorageFileQuery(MStorageQueryParam myConfig)
        {
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);

            //创建查询请求
            MCenterReport myReport = m_RequestManager.CreateStorageQueryRequest(myConfig);
            //创建报告报送管理器
            ReportMessager myReportManager = this.CreateCommManager();
            //开始请求
            string myQueryResult = myReportManager.ReportComm(myReport);
            //解析返回结果
            MStorageCollection myCollection = m_ResponseManager.FormatStorageQueryResult(myQueryResult);
            // The query's state and logging are kept on the temporary ReportMessager, not on this
            // instance.
            return myCollection;
        }

        /// <summary>
        /// 批次文件下载
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBatchResult StorageFileDownload(MStorageDownloadParam myConfig)
        {
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);

            // Stays null when the download flow throws and BeginComm returns without rethrowing.
            MBatchResult myResult = null;
            BeginComm(()=>
            {
                //创建下载管理器
                BDownloadFlow myDownloader = this.CreateDownloadManager();
                //下载回复文件
                myResult = myDownloader.StartDownload(myConfig);
                // The batch result is also returned to BeginComm, which hands it to
                // SetCommComplete as debug data.
                return myResult;
            });
            return myResult;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="myConfig"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StorageFileDelete(MStorageDownloadParam myConfig)
        {
            // Delete reuses MStorageDownloadParam as its parameter type, so a download parameter
            // object can also serve as the delete target.
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);

            //创建删除请求
            MCenterReport myReport = m_RequestManager.CreateStorageDeleteRequest(myConfig);
            //创建报告报送管理器
            ReportMessager myReportManager = this.CreateCommManager();
            //开始请求
            string myDeleteResult = myReportManager.ReportComm(myReport);
            //解析返回结果
            m_ResponseManager.ReadResponseXml(myDeleteResult, null);
        }

        /// <summary>
        /// 存储空间查询，包含不会归档的存储空间和定期归档的存储空间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MStorageSpace StorageSpaceQuery()
        {
            // CommAuth is read here before any request is built, so an unset CommAuth throws
            // AttributeNull up front.
            MCenterReport myReport = m_RequestManager.CreateStorageSpaceRequest(this.CommAuth.RequestType, this.CommAuth.AccountName);
            // A fresh ReportMessager is built for this single request and dropped afterwards.
            ReportMessager myReportManager = this.CreateCommManager();
            string myQueryResult = myReportManager.ReportComm(myReport);
            MStorageSpace myResult = new MStorageSpace();
            // The node reader fills Total and Surplus from child nodes of the reply. If it is
            // never called, both keep their defaults from new MStorageSpace().
            MCenterResult myCenterResult = m_ResponseManager.ReadResponseXml(myQueryResult, (myParentNode) =>
            {
                myResult.Total = m_ResponseManager.ReadNodeToInt(myParentNode, "Total");
                myResult.Surplus = m_ResponseManager.ReadNodeToInt(myParentNode, "Surplus");
            });
            // Result code and description are copied from the parsed reply, so the caller gets the
            // space figures and the status in one object.
            myResult.ResultCode = myCenterResult.ResultCode;
            myResult.ResultDesc = myCenterResult.ResultDesc;
            return myResult;
        }
        #region 下载包方法
        /// <summary>
        /// 开始文件通讯
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginComm(FileCommDealEventHandle beginFileComm)
        {
            // This messager's own state only goes from Init to complete. The ReportMessager
            // used inside the download keeps its own separate states. Unlike ReportMessager, no
            // keyword is passed with the exception.
            try
            {
                //准备的
                base.State = CommStates.Init;
                // Whatever the delegate returns is recorded by SetCommComplete as this instance's
                // debug data.
                object myDebugData = beginFileComm();
                //最后设置通讯结果状态值
                base.SetCommComplete(myDebugData);
            }
            catch (CenterException myException)
            {
                base.SetExceptionState(myException, true);
            }
            catch (CommException myException)
            {
                base.SetExceptionState(myException, true);
            }
            catch (Exception myError)
            {
                CenterException thisException = new CenterException(
                    myError.Message, myError, ExceptionTypes.Comm);
                base.SetExceptionState(thisException, true);
            }
        }

        /// <summary>
        /// 创建一个新的文件下载平台管理
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BDownloadFlow CreateDownloadManager()
        {
            // A new download flow per call, with its own new ReportMessager from
            // CreateCommManager, so an unset CommAuth throws here before any download starts.
            BDownloadFlow myManager = new BDownloadFlow();
            myManager.CommManager = this.CreateCommManager();
            myManager.DownloadBaseDir = this.DownloadBaseDir;
            //设置记录日志事件
            myManager.OnCommDebugging = new CommDebugEventHandler(
                (MessagerAbstract sender, StepTypes stepType, string stepKeyWord, object msg) =>
                {
                    // Debug steps from the download flow are written to this instance's log. The
                    // sender argument is ignored.
                    WriteCommDebugLog(stepType, msg, stepKeyWord);
                });
            return myManager;
        }

        /// <summary>
        /// 创建一个新的报告报送管理
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReportMessager CreateCommManager()
        {
            // Proxy, BaseUrl and the CommAuth object are copied once at creation. Changing those
            // properties on this instance later does not reach a helper that already exists,
            // although the same MCommAuth object is shared.
            ReportMessager myCommManager = new ReportMessager();
            myCommManager.Proxy = this.Proxy;
            myCommManager.BaseUrl = this.BaseUrl;
            myCommManager.CommAuth = this.CommAuth;
            return myCommManager;
        }

        /// <summary>
        /// 创建一个新的文件列表管理
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileMessager CreateFileManager()
        {
            FileMessager myCommManager = new FileMessager();
            myCommManager.Proxy = this.Proxy;
            myCommManager.BaseUrl = this.BaseUrl;
            // Reading CommAuth throws AttributeNull when it is unset, so creating any helper fails before
            // a request is made.
            myCommManager.CommAuth = this.CommAuth;
            return myCommManager;
        }
        #endregion

        #region 拦截器调用方法
        /// <summary>
        /// 批次文件上传
        /// </summary>
        /// <param name="model">上传批次参数</param>
        /// <returns>返回批次ID</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Send(IBizMessage model)
        {
            // Any model that is not an MBatchInfo, including null, is rejected with ArgumentNull.
            MBatchInfo myBatch = model as MBatchInfo;
            if (myBatch == null)
                throw new CenterException(Properties.Resources.H003, ExceptionTypes.ArgumentNull);

            string myBatchId = StorageFileUpload(myBatch);
            // The batch id returned by FileMessager.SendFiles is handed back as the interceptor
            // result.
            return myBatchId;
        }

        /// <summary>
        /// 批次文件下载
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Receive(IBizCondition sender)
        {
            MStorageDownloadParam paramObj = sender as MStorageDownloadParam;
            if (paramObj == null)
                throw new CenterException(Properties.Resources.H004, ExceptionTypes.ArgumentNull);

            // Only MStorageDownloadParam conditions are accepted. Anything else, including null,
            // is rejected with ArgumentNull.
            MBatchResult myResult = StorageFileDownload(paramObj);
            // This can be null if the download did not complete and BeginComm returned without
            // rethrowing.
            return myResult;
        }
        #endregion
    }
}
