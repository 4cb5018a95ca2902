namespace BRIRITOR.Log.Model
{
    /// <summary>
    /// 日志文件的创建方式
    /// </summary>
    public enum FileCreateTypes
    {
        /// <summary>
        /// 每个业务标记一个日志文件
        /// </summary>
        Single,
        /// <summary>
        /// 按天创建日志文件
        /// </summary>
        OfDay
    }
}
