namespace BRIRITOR.DataManage
{
    /// <summary>
    /// 启动参数与目录
    /// </summary>
    internal static class Constant
    {
        /// <summary>
        /// 第一个启动参数：正常启动（第二个参数为序列化的登录缓存）
        /// </summary>
        internal const string InnerSystemMode = "InnerSystemMode";

        /// <summary>
        /// 第一个启动参数：由其他程序调用（第二个参数为软件帐号的 MD5）
        /// </summary>
        internal const string OutterCVDLMode = "OutterCVDLMode";
        internal const string OutterTVDLMode = "OutterTVDLMode";
        internal const string OutterSVDLMode = "OutterSVDLMode";

        /// <summary>
        /// 启动主题所在目录（相对程序目录）
        /// </summary>
        internal const string ThemeDirectory = "Theme\\";
    }
}
