namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 控件的状态定义
    /// </summary>
    public enum ControlStates
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 鼠标停留
        /// </summary>
        Hover = 2,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        Pressed = 3,
        /// <summary>
        /// 定位
        /// </summary>
        Focused = 4
    }
}
