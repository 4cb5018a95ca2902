/*
 * Requests update information for the whole client, for the software only, or for a single tool,
 * and parses the reply into an MUpgradeInfo through a shared BReportManage. Each public method
 * reads BConfigInfo to pick a route. In the enterprise edition on a client that is not the main
 * one, the reply text comes from BConfigInfo.ClientHelper. In every other case, a body built by
 * BReportManage is posted over HTTP to the configured upgrade URL, and the request and reply are
 * logged around the call. Both routes hand their string to the same parser.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.NetLibrary.Http;
using BRIRITOR.NetLibrary;
using BRIRITOR.Log;
using BRIRITOR.Common.Security;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.Bll.BizComm
{
    /// <summary>
    /// 升级的客户端主入口
    /// </summary>
    internal class BUpgradeComm
    {
        /// <summary>
        /// 报表管理
        /// </summary>
        private BReportManage m_ReportManager;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BUpgradeComm()
        {
            // One report manager per instance both builds the request bodies and parses the
            // replies.
            this.m_ReportManager = new BReportManage();
        }

        #region 升级响应
        /// <summary>
        /// 升级响应
        /// </summary>
        public MUpgradeInfo UpgradeResponse(
            StartModes requestMode
            , MAppConfig myConfig)
        {
            string strResponse = null;
            // All three public methods use this rule: the unified route is taken only when
            // EnterpriseEditon is true and IsMainClient is false. For example, EnterpriseEditon
            // true with IsMainClient true still uses the standard HTTP request.
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon
                && (!BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient))
            {
                /* 统一平台加入 */
                strResponse = this.GetRequestOfUnified(myConfig);
            }
            else
            {
                strResponse = this.GetRequestOfStandard(requestMode, myConfig);
            }
            // Whichever route ran, its string goes to the same parser, so the unified helper's
            // text is read exactly like an HTTP reply.
            MUpgradeInfo myInfo = this.m_ReportManager.GetUpgradeInfo(strResponse);
            return myInfo;
        }
        #endregion

        #region SoftwareUpgradeResponse 软件升级响应
        /// <summary>
        /// 软件升级响应
        /// </summary>
        public MUpgradeInfo SoftwareUpgradeResponse(MAppConfig myConfig)
        {
            string strResponse = null;
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon
                && (!BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient))
            {
                /* 统一平台加入 */
                strResponse = this.GetSoftwareRequestOfUnified(myConfig);
            }
            else
            {
                strResponse = this.GetSoftwareRequestOfStandard(myConfig);
            }
            MUpgradeInfo myInfo = this.m_ReportManager.GetUpgradeInfo(strResponse);
            return myInfo;
        }
        #endregion

        #region ToolUpgradeResponse 工具升级响应
        /// <summary>
        /// 工具升级响应
        /// </summary>
        public MUpgradeInfo ToolUpgradeResponse(
            string toolId
            , MAppConfig myConfig)
        {
            // This check runs before a route is chosen, so a null or empty id fails with an
            // Argument exception before any request is built or logged.
            if (String.IsNullOrEmpty(toolId))
            {
                throw new ClientUpdateException(ExceptionTypes.Argument, "您指定的工具ID为空，不能执行工具升级。");
            }
            string strResponse = null;
            if (BConfigInfo.UnifiedSetting.EnterpriseEditon
                && (!BConfigInfo.MainAppConfig.BizRunConfig.IsMainClient))
            {
                /* 统一平台加入 */
                strResponse = this.GetToolRequestOfUnified(
                    toolId, myConfig);
            }
            else
            {

                strResponse = this.GetToolRequestOfStandard(
                    toolId, myConfig);
            }
            MUpgradeInfo myInfo = this.m_ReportManager.GetUpgradeInfo(strResponse);
            // SoftwareName takes the first tool's AssemblyName. With a null or empty tool list,
            // SoftwareName keeps whatever the parser set.
            if ((myInfo.Tools != null)
                && (myInfo.Tools.Count > 0))
            {
                myInfo.SoftwareName = myInfo.Tools[0].AssemblyName;
            }

            return myInfo;
        }
        #endregion

        #region private

        #region GetRequestOfStandard
        /// <summary>
        /// 请求获取数据(独立版本)
        /// </summary>
        /// <returns>返回的服务器响应文本内容</returns>
        private string GetRequestOfStandard(StartModes requestMode, MAppConfig myConfig)
        {
            // The steps run in order: build the body, build the HTTP client, render its settings
            // for the log, log the request, send, then log the reply. Because the request is
            // logged before sending, it is recorded even if StartRequest throws; the reply is
            // logged only after a normal return.
            MHttpMessage myMessage = this.CreateRequestParams(requestMode, myConfig);
            HttpMessager myHttp = this.CreateCommManager(myConfig);

            string HttpConfig = string.Empty;
            // The settings text is computed once and reused for both the request and the response
            // entries, so both carry the same header.
            HttpConfig = this.CreateCommConfigLog(myHttp);

            //写报文
            BReportLog.AddRequestLog(HttpConfig, myMessage.Body);

            //执行
            string response = myHttp.StartRequest(myMessage);

            //写接收到的报文
            BReportLog.AddResponseLog(HttpConfig, response);

            return response;
        }
        #endregion

        #region GetToolRequestOfStandard
        /// <summary>
        /// 请求工具升级(独立版本)
        /// </summary>
        /// <param name="toolId"></param>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private string GetToolRequestOfStandard(string toolId, MAppConfig myConfig)
        {
            // Same sequence as GetRequestOfStandard, with a body that names a single tool.
            MHttpMessage myMessage = this.CreateToolRequestParams(toolId, myConfig);
            HttpMessager myHttp = this.CreateCommManager(myConfig);

            string HttpConfig = string.Empty;
            HttpConfig = this.CreateCommConfigLog(myHttp);

            //写报文
            BReportLog.AddRequestLog(HttpConfig, myMessage.Body);

            //执行
            string response = myHttp.StartRequest(myMessage);

            //写接收到的报文
            BReportLog.AddResponseLog(HttpConfig, response);

            return response;
        }
        #endregion

        #region GetSoftwareRequestOfStandard
        /// <summary>
        /// 请求获取数据(独立版本)
        /// </summary>
        /// <returns></returns>
        private string GetSoftwareRequestOfStandard(MAppConfig myConfig)
        {
            // Same sequence again, with a body for the software-only upgrade.
            MHttpMessage myMessage = this.CreateSoftwareRequestParams(myConfig);
            HttpMessager myHttp = this.CreateCommManager(myConfig);

            string HttpConfig = string.Empty;
            HttpConfig = this.CreateCommConfigLog(myHttp);

            //写报文
            BReportLog.AddRequestLog(HttpConfig, myMessage.Body);

            //执行
            string response = myHttp.StartRequest(myMessage);

            //写接收到的报文
            BReportLog.AddResponseLog(HttpConfig, response);

            return response;
        }
        #endregion

        #region CreateRequestParams
        /// <summary>
        /// 生成它请求的报文
        /// </summary>
        /// <returns></returns>
        private MHttpMessage CreateRequestParams(StartModes requestMode, MAppConfig myConfig)
        {
            MHttpMessage myMessage = new MHttpMessage();

            // Only Body is set here; URL, proxy and encoding come from the HttpMessager built by
            // CreateCommManager.
            myMessage.Body = this.m_ReportManager.CreateUpgradeRequest(requestMode, myConfig);

            return myMessage;
        }
        #endregion

        #region CreateToolRequestParams
        /// <summary>
        /// 生成工具升级请求
        /// </summary>
        /// <returns></returns>
        private MHttpMessage CreateToolRequestParams(string toolId, MAppConfig myConfig)
        {
            MHttpMessage myMessage = new MHttpMessage();

            myMessage.Body = this.m_ReportManager.CreateToolUpgradeRequest(toolId, myConfig);

            return myMessage;
        }
        #endregion

        #region CreateSoftwareRequestParams
        /// <summary>
        /// 生成升级请求
        /// </summary>
        /// <returns></returns>
        private MHttpMessage CreateSoftwareRequestParams(MAppConfig myConfig)
        {
            MHttpMessage myMessage = new MHttpMessage();

            myMessage.Body = this.m_ReportManager.CreateSoftwareUpgradeRequest(myConfig);

            return myMessage;
        }
        #endregion

        //'------------------------------
        //'生成网络通讯体

        #region CreateCommManager
        /// <summary>
        /// 生成通讯管理
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private HttpMessager CreateCommManager(MAppConfig myConfig)
        {
            // A new client is built for every request. The URL and proxy are copied from
            // MAppConfig, and the encoding is fixed to UTF-8, matching the UTF-8 conversion
            // BReportLog applies to the reply.
            HttpMessager myHttp = new HttpMessager();
            myHttp.URL = myConfig.UpgradeUrl;

            myHttp.Proxy = myConfig.Proxy;
            myHttp.Encoding = Encoding.UTF8;

            return myHttp;
        }
        #endregion

        #region CreateCommConfigLog
        /// <summary>
        /// 创建通讯配置日志
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private string CreateCommConfigLog(HttpMessager myConfig)
        {
            // Builds the header placed on each logged message. The URL is the first line; then,
            // only when a proxy is set, one labelled line follows for each proxy setting. The 100
            // is just the builder's starting capacity.
            StringBuilder myResult = new StringBuilder(100);

            myResult.AppendLine(myConfig.URL);
            if (myConfig.Proxy != null)
            {
                myResult.AppendFormat("代理方式:{0}\r\n", myConfig.Proxy.ProxyType.ToString());
                myResult.AppendFormat("代理地址:{0}\r\n", myConfig.Proxy.HostName);
                myResult.AppendFormat("代理端口:{0}\r\n", myConfig.Proxy.HostPort.ToString());
                myResult.AppendFormat("用户编码:{0}\r\n", myConfig.Proxy.UserId);
                // A non-empty password is written as six asterisks and a null or empty one as an
                // empty string, so the password text itself never enters the header.
                myResult.AppendFormat("用户密码:{0}\r\n", String.IsNullOrEmpty(myConfig.Proxy.Password) ? string.Empty : "******");
                myResult.AppendFormat("用户域:{0}\r\n", myConfig.Proxy.Domain);
                myResult.AppendFormat("代理验证:{0}\r\n", myConfig.Proxy.ProxyValidate.ToString());
            }

            string resultOut = myResult.ToString();
            // The whole header, URL included, is RC4-encrypted with a constant key string before
            // it is returned, so the log holds these settings only as ciphertext.
            RC4 rc = new RC4();
            resultOut = rc.Encrypt(resultOut, "YOUR_LOG_ENCRYPT_KEY");

            return resultOut;
        }
        #endregion

        #region GetRequestOfUnified
        /// <summary>
        /// 请求获取数据（统一版本）
        /// </summary>
        /// <returns></returns>
        private string GetRequestOfUnified(MAppConfig myConfig)
        {
            // Each unified method throws a Comm exception with resource text H_023 when
            // BConfigInfo.ClientHelper is null, before any parameters are built.
            if (BConfigInfo.ClientHelper == null)
            {
                throw new ClientUpdateException(
                    Properties.Resources.H_023, BRIRITOR.NetLibrary.ExceptionTypes.Comm);
            }

            MUnifiedParams myParam = new MUnifiedParams();
            myParam.AppType = myConfig.AppType;
            // The unified full check always sends NormalStart; the caller's requestMode is used
            // only on the standard route.
            myParam.StartMode = StartModes.NormalStart;
            myParam.ToolCollection = new List<string>();
            // A null tool collection still leaves an empty list rather than null. Otherwise each
            // configured tool adds its ToolId in list order.
            if (myConfig.ToolCollection != null)
            {
                myConfig.ToolCollection.ForEach(mySub => {
                    myParam.ToolCollection.Add(mySub.ToolId);
                });
            }

            // The helper's string is returned in place of a server reply; this route makes no HTTP
            // call and writes no BReportLog entry.
            string body = BConfigInfo.ClientHelper.GetUpgradeRequest(myParam);

            return body;
        }
        #endregion

        #region GetToolRequestOfUnified
        /// <summary>
        /// 请求工具升级数据（统一版本）
        /// </summary>
        /// <returns></returns>
        private string GetToolRequestOfUnified(
            string toolId
            , MAppConfig myConfig)
        {
            if (BConfigInfo.ClientHelper == null)
            {
                throw new ClientUpdateException(
                    Properties.Resources.H_023, BRIRITOR.NetLibrary.ExceptionTypes.Comm);
            }

            MUnifiedParams myParam = new MUnifiedParams();
            myParam.AppType = myConfig.AppType;
            // The one-element list holds toolId, which ToolUpgradeResponse has already checked is
            // not empty.
            myParam.StartMode = StartModes.OnlyUpgradeTool;
            myParam.ToolCollection = new List<string>();
            myParam.ToolCollection.Add(toolId);

            string body = BConfigInfo.ClientHelper.GetUpgradeRequest(myParam);

            return body;
        }
        #endregion

        #region GetSoftwareRequestOfUnified
        /// <summary>
        /// 请求获取软件升级数据（统一版本）
        /// </summary>
        /// <returns></returns>
        private string GetSoftwareRequestOfUnified(MAppConfig myConfig)
        {
            if (BConfigInfo.ClientHelper == null)
            {
                throw new ClientUpdateException(
                    Properties.Resources.H_023, BRIRITOR.NetLibrary.ExceptionTypes.Comm);
            }

            MUnifiedParams myParam = new MUnifiedParams();
            myParam.AppType = myConfig.AppType;
            // Unlike the other two unified requests, ToolCollection is not assigned here.
            myParam.StartMode = StartModes.OnlyUpgradeSelf;

            string body = BConfigInfo.ClientHelper.GetUpgradeRequest(myParam);

            return body;
        }
        #endregion
        #endregion
    }
}
