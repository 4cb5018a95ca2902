namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum PageButtonStyles
    {
        /// <summary>
        /// 按钮
        /// </summary>
        Button,

        /// <summary>
        /// 图像
        /// </summary>
        Image
    }
}
