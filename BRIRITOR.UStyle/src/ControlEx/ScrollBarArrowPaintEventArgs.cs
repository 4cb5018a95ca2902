/*
 * Carries what a custom scroll bar's arrow-button painter needs: the drawing surface, the button's
 * bounds, its interaction state, which way the arrow points and the bar's orientation. Every value
 * is supplied through the constructor and can be replaced through a settable property, so a
 * handler may adjust the rectangle or state before drawing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using BRIRITOR.UStyle.Model;
namespace BRIRITOR.UStyle.ControlEx
{
	public class ScrollBarArrowPaintEventArgs : IDisposable
	{
		/// <summary>
		/// Surface the handler draws on. It is only borrowed, since Dispose just clears this
		/// reference.
		/// </summary>
		private Graphics m_Graphics;
		/// <summary>
		/// Bounds of the arrow button, in the coordinates of the Graphics above.
		/// </summary>
		private Rectangle m_ArrowRect;
		private ControlStates m_ControlState;
		private ArrowDirection m_ArrowDirection;
		private Orientation m_Orientation;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScrollBarArrowPaintEventArgs(Graphics g, Rectangle arrowRect, ControlStates controlState, ArrowDirection arrowDirection, Orientation orientation)
		{
			m_Graphics = g;
			m_ArrowRect = arrowRect;
			m_ControlState = controlState;
			m_ArrowDirection = arrowDirection;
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
		public Rectangle ArrowRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ArrowRect;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_ArrowRect = value;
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
		public ArrowDirection ArrowDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ArrowDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_ArrowDirection = value;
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
		/// Nulls the Graphics reference without disposing the object, so whoever created it still
		/// owns it and must release it. The Graphics property returns null afterward.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			m_Graphics = null;
		}
	}
}
