namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 项目类型
    /// </summary>
    public enum PanelModes
    {
        /// <summary>
        /// 完整模式
        /// </summary>
        Full,

        /// <summary>
        /// 简单模式
        /// </summary>
        Simple
    }
}
