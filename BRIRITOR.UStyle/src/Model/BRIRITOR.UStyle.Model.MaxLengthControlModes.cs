namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// MaxLength控制模式
    /// </summary>
    public enum MaxLengthControlModes
    {
        /// <summary>
        /// 按标准,一个中文算一位
        /// </summary>
        Standard = 0,

        /// <summary>
        /// 按字符计算,一个中文算两位
        /// </summary>
        CharNum = 1
    }
}
