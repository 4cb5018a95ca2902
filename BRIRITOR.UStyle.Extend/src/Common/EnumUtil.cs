namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 时间面板的格式
    /// </summary>
    internal static class EnumUtil
    {
        /// <summary>
        /// 时、分两位数字格式
        /// </summary>
        public const string DTFormatString = "00";
    }
}
