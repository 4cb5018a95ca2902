/*
 * Shows short tooltip hints just below a bound control. Every instance shares one static ToolTip
 * that is created on first use. Each instance binds one control, and changing that control's text
 * hides the hint and clears the shared tooltip. ShowHit sets the title, hides any current hint,
 * and shows the text at (2, control height), either for a duration or without a timeout when the
 * duration is 0. Dispose hides and drops the shared tooltip, and the next access to ToolTipControl
 * builds a new one.
 */
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 提示信息框
    /// </summary>
    public sealed class UMessageHit
    {
        /// <summary>
        /// 消息提示控件
        /// </summary>
        private static ToolTip m_ToolTipControl = null;
        /// <summary>
        /// 要绑定提示的控件
        /// </summary>
        private Control m_BindControl = null;

        /// <summary>
        /// 构造函数：绑定要操作的控件
        /// </summary>
        /// <param name="bindControl">要绑定提示的控件</param>
        public UMessageHit(Control bindControl)
            : base()
        {
            // A null control makes the next line throw a NullReferenceException.
            m_BindControl = bindControl;
            // The control keeps this instance reachable through the handler, and no code here
            // removes the subscription.
            m_BindControl.TextChanged += new EventHandler(m_BindControl_TextChanged);
        }

        /// <summary>
        /// 瞬间的消息提示
        /// </summary>
        public static ToolTip ToolTipControl
        {
            get
            {
                if (m_ToolTipControl == null)
                {
                    m_ToolTipControl = new ToolTip();
                    m_ToolTipControl.ToolTipIcon = ToolTipIcon.Info;
                    // Balloon style is turned off only when the OS version string contains
                    // "Windows 7". Every other version gets a balloon.
                    if (BRIRITOR.Common.SystemInfo.OSVersion.Contains("Windows 7"))
                        m_ToolTipControl.IsBalloon = false;
                    else
                        m_ToolTipControl.IsBalloon = true;
                }
                return m_ToolTipControl;
            }
        }
        /// <summary>
        /// 当绑定的控件信息发生变化时，提示信息就消失掉
        /// </summary>
        private void m_BindControl_TextChanged(object sender, EventArgs e)
        {
            // Hides the hint on this control when its text changes, so a stale message does not
            // stay visible.
            ToolTipControl.Hide(m_BindControl);
            // RemoveAll acts on the shared ToolTip, so it also clears tooltip text set for other
            // controls.
            ToolTipControl.RemoveAll();
        }

        /// <summary>
        /// 显示系统消息
        /// </summary>
        public void ShowHit()
        {
            // Uses resource strings for both title and text, with a 3000 ms (3 second) display
            // time.
            ShowHit(Resources.H_008, Resources.H_007, 3000);
        }
        /// <summary>
        /// 显示系统消息
        /// </summary>
        /// <param name="hitText">提示信息</param>
        public void ShowHit(string hitText)
        {
            // Only the text is the caller's. The title comes from a resource, and the hint lasts
            // 3000 ms.
            ShowHit(Resources.H_009, hitText, 3000);
        }
        /// <summary>
        /// 显示系统消息
        /// </summary>
        /// <param name="hitTitle">提示的标题</param>
        /// <param name="hitText">提示信息</param>
        public void ShowHit(string hitTitle, string hitText, Int32 duration = 3000)
        {
            // The title is set on the shared ToolTip, so it applies to whichever control shows
            // next.
            ToolTipControl.ToolTipTitle = hitTitle;
            // Hiding first makes a hint that is already showing restart with the new text and
            // duration.
            ToolTipControl.Hide(m_BindControl);
            // A duration of 0 uses the Show overload without a timeout, so the hint stays until it
            // is hidden.
            if (duration == 0)
            {
                // The y offset equals the control height, which places the hint at the bottom
                // edge. For example, a control 23 high gives the point (2, 23).
                ToolTipControl.Show(hitText, m_BindControl, new Point(2, m_BindControl.Height));
                ToolTipControl.Show(hitText, m_BindControl, new Point(2, m_BindControl.Height));
            }
            else
            {
                // The duration is in milliseconds, so 3000 shows the hint for about 3 seconds.
                ToolTipControl.Show(hitText, m_BindControl, new Point(2, m_BindControl.Height), duration);
                ToolTipControl.Show(hitText, m_BindControl, new Point(2, m_BindControl.Height), duration);
            }
        }
        /// <summary>
        /// 释放提示控件
        /// </summary>
        public void Dispose()
        {
            // Does nothing if the tooltip was never created or has already been released.
            if (m_ToolTipControl != null)
            {
                m_ToolTipControl.Hide(m_BindControl);
                // RemoveAll clears the shared tooltip for every bound control, not just this one.
                m_ToolTipControl.RemoveAll();
                // Setting the field to null makes the next ToolTipControl access build a fresh
                // ToolTip, for example when a bound control's text changes later.
                m_ToolTipControl = null;
            }
        }
    }
}
