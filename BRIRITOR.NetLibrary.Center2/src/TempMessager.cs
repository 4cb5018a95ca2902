/*
 * Uploads, queries, downloads and deletes stored reports at the service given by BaseUrl. Each
 * public operation checks its argument and, except upload, builds a request through
 * BCreateCenterRequest. It then sends the request through a fresh ReportMessager carrying this
 * instance's Proxy, BaseUrl and CommAuth, and reads the XML reply with BCenterResponseDeal.
 * CommAuth must be assigned before any operation, because building the ReportMessager reads it
 * through a getter that throws when it is unset. Send and Receive map the base messaging interface
 * onto upload and download.
 */
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Bll;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 存储服务
    /// </summary>
    public class TempMessager : MessagerAbstract
    {
        /// <summary>
        /// 获取当前类型
        /// </summary>
        public override int CommType
        {
            // Fixed type code returned for every instance of this messager.
            get { return 33; }
        }

        /// <summary>
        /// 存储服务完整URL
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// 验证参数集合
        /// </summary>
        private MCommAuth m_CommAuth;

        /// <summary>
        /// 授权参数集合
        /// </summary>
        public MCommAuth CommAuth
        {
            get
            {
                // Throwing here instead of returning null makes every operation fail with a
                // CenterException before any request is sent when authorization was never set;
                // assigning null later has the same effect.
                if (m_CommAuth == null)
                    throw new CenterException(ExceptionTypes.AttributeNull, StringX.H006);
                return m_CommAuth;
            }
            set
            {
                m_CommAuth = value;
            }
        }

        /// <summary>
        /// 请求生成工具
        /// </summary>
        private BCreateCenterRequest m_RequestManager;

        /// <summary>
        /// 响应解析工具
        /// </summary>
        private BCenterResponseDeal m_ResponseManager;

        /// <summary>
        /// 初始化
        /// </summary>
        public TempMessager()
            : base()
        {
            // The request builder and reply parser are created once and reused by all calls on
            // this instance, unlike the ReportMessager, which is rebuilt per call.
            m_RequestManager = new BCreateCenterRequest();
            m_ResponseManager = new BCenterResponseDeal();
        }

        #region 外部接口
        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="myMessage"></param>
        public void StorageReportUpload(MCenterReport myMessage)
        {
            if (myMessage == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, Resources.H002);
            // Overwrites any BizActionType the caller set, so the passed report object is changed
            // by this call.
            myMessage.BizActionType = ReportTypes.ReportUpload;
            ReportMessager manager = CreateCommManager();
            // The single report is wrapped in a one-element array for SendReport.
            manager.SendReport(new MCenterReport[] { myMessage });
        }

        /// <summary>
        /// 查询结果
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        public MStorageCollection StorageReportQuery(MStorageQueryParam myConfig)
        {
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);
            // The query request keeps whatever types CreateQueryTempRequest assigned; only
            // download and delete override them afterwards.
            MCenterReport request = m_RequestManager.CreateQueryTempRequest(myConfig);
            ReportMessager manager = CreateCommManager();
            string responseXml = manager.ReportComm(request);
            MStorageCollection result = m_ResponseManager.GetTempQueryResult(responseXml);
            return result;
        }

        /// <summary>
        /// 下载结果
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        public MCenterResult StorageReportDownload(MStorageDownloadParam myConfig)
        {
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);
            MCenterReport request = m_RequestManager.CreateDownloadTempRequest(myConfig);
            // Download and delete build their request with the same CreateDownloadTempRequest
            // call, so these two assignments after it are what make this a download.
            request.ReportType = ReportTypes.ReportDownload;
            request.BizActionType = ReportTypes.ReportDownload;
            ReportMessager manager = CreateCommManager();
            string responseXml = manager.ReportComm(request);
            MCenterResult result = m_ResponseManager.GetReportReceiveResult(responseXml);
            return result;
        }

        /// <summary>
        /// 结果删除
        /// </summary>
        /// <param name="myConfig"></param>
        public void StorageReportDelete(MStorageDownloadParam myConfig)
        {
            if (myConfig == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H000);
            MCenterReport request = m_RequestManager.CreateDownloadTempRequest(myConfig);
            // Switching both types to ReportDele turns the shared download-style request into a
            // delete.
            request.ReportType = ReportTypes.ReportDele;
            request.BizActionType = ReportTypes.ReportDele;
            ReportMessager manager = CreateCommManager();
            string responseXml = manager.ReportComm(request);
            // The reply is read with a null second argument and nothing is returned, so the caller
            // only learns of failure through an exception.
            m_ResponseManager.ReadResponseXml(responseXml, null);
        }

        #endregion

        /// <summary>
        /// 创建通讯管理工具
        /// </summary>
        /// <returns></returns>
        private ReportMessager CreateCommManager()
        {
            // A new manager per call copies the current Proxy, BaseUrl and CommAuth, so changes to
            // those properties apply from the next call on.
            ReportMessager manager = new ReportMessager();
            manager.Proxy = this.Proxy;
            manager.BaseUrl = this.BaseUrl;
            manager.CommAuth = this.CommAuth;
            return manager;
        }


        #region 接口实现

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override object Send(IBizMessage model)
        {
            // The as-cast yields null for both a null model and a model of another type, and both
            // end in the same CenterException.
            MCenterReport myReport = model as MCenterReport;
            if (myReport == null)
                throw new CenterException(Properties.Resources.H003, ExceptionTypes.ArgumentNull);

            StorageReportUpload(myReport);
            // Returns a boxed true once the upload has completed without throwing.
            return true;
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public override object Receive(IBizCondition sender)
        {
            // Only an MStorageDownloadParam is accepted; the download result is returned as an
            // object.
            MStorageDownloadParam myParam = sender as MStorageDownloadParam;
            if (myParam == null)
                throw new CenterException(Properties.Resources.H004, ExceptionTypes.ArgumentNull);
            MCenterResult result = StorageReportDownload(myParam);

            return result;
        }
        #endregion
    }
}
