/*
 * Paints a radio button from the current skin's image when a skinned style with a radio-button
 * image is active, and otherwise leaves drawing to the stock control. The mouse overrides keep a
 * normal, hover or pressed state in a field and invalidate the control. OnPaint combines that
 * state with Enabled and Checked into an image index, and CalculateRadioButtonRect places the
 * glyph and text from CheckAlign and RightToLeft. The constructor subscribes to the static
 * style-change event so that a skin switch repaints the control, and Dispose removes that handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System.ComponentModel;

namespace BRIRITOR.UStyle
{
	/// <summary>
	/// 单选按钮
	/// </summary>
	[ToolboxBitmap(typeof(RadioButton))]
	public class URadioButton : RadioButton, IUStyle
	{
		#region "成员变量"

		/// <summary>
		/// OnPaint reads this as the base image index before adjusting it for Enabled and Checked.
		/// </summary>
		private ControlStates m_CurrentState = ControlStates.Normal;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region "构造函数"

		/// <summary>
		/// 初始化一个新的 BRIRITOR.UStyle.URadioButton 类实例
		/// </summary>
		public URadioButton()
		{
			// 初始化组件
			InitializeComponent();
			// 初始化控件
			InitControlStyle();
			// 授权许可验证
			BControlSecurity.ValidateLicense();
		}

		/// <summary>
		/// 使用指定的容器初始化一个新的 BRIRITOR.UStyle.URadioButton 类实例
		/// </summary>
		/// <param name="container">指定的容器</param>
		public URadioButton(System.ComponentModel.IContainer container)
		{
			// 将自身添加到到容器中
			container.Add(this);
			// 初始化组件
			InitializeComponent();
			// 初始化控件
			InitControlStyle();
			// 授权许可验证
			BControlSecurity.ValidateLicense();
		}

		#endregion

		#region "皮肤模式修改事件"

		/// <summary>
		/// 皮肤模式发生修改事件
		/// </summary>
		private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		#endregion

		#region "属性及其它变量"

		/// <summary>
		/// 获取控件的类型
		/// </summary>
		[Browsable(false)]
		[Description("定义当前组件的类型")]
		[CategoryAttribute("UStyle控件集")]
		public ControlTypes ControlType
		{
			get { return ControlTypes.URadioButton; }
		}

		#endregion

		#region "重写鼠标状态"

		/// <summary>
		/// 鼠标进入
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			m_CurrentState = ControlStates.Hover;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// 鼠标离开
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			m_CurrentState = ControlStates.Normal;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// 鼠标按下
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Other buttons return before the base call, so only the left button changes the state
			// and causes a repaint.
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;
			m_CurrentState = ControlStates.Pressed;
			this.Invalidate();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// 鼠标释放
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;
			m_CurrentState = ControlStates.Normal;
			this.Invalidate();
			base.OnMouseUp(e);
		}

		#endregion

		#region "重写重绘方法"
		protected override void OnPaint(PaintEventArgs e)
		{
			// Under the system theme the stock control draws everything.
			if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
			{
				base.OnPaint(e);
			}
			else if (SkinStyleManage.CurrentSkin.CurrentRadioButton.ButtonBackImage == null)
			{
				// A skin without a radio-button image falls back to the stock rendering.
				base.OnPaint(e);
			}
			else
			{
				base.OnPaint(e);
				// The background is painted over the stock rendering, so the native glyph is
				// covered before the skin image is drawn.
				base.OnPaintBackground(e);

				Graphics g = e.Graphics;

				//计算按钮绘制区域
				Rectangle buttonRect, textRect;
				CalculateRadioButtonRect(out buttonRect, out textRect);

				//绘制单选按钮
				int stateX = (int)m_CurrentState;
				// A disabled button always uses index 4, and a checked one is shifted by 4. A
				// disabled, checked button therefore gives 4 + 4 = 8.
				if (Enabled == false) stateX = 4;
				if (this.Checked == true) stateX += 4;

				// Draws the skin image selected by stateX into the glyph rectangle.
				SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentRadioButton, buttonRect, stateX);

				//绘制文本内容
				Color textColor = (this.Enabled == true) ? this.ForeColor : SystemColors.GrayText;
				TextRenderer.DrawText(g, this.Text, this.Font, textRect, textColor);

				if (this.Focused == true)
				{
					// DrawRectangle covers width+1 by height+1 pixels, so the rectangle is shrunk
					// to keep the focus frame inside the text area.
					textRect.Width -= 2;
					textRect.Height -= 1;
					g.DrawRectangle(SkinDrawManage.PenControlText, textRect);
				}
			}
		}

		#endregion

		#region "方法"

		/// <summary>
		/// 初始化控件
		/// </summary>
		private void InitControlStyle()
		{
			try
			{
				this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
				// A transparent BackColor is only accepted after SupportsTransparentBackColor has
				// been enabled, so this assignment must follow that SetStyle call.
				this.BackColor = Color.Transparent;
				// A static event holds a reference to every instance that subscribes, so Dispose
				// unsubscribes to let a disposed control be released.
				SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
			}
			catch
			{ }
		}

		/// <summary>
		/// 计算按钮绘制区域
		/// </summary>
		private void CalculateRadioButtonRect(out Rectangle buttonRect, out Rectangle textRect)
		{
			// The glyph size comes from the current skin, not from the control's own size.
			int width = SkinStyleManage.CurrentSkin.CurrentRadioButton.Width;
			int height = SkinStyleManage.CurrentSkin.CurrentRadioButton.Height;

			//预定义两个矩形块
			buttonRect = new Rectangle(0, 0, width, height);
			textRect = Rectangle.Empty;

			//包含左对齐或右对齐
			bool leftAlign = ((SkinDrawManage.s_AnyLeft & CheckAlign) != 0);
			bool rightAlign = ((SkinDrawManage.s_AnyRight & CheckAlign) != 0);

			bool isrighttoleft = (RightToLeft == RightToLeft.Yes);

			//需要显示在左侧或右侧
			if (leftAlign || rightAlign)
			{
				//矩形框垂直对齐方式
				switch (CheckAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopRight:
						buttonRect.Y = 2;
						break;
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleRight:
						// For example, a Height of 20 with a 13-pixel glyph gives Y = 3 (integer
						// division).
						buttonRect.Y = (this.Height - height) / 2;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomRight:
						buttonRect.Y = this.Height - height - 2;
						break;
				}

				//矩形框水平左右对齐
				if ((leftAlign && isrighttoleft == false) || (rightAlign & isrighttoleft))
				{
					// The glyph sits at the left edge for left alignment, or for right alignment
					// when RightToLeft mirrors it. With a 13-pixel glyph, Right is 14, the text
					// starts at 16 and its width is Width - 18.
					buttonRect.X = 1;
					textRect = new Rectangle(buttonRect.Right + 2, 0, this.Width - buttonRect.Right - 4, this.Height);
				}
				else
				{
					buttonRect.X = this.Width - width - 1;
					// The glyph sits 1 pixel from the right edge, and the text fills the space to
					// its left with small margins.
					textRect = new Rectangle(2, 0, this.Width - width - 6, this.Height);
				}
			}
			//需要显示在顶部、中部或底部
			else
			{
				//矩形框垂直对齐方式
				switch (CheckAlign)
				{
					case ContentAlignment.TopCenter:
						buttonRect.Y = 2;
						textRect.Y = buttonRect.Bottom + 2;
						// With TopCenter the text starts 2 pixels below the glyph.
						textRect.Height = this.Height - height - 6;
						break;
					case ContentAlignment.MiddleCenter:
						buttonRect.Y = (this.Height - height) / 2;
						textRect.Y = 0;
						textRect.Height = this.Height;
						break;
					case ContentAlignment.BottomCenter:
						buttonRect.Y = this.Height - height - 2;
						textRect.Y = 0;
						// With BottomCenter the text starts at the top and stops above the glyph.
						textRect.Height = this.Height - height - 6;
						break;
				}

				//矩形框水平居中
				buttonRect.X = (this.Width - width) / 2;
				// In the centred layouts the text spans the full width, less 2 pixels on each
				// side.
				textRect.X = 2;
				textRect.Width = this.Width - 4;
			}
		}

		#endregion

		#region "IUStyle 成员"

		bool IUStyle.Focus()
		{
			// The interface member forwards to Control.Focus.
			return Focus();
		}

		#endregion

		#region "Disposes"

		/// <summary>
		/// 释放控件所用的资源。
		/// </summary>
		/// <param name="disposing">请输入一个布尔类型值</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The handler is removed whether or not disposing is true, so the static event no
			// longer holds this instance.
			SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
			base.Dispose(disposing);
		}

		#endregion

		#region "组件设计器生成代码"

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
