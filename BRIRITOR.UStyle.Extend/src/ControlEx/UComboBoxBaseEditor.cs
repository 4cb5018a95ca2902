/*
 * Subclasses the text-edit window of a UComboBoxBase so it can catch two messages. On paste, the
 * clipboard text is first rewritten to fit the owner's double-byte mode and input type. The
 * default handler then pastes it, and the original clipboard text is put back. On paint, the
 * default painting runs first. The owner's EmptyTextTipValue is then drawn over the empty edit
 * area when the control is unfocused, enabled and not read-only. Dispose drops the owner and
 * releases the window handle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 下拉框编辑区的子类
    /// </summary>
    internal class UComboBoxBaseEditor : NativeWindow, IDisposable
    {
        private UComboBoxBase m_Owner;

        public UComboBoxBaseEditor(UComboBoxBase owner)
        {
            m_Owner = owner;
            // The owner's edit handle must already exist, because this window hooks onto it at
            // construction.
            this.AssignHandle(owner.m_EditHandle);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case UConstant.WM_PASTE:
                    FormatRightMenuPaste(ref m);
                    break;
                case WindowsAPI.WM_PAINT:
                    PaintEmptyTextTip(ref m);
                    break;
                // Every other message gets the default handling.
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 处理右键菜单中点击[粘贴]后文本的内容
        /// 避免输入含有全角字符或不按输入类型输入（如：输入非数字字符
        /// ）导致系统崩溃
        /// </summary>
        private void FormatRightMenuPaste(ref Message m)
        {
            // Returning here skips base.WndProc, so the paste message is swallowed and nothing is
            // pasted.
            if (m_Owner.DisableEntering || m_Owner.DisablePaste) return;

            try
            {
                bool isIncludeQuanJiao = false;
                string source = Clipboard.GetText();
                // Kept so the user's clipboard can be restored after the filtered text has been
                // pasted.
                string oldValue = source;

                if (m_Owner.DoubleByteControlMode != DoubleByteControlModes.None)
                {
                    //如果包含全角字符
                    BRIRITOR.Common.Text.TextToCheck ttc = BRIRITOR.Common.Text.TextToCheck.Instance;
                    isIncludeQuanJiao = ttc.IsIncludeQuanJiao(source);
                    if (isIncludeQuanJiao)
                    {
                        // AutoTransform converts the text with ToDBC. Any other mode replaces it
                        // with an empty string, so nothing full-width gets pasted.
                        if (m_Owner.DoubleByteControlMode == DoubleByteControlModes.AutoTransform)
                            source = BRIRITOR.Common.Text.FormatText.Instance.ToDBC(source);
                        else source = string.Empty;
                        Clipboard.SetText(source);
                    }
                }

                //处理输入非常规字符导致系统崩溃
                string value = string.Empty;
                if (m_Owner.InputValueType != InputValueTypes.All)
                {
                    switch (m_Owner.InputValueType)
                    {
                        case InputValueTypes.Int:
                            // Removes from the pasted text whatever the type's pattern matches.
                            value = Regex.Replace(source, UConstant.REGULAR_VALID_DIGIT, "");
                            break;
                        case InputValueTypes.Numeric:
                            value = Regex.Replace(source, UConstant.REGULAR_VALID_NUMBER, "");
                            // The Numeric case runs a second pattern over the first result.
                            value = Regex.Replace(value, UConstant.REGULAR_VALID_MORE_DECIMAL_POINT, "");
                            break;
                        case InputValueTypes.English:
                            value = Regex.Replace(source, UConstant.REGULAR_VALID_LETTER, "");
                            break;
                    }
                    // When nothing is left, the clipboard is cleared, so the paste inserts
                    // nothing.
                    if (string.IsNullOrEmpty(value))
                        Clipboard.Clear();
                    else Clipboard.SetText(value);
                }

                // The default paste reads the clipboard as prepared above. It has to run before
                // the restore.
                base.WndProc(ref m);

                //恢复原值
                Clipboard.SetText(oldValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 绘制Combox中Text为空的默认提示值
        /// </summary>
        private void PaintEmptyTextTip(ref Message m)
        {
            // The original painting runs first, so the tip is drawn on top of it and is not
            // painted over.
            base.WndProc(ref m);    //先引发原始的客户区重绘事件

            if (!(m_Owner.EnableEmptyTextTip && !m_Owner.Focused
                && m_Owner.Enabled) || m_Owner.ReadOnly) return;

            // The tip shows only while the text is empty and there is a tip to show.
            if (!string.IsNullOrEmpty(m_Owner.Text) || string.IsNullOrEmpty(m_Owner.EmptyTextTipValue))
                return;

            // Each device context taken here is released in the finally block.
            IntPtr dc = WindowsAPI.GetDC(m.HWnd);   //操作屏幕通道

            if (dc == IntPtr.Zero) return;

            try
            {
                using (Graphics graphics = Graphics.FromHdc(dc))
                {
                    // Drawn at (0, 1) in the edit window's client area, in the current skin's tip
                    // color.
                    graphics.DrawString(m_Owner.EmptyTextTipValue, m_Owner.Font
                        , SkinStyleManage.CurrentSkin.EmptyTextTipFontColor
                        , new PointF(0, 1));
                }
            }
            finally
            {
                WindowsAPI.ReleaseDC(m.HWnd, dc);
            }
        }

        public void Dispose()
        {
            // Dropping the owner before releasing the handle means the window stops receiving
            // messages and no longer refers to the combo box.
            this.m_Owner = null;
            base.ReleaseHandle();
        }
    }
}
