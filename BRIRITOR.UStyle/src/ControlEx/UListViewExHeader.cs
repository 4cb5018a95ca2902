/*
 * Subclasses the window whose handle is UListView.ExHeader. After that window handles a paint or a
 * position change, the list view's own column header background is painted over its area. Under
 * the system theme or in design mode, messages pass through untouched. Dispose detaches the
 * subclass.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Common;
using System.Drawing;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 文件功能描述：ListView表头重绘
    /// </summary>
    internal class UListViewExHeader : NativeWindow , IDisposable
    {
        #region 变量
        private UListView m_Owner;

        #endregion
        #region 构造函数
        public UListViewExHeader(UListView owner)
        {
            m_Owner = owner;
            // From this point WndProc receives the header window's messages.
            this.AssignHandle(owner.ExHeader);
        }
        #endregion
        
        #region override
        
        protected override void WndProc(ref Message m)
        {
            if ((SkinStyleManage.StyleType == StyleTypes.SystemTheme) || (m_Owner.DesignMode==true))
            {
                base.WndProc(ref m);
            }
            else
            {
                
                // Default processing runs first, so the custom background is drawn on top of what
                // the window painted itself.
                base.WndProc(ref m);
                switch (m.Msg)
                {
                    case WindowsAPI.WM_PAINT:
                    case 0x0047: //WM_WINDOWPOSCHANGED
                        {
                            // The DC from GetDC is released only after the Graphics that wraps it
                            // has been disposed.
                            IntPtr hdc = WindowsAPI.GetDC(m.HWnd);
                            
                            using (Graphics g = Graphics.FromHdc(hdc))
                            {
                                Rectangle exRect = m_Owner.ExHeaderRect;
                                m_Owner.DrawColumnHeaderBackground(g, exRect, true);
                            }
                           
                            WindowsAPI.ReleaseDC(m.HWnd, hdc);
                            break;
                        }

                    default:
                        break;
                }

            }
        }
        #endregion
        #region IDisposable 成员

        public void Dispose()
        {
            m_Owner = null;
            // Detaching hands the messages back to the window's own procedure.
            this.ReleaseHandle();
        }

        #endregion

        
    }
}
