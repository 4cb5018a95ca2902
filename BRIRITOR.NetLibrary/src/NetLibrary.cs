using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
namespace BRIRITOR.NetLibrary
{
    #region 异常
    /// <summary>
    /// 通讯异常处理代理
    /// </summary>
    public delegate void CommExceptionEventHandle(CommException ex);
    /// <summary>
    /// 认证查询完成事件代理
    /// </summary>
    public delegate void EndCommEventHandle(INetMessager sender, object result);
    /// <summary>
    /// 通讯状态变更事件代理
    /// </summary>
    public delegate void CommStateEventHandle(INetMessager sender, CommStates state);
    /// <summary>
    /// 下载事件代理
    /// </summary>
    public delegate void DownloadEventHandle(BRIRITOR.NetLibrary.Download.Model.MFileInfo model);

    /// <summary>
    /// 异常类型
    /// </summary>
    public enum ExceptionTypes
    {
        /// <summary>
        /// Values are numbered explicitly, so a new member must take an unused number rather than
        /// shift the others. Zero is TypeLoadException, which is what a default-initialized field
        /// of this type reads as.
        /// </summary>
        TypeLoadException = 0,
        Argument = 1,
        ArgumentNull = 2,
        ArgumentOutOfRange = 3,
        AttributeNull = 4,
        FormatException = 5,
        /// <summary>
        /// 通讯异常
        /// </summary>
        Comm = 6,
        /// <summary>
        /// 业务处理异常
        /// </summary>
        BizDeal = 7
    }
    #endregion
    #region 通讯方式
    /// <summary>
    /// Passed to CommDebugEventHandler to mark which stage of an exchange a debug message belongs
    /// to.
    /// </summary>
    public enum StepTypes
    {
        /// <summary>
        /// 发送请求
        /// </summary>
        SendRequest = 0,
        /// <summary>
        /// 处理响应结果
        /// </summary>
        SendResponse = 1,
        /// <summary>
        /// 异常
        /// </summary>
        Exception = 2
    }
    /// <summary>
    /// Send posts its data in the request body. Query, Delete and Custom submit by GET, so their
    /// parameters travel in the URL.
    /// </summary>
    public enum CommRequestTypes
    {
        /// <summary>
        /// 通用数据交换,POST方式
        /// </summary>
        Send = 0,
        /// <summary>
        /// 接收文件
        /// </summary>
        Receive = 1,
        /// <summary>
        /// 用于查询，使用GET方式提交
        /// </summary>
        Query = 2,
        /// <summary>
        /// 用于删除，使用GET方式提交
        /// </summary>
        Delete = 3,
        /// <summary>
        /// 通用数据交换,GET方式提交
        /// </summary>
        Custom = 4
    }
    #endregion
    #region 广州取认证
    /// <summary>
    /// 代理，通讯过程
    /// </summary>
    public delegate void CommDebugEventHandler(MessagerAbstract sender, StepTypes stepType, string stepKeywork, object msg);
    /// <summary>
    /// 格式内容类型
    /// </summary>
    public enum DataActionTypes
    {
        /// <summary>
        /// The values run from 0 to 7 with explicit numbers. The meaning of response and request
        /// depends on the platform, so the number alone does not say which reading applies.
        /// </summary>
        I = 0,//增
        D = 1,//删
        IU = 2,//增量更新
        S = 3,//首次全量
        IUI = 4,//标识增量更新
        SI = 5,//标识首次全量
        //在GRC平台，响应
        //在CNCIS平台，表示装片信息
        response = 6,
        //在GRC平台，请求
        //在CNCIS平台，表示申请信息
        request = 7
    }
    #endregion

    /// <summary>
    /// 通讯对象
    /// </summary>
    public interface INetMessager
    {
        /// <summary>
        /// Handlers get the sender as INetMessager, so one handler can serve several instances and
        /// tell them apart by Tag. The result is untyped and must be cast by the handler.
        /// </summary>
        event EndCommEventHandle AfterCompleted;
        event CommExceptionEventHandle AfterException;
        event CommStateEventHandle AfterStateChanged;
        /// <summary>
        /// 通讯方式
        /// </summary>
        int CommType { get; }
        /// <summary>
        /// 获取通讯消息的编码方式，默认为UTF-8
        /// </summary>
        Encoding Encoding { get; set; }
        MNetProxy Proxy { get; set; }
        /// <summary>
        /// 通讯当前状态
        /// </summary>
        CommStates State { get; }
        /// <summary>
        /// 异常信息
        /// </summary>
        CommException Exception { get; }
        /// <summary>
        /// 引用的用户数值
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// 根据指定地址上传数据
        /// </summary>
        object Send(IBizMessage model);
        /// <summary>
        /// 根据指定地址下载数据
        /// </summary>
        object Receive(IBizCondition sender);
    }

    /// <summary>
    /// 业务消息体
    /// </summary>
    public interface IBizMessage
    {
        /// <summary>
        /// 消息内容
        /// </summary>
        byte[] Body { get; set; }
        /// <summary>
        /// 引用对象
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// 获取通讯的地址信息
        /// </summary>
        string GetCommConfig();
    }
    /// <summary>
    /// 业务查询参数
    /// </summary>
    public interface IBizCondition
    {
        /// <summary>
        /// 引用对象
        /// </summary>
        object Tag { get; set; }
        /// <summary>
        /// 获取通讯的地址信息
        /// </summary>
        string GetCommConfig();
    }

    #region 代理参数
    /// <summary>
    /// 取证书事件
    /// </summary>
    public delegate BRIRITOR.NetLibrary.Cert.MCertInfo GetCertEventHandle(INetMessager sender);

    /// <summary>
    /// Reports the outcome of a proxy test as a message plus a pass/fail flag.
    /// </summary>
    public delegate void ProxyTestEventHandle(string msg, bool result);
    /// <summary>
    /// 代理方式
    /// </summary>
    public enum ProxyTypes
    {
        /// <summary>
        /// 不使用代理
        /// </summary>
        NoProxy = 0,
        /// <summary>
        /// 使用IE代理
        /// </summary>
        IEProxy = 1,
        /// <summary>
        /// 使用自定义地址
        /// </summary>
        CustomProxy = 2
    }
    /// <summary>
    /// None is zero, so a default value reads as not initialized. Exception follows Complete in
    /// numbering, but it is a separate end state, not a later step.
    /// </summary>
    public enum CommStates
    {
        /// <summary>
        /// 未初使状态
        /// </summary>
        None = 0,
        /// <summary>
        /// 初始完成
        /// </summary>
        Init = 1,
        /// <summary>
        /// 通讯开始
        /// </summary>
        Start = 2,
        /// <summary>
        /// 对结果进行处理
        /// </summary>
        ResponseDeal = 3,
        /// <summary>
        /// 通讯结束
        /// </summary>
        Complete = 4,
        /// <summary>
        /// 出现异常
        /// </summary>
        Exception = 5
    }
    #endregion
}
