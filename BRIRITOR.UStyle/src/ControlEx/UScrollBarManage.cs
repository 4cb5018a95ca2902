/*
 * Attaches to a scroll bar's window so that its messages pass through WndProc first. Mouse
 * messages update which part is hovered or pressed and invalidate the bar; each WM_PAINT first
 * runs the default painting, then, unless the SystemTheme style is active, draws the track, both
 * arrows and the thumb into a bitmap through the owner's IScrollBarPaint methods and copies it
 * over the window. Part rectangles are recomputed on every use from the client area,
 * SystemInformation sizes and the bar's Minimum, Maximum, LargeChange and Value. Dispose detaches
 * from the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 滚动条管理类：接管滚动条的绘制消息，按箭头、轨道和滑块的区域与鼠标状态，
    /// 交给滚动条的 IScrollBarPaint 成员绘制皮肤。
    /// </summary>
    internal class UScrollBarManage : NativeWindow, IDisposable
    {
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_MOUSELEAVE = 0x02A3;

        /// <summary>
        /// 所管理的滚动条
        /// </summary>
        private ScrollBar m_Owner;

        /// <summary>
        /// 鼠标所在的部分
        /// </summary>
        private ScrollBarClickTypes m_HoverType = ScrollBarClickTypes.None;

        /// <summary>
        /// 鼠标按下的部分
        /// </summary>
        private ScrollBarClickTypes m_ClickType = ScrollBarClickTypes.None;

        /// <summary>
        /// Reading owner.Handle creates the window if it does not exist yet, so messages are
        /// intercepted from the start.
        /// </summary>
        public UScrollBarManage(ScrollBar owner)
        {
            m_Owner = owner;
            AssignHandle(owner.Handle);
        }

        private Orientation Orientation
        {
            // Any owner that is not an HScrollBar is treated as vertical.
            get { return m_Owner is HScrollBar ? Orientation.Horizontal : Orientation.Vertical; }
        }

        #region 区域
        /// <summary>
        /// 前一个箭头（上或左）
        /// </summary>
        private Rectangle FirstArrowRect
        {
            get
            {
                Rectangle r = m_Owner.ClientRectangle;
                // Each arrow is capped at half the client length so the two never overlap: a
                // horizontal bar 30 pixels wide with 17-pixel system arrows gets 15-pixel arrows.
                if (Orientation == Orientation.Horizontal)
                    return new Rectangle(r.X, r.Y, Math.Min(SystemInformation.HorizontalScrollBarArrowWidth, r.Width / 2), r.Height);
                return new Rectangle(r.X, r.Y, r.Width, Math.Min(SystemInformation.VerticalScrollBarArrowHeight, r.Height / 2));
            }
        }

        /// <summary>
        /// 后一个箭头（下或右）
        /// </summary>
        private Rectangle SecondArrowRect
        {
            get
            {
                Rectangle r = m_Owner.ClientRectangle;
                Rectangle first = FirstArrowRect;
                if (Orientation == Orientation.Horizontal)
                    return new Rectangle(r.Right - first.Width, r.Y, first.Width, r.Height);
                return new Rectangle(r.X, r.Bottom - first.Height, r.Width, first.Height);
            }
        }

        /// <summary>
        /// 两箭头之间的轨道
        /// </summary>
        private Rectangle TrackRect
        {
            get
            {
                Rectangle first = FirstArrowRect, second = SecondArrowRect;
                if (Orientation == Orientation.Horizontal)
                    return Rectangle.FromLTRB(first.Right, first.Top, second.Left, first.Bottom);
                return Rectangle.FromLTRB(first.Left, first.Bottom, first.Right, second.Top);
            }
        }

        /// <summary>
        /// 滑块：长度按 LargeChange 占整个取值范围的比例，位置按 Value 在可滚动范围中的比例
        /// </summary>
        private Rectangle ThumbRect
        {
            get
            {
                Rectangle track = TrackRect;
                bool horizontal = Orientation == Orientation.Horizontal;
                int trackLength = horizontal ? track.Width : track.Height;
                // The range counts both ends: Minimum 0 and Maximum 99 give 100.
                int range = m_Owner.Maximum - m_Owner.Minimum + 1;
                // An empty thumb is neither painted nor hit by HitTest.
                if (range <= 0 || trackLength <= 0) return Rectangle.Empty;
                int minLength = horizontal ? SystemInformation.HorizontalScrollBarThumbWidth : SystemInformation.VerticalScrollBarThumbHeight;
                // The thumb is LargeChange's share of the track, raised to the system minimum and
                // capped at the track: a 200-pixel track, LargeChange 10 and range 100 give 20
                // pixels, or 17 if that share were smaller.
                int thumbLength = Math.Min(trackLength, Math.Max(minLength, trackLength * Math.Min(m_Owner.LargeChange, range) / range));
                int scrollRange = range - m_Owner.LargeChange;
                // Continuing the example, scrollRange is 90, so Value 45 places the thumb
                // (200-20)*45/90 = 90 pixels in; values past Minimum+scrollRange are clamped,
                // keeping the thumb inside the track.
                int offset = scrollRange <= 0 ? 0 : (trackLength - thumbLength) * Math.Min(m_Owner.Value - m_Owner.Minimum, scrollRange) / scrollRange;
                if (horizontal)
                    return new Rectangle(track.X + offset, track.Y, thumbLength, track.Height);
                return new Rectangle(track.X, track.Y + offset, track.Width, thumbLength);
            }
        }

        /// <summary>
        /// Arrows are tested first, and the thumb before the track, because the thumb lies inside
        /// the track.
        /// </summary>
        private ScrollBarClickTypes HitTest(Point p)
        {
            bool horizontal = Orientation == Orientation.Horizontal;
            if (FirstArrowRect.Contains(p)) return horizontal ? ScrollBarClickTypes.LeftArrow : ScrollBarClickTypes.TopArrow;
            if (SecondArrowRect.Contains(p)) return horizontal ? ScrollBarClickTypes.RightArrow : ScrollBarClickTypes.BottomArrow;
            if (ThumbRect.Contains(p)) return ScrollBarClickTypes.Thumb;
            if (TrackRect.Contains(p)) return ScrollBarClickTypes.Track;
            return ScrollBarClickTypes.None;
        }

        private ControlStates StateOf(ScrollBarClickTypes part)
        {
            // A pressed part shows as pressed even while hovered.
            if (m_ClickType == part) return ControlStates.Pressed;
            if (m_HoverType == part) return ControlStates.Hover;
            return ControlStates.Normal;
        }
        #endregion

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsAPI.WM_PAINT:
                    // The default painting runs first and the skin is drawn over it; returning
                    // here keeps the base from handling the message a second time.
                    base.WndProc(ref m);
                    if (SkinStyleManage.StyleType != StyleTypes.SystemTheme) PaintScrollBar();
                    return;
                case WM_MOUSEMOVE:
                    // Uses the current mouse position, mapped from screen to client coordinates,
                    // not the message parameter.
                    SetHoverType(HitTest(m_Owner.PointToClient(Control.MousePosition)));
                    break;
                case WM_MOUSELEAVE:
                    SetHoverType(ScrollBarClickTypes.None);
                    break;
                case WM_LBUTTONDOWN:
                    // Only records the pressed part; the message still reaches the base so the bar
                    // scrolls as usual.
                    m_ClickType = HitTest(m_Owner.PointToClient(Control.MousePosition));
                    m_Owner.Invalidate();
                    break;
                case WM_LBUTTONUP:
                    m_ClickType = ScrollBarClickTypes.None;
                    m_Owner.Invalidate();
                    break;
            }
            base.WndProc(ref m);
        }

        private void SetHoverType(ScrollBarClickTypes hoverType)
        {
            // Skipping unchanged parts avoids a repaint on every move within the same part.
            if (m_HoverType == hoverType) return;
            m_HoverType = hoverType;
            m_Owner.Invalidate();
        }

        /// <summary>
        /// 依次绘制轨道、两个箭头和滑块
        /// </summary>
        private void PaintScrollBar()
        {
            IScrollBarPaint painter = m_Owner as IScrollBarPaint;
            // Owners without IScrollBarPaint keep the default look, and a zero size is skipped
            // since the bitmap needs a positive width and height.
            if (painter == null || m_Owner.Width <= 0 || m_Owner.Height <= 0) return;
            bool horizontal = Orientation == Orientation.Horizontal;
            Orientation orientation = Orientation;
            // The parts are composed in a buffer and then drawn to the window in one call; the
            // thumb goes last so it sits on top of the track.
            using (Bitmap buffer = new Bitmap(m_Owner.Width, m_Owner.Height))
            {
                using (Graphics g = Graphics.FromImage(buffer))
                {
                    g.Clear(m_Owner.BackColor);
                    using (ScrollBarTrackPaintEventArgs e = new ScrollBarTrackPaintEventArgs(g, TrackRect, orientation))
                        painter.OnPaintScrollBarTrack(e);
                    ScrollBarClickTypes first = horizontal ? ScrollBarClickTypes.LeftArrow : ScrollBarClickTypes.TopArrow;
                    ScrollBarClickTypes second = horizontal ? ScrollBarClickTypes.RightArrow : ScrollBarClickTypes.BottomArrow;
                    using (ScrollBarArrowPaintEventArgs e = new ScrollBarArrowPaintEventArgs(g, FirstArrowRect, StateOf(first),
                        horizontal ? ArrowDirection.Left : ArrowDirection.Up, orientation))
                        painter.OnPaintScrollBarArrow(e);
                    using (ScrollBarArrowPaintEventArgs e = new ScrollBarArrowPaintEventArgs(g, SecondArrowRect, StateOf(second),
                        horizontal ? ArrowDirection.Right : ArrowDirection.Down, orientation))
                        painter.OnPaintScrollBarArrow(e);
                    Rectangle thumb = ThumbRect;
                    if (!thumb.IsEmpty)
                        using (ScrollBarThumbPaintEventArgs e = new ScrollBarThumbPaintEventArgs(g, thumb, StateOf(ScrollBarClickTypes.Thumb), orientation))
                            painter.OnPaintScrollBarThumb(e);
                }
                // Draws onto the window at its origin, over what the default paint left.
                using (Graphics target = Graphics.FromHwnd(Handle))
                    target.DrawImageUnscaled(buffer, 0, 0);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Stops message interception; the scroll bar keeps working with its own window
            // procedure.
            ReleaseHandle();
            m_Owner = null;
        }
    }
}
