namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 为窗体使用的图片的绘制类型
    /// </summary>
    public enum FormImageAligns
    {
        /// <summary>
        /// 平铺到整个需要绘制的PictureBox上
        /// </summary>
        LeftTop = 1,
        /// <summary>
        /// 靠右上角无缝转跨两个PictureBox
        /// </summary>
        RightTop = 2,
    }
}
