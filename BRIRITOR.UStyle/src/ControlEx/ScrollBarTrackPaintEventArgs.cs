/*
 * Holds the surface, track bounds and orientation for painting a scroll bar's track. Unlike the
 * arrow and thumb arguments, it carries no interaction state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
namespace BRIRITOR.UStyle.ControlEx
{
	public class ScrollBarTrackPaintEventArgs : IDisposable
	{
		private Graphics m_Graphics;
		/// <summary>
		/// Area of the track behind the thumb, in the coordinates of the Graphics.
		/// </summary>
		private Rectangle m_TrackRect;
		private Orientation m_Orientation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollBarTrackPaintEventArgs(Graphics g, Rectangle trackRect, Orientation orientation)
		{
			m_Graphics = g;
			m_TrackRect = trackRect;
			m_Orientation = orientation;
		}
		public Graphics Graphics
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Graphics;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_Graphics = value;
			}
		}
		public Rectangle TrackRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_TrackRect;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_TrackRect = value;
			}
		}
		public Orientation Orientation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Orientation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_Orientation = value;
			}
		}
		/// <summary>
		/// Clears the Graphics reference without disposing it, leaving its release to whoever
		/// created it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			m_Graphics = null;
		}
	}
}
