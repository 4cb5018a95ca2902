namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 文本对齐方式
    /// </summary>
    public enum TextAligns
    {
        /// <summary>
        /// 靠左
        /// </summary>
        Left = 0,
        /// <summary>
        /// 居中
        /// </summary>
        Middle = 1,
        /// <summary>
        /// 靠右
        /// </summary>
        Right = 2
    }
}
