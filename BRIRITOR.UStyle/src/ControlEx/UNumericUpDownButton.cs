/*
 * Subclasses the native window of a UNumericUpDown's up-down button. Unless the style manager is
 * in SystemTheme mode, it handles WM_PAINT itself and hands the drawing to the owner's
 * OnPaintUpDownButton. Each paint passes the owner the pressed state, whether the cursor is over
 * the window, which half it is over, and a Graphics for the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Common;

namespace BRIRITOR.UStyle.ControlEx
{
	internal class UNumericUpDownButton : NativeWindow, IDisposable
	{ 
		UNumericUpDown m_Owner;
		Control m_UpDownButton;
		IntPtr m_UpDownButtonhWnd;

		bool m_IsPaint = false;

		public UNumericUpDownButton(UNumericUpDown owner)
		{
			this.m_IsPaint = false; 
			
			this.m_Owner = owner;
			this.m_UpDownButton = owner.UpDownButtonControl;
			m_UpDownButtonhWnd = this.m_UpDownButton.Handle;
			if (Environment.OSVersion.Version.Major>5)
			{
				if (WindowsAPI.IsAppThemed())
				{
					WindowsAPI.SetWindowTheme(m_UpDownButtonhWnd, "", "");
				}
			}			 
			base.AssignHandle(m_UpDownButtonhWnd);
		}

		protected override void WndProc(ref Message m)
		{
			if (SkinStyleManage.StyleType == StyleManage.StyleTypes.SystemTheme)
			{
				base.WndProc(ref m);
				return;
			} 
			if (m.Msg == WindowsAPI.WM_PAINT)
			{
				// m_IsPaint guards against re-entry, so a WM_PAINT that arrives while drawing is
				// in progress goes to the default handler instead.
				if (!this.m_IsPaint)
				{ 
					this.m_IsPaint = true;
					WindowsAPI.PAINTSTRUCT ps = new WindowsAPI.PAINTSTRUCT();
					WindowsAPI.BeginPaint(m.HWnd, ref ps); 
					DrawUpDownButton(); 
					WindowsAPI.EndPaint(m.HWnd, ref ps);
					this.m_IsPaint = false;
					// BeginPaint/EndPaint validate the update region so the message is not resent,
					// and a Result of 1 marks it handled.
					m.Result = new IntPtr(1);
				}
				else
				{
					base.WndProc(ref m);
				}
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		private void DrawUpDownButton()
		{
			bool isMouseInClient = false;
			bool isTopButton = false;
			bool isMouseDown = false;
			 
			// With swapped mouse buttons the primary button is the right one; a negative
			// GetKeyState means it is held down.
			if (SystemInformation.MouseButtonsSwapped)
			{
				isMouseDown = (WindowsAPI.GetKeyState(WindowsAPI.VK_RBUTTON) < 0);
			}
			else
			{
				isMouseDown = (WindowsAPI.GetKeyState(WindowsAPI.VK_LBUTTON) < 0);			
			}

			Rectangle rect = this.m_UpDownButton.ClientRectangle;
			WindowsAPI.RECT rt = new WindowsAPI.RECT();
			Point cursorPos = new Point();
			WindowsAPI.GetCursorPos(ref cursorPos); 
			WindowsAPI.GetWindowRect(m_UpDownButtonhWnd, ref rt);
			isMouseInClient = WindowsAPI.PtInRect(ref rt, cursorPos);//判断鼠标是否在控件上
			// The cursor is made relative to the window's top-left, so a Y below half the client
			// height selects the upper button; for example, a height of 20 gives the top button
			// for Y 0 to 9.
			cursorPos.X -= rt.Left;
			cursorPos.Y -= rt.Top; 
			isTopButton = (cursorPos.Y < rect.Height / 2);
			using (Graphics g = Graphics.FromHwnd(m_UpDownButtonhWnd)) 
			{
				SubButtonPaintEventArgs e = new SubButtonPaintEventArgs(g, rect, isMouseInClient, isMouseDown, isTopButton);
				m_Owner.OnPaintUpDownButton(e); 
			} 
		}

		public void Dispose()
		{
			this.m_Owner = null;
			this.m_UpDownButton = null;
			base.ReleaseHandle();
		}
	}
}
