namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 下拉按钮状态：皮肤按钮图片（四段）中要绘制的段号
    /// </summary>
    internal static class DropButtonStatuses
    {
        /// <summary>
        /// 正常
        /// </summary>
        public const int Normal = 1;

        /// <summary>
        /// 按下
        /// </summary>
        public const int Down = 3;

        /// <summary>
        /// 禁用
        /// </summary>
        public const int Deny = 4;
    }
}
