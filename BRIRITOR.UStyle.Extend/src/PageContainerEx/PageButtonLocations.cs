namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 页面按钮的位置
    /// </summary>
    public enum PageButtonLocations
    {
        /// <summary>
        /// 底部
        /// </summary>
        Bottom,

        /// <summary>
        /// 右上
        /// </summary>
        TopRight
    }
}
