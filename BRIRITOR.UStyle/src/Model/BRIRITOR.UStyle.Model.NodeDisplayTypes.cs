namespace BRIRITOR.UStyle.Model {
    /// <summary>
    /// 树结点显示类型
    /// </summary>
    public enum NodeDisplayTypes {
        /// <summary>
        /// 显示文字
        /// </summary>
        Text = 0,
        /// <summary>
        /// 显示代码+文字
        /// </summary>
        CodeAndText = 1,
        /// <summary>
        /// 显示为自定义
        /// </summary>
        Custom = 2
    }
}
