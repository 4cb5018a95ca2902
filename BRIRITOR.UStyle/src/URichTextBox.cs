using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;
using System.ComponentModel;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
	/// <summary>
	/// 支持RTF格式的文本编辑框
	/// </summary>
	[ToolboxBitmap(typeof(RichTextBox))]
	public class URichTextBox : RichTextBox, IUStyleText, IUStyleEntering, IUStyleList, IUStyle
	{
		#region "成员变量"

		/// <summary>
		/// 定义当前组件是否只读
		/// </summary>
		private bool m_ReadOnly = false;
		/// <summary>
		/// 记录当前组件是否必输项
		/// </summary>
		private bool m_MustInput = false;
		/// <summary>
		/// 当前是否是跳转下一个控件
		/// </summary>
		private bool m_IsGotoNext = false;
		/// <summary>
		/// 是否启用空文本提示
		/// </summary>
		private bool m_EnableEmptyTextTip = false;
		/// <summary>
		/// 定义空文本提示内容
		/// </summary>
		private string m_EmptyTextTipValue = "请输入...";

		/// <summary>
		/// 必输项空文本检查气泡信息类
		/// </summary>
		private UMessageHit m_EmptyHitInstance = null;

		#region "保存父控件虚拟事件&属性类"

		/// <summary>
		/// 保存当前文本框的只读颜色
		/// </summary>
		private ReadOnlyColors m_ReadOnlyColor = ReadOnlyColors.Standard;

		#endregion

		#region "控件组件成员"

		private System.ComponentModel.IContainer components = null;

		#endregion

		#endregion

		#region "构造函数"

		/// <summary>
		/// 初始化一个新的 BRIRITOR.UStyle.URichTextBox 类实例
		/// </summary>
		public URichTextBox()
		{
			// 初始化组件
			InitializeComponent();
			// 初始化控件
			InitControlStyle();
			// 授权许可验证
			BControlSecurity.ValidateLicense();
		}

		/// <summary>
		/// 使用指定的容器初始化一个新的 BRIRITOR.UStyle.URichTextBox 类实例
		/// </summary>
		/// <param name="container">指定的容器</param>
		public URichTextBox(System.ComponentModel.IContainer container)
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

		#region "一系列属性"

		#region "属性&方法"

		/// <summary>
		/// 获取控件的类型
		/// </summary>
		[Browsable(false)]
		[Description("定义当前组件的类型")]
		[CategoryAttribute("UStyle控件集")]
		public ControlTypes ControlType
		{
			get { return ControlTypes.URichTextBox; }
		}

		/// <summary>
		/// 获取是否是表示空消息气泡的实例
		/// </summary>
		private UMessageHit EmptyHitInstance
		{
			// The bubble is created lazily on first use and then reused for later empty checks.
			get
			{
				if (m_EmptyHitInstance == null)
				{
					m_EmptyHitInstance = new UMessageHit(this);
				}
				return m_EmptyHitInstance;
			}
		}


		#endregion

		#region "MustInput"

		/// <summary>
		/// 在 MustInput 属性更改后发生
		/// </summary>
		[Category("UStyle控件集"), Localizable(true), Description("在 MustInput 属性更改后发生"), Browsable(false)]
		public event EventHandler MustInputChanged;

		#endregion

		/// <summary>
		/// 获取或设置控件为必输项
		/// </summary>
		[Category("UStyle控件集"), Localizable(true), DefaultValue(false), Description("定义当前控件是否进行必输操作和验证")]
		public bool MustInput
		{
			get
			{
				return this.m_MustInput;
			}
			set
			{
				if (this.m_MustInput != value)
				{
					this.m_MustInput = value;

					ReSetControlBackColor();

					if (this.MustInputChanged != null)
						this.MustInputChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// 获取或设置控件只读
		/// </summary>
		[Description("定义当前控件的内容值是否为只读"), Category("UStyle控件集"), DefaultValue(false), Localizable(true)]
		public new bool ReadOnly
		{
			get
			{
				return m_ReadOnly;
			}
			set
			{
				// The value is stored in both m_ReadOnly and base.ReadOnly so the getter and the
				// native control agree. Setting base.ReadOnly directly would let them diverge.
				if (m_ReadOnly == value) return;

				m_ReadOnly = value;
				base.ReadOnly = value;

				ReSetControlBackColor();
			}
		}

		/// <summary>
		/// 获取或设置控件只读颜色
		/// </summary>
		[DefaultValue(ReadOnlyColors.Standard), Description("定义当前控件只读状态下的颜色"), Category("UStyle控件集"), Localizable(true)]
		public ReadOnlyColors ReadOnlyColor
		{
			get
			{
				return m_ReadOnlyColor;
			}
			set
			{
				if (m_ReadOnlyColor == value) return;
				m_ReadOnlyColor = value;
				//根据条件设置控制背户色
				ReSetControlBackColor();
			}
		}



		/// <summary>
		/// 获取或设置当前是否是跳转下一个控件
		/// </summary>
		[Description("定义当前控件是否根据回车键光标跳转到下一个控件上"), Category("UStyle控件集"), Localizable(true), DefaultValue(false)]
		public bool GoToNextControlByEnter
		{
			get
			{
				return m_IsGotoNext;
			}
			set
			{
				if (m_IsGotoNext == value) return;
				m_IsGotoNext = value;
				// Registration with the shared Enter-to-next handler follows the flag, and the
				// equality check above keeps the same control from being registered twice.
				if (value)
					BControlAutoFocus.Instance.StartControlFocusByEnter(this);
				else
					BControlAutoFocus.Instance.StopControlFocusByEnter(this);
			}
		}

		/// <summary>
		/// 获取或设置当前文本框是否启用空文本提示
		/// </summary>
		[Description("定义当前文本框是否启用空文本提示"), Category("UStyle控件集"), Localizable(true), DefaultValue(false)]
		public bool EnableEmptyTextTip
		{
			get { return m_EnableEmptyTextTip; }
			set
			{
				if (m_EnableEmptyTextTip == value) return;
				m_EnableEmptyTextTip = value;
				// A repaint is needed only while the placeholder could be visible: unfocused,
				// empty, enabled and editable. This mirrors the check in PaintEmptyTextTip.
				if (this.Focused == false && this.Text == string.Empty && this.Enabled == true && this.ReadOnly == false) this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前文本框的空文本提示内容
		/// </summary>
		[Description("定义当前文本框的空文本提示内容"), Category("UStyle控件集"), Localizable(true), DefaultValue("请输入...")]
		public string EmptyTextTipValue
		{
			get { return m_EmptyTextTipValue; }
			set
			{
				m_EmptyTextTipValue = value;
				if (this.Focused == false && this.Text == string.Empty && this.Enabled == true && this.ReadOnly == false) this.Invalidate();
			}
		}

		/// <summary>
		/// 获取或设置当前控件是否禁用粘贴快捷键和菜单
		/// </summary>
		[Description("定义当前控件是否禁用粘贴快捷键和菜单"), Category("UStyle控件集"), Localizable(true), DefaultValue(false)]
		public bool DisablePaste { get; set; }

		/// <summary>
		/// 指示文本框是否为空
		/// </summary>
		/// <returns></returns>
		public bool IsEmptyValue(bool includeHide = false)
		{
			// Only an enabled, editable, mandatory field counts as empty. Hidden fields are
			// skipped unless includeHide is set.
			if (this.Enabled == false || ReadOnly == true || MustInput == false) return false;
			if (this.Visible == false && includeHide == false) return false;

			// Text that is only whitespace counts as empty.
			bool empty = string.IsNullOrEmpty(this.Text.Trim());
			// This check has a side effect. An empty result moves focus here and shows the bubble,
			// so calling it over several fields focuses whichever empty field is checked last.
			if (this.DesignMode == false && empty == true)
			{
				this.Focus();
				this.EmptyHitInstance.ShowHit();
			}
			return empty;
		}

		#endregion

		#region "重载窗口消息"

		/// <summary>
		/// 处理发送到控件的 Windows 消息。
		/// </summary>
		/// <param name="m">传入一个需要处理的Windows 消息。</param>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// 770 is WM_PASTE. Dropping the message blocks pasting from both the keyboard and
				// the context menu.
				case 770://禁止粘贴
					if (this.DisablePaste == false) base.WndProc(ref m);
					break;
				// The native control has to paint first; the placeholder is then
				// drawn on top through a window DC, because RichTextBox does not route its
				// painting through OnPaint.
				case WindowsAPI.WM_PAINT://绘制空文本提示
					base.WndProc(ref m);
					using (Graphics g = Graphics.FromHwnd(this.Handle))
					{
						PaintEmptyTextTip(g);
					}
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		/// <summary>
		/// 文本框获取焦点时发生
		/// </summary>
		/// <param name="e">传入一个事件参数</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// A focus change decides whether the placeholder should show, so a repaint is forced
			// so that it appears or disappears at once.
			this.Invalidate();//强制发生 WM_PAINT
		}

		/// <summary>
		/// 文本框失去焦点时发生
		/// </summary>
		/// <param name="e">传入一个事件参数</param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();//强制发生 WM_PAINT
		}

		/// <summary>
		/// 控件创建完成时发生
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			ReSetControlBackColor();
		}

		#endregion

		#region "自定义方法"

		/// <summary>
		/// 当前字符格式对齐方式
		/// </summary>
		private StringFormat m_EmptyFormat;
		/// <summary>
		/// 初始化文本框控件
		/// </summary>
		private void InitControlStyle()
		{
			try
			{
				m_EmptyFormat = new StringFormat();
				m_EmptyFormat.FormatFlags = StringFormatFlags.LineLimit;				
				m_EmptyFormat.Trimming = StringTrimming.EllipsisCharacter;
			}
			catch
			{

			}
		}

		/// <summary>
		/// 根据控件状态设置背景颜色
		/// </summary>
		private void ReSetControlBackColor()
		{
			// Before the handle exists the colour is not applied. OnCreateControl calls this again
			// once the control is created, so a value set earlier takes effect then.
			if (Created == false)
				return;

			// A Standard read-only colour takes precedence over the mandatory colour. Other
			// read-only colour choices fall through to the normal or mandatory colour.
			if (this.ReadOnly == true && this.ReadOnlyColor == ReadOnlyColors.Standard)
				this.BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
			else
			{
				if (this.MustInput == false)
					this.BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
				else
					this.BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
			}
		}

		/// <summary>
		/// 绘制空文本提示
		/// </summary>
		/// <param name="g">指定要绘制的目标</param>
		private void PaintEmptyTextTip(Graphics g)
		{
			if (this.DesignMode == false && EnableEmptyTextTip == true && this.Focused == false && this.Enabled == true && this.ReadOnly == false)
			{
				// The placeholder shows only for truly empty text, unlike IsEmptyValue, which
				// trims. Whitespace alone therefore hides the tip without satisfying the
				// required-field check.
				if (string.IsNullOrEmpty(this.Text) == false) return;
				if (string.IsNullOrEmpty(EmptyTextTipValue)) return;

				// The tip is inset 2px left and 4px down to sit roughly where typed text starts.
				// The rectangle keeps the full control size, so long tips are clipped with an
				// ellipsis by m_EmptyFormat.
				Rectangle rect = new Rectangle(2, 4, this.Width, this.Height);
				g.DrawString(EmptyTextTipValue, this.Font, SkinStyleManage.CurrentSkin.EmptyTextTipFontColor, rect, m_EmptyFormat);
			}
		}

		#endregion
		
		#region "Dispose"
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
			base.Dispose(disposing);
		}
		#endregion

		#region "有关 IUStyleText,IUStyleEntering 的支持成员..."

		int IUStyleText.SelectionStart
		{
			get { return this.SelectionStart; }
			set { this.SelectionStart = value; }
		}

		event KeyEventHandler IUStyleText.KeyDown
		{
			add { this.KeyDown += value; }
			remove { this.KeyDown -= value; }
		}

		bool IUStyleEntering.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		bool IUStyleEntering.Visible
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		event EventHandler IUStyleEntering.ReadOnlyChanged
		{
			add { this.ReadOnlyChanged += value; }
			remove { this.ReadOnlyChanged -= value; }
		}
		#endregion

		bool IUStyle.Focus()
		{
			return Focus();
		}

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
