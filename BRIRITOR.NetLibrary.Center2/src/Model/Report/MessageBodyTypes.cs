namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 消息体格式
    /// </summary>
    public enum MessageBodyTypes
    {
        /// <summary>
        /// 文本
        /// </summary>
        String = 0
    }
}
