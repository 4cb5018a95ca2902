/*
 * Subclasses the window whose handle UTabControl exposes as LeftRightButton. Outside SystemTheme
 * style, it handles that window's WM_PAINT and delegates drawing to the owner's
 * OnPaintLeftRightButton. The owner receives the pressed state, whether the cursor is over the
 * window and whether it is over the left half. Dispose clears the owner and detaches from the
 * handle.
 */
using System;
using System.Drawing; 
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.Common;

namespace BRIRITOR.UStyle.ControlEx
{
	internal class UTabControlLeftRightButton : NativeWindow, IDisposable
	{ 
		UTabControl m_Owner;  
		bool m_IsPaint = false;
		
		public UTabControlLeftRightButton(UTabControl owner)
		{ 
			this.m_IsPaint = false;
			this.m_Owner = owner; 
			AssignHandle(owner.LeftRightButton);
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
				// The flag stops a nested WM_PAINT during drawing from re-entering; such a message
				// falls through to default processing.
				if (this.m_IsPaint == false)
				{
					this.m_IsPaint = true;
					WindowsAPI.PAINTSTRUCT ps = new WindowsAPI.PAINTSTRUCT();
					WindowsAPI.BeginPaint(m.HWnd, ref ps);

					DrawLeftRightButton();

					WindowsAPI.EndPaint(m.HWnd, ref ps);
					this.m_IsPaint = false;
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

		private void DrawLeftRightButton()
		{
			bool isMouseInClient = false;
			bool isLeftButton = false;
			bool isMouseDown = false;

			// Reads the primary mouse button, which is the right one when the buttons are swapped.
			if (SystemInformation.MouseButtonsSwapped)
			{
				isMouseDown = (WindowsAPI.GetKeyState(WindowsAPI.VK_RBUTTON) < 0);
			}
			else
			{
				isMouseDown = (WindowsAPI.GetKeyState(WindowsAPI.VK_LBUTTON) < 0);			
			}

				WindowsAPI.RECT rect = new WindowsAPI.RECT();
				Point cursorPos = new Point();
				WindowsAPI.GetClientRect(Handle, ref rect);
				Rectangle rt = Rectangle.FromLTRB(rect.Top, rect.Left, rect.Right, rect.Bottom);

				WindowsAPI.GetCursorPos(ref cursorPos);
				WindowsAPI.GetWindowRect(Handle, ref rect);
				isMouseInClient = WindowsAPI.PtInRect(ref rect, cursorPos);//判断鼠标是否在控件上
				// The cursor is made relative to the window's top-left, and an X under half the
				// width marks the left button; for example, a width of 30 gives the left button
				// for X 0 to 14.
				cursorPos.X -= rect.Left;
				cursorPos.Y -= rect.Top;
				isLeftButton = (cursorPos.X < rt.Width / 2);
				using (Graphics g = Graphics.FromHwnd(Handle))
				{ 
					SubButtonPaintEventArgs e = new SubButtonPaintEventArgs(g, rt, isMouseInClient, isMouseDown, isLeftButton);
					this.m_Owner.OnPaintLeftRightButton(e);				
				}
		}

		public void Dispose()
		{
			this.m_Owner = null;
			base.ReleaseHandle();
		}
	}
}
