/*
 * Describes one extra button drawn to the left of a UBaseForm's built-in control buttons, holding
 * its image, tooltip, click handler, tag and current state. Changing the state repaints the
 * button's area. ImageRect is computed on first use from the owner's UFormControlBox layout and
 * then cached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 窗体右上角自定义按钮
    /// </summary>
    public class UFormCustom
    {
        /// <summary>
        /// 按钮的前一个状态值
        /// </summary>
        private ControlBoxStates m_BoxState;

        /// <summary>
        /// 背景绘制的区域
        /// </summary>
        private Rectangle m_ImageRect;

        #region 属性

        /// <summary>
        /// 按钮所属的窗体
        /// </summary>
        internal UBaseForm Owner { get; set; }

        /// <summary>
        /// x向偏移量
        /// </summary>
        internal int OffsetX { get; set; }

        /// <summary>
        /// 按钮的前一个状态值
        /// </summary>
        internal ControlBoxStates BoxState
        {
            get
            {
                return m_BoxState;
            }
            set
            {
                // Only a real state change invalidates the button area, and only once an Owner is
                // assigned.
                if (m_BoxState != value)
                {
                    m_BoxState = value;

                    if (Owner != null)
                        Owner.Invalidate(ImageRect);
                }
            }
        }

        /// <summary>
        /// 按钮的背景图
        /// </summary>
        public ImageObject CustomImage { get; set; }

        /// <summary>
        /// 背景绘制的区域
        /// </summary>
        public Rectangle ImageRect
        {
            get
            {
                // Rectangle.Empty marks the rectangle as not yet computed. Owner and CustomImage
                // must be set before the first read.
                if (m_ImageRect == Rectangle.Empty)
                {
                    // The start point is the leftmost visible built-in button. Close is taken
                    // first, then maximize and minimize override it in turn when visible.
                    int offsetX = Owner.UFormControlBox.CloseBoxRect.X;

                    if (Owner.UFormControlBox.MaximizeBoxVisible)
                        offsetX = Owner.UFormControlBox.MaximizeBoxRect.X;

                    if (Owner.UFormControlBox.MinimizeBoxVisible)
                        offsetX = Owner.UFormControlBox.MinimizeBoxRect.X;

                    // The button ends OffsetX pixels left of that edge. For example, with minimize
                    // at X = 706, a 24-pixel image and OffsetX 4, X = 706 − 24 − 4 = 678.
                    m_ImageRect = new Rectangle(offsetX - CustomImage.Width - OffsetX, Owner.ControlBoxOffset.Y, CustomImage.Width, CustomImage.Height);
                }

                return m_ImageRect;
            }
            // Assigning Rectangle.Empty makes the next read lay the button out again from the
            // current layout.
            internal set
            {
                m_ImageRect = value;
            }
        }

        /// <summary>
        /// 按钮对应的提示内容
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// 按钮单击代理
        /// </summary>
        public EventHandler Click { get; set; }

        /// <summary>
        /// 附加的Tag值
        /// </summary>
        public object Tag { get; set; }

        #endregion
    }
}
