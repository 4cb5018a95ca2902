namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 日期格式
    /// </summary>
    public enum DateFormats
    {
        /// <summary>
        /// 仅日期
        /// </summary>
        Date = 0,
        /// <summary>
        /// 加时分
        /// </summary>
        TakeMinute
    }
}
