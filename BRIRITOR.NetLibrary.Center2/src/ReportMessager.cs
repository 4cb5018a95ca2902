/*
 * Sends report requests to a center service over HTTP and turns the replies into results. The
 * operations are send, receive, count, delete and a raw custom request. Each public method checks
 * its argument, then hands BeginComm two lambdas: one builds the HTTP message through the request
 * manager, the other parses the reply text into a local that the method returns. BeginComm chooses
 * the URL suffix from the request type, posts the message, logs both the request and the reply,
 * and records either completion or an exception state on the base class. CommAuth must be assigned
 * before it is read, or the getter throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using BRIRITOR.NetLibrary;
using BRIRITOR.NetLibrary.Center2.Bll;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Http;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 报告类通讯实现类
    /// </summary>
    public class ReportMessager : MessagerAbstract
    {
        /// <summary>
        /// 通讯验证信息
        /// </summary>
        MCommAuth m_CommAuth;
        /// <summary>
        /// Builds the HTTP message for each request kind, with this instance passed in. This field
        /// and the response manager below are created once in the constructor and reused by every
        /// call on this instance.
        /// </summary>
        BCreateCenterRequest m_RequestManager;
        /// <summary>
        /// Parses reply text into results, counts or receive results, depending on which public
        /// method is running.
        /// </summary>
        BCenterResponseDeal m_ResponseManager;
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
                // Reading this before a value is assigned throws AttributeNull rather than returning
                // null.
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
        /// 初始化ReportMessager
        /// </summary>
        public ReportMessager()
            : base()
        {
            m_RequestManager = new BCreateCenterRequest();
            m_ResponseManager = new BCenterResponseDeal();
        }

        /// <summary>
        /// 通讯类型
        /// </summary>
        public override int CommType
        {
            get
            {
                // Fixed value for every ReportMessager; StorageMessager returns 35 instead.
                return 32;
            }
        }

        /// <summary>
        /// 发报告通讯方法
        /// </summary>
        /// <param name="messageList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MCenterResult SendReport(params MCenterReport[] messageList)
        {
            if (messageList == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H002);

            // Stays null when BeginComm finishes without the response lambda having run, and the
            // caller then gets null.
            MCenterResult myResult = null;
            //开始通讯
            BeginComm(CommRequestTypes.Send,
                () =>
                {
                    return m_RequestManager.CreateSendReportRequest(this, messageList);
                },
                (myResponseReport) =>
                {
                    // The null second argument means no extra node reader is used.
                    // StorageSpaceQuery passes one to pull child values out of the reply.
                    myResult = m_ResponseManager.ReadResponseXml(myResponseReport, null);
                    return myResult;
                });

            return myResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MCenterResult ReceiveReport(params MCenterQuery[] paramList)
        {
            if (paramList == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H006);

            MCenterResult myResult = null;
            //开始通讯
            BeginComm(CommRequestTypes.Receive,
                () =>
                {
                    return m_RequestManager.CreateReceiveReportRequest(this, paramList);
                },
                (myResponseReport) =>
                {
                    // Receiving uses its own parser, GetReportReceiveResult, rather than
                    // ReadResponseXml.
                    myResult = m_ResponseManager.GetReportReceiveResult(myResponseReport);
                    return myResult;
                });

            return myResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetReportCount(params MCenterQuery[] paramList)
        {
            if (paramList == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H006);

            // -1 is what the caller receives when the response lambda never assigns a count.
            int myTotalCount = -1;
            //开始通讯
            BeginComm(CommRequestTypes.Query,
                () =>
                {
                    // Uses the same request builder as ReceiveReport. Only the Query request type,
                    // and with it the URL suffix, and the count parsing differ.
                    return m_RequestManager.CreateReceiveReportRequest(this, paramList);
                },
                (myResponseReport) =>
                {
                    myTotalCount = m_ResponseManager.GetQueryCount(myResponseReport);
                    return myTotalCount;
                });

            return myTotalCount;
        }

        /// <summary>
        /// 删除报告
        /// </summary>
        /// <param name="paramList"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteReport(List<MCenterDelete> paramList)
        {
            // The argument is a List rather than a params array, so callers must build the list
            // themselves.
            if (paramList == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H006);

            MCenterResult myResult = null;
            //开始通讯
            BeginComm(CommRequestTypes.Delete,
                () =>
                {
                    return m_RequestManager.CreateDeleteReportRequest(this, paramList);
                },
                (myResponseReport) =>
                {
                    // The reply is parsed the same way as in SendReport.
                    myResult = m_ResponseManager.ReadResponseXml(myResponseReport, null);
                    return myResult;
                });
        }

        /// <summary>
        /// 实现通讯的方法
        /// </summary>
        /// <param name="myMessage"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReportComm(MCenterReport myMessage)
        {
            if (myMessage == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, StringX.H007);

            // Returns the raw reply text unparsed. StorageMessager parses this string itself for
            // storage query, delete and space calls.
            string myResult = string.Empty;
            //开始通讯
            BeginComm(CommRequestTypes.Custom,
                () =>
                {
                    // The Custom type maps to its own URL suffix, so every storage operation
                    // routed through here goes to the same endpoint.
                    return m_RequestManager.CreateCustomParams(this, myMessage);
                },
                (myResponseReport) =>
                {
                    myResult = myResponseReport;
                    return myResponseReport;
                });

            return myResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginComm(CommRequestTypes myRequestType, ReportCommInitEventHandle initMethod,
            ReportCommDealEventHandle responseMethod)
        {
            //通讯类型
            string myKeyWord = myRequestType.ToString();
            // Every failure goes to SetExceptionState. CenterException and CommException are
            // passed as they are. Anything else is wrapped as Comm, with the original kept as
            // the inner exception. Callers read their results from captured locals, which keep
            // their starting values when the response handler never runs.
            try
            {
                // State moves from Init to Start, then to ResponseDeal only when a
                // response handler is given, and finally to complete.
                base.State = CommStates.Init;
                //创建报文
                MHttpMessage myMessage = initMethod();
                //创建通讯方法
                HttpMessager myManager = new HttpMessager();
                // BaseUrl and the suffix are joined with no separator, so BaseUrl must already end
                // where the suffix begins. A null BaseUrl concatenates as empty. An unmapped
                // request type throws here, after initMethod has already built the message.
                myManager.URL = this.BaseUrl + this.CreateUrlSuffix(myRequestType);
                myManager.IsUrlDecode = false;
                myManager.Proxy = this.Proxy;
                // UTF8Encoding(false) writes no byte order mark at the start of the body.
                myManager.Encoding = new System.Text.UTF8Encoding(false);
                base.State = CommStates.Start;
                //记录日志
                base.WriteCommDebugLog(StepTypes.SendRequest, myMessage.Body, myKeyWord);
                //开始创建发送报文
                object myDebugData = null;
                // When there is no response lambda, this stays null and SetCommComplete receives
                // null.
                string myResponseReport = myManager.StartRequest(myMessage);

                base.WriteCommDebugLog(StepTypes.SendResponse, myResponseReport, myKeyWord);
                if (responseMethod != null)
                {
                    base.State = CommStates.ResponseDeal;
                    //开始读取回复信息
                    myDebugData = responseMethod(myResponseReport);
                }
                //最后设置通讯结果状态值
                base.SetCommComplete(myDebugData);
            }
            catch (CenterException myException)
            {
                base.SetExceptionState(myException, true, myKeyWord);
            }
            catch (CommException myException)
            {
                base.SetExceptionState(myException, true, myKeyWord);
            }
            catch (Exception myError)
            {
                // The wrapper reuses the original message text, so the reported message matches
                // the underlying error.
                CenterException thisException = new CenterException(
                    myError.Message, myError, ExceptionTypes.Comm);
                base.SetExceptionState(thisException, true, myKeyWord);
            }
        }

        /// <summary>
        /// 通讯类型
        /// </summary>
        /// <param name="requestType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateUrlSuffix(CommRequestTypes requestType)
        {
            // Each request type maps to its own URL suffix. A type without a case here throws
            // FormatException before anything is sent, so new request types need an entry.
            switch (requestType)
            {
                case CommRequestTypes.Send://行为报送通讯
                    return StringX.R005;
                case CommRequestTypes.Query:
                    return StringX.R003;
                case CommRequestTypes.Receive://报告获取通讯
                    return StringX.R001;
                case CommRequestTypes.Delete:
                    return StringX.R007;
                case CommRequestTypes.Custom:
                    return StringX.R009;
                default:
                    throw new CenterException(ExceptionTypes.FormatException, StringX.H003);
            }
        }

        #region 拦截器调用方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Send(IBizMessage model)
        {
            // Any model that is not an MCenterReport, including null, is rejected with
            // ArgumentNull.
            MCenterReport myModel = model as MCenterReport;
            if (myModel == null)
                throw new CenterException(Properties.Resources.H003, ExceptionTypes.ArgumentNull);
            SendReport(myModel);
            // Returns true whenever SendReport comes back without throwing. The MCenterResult it
            // produced is not passed on.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object Receive(IBizCondition sender)
        {
            // Any condition that is not an MCenterQuery, including null, is rejected with
            // ArgumentNull.
            MCenterQuery paramObj = sender as MCenterQuery;
            if (paramObj == null)
                throw new CenterException(Properties.Resources.H004, ExceptionTypes.ArgumentNull);

            // Wraps the single query into the params array that ReceiveReport expects.
            MCenterResult myResult = ReceiveReport(paramObj);
            return myResult;
        }
        #endregion
    }
}
