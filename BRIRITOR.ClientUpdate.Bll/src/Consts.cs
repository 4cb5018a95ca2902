namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 常量
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// 策略文件名
        /// </summary>
        public const string PolicyFileName = "Client.xml";

        /// <summary>
        /// 提示信息
        /// </summary>
        internal static class ConstsMsg
        {
            /// <summary>
            /// 未知错误
            /// </summary>
            public const string Unkown = "Unkown";
        }
    }
}
