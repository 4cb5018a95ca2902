/*
 * Bundles the surface, thumb bounds, interaction state and bar orientation handed to code that
 * paints a scroll bar's thumb. All fields are set in the constructor, and each has a read-write
 * property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using BRIRITOR.UStyle.Model;
namespace BRIRITOR.UStyle.ControlEx
{
	public class ScrollBarThumbPaintEventArgs : IDisposable
	{
		private Graphics m_Graphics;
		/// <summary>
		/// Area of the draggable thumb, given in the coordinates of the Graphics.
		/// </summary>
		private Rectangle m_ThumbRect;
		/// <summary>
		/// Interaction state of the thumb, taken from the model's ControlStates type.
		/// </summary>
		private ControlStates m_ControlState;
		private Orientation m_Orientation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollBarThumbPaintEventArgs(Graphics g, Rectangle thumbRect, ControlStates controlState, Orientation orientation)
		{
			m_Graphics = g;
			m_ThumbRect = thumbRect;
			m_ControlState = controlState;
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
		public Rectangle ThumbRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ThumbRect;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_ThumbRect = value;
			}
		}
		public ControlStates ControlState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ControlState;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_ControlState = value;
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
		/// Only drops the Graphics reference. The Graphics itself stays undisposed, so its creator
		/// keeps ownership, and the Graphics property returns null afterward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			m_Graphics = null;
		}
	}
}
