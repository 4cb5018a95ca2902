namespace BRIRITOR.Common.Log
{
    /// <summary>
    /// 日志类型。
    /// </summary>
    public enum LogTypes
    {
        /// <summary>
        /// 默认。
        /// </summary>
        Default = 0x00,

        /// <summary>
        /// 系统级别。
        /// </summary>
        System = 0x01,

        /// <summary>
        /// 记录到文件中。
        /// </summary>
        File = 0x02
    }
}
