/*
 * Extends the standard paint arguments with three mouse flags for painting a sub-button. The
 * graphics and rectangle go to the base PaintEventArgs, and the flags are read-only once built.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
namespace BRIRITOR.UStyle.ControlEx
{
	internal class SubButtonPaintEventArgs : PaintEventArgs
	{
		private bool m_MouseOver;
		private bool m_MousePress;
		/// <summary>
		/// Read alongside MouseOver and MousePress. The constructor stores all three as given,
		/// without checking that they agree.
		/// </summary>
		private bool m_MouseInUpButton;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubButtonPaintEventArgs(Graphics g, Rectangle myRect, bool mouseOver, bool mousePress, bool mouseInUpButton) : base(g, myRect)
		{
			m_MouseOver = mouseOver;
			m_MousePress = mousePress;
			m_MouseInUpButton = mouseInUpButton;
		}
		public bool MouseOver
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MouseOver;
			}
		}
		public bool MousePress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MousePress;
			}
		}
		public bool MouseInUpButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_MouseInUpButton;
			}
		}
	}
}
