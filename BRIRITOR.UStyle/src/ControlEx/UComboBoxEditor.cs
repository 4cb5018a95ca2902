/*
 * Draws a placeholder tip over the edit-box window of a UComboBox, after the normal paint,
 * whenever the box is empty, unfocused, enabled and editable. The constructor attaches to the
 * owner's edit handle. WndProc sends every WM_PAINT through PaintEmptyTextTip. Dispose drops the
 * owner reference and detaches from the handle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Common;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 文本框部分，用于绘制提示文字
    /// </summary>
    internal class UComboBoxEditor : NativeWindow, IDisposable
    {
        /// <summary>
        /// 文本框部分所属的控件
        /// </summary>
        private UComboBox m_Owner;

        /// <summary>
        /// 构造函数，编辑框的构造
        /// </summary>
        public UComboBoxEditor(UComboBox owner)
        {
            m_Owner = owner;
            // The owner's edit handle must already exist. From here until ReleaseHandle, messages
            // for that window pass through WndProc.
            AssignHandle(m_Owner.m_EditHandle);
        }

        /// <summary>
        /// 覆盖WndProc方法，关注绘制消息
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsAPI.WM_PAINT:
                    PaintEmptyTextTip(ref m);
                    // Returning here stops base.WndProc from running a second time, because
                    // PaintEmptyTextTip already calls it.
                    return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 绘制空文本提示文字
        /// </summary>
        private void PaintEmptyTextTip(ref Message m)
        {
            // The default paint runs first, so the tip is drawn on top of the finished edit area
            // instead of being painted over by it.
            base.WndProc(ref m);

            // A DropDownList box has no editable text, so it never shows a tip. Focus, a disabled
            // state or read-only mode also suppress the tip.
            if (m_Owner.DropDownStyle != ComboBoxStyle.DropDownList && m_Owner.EnableEmptyTextTip
                 && !m_Owner.Focused && m_Owner.Enabled && !m_Owner.ReadOnly)
            {
                if (!string.IsNullOrEmpty(m_Owner.Text) || string.IsNullOrEmpty(m_Owner.EmptyTextTipValue))
                {
                    return;
                }

                // GetDC is paired with ReleaseDC in the finally block, so the device context is
                // returned even if drawing throws.
                IntPtr hdc = WindowsAPI.GetDC(m.HWnd);

                if (hdc == IntPtr.Zero)
                {
                    return;
                }

                try
                {
                    using (Graphics graphics = Graphics.FromHdc(hdc))
                    {
                        graphics.DrawString(m_Owner.EmptyTextTipValue, m_Owner.Font,
                            SkinStyleManage.CurrentSkin.EmptyTextTipFontColor, new PointF(0, 1));
                    }
                }
                finally
                {
                    WindowsAPI.ReleaseDC(m.HWnd, hdc);
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            m_Owner = null;
            ReleaseHandle();
        }
    }
}
