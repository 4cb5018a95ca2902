namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 表明TabPage的状态
    /// </summary>
    public enum TabPageTypes
    {
        /// <summary>
        /// 标准
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 鼠标滑过
        /// </summary>
        Hover = 2,
        /// <summary>
        /// 选择
        /// </summary>
        Selected = 3
    }
}
