namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 窗体图片类型
    /// </summary>
    public enum FormImageTypes
    {
        /// <summary>
        /// 正常样式
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 伸展样式
        /// </summary>
        Stretch = 1,
    }
}
