namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 双字节输入模式
    /// </summary>
    public enum DoubleByteControlModes
    {
        /// <summary>
        /// 没有限制(默认值)
        /// </summary>
        None = 0,

        /// <summary>
        /// 禁止输入双字节
        /// </summary>
        DisAllow = 1,

        /// <summary>
        /// 如果输入双字节，自动替换为单字节
        /// </summary>
        AutoTransform = 2
    }
}
