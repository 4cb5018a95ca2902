namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 滚动条绘制接口
    /// </summary>
    public interface IScrollBarPaint
    {
        /// <summary>
        /// 绘制滚动条按钮
        /// </summary>
        /// <param name="e"></param>
        void OnPaintScrollBarArrow(ScrollBarArrowPaintEventArgs e);

        /// <summary>
        /// 绘制滚动条滑块
        /// </summary>
        /// <param name="e"></param>
        void OnPaintScrollBarThumb(ScrollBarThumbPaintEventArgs e);

        /// <summary>
        /// 绘制滚动条轨迹
        /// </summary>
        /// <param name="e"></param>
        void OnPaintScrollBarTrack(ScrollBarTrackPaintEventArgs e);
    }
}
