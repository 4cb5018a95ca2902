namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 报文常量
    /// </summary>
    internal static class Constant
    {
        /// <summary>
        /// 消息体格式(MCenterReport.MessageFormat 的取值)
        /// </summary>
        internal static class MessageFormat
        {
            /// <summary>
            /// 二进制：压缩后以Base64发送(文本为 MessageBodyTypes.String 即 "0")
            /// </summary>
            internal const string Binary = "1";
        }
    }
}
