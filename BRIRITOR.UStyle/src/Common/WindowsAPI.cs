/*
 * Each wrapper calls the native function when the OS reports Win32NT and otherwise gives a managed
 * answer built from Control.FromHandle, Cursor, Application or System.Drawing, or a neutral
 * zero/false. Most fallbacks only find windows that belong to managed controls of this process.
 * GetDC and GetWindowDCFromhWnd share the m_ManagedDc table with ReleaseDC, so every context taken
 * off Win32 must go back through ReleaseDC with the same handle. The BitBlt fallback reads
 * ImageDc's table, so it only copies from contexts that ImageDc created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// The Win32 calls the controls make. On Windows each goes to user32/gdi32/comctl32/uxtheme;
    /// where those libraries are absent (Mono's managed WinForms on Linux) a call does what Mono's
    /// WinForms offers for it, or nothing, so that no window fails to open for want of one.
    /// </summary>
    internal static class WindowsAPI
    {
        #region 常量
        /// <summary>
        /// Sent to the window's default procedure by the BeginPaint fallback, and matched by
        /// UScrollBarManage to repaint its skin.
        /// </summary>
        public const int WM_PAINT = 0x000F;
        public const int WM_CHAR = 0x0102;
        /// <summary>
        /// The GetKeyState fallback maps only these two virtual keys; any other key reads as up
        /// there.
        /// </summary>
        public const int VK_LBUTTON = 0x01;
        public const int VK_RBUTTON = 0x02;
        /// <summary>
        /// The BitBlt fallback ignores dwRop and always does a plain copy, so this is the only
        /// raster operation that gives the same result on both paths.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;
        /// <summary>
        /// These track-bar, list-view and header messages only take effect through the native
        /// SendMessage; off Win32 the SendMessage wrappers return zero and leave the RECT or HDITEM
        /// as the caller passed it.
        /// </summary>
        public const int TBM_GETCHANNELRECT = 0x041A;
        public const int TBM_GETTHUMBRECT = 0x0419;
        public const int TBM_GETNUMTICS = 0x0410;
        public const int LVM_GETHEADER = 0x101F;
        public const int HDM_GETITEMCOUNT = 0x1200;
        public const int HDM_GETITEMRECT = 0x1207;
        /// <summary>
        /// Private because only SetControlReadOnly and SetLineSpace send these, with the
        /// PFM_LINESPACING mask telling the rich edit to read only the line-spacing fields.
        /// </summary>
        private const int EM_SETREADONLY = 0x00CF;
        private const int EM_SETPARAFORMAT = 0x0447;
        private const int PFM_LINESPACING = 0x00000100;

        /// <summary>
        /// True where the Win32 libraries are there to call.
        /// </summary>
        private static readonly bool IsWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;
        #endregion

        #region 结构
        /// <summary>
        /// Sequential int fields in Win32 RECT order, so it marshals by ref unchanged; Right and
        /// Bottom are exclusive edges, as in Rectangle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public Rectangle Rect
            {
                // For example Left 10, Top 5, Right 30, Bottom 25 gives a Rectangle at (10,5) of
                // size 20×20.
                get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
            }

            /// <summary>
            /// Inverse of Rect: a Rectangle at (10,5) of size 20×20 becomes Left 10, Top 5, Right
            /// 30, Bottom 25.
            /// </summary>
            internal RECT(Rectangle r)
            {
                Left = r.Left;
                Top = r.Top;
                Right = r.Right;
                Bottom = r.Bottom;
            }
        }

        /// <summary>
        /// Field order and the fixed 32-byte reserved array give the size BeginPaint and EndPaint
        /// expect; the BeginPaint fallback leaves it as passed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public int fErase;
            public RECT rcPaint;
            public int fRestore;
            public int fIncUpdate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public Point reserved;
            public Size maxSize;
            public Point maxPosition;
            public Size minTrackSize;
            public Size maxTrackSize;
        }

        /// <summary>
        /// Passed by ref to the header messages; off Win32 it comes back unfilled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
        }

        /// <summary>
        /// cbSize must hold Marshal.SizeOf of this struct before it is sent, as SetLineSpace does.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PARAFORMAT2
        {
            public int cbSize;
            public int dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;
            public int dySpaceBefore;
            public int dySpaceAfter;
            public int dyLineSpacing;
            public short sStyle;
            public byte bLineSpacingRule;
            public byte bOutlineLevel;
            public short wShadingWeight;
            public short wShadingStyle;
            public short wNumberingStart;
            public short wNumberingStyle;
            public short wNumberingTab;
            public short wBorderSpace;
            public short wBorderWidth;
            public short wBorders;
        }

        /// <summary>
        /// Flag value for the flags argument of ImageList_GetIcon.
        /// </summary>
        public enum ImageListDrawItemConstants
        {
            ILD_SELECTED = 0x0004
        }
        #endregion

        #region 本机方法
        /// <summary>
        /// Only reached after an IsWin32 check; DllImport binds a library at its first call, so
        /// these declarations do no harm where the libraries are absent.
        /// </summary>
        private static class Native
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
            [DllImport("user32.dll")]
            public static extern bool IsWindowVisible(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);
            [DllImport("user32.dll")]
            public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);
            [DllImport("user32.dll")]
            public static extern bool GetCursorPos(ref Point lpPoint);
            [DllImport("user32.dll")]
            public static extern short GetKeyState(int nVirtKey);
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam);
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref HDITEM lParam);
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref PARAFORMAT2 lParam);
            [DllImport("user32.dll")]
            public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
            [DllImport("user32.dll")]
            public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);
            [DllImport("user32.dll")]
            public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);
            [DllImport("user32.dll")]
            public static extern IntPtr GetDC(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
            [DllImport("user32.dll")]
            public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow);
            [DllImport("user32.dll")]
            public static extern bool HideCaret(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr hIcon);
            [DllImport("user32.dll")]
            public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);
            [DllImport("gdi32.dll")]
            public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
            [DllImport("comctl32.dll")]
            public static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags);
            [DllImport("uxtheme.dll")]
            public static extern bool IsAppThemed();
            [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
            public static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);
        }
        #endregion

        #region 窗口
        public static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow)
        {
            // Zero means no window was found, which is all a caller sees off Win32.
            return IsWin32 ? Native.FindWindowEx(hwndParent, hwndChildAfter, lpszClass, lpszWindow) : IntPtr.Zero;
        }

        public static bool IsWindowVisible(IntPtr hWnd)
        {
            if (IsWin32) return Native.IsWindowVisible(hWnd);
            // Control.FromHandle gives null for windows no managed control owns, and those read as
            // hidden.
            Control c = Control.FromHandle(hWnd);
            return c != null && c.Visible;
        }

        public static bool GetWindowRect(IntPtr hWnd, ref RECT lpRect)
        {
            if (IsWin32) return Native.GetWindowRect(hWnd, ref lpRect);
            Control c = Control.FromHandle(hWnd);
            if (c == null) return false;
            // A top-level control's Bounds are already screen coordinates; a child's are in its
            // parent's client coordinates and are mapped to screen, so a child at (5,5) in a
            // parent whose client origin is at screen (100,200) yields Left 105, Top 205.
            lpRect = new RECT(c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds));
            return true;
        }

        public static bool GetClientRect(IntPtr hWnd, ref RECT lpRect)
        {
            if (IsWin32) return Native.GetClientRect(hWnd, ref lpRect);
            Control c = Control.FromHandle(hWnd);
            if (c == null) return false;
            lpRect = new RECT(c.ClientRectangle);
            return true;
        }

        public static bool GetCursorPos(ref Point lpPoint)
        {
            if (IsWin32) return Native.GetCursorPos(ref lpPoint);
            // Cursor.Position is in screen coordinates, as the native call returns.
            lpPoint = Cursor.Position;
            return true;
        }

        /// <summary>
        /// Negative while the key is down.
        /// </summary>
        public static short GetKeyState(int nVirtKey)
        {
            if (IsWin32) return Native.GetKeyState(nVirtKey);
            MouseButtons button = nVirtKey == VK_LBUTTON ? MouseButtons.Left : nVirtKey == VK_RBUTTON ? MouseButtons.Right : MouseButtons.None;
            // -128 has the sign bit set, so callers that test for a negative result see the button
            // as down, as with the native value.
            return (short)(button != MouseButtons.None && (Control.MouseButtons & button) == button ? -128 : 0);
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref RECT lParam)
        {
            return IsWin32 ? Native.SendMessage(hWnd, msg, wParam, ref lParam) : IntPtr.Zero;
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return IsWin32 ? Native.SendMessage(hWnd, msg, wParam, lParam) : IntPtr.Zero;
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref HDITEM lParam)
        {
            return IsWin32 ? Native.SendMessage(hWnd, msg, wParam, ref lParam) : IntPtr.Zero;
        }

        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // The && short-circuits, so off Win32 nothing is posted and false comes back.
            return IsWin32 && Native.PostMessage(hWnd, msg, wParam, lParam);
        }

        public static bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow)
        {
            return IsWin32 && Native.ShowScrollBar(hWnd, wBar, bShow);
        }

        public static bool HideControlCaret(IntPtr hWnd)
        {
            return IsWin32 && Native.HideCaret(hWnd);
        }

        public static void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo)
        {
            if (IsWin32) Native.mouse_event(dwFlags, dx, dy, cButtons, dwExtraInfo);
        }

        /// <summary>
        /// 设置编辑框只读
        /// </summary>
        public static void SetControlReadOnly(IntPtr hWnd, bool readOnly)
        {
            if (IsWin32)
            {
                // wParam carries the flag as 1 or 0; lParam is unused by this message.
                Native.SendMessage(hWnd, EM_SETREADONLY, readOnly ? 1 : 0, 0);
                return;
            }
            TextBoxBase box = Control.FromHandle(hWnd) as TextBoxBase;
            if (box != null) box.ReadOnly = readOnly;
        }

        /// <summary>
        /// 设置多格式文本框的行距（缇）
        /// </summary>
        public static void SetLineSpace(Control control, int lineSpace)
        {
            // Off Win32 the call does nothing and the line spacing is left as it was.
            if (!IsWin32) return;
            PARAFORMAT2 fmt = new PARAFORMAT2();
            fmt.cbSize = Marshal.SizeOf(fmt);
            fmt.dwMask = PFM_LINESPACING;
            // Rule 4 makes dyLineSpacing the exact distance between lines in twips, so a lineSpace
            // of 1440 spaces lines one inch apart.
            fmt.bLineSpacingRule = 4;
            fmt.dyLineSpacing = lineSpace;
            Native.SendMessage(control.Handle, EM_SETPARAFORMAT, 0, ref fmt);
        }

        /// <summary>
        /// 窗体置前
        /// </summary>
        public static void SendFormToFront(Form form)
        {
            // Plain WinForms calls, so this behaves alike on every platform.
            form.BringToFront();
            form.Activate();
        }

        public static bool IsAppThemed()
        {
            // Off Win32 the answer is whether WinForms is drawing with visual styles.
            return IsWin32 ? Native.IsAppThemed() : Application.RenderWithVisualStyles;
        }

        public static int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList)
        {
            // Off Win32 returns 0, the success code, without changing any theme.
            return IsWin32 ? Native.SetWindowTheme(hWnd, pszSubAppName, pszSubIdList) : 0;
        }
        #endregion

        #region 绘制
        /// <summary>
        /// Device contexts handed out where user32 is absent: Mono's Graphics for the window, whose
        /// GetHdc is the context Graphics.FromHdc takes back.
        /// </summary>
        private static readonly Dictionary<IntPtr, Graphics> m_ManagedDc = new Dictionary<IntPtr, Graphics>();

        /// <summary>
        /// Each call makes a new Graphics for the window and records it under its context handle,
        /// so a later ReleaseDC can find and dispose it; the lock guards the shared static table.
        /// </summary>
        private static IntPtr GetManagedDc(IntPtr hWnd)
        {
            Graphics g = Graphics.FromHwnd(hWnd);
            IntPtr hdc = g.GetHdc();
            lock (m_ManagedDc) m_ManagedDc[hdc] = g;
            return hdc;
        }

        /// <summary>
        /// Where user32 is absent, the window's default handling of WM_PAINT marks the paint done,
        /// as BeginPaint validates the update region; else the paint message would come again at once.
        /// </summary>
        public static IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint)
        {
            if (IsWin32) return Native.BeginPaint(hWnd, ref lpPaint);
            // A window with no NativeWindow attached gets no default handling, and nothing marks
            // its paint as done.
            NativeWindow window = NativeWindow.FromHandle(hWnd);
            if (window != null)
            {
                Message m = Message.Create(hWnd, WM_PAINT, IntPtr.Zero, IntPtr.Zero);
                window.DefWndProc(ref m);
            }
            // The fallback fills no PAINTSTRUCT and returns no device context.
            return IntPtr.Zero;
        }

        public static bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint)
        {
            // Off Win32 there is no paint to end, so it reports success.
            return !IsWin32 || Native.EndPaint(hWnd, ref lpPaint);
        }

        public static IntPtr GetDC(IntPtr hWnd)
        {
            return IsWin32 ? Native.GetDC(hWnd) : GetManagedDc(hWnd);
        }

        public static IntPtr GetWindowDCFromhWnd(IntPtr hWnd)
        {
            // Off Win32 this gives the same kind of context as GetDC, over the window's Graphics
            // rather than the whole window frame.
            return IsWin32 ? Native.GetWindowDC(hWnd) : GetManagedDc(hWnd);
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            if (IsWin32) return Native.ReleaseDC(hWnd, hDC);
            Graphics g;
            lock (m_ManagedDc)
            {
                // A handle not from GetManagedDc, or one already released, returns 0 and disposes
                // nothing.
                if (!m_ManagedDc.TryGetValue(hDC, out g)) return 0;
                // Removed inside the lock before releasing, so a second ReleaseDC on the same
                // handle finds nothing and returns 0.
                m_ManagedDc.Remove(hDC);
            }
            g.ReleaseHdc(hDC);
            g.Dispose();
            return 1;
        }

        public static bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop)
        {
            if (IsWin32) return Native.BitBlt(hdcDest, nXDest, nYDest, nWidth, nHeight, hdcSrc, nXSrc, nYSrc, dwRop);
            // Only sources created by ImageDc can be copied here; for any other source context, or
            // a zero destination, the copy fails.
            Bitmap source = ImageDc.FindBitmap(hdcSrc);
            if (source == null || hdcDest == IntPtr.Zero) return false;
            using (Graphics g = Graphics.FromHdc(hdcDest))
                g.DrawImage(source, new Rectangle(nXDest, nYDest, nWidth, nHeight), new Rectangle(nXSrc, nYSrc, nWidth, nHeight), GraphicsUnit.Pixel);
            return true;
        }

        public static IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags)
        {
            // Off Win32 no icon is returned, and DestroyIcon on that zero handle reports false.
            return IsWin32 ? Native.ImageList_GetIcon(himl, i, flags) : IntPtr.Zero;
        }

        public static bool DestroyIcon(IntPtr hIcon)
        {
            return IsWin32 && Native.DestroyIcon(hIcon);
        }
        #endregion

        #region 计算
        public static int LOWORD(int value)
        {
            // The low 16 bits are sign-extended: 0x0001FFFF yields -1, so negative coordinates
            // packed in a message parameter survive.
            return (short)(value & 0xFFFF);
        }

        public static int HIWORD(int value)
        {
            // The high 16 bits are sign-extended the same way: 0x0001FFFF yields 1 and 0xFFFF0000
            // yields -1.
            return (short)((value >> 16) & 0xFFFF);
        }

        public static bool PtInRect(ref RECT lprc, Point pt)
        {
            // Right and Bottom are exclusive: with 0,0,10,10 the point (9,9) is inside and (10,5)
            // is not.
            return pt.X >= lprc.Left && pt.X < lprc.Right && pt.Y >= lprc.Top && pt.Y < lprc.Bottom;
        }

        public static bool OffsetRect(ref RECT lprc, int dx, int dy)
        {
            // Moves the rectangle without changing its size, and always returns true.
            lprc.Left += dx;
            lprc.Right += dx;
            lprc.Top += dy;
            lprc.Bottom += dy;
            return true;
        }
        #endregion
    }
}
