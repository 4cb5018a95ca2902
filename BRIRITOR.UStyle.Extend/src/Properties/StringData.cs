namespace BRIRITOR.UStyle.Properties
{
    /// <summary>
    /// 导航按钮的字体名
    /// </summary>
    internal static class StringData
    {
        /// <summary>
        /// 测量按钮文本宽度所用的字体
        /// </summary>
        public const string F_051 = "宋体";
    }
}
