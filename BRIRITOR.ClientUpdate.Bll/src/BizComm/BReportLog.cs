/*
 * Writes the request and response bodies of the update exchange to a file log through one shared
 * BLogOperatorOfFile, configured once in the static constructor. Each write also carries the
 * caller's configuration text.
 */
using System.Text;
using BRIRITOR.NetLibrary;
using BRIRITOR.Log;

namespace BRIRITOR.ClientUpdate.Bll.BizComm
{
    /// <summary>
    /// 报表日志写入
    /// </summary>
    internal static class BReportLog
    {
        /// <summary>
        /// 处理对象
        /// </summary>
        private static BLogOperatorOfFile m_LogManager;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        static BReportLog()
        {
            // The static constructor runs before either method is first used, so the shared log
            // object is configured before any write.
            m_LogManager = new BLogOperatorOfFile();

            m_LogManager.SupportDebugConfig = true;
            m_LogManager.BizMark = "ClientUpdate";
        }
        #endregion

        /// <summary>
        /// 写入请求报文
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myBody"></param>
        public static void AddRequestLog(
            string myConfig
            , byte[] myBody)
        {
            m_LogManager.WriteWordLog(
                "Request:", "请求报文", myBody, myConfig);
            return;
        }

        /// <summary>
        /// 写入响应报文
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myResponse"></param>
        public static void AddResponseLog(
            string myConfig
            , string myResponse)
        {
            // The log writer takes bytes, so the response text is UTF-8 encoded first; a null
            // response makes GetBytes throw.
            byte[] responseByte = Encoding.UTF8.GetBytes(myResponse);
            m_LogManager.WriteWordLog(
                "Response:", "响应报文", responseByte, myConfig);
            return;
        }
    }
}
