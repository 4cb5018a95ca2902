namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 存储中心认证信息中的签名取值
    /// </summary>
    internal static class MCASign
    {
        /// <summary>
        /// 请求的来源类型
        /// </summary>
        internal static class SourceTypes
        {
            /// <summary>
            /// 备份恢复程序
            /// </summary>
            internal const string Recovery = "Recovery";
        }
    }
}
