/*
 * Offers create, query and delete operations on authority records at the center. Each operation
 * follows the same three steps: BCreateCenterRequest builds a request object, a freshly configured
 * ReportMessager sends it, and BCenterResponseDeal handles the response string. The request and
 * response helpers are created once in the constructor and reused on every call. A new
 * ReportMessager is built for each call from the current Proxy, BaseUrl and CommAuth, so CommAuth
 * must be set before any call. Send maps the generic messaging interface onto CreateAuth, and
 * Receive has no implementation.
 */
#region
using System;
using System.Collections.Generic;
using BRIRITOR.NetLibrary.Center2.Bll;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.Auth;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Properties; 
#endregion
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 权限管理通讯类
    /// </summary>
    public class AuthMessager : MessagerAbstract
    {
        #region 构造器
        //构造方法
        public AuthMessager()
        {
            // The constructor creates both helpers and nothing else assigns them, so every public
            // call on the same instance shares them.
            m_RequestManager = new BCreateCenterRequest();
            m_ResponseManager = new BCenterResponseDeal();
        }
        #endregion
        #region 私有变量
        /// <summary>
        /// Backing field for CommAuth. It stays null until assigned, and while it is null the
        /// property getter throws.
        /// </summary>
        private MCommAuth m_CommAuth;
        private BCreateCenterRequest m_RequestManager;
        private BCenterResponseDeal m_ResponseManager;
        #endregion
        #region 属性
        //Center通讯类型
        public override int CommType { get { return 31; } }
        //中心基础地址
        public string BaseUrl { get; set; }
        //身份验证信息
        public MCommAuth CommAuth
        {
            get
            {
                // Reading the property while it is unset throws a CenterException naming CommAuth.
                // Every center call therefore fails when the sender is built, after the request
                // object exists but before anything is sent.
                if (m_CommAuth == null) throw new CenterException(string.Empty, "CommAuth");
                return m_CommAuth;
            }
            set { m_CommAuth = value; }
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 创建权限
        /// </summary>
        public void CreateAuth(MBizAuthInfo myConfig)
        {
            if (myConfig == null) throw new CenterException(ExceptionTypes.Argument, "myConfig");
            //1.创建请求
            MCenterReport myRequest = m_RequestManager.CreateAuthRequest(myConfig);
            //2.访问中心
            ReportMessager myComm = CreateCommManager();
            // The raw response text is passed on as it is, and the response helper does all the
            // interpretation.
            string sResponseMsg = myComm.ReportComm(myRequest);
            //3.处理响应
            m_ResponseManager.ReadResponseXml(sResponseMsg, null);
        }
        /// <summary>
        /// 查询权限
        /// </summary>
        public List<MBizAuthInfo> QueryAuthInfo(MBizAuthParam myConfig)
        {
            if (myConfig == null) throw new CenterException(ExceptionTypes.Argument, "myConfig");
            //1.创建请求
            MCenterReport myRequest = m_RequestManager.CreateAuthQueryRequest(myConfig);
            //2.访问中心
            ReportMessager myComm = CreateCommManager();
            string sResponseMsg = myComm.ReportComm(myRequest);
            //3.处理响应
            List<MBizAuthInfo> myAuths = m_ResponseManager.FormatAuthQueryResult(sResponseMsg);
            return myAuths;
        }
        /// <summary>
        /// 删除权限
        /// </summary>
        public void DeleteAuth(string authId, AuthApps authApp)
        {
            // Null and empty ids are both rejected before a request is built.
            if (string.IsNullOrEmpty(authId)) throw new CenterException(ExceptionTypes.Argument, "authId");
            //1.创建请求
            MCenterReport myRequest = m_RequestManager.CreateAuthDeleteRequest(authId, authApp);
            //2.访问中心
            ReportMessager myComm = CreateCommManager();
            string sResponseMsg = myComm.ReportComm(myRequest);
            //3.处理响应
            m_ResponseManager.ReadResponseXml(sResponseMsg, null);
        }
        #endregion
        #region 私有方法
        //创建您信息发送的通讯组件
        private ReportMessager CreateCommManager()
        {
            // A new sender is built for each call, so later changes to Proxy, BaseUrl or CommAuth
            // take effect on the next operation.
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
            MBizAuthInfo myAuth = model as MBizAuthInfo;
            // The as-cast yields null for null input and for any model that is not an
            // MBizAuthInfo, so both are rejected as argument errors.
            if (myAuth == null) throw new CenterException(Resources.H003, ExceptionTypes.Argument);
            CreateAuth(myAuth);
            // Returns true once CreateAuth returns without throwing; no result from the center is
            // passed back.
            return true;
        }
        /// <summary>
        /// Returns null for every condition, because this messager has no receive path.
        /// </summary>
        public override object Receive(IBizCondition sender)
        {
            //不支持接收
            return null;
        }
        #endregion
    }

    /// <summary>
    /// Center2异常
    /// </summary>
    public class CenterException : CommException
    {
        #region 构造器
        /// <summary>
        /// 异常构造0
        /// </summary>
        public CenterException(ExceptionTypes type, string argument) : base(type, argument) { }
        /// <summary>
        /// 异常构造1
        /// </summary>
        public CenterException(string objectName, string attributeName) : base(objectName, attributeName) { }
        /// <summary>
        /// 异常构造2
        /// </summary>
        public CenterException(string message, ExceptionTypes type) : base(message, type) { }
        /// <summary>
        /// 异常构造3
        /// </summary>
        public CenterException(string message, Exception ex, ExceptionTypes type) : base(message, ex, type) { }
        #endregion
    }
}
