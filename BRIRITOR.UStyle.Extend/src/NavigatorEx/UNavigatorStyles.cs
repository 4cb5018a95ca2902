namespace BRIRITOR.UStyle.NavigatorEx
{
    /// <summary>
    /// 导航模式
    /// </summary>
    public enum UNavigatorStyles
    {
        /// <summary>
        /// 标准
        /// </summary>
        Standard,

        /// <summary>
        /// 简化
        /// </summary>
        Simplify
    }
}
