namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 项目类型
    /// </summary>
    public enum PageItemTypes
    {
        /// <summary>
        /// 按钮
        /// </summary>
        Button,

        /// <summary>
        /// 文本
        /// </summary>
        Label
    }
}
