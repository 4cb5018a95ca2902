namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// UGroupBox绘制类型
    /// </summary>
    public enum UGroupBoxDrawTypes
    {
        /// <summary>
        /// 使用System样式，相当于WinForm的GroupBox
        /// </summary>
        System = 0,
        /// <summary>
        /// 线框样式
        /// </summary>
        LineBorder = 1,
        /// <summary>
        /// 区域样式
        /// </summary>
        RegionBorder = 2,
        /// <summary>
        /// 上横线样式
        /// </summary>
        TopLine = 3,
        /// <summary>
        /// 下横线样式
        /// </summary>
        BottomLine = 4,
        /// <summary>
        /// 明显的标题样式
        /// </summary>
        OnlyTitle = 5,
        /// <summary>
        /// 无
        /// </summary>
        None = 6,
    }
}
