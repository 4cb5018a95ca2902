using System;
using System.Collections.Generic;
using System.Drawing;

namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// An off-screen device context over a bitmap of the given size: draw into Hdc, then copy it to
    /// the window with WindowsAPI.BitBlt.
    /// </summary>
    internal sealed class ImageDc : IDisposable
    {
        private static readonly Dictionary<IntPtr, Bitmap> m_Bitmaps = new Dictionary<IntPtr, Bitmap>();

        private Bitmap m_Bitmap;

        private Graphics m_Graphics;

        public ImageDc(int width, int height)
        {
            m_Bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            m_Graphics = Graphics.FromImage(m_Bitmap);
            Hdc = m_Graphics.GetHdc();
            lock (m_Bitmaps) m_Bitmaps[Hdc] = m_Bitmap;
        }

        /// <summary>
        /// 设备上下文
        /// </summary>
        public IntPtr Hdc { get; private set; }

        /// <summary>
        /// The bitmap behind a context this class handed out, or null.
        /// </summary>
        internal static Bitmap FindBitmap(IntPtr hdc)
        {
            Bitmap result;
            lock (m_Bitmaps) m_Bitmaps.TryGetValue(hdc, out result);
            return result;
        }

        public void Dispose()
        {
            if (m_Graphics == null) return;
            lock (m_Bitmaps) m_Bitmaps.Remove(Hdc);
            m_Graphics.ReleaseHdc(Hdc);
            m_Graphics.Dispose();
            m_Bitmap.Dispose();
            m_Graphics = null;
            Hdc = IntPtr.Zero;
        }
    }
}
