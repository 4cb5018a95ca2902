namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 边框圆角
    /// </summary>
    public enum BorderRoundTypes
    {
        /// <summary>
        /// 无圆角
        /// </summary>
        None = 0,
        /// <summary>
        /// Top Left 圆角
        /// </summary>
        TopLeft = 1,
        /// <summary>
        /// Top Right 圆角
        /// </summary>
        TopRight = 2,
        /// <summary>
        /// Bottom Left 圆角
        /// </summary>
        BottomLeft = 4,
        /// <summary>
        /// Bottom Right 圆角
        /// </summary>
        BottomRight = 8,
        /// <summary>
        /// 左圆角
        /// </summary>
        Left = TopLeft | BottomLeft,
        /// <summary>
        /// 右圆角
        /// </summary>
        Right = TopRight | BottomRight,
        /// <summary>
        /// 上圆角
        /// </summary>
        Top = TopLeft | TopRight,
        /// <summary>
        /// 下圆角
        /// </summary>
        Bottom = BottomLeft | BottomRight,
        /// <summary>
        /// 所有角圆角
        /// </summary>

        All = Left | Right | Top | Bottom,
    }
}
