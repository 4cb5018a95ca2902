/*
 * Keeps the pen that a control's border should be drawn with, and updates it as the control's
 * focus and enabled state change. The constructor subscribes to the control's GotFocus, LostFocus
 * and EnabledChanged events. Each handler replaces the stored pen with one from the current skin
 * or from SkinDrawManage. BorderPen returns the skin's default pen until one of the handlers has
 * set a pen.
 */
using System.Windows.Forms;

namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 边框笔刷控制...
    /// </summary>
    internal sealed class BorderPenManage
    {
        private Control m_SetControl;//设置控件

        /// <summary>
        /// 构造BorderPenManage...
        /// </summary>
        /// <param name="myControl"></param>
        internal BorderPenManage(Control myControl)
        {
            m_SetControl = myControl;
            myControl.GotFocus += new System.EventHandler(myControl_GotFocus);
            myControl.LostFocus += new System.EventHandler(myControl_LostFocus);
            myControl.EnabledChanged += new System.EventHandler(myControl_EnabledChanged);
        }
        /// <summary>
        /// 边框画笔...
        /// </summary>
        public System.Drawing.Pen BorderPen
        {
            get
            {
                if (m_BorderPen == null)
                {
                    m_BorderPen = SkinStyleManage.CurrentSkin.BoderDefaultColor;
                }
                return m_BorderPen;
            }
        }
        private void myControl_GotFocus(object sender, System.EventArgs e)
        {
            m_BorderPen = SkinStyleManage.CurrentSkin.BoderOnFousedColor;
            // Only a UNumericUpDown sender is repainted here; for any other sender the new pen is
            // just stored until BorderPen is next read.
            if (sender is UNumericUpDown)//UStyle.UNumericUpDown
                m_SetControl.Invalidate();
        }
        private void myControl_LostFocus(object sender, System.EventArgs e)
        {
            m_BorderPen = SkinStyleManage.CurrentSkin.BoderDefaultColor;
            if (sender is UNumericUpDown)//UStyle.UNumericUpDown
                m_SetControl.Invalidate();
        }
        /// <summary>
        /// 根据EnabledChanged 事件 调整边款控件色彩...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myControl_EnabledChanged(object sender, System.EventArgs e)
        {
            // This runs on an enabled change in either direction, sets the dark pen and does not
            // request a repaint.
            m_BorderPen = SkinDrawManage.PenControlDark;
        }
        private System.Drawing.Pen m_BorderPen;
        /// <summary>
        /// 刷新边框颜色
        /// </summary>
        public void Invalidate()
        {
            // The pen goes back to the default before the repaint, so a focus pen set earlier is
            // dropped.
            m_BorderPen = SkinStyleManage.CurrentSkin.BoderDefaultColor;
            m_SetControl.Invalidate();
        }
    }
}
