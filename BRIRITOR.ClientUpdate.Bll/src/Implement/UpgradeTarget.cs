namespace BRIRITOR.ClientUpdate.Bll.Implement
{
    /// <summary>
    /// 升级对象(策略文件下载时区分主程序与工具)
    /// </summary>
    internal static class UpgradeTarget
    {
        /// <summary>
        /// 主程序
        /// </summary>
        public const int MainClient = 1;

        /// <summary>
        /// 工具
        /// </summary>
        public const int Tool = 2;
    }
}
