/*
 * Provides a borderless, skinned WinForms base form that draws its own caption, icon, border,
 * control buttons and custom caption buttons from the current SkinStyleManage skin. Unless the
 * style type is SystemTheme, WndProc takes over non-client handling. It suppresses the system
 * frame, answers hit tests so the caption drags and the edges resize, and sets maximize and
 * minimum-track limits. Mouse events are forwarded to a lazily created UFormControlBox and
 * UFormCustomBox, whose button states and rectangles OnPaint then reads to pick skin images. The
 * constructor subscribes to two static SkinStyleManage events and Dispose removes them, while
 * m_Active, set from activation messages, switches between active and inactive looks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
	/// <summary>
	/// Derived forms inherit the skinned frame, keep children off the caption through
	/// DefaultPadding and can replace background drawing by overriding DrawFormBackImage.
	/// </summary>
	public class UBaseForm : Form
	{
		private ToolTip m_ControlBoxToolTip;

		private ToolTip m_CustomBoxToolTip;

		private UFormControlBox m_UFormControlBox;

		private UFormCustomBox m_UFormCustomBox;

		private StringFormat m_CaptionFormat;

		/// <summary>
		/// Initializer value only; the constructor replaces it with (6, 4) through
		/// ControlBoxOffset.
		/// </summary>
		private Point m_ControlBoxOffset = new Point(6, 0);

		private int m_CaptionHeight = 24;

		private int m_BottomHeight = 24;

		private int m_BorderWidth = 1;

		/// <summary>
		/// Set by OnActivated and WmNcActive; read when choosing the caption brush and the
		/// Normal-state button image index.
		/// </summary>
		private bool m_Active = false;

		/// <summary>
		/// True only while the base handler of WM_WINDOWPOSCHANGED runs in WndProc; CreateParams
		/// reads it to strip frame styles during that call.
		/// </summary>
		private bool m_InPosChanged;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_CanResize;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Color m_CaptionTextColor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Font m_CaptionTextFont;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_IsTitleCenter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_IsLockCustomButton;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_IsHideTitle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_SupportSubject;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_SupportEscapeExit = true;

		private IContainer components = null;

		/// <summary>
		/// Created on first access and kept for the form's lifetime.
		/// </summary>
		internal ToolTip ControlBoxToolTip
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (m_ControlBoxToolTip == null)
				{
					m_ControlBoxToolTip = new ToolTip();
				}
				return m_ControlBoxToolTip;
			}
		}

		internal ToolTip CustomBoxToolTip
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (m_CustomBoxToolTip == null)
				{
					m_CustomBoxToolTip = new ToolTip();
				}
				return m_CustomBoxToolTip;
			}
		}

		/// <summary>
		/// Created on first access with this form as owner; the mouse overrides, painting, hit
		/// testing and the skin-change handler all reach the boxes through these properties.
		/// </summary>
		internal UFormControlBox UFormControlBox => m_UFormControlBox ?? (m_UFormControlBox = new UFormControlBox(this));

		internal UFormCustomBox UFormCustomBox => m_UFormCustomBox ?? (m_UFormCustomBox = new UFormCustomBox(this));

		/// <summary>
		/// Gives where the icon is drawn and where hit testing reports the system menu, or
		/// Rectangle.Empty with no icon. The size is the small-icon width, shrunk to CaptionHeight
		/// - BorderWidth - 4 when that is smaller. With width 16, CaptionHeight 24 and BorderWidth
		/// 1, 19 is not below 16, so the centered case gives (6, 4, 16, 16); CaptionHeight 18 would
		/// shrink the size to 13.
		/// </summary>
		internal Rectangle IconRect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (ShowIcon && base.Icon != null)
				{
					int iconSize = SystemInformation.SmallIconSize.Width;
					if (CaptionHeight - BorderWidth - 4 < iconSize)
					{
						iconSize = CaptionHeight - BorderWidth - 4;
					}
					if (IsTitleCenter)
					{
						return new Rectangle(BorderWidth + 5, BorderWidth + (CaptionHeight - BorderWidth - iconSize) / 2, iconSize, iconSize);
					}
					// When the title is not centered, vertical placement uses a fixed height of 35
					// instead of CaptionHeight; size 16 and BorderWidth 1 give Y = 1 + 18 / 2 =
					// 10.
					return new Rectangle(BorderWidth + 5, BorderWidth + (35 - BorderWidth - iconSize) / 2, iconSize, iconSize);
				}
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Outside the designer, always adds WS_THICKFRAME, adds WS_SYSMENU and WS_MINIMIZEBOX
		/// following ControlBox and MinimizeBox, and clears WS_MAXIMIZEBOX when MaximizeBox is
		/// false.
		/// </summary>
		protected override CreateParams CreateParams
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CreateParams result = base.CreateParams;
				if (base.DesignMode)
				{
					return result;
				}
				result.Style |= 262144;
				if (base.ControlBox)
				{
					result.Style |= 0x80000;
				}
				if (base.MinimizeBox)
				{
					result.Style |= 131072;
				}
				if (!base.MaximizeBox)
				{
					result.Style &= -65537;
				}
				// While WndProc is inside WM_WINDOWPOSCHANGED, WS_SYSMENU and WS_THICKFRAME are
				// cleared again along with WS_EX_DLGMODALFRAME and WS_EX_WINDOWEDGE, so styles
				// read during that call carry no frame bits.
				if (m_InPosChanged)
				{
					result.Style &= -786433;
					result.ExStyle &= -258;
				}
				return result;
			}
		}

		[Description("定义窗体控制按钮的位移大小")]
		[DefaultValue(typeof(Point), "6, 0")]
		[Category("UStyle控件集")]
		[Localizable(true)]
		public Point ControlBoxOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_ControlBoxOffset;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Repaints only on an actual change.
				if (m_ControlBoxOffset != value)
				{
					m_ControlBoxOffset = value;
					Invalidate();
				}
			}
		}

		[Category("UStyle控件集")]
		[Description("定义窗体是否能调整大小")]
		[Localizable(true)]
		[DefaultValue(true)]
		public bool CanResize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CanResize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_CanResize = value;
			}
		}

		[DefaultValue(24)]
		[Category("UStyle控件集")]
		[Description("定义窗体标题栏的高度")]
		[Localizable(true)]
		public int CaptionHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CaptionHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Clamped to at least BorderWidth, so with BorderWidth 1 setting 0 stores 1. The
				// value drives DefaultPadding, IconRect, caption text position, caption hit
				// testing and the minimum track height.
				if (m_CaptionHeight != value)
				{
					m_CaptionHeight = ((value < BorderWidth) ? BorderWidth : value);
					Invalidate();
				}
			}
		}

		[Localizable(true)]
		[Category("UStyle控件集")]
		[DefaultValue(typeof(Color), "White")]
		[Description("定义窗体标题文字前景色")]
		public Color CaptionTextColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CaptionTextColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_CaptionTextColor = value;
			}
		}

		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义窗体标题文字的字体")]
		public Font CaptionTextFont
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_CaptionTextFont;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_CaptionTextFont = value;
			}
		}

		[Localizable(true)]
		[Description("定义窗体底部状态栏的高度")]
		[Category("UStyle控件集")]
		[DefaultValue(24)]
		public int BottomHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_BottomHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_BottomHeight != value)
				{
					// Same clamp as CaptionHeight: a value below BorderWidth stores BorderWidth.
					m_BottomHeight = ((value < BorderWidth) ? BorderWidth : value);
					Invalidate();
				}
			}
		}

		[DefaultValue(1)]
		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义窗体边框的宽度")]
		public int BorderWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_BorderWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_BorderWidth != value)
				{
					// Values below 1 become 1, so 0 or -3 store 1; the height setters clamp
					// against whatever value is current when they run.
					m_BorderWidth = ((value >= 1) ? value : 1);
				}
			}
		}

		[Localizable(true)]
		[Category("UStyle控件集")]
		[Description("定义标题及其窗口图标的绘制方式")]
		[DefaultValue(true)]
		public bool IsTitleCenter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IsTitleCenter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_IsTitleCenter = value;
			}
		}

		[Localizable(true)]
		[Browsable(false)]
		[Description("定义是否锁定自定义按钮")]
		[Category("UStyle控件集")]
		public bool IsLockCustomButton
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IsLockCustomButton;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_IsLockCustomButton = value;
			}
		}

		[Localizable(true)]
		[DefaultValue(false)]
		[Description("定义是否隐藏窗口标题")]
		[Category("UStyle控件集")]
		public bool IsHideTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IsHideTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_IsHideTitle = value;
			}
		}

		[Browsable(false)]
		public bool SupportSubject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_SupportSubject;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_SupportSubject = value;
			}
		}

		[Browsable(false)]
		public bool SupportEscapeExit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_SupportEscapeExit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_SupportEscapeExit = value;
			}
		}

		/// <summary>
		/// Keeps docked children off the custom caption and border; BorderWidth 1 and CaptionHeight
		/// 24 give (1, 24, 1, 1).
		/// </summary>
		protected override Padding DefaultPadding
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return new Padding(BorderWidth, CaptionHeight, BorderWidth, BorderWidth);
			}
		}

		/// <summary>
		/// Built once; text starts at the given X and is centered vertically on the given Y, which
		/// is why DrawFormCaption passes the caption's mid-height.
		/// </summary>
		private StringFormat CaptionFormat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (m_CaptionFormat == null)
				{
					m_CaptionFormat = new StringFormat();
					m_CaptionFormat.Alignment = StringAlignment.Near;
					m_CaptionFormat.LineAlignment = StringAlignment.Center;
					m_CaptionFormat.Trimming = StringTrimming.EllipsisWord;
				}
				return m_CaptionFormat;
			}
		}

		/// <summary>
		/// InitializeComponent runs first, then InitControlStyle removes the border, applies skin
		/// values and subscribes to skin events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UBaseForm()
		{
			InitializeComponent();
			InitControlStyle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
		{
			if (SupportSubject)
			{
				CaptionTextColor = SkinStyleManage.CurrentSkin.FormCaptionTextColor;
				base.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
			}
			UFormControlBox.RefreshControlBox();
			Invalidate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ImageFormConfig_OnImageFormInvalidate()
		{
			if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
			{
				base.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			else
			{
				base.FormBorderStyle = FormBorderStyle.None;
			}
			Invalidate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			UFormControlBox.ProcessMouseOperate(e.Location, MouseOperates.Move);
			UFormCustomBox.ProcessMouseOperate(e.Location, MouseOperates.Move);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			UFormControlBox.ProcessMouseOperate(e.Location, MouseOperates.Down);
			UFormCustomBox.ProcessMouseOperate(e.Location, MouseOperates.Down);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			UFormControlBox.ProcessMouseOperate(e.Location, MouseOperates.Up);
			// Locked custom buttons never see mouse-up.
			if (!IsLockCustomButton)
			{
				UFormCustomBox.ProcessMouseOperate(e.Location, MouseOperates.Up);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leave carries no location, so Point.Empty is passed.
			UFormControlBox.ProcessMouseOperate(Point.Empty, MouseOperates.Leave);
			UFormCustomBox.ProcessMouseOperate(Point.Empty, MouseOperates.Leave);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// Hover arguments have no position, so the current cursor position is converted from
			// screen to client coordinates.
			UFormControlBox.ProcessMouseOperate(PointToClient(Control.MousePosition), MouseOperates.Hover);
			UFormCustomBox.ProcessMouseOperate(PointToClient(Control.MousePosition), MouseOperates.Hover);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnActivated(EventArgs e)
		{
			// Only sets the flag; deactivation arrives through WM_NCACTIVATE in WmNcActive.
			base.OnActivated(e);
			m_Active = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void WndProc(ref Message m)
		{
			// Under SystemTheme every message goes to the base handler and the system frame is
			// used unchanged.
			if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
			{
				base.WndProc(ref m);
				return;
			}
			switch (m.Msg)
			{
			// WM_NCCALCSIZE and WM_NCPAINT are swallowed without calling base, so the system
			// neither sizes nor paints a non-client frame and OnPaint draws the frame instead.
			case 131:
			case 133:
				return;
			// WM_GETMINMAXINFO is answered entirely here.
			case 36:
				WmGetMinMaxInfo(ref m);
				return;
			// WM_WINDOWPOSCHANGED: the flag is raised only for the length of the base call.
			case 71:
				m_InPosChanged = true;
				base.WndProc(ref m);
				m_InPosChanged = false;
				return;
			// WM_NCHITTEST and WM_NCACTIVATE are handled here without the base handler.
			case 132:
				WmNcHitTest(ref m);
				return;
			case 134:
				WmNcActive(ref m);
				return;
			}
			base.WndProc(ref m);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs e)
		{
			// Skin parts are painted back to front: background, border, icon, caption text,
			// control buttons, custom buttons. base.OnPaint runs last in both modes so Paint
			// handlers draw on top.
			if (SkinStyleManage.StyleType != StyleTypes.SystemTheme)
			{
				DrawFormBackImage(e);
				DrawFormBorder(e);
				DrawFormIcon(e);
				DrawFormCaption(e);
				DrawFormControlBox(e);
				DrawFormCustomBox(e);
			}
			base.OnPaint(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Resets every custom item's ImageRect and the three control box rects to
			// Rectangle.Empty; this class only clears them and never assigns other values.
			foreach (UFormCustom item in UFormCustomBox.Items)
			{
				item.ImageRect = Rectangle.Empty;
			}
			UFormControlBox.CloseBoxRect = Rectangle.Empty;
			UFormControlBox.MaximizeBoxRect = Rectangle.Empty;
			UFormControlBox.MinimizeBoxRect = Rectangle.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Calls the static FormStateChanged callback, if set, with this form on every resize.
			UStyleConfig.FormStateChanged?.Invoke(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!SupportEscapeExit)
			{
				base.OnKeyDown(e);
				return;
			}
			switch (e.KeyCode)
			{
			// Escape closes the form and is not passed to base.OnKeyDown, so this form's KeyDown
			// handlers never see it.
			case Keys.Escape:
				Close();
				break;
			default:
				base.OnKeyDown(e);
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void DrawFormBackImage(PaintEventArgs e)
		{
			if (base.BackgroundImage != null)
			{
				base.OnPaintBackground(e);
			}
			else
			{
				DrawControlFormBackImage(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddCustomBox(UFormCustom myParam)
		{
			// The added button is painted, hit tested and fed mouse events with the other
			// UFormCustomBox items.
			UFormCustomBox.AddCustomBox(myParam);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitControlStyle()
		{
			// Any exception is caught and ignored; the steps after the failing one are skipped and
			// the form keeps whatever was set before it.
			try
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.ResizeRedraw, true);
				base.FormBorderStyle = FormBorderStyle.None;
				SupportSubject = true;
				// Starts from the skin caption image height, so the caption strip, padding and hit
				// testing match the image DrawControlFormBackImage draws.
				CaptionHeight = SkinStyleManage.CurrentSkin.CurrentFormCaption.Height;
				CaptionTextFont = new Font(Settings.DefaultFont, 10f);
				ControlBoxOffset = new Point(6, 4);
				CanResize = true;
				IsTitleCenter = true;
				CaptionTextColor = SkinStyleManage.CurrentSkin.FormCaptionTextColor;
				base.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
				// The static events hold a reference to this form until Dispose removes both
				// handlers.
				SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
				SkinStyleManage.OnImageFormInvalidate += ImageFormConfig_OnImageFormInvalidate;
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawFormBorder(PaintEventArgs e)
		{
			// Shrunk by one because Graphics.DrawRectangle draws the right and bottom edges at X +
			// Width and Y + Height, which would fall just outside the client area.
			Rectangle rect = base.ClientRectangle;
			rect.Height -= 1;
			rect.Width -= 1;
			e.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(96, 100, 103))), rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawControlFormBackImage(PaintEventArgs e)
		{
			Rectangle r = base.ClientRectangle;
			// Height comes from the skin image, not from CaptionHeight.
			r.Height = SkinStyleManage.CurrentSkin.CurrentFormCaption.Height;
			SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentFormCaption, r, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawFormIcon(PaintEventArgs e)
		{
			if (base.ShowIcon)
			{
				e.Graphics.DrawIcon(base.Icon, IconRect);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawFormCaption(PaintEventArgs e)
		{
			if (!IsHideTitle)
			{
				// Active windows use CaptionTextColor, inactive ones light gray.
				Brush brush = m_Active ? new SolidBrush(CaptionTextColor) : Brushes.LightGray;
				// Text starts 7 pixels in on the caption's middle line; an icon of width 16 with
				// CaptionHeight 24 gives (25, 12). When not centered, Y is fixed at 17.
				Point point = new Point(7, CaptionHeight / 2);
				if (base.ShowIcon)
				{
					point.X += IconRect.Width + 2;
				}
				if (!IsTitleCenter)
				{
					point.Y = 17;
				}
				e.Graphics.DrawString(base.Text, CaptionTextFont, brush, point, CaptionFormat);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawFormControlBox(PaintEventArgs e)
		{
			// Each visible button is drawn from its skin image at the rect held by
			// UFormControlBox, with the image index from its state.
			if (UFormControlBox.CloseBoxVisible)
			{
				int closeImageIndex = GetShowImageIndex(UFormControlBox.CloseBoxState);
				SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentFormClose, UFormControlBox.CloseBoxRect, closeImageIndex);
			}
			if (UFormControlBox.MinimizeBoxVisible)
			{
				int minimizeImageIndex = GetShowImageIndex(UFormControlBox.MinimizeBoxState);
				SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentFormMinimize, UFormControlBox.MinimizeBoxRect, minimizeImageIndex);
			}
			if (UFormControlBox.MaximizeBoxVisible)
			{
				int maximizeImageIndex = GetShowImageIndex(UFormControlBox.MaximizeBoxState);
				// When maximized, the maximize button shows the skin's normal image instead.
				if (base.WindowState == FormWindowState.Maximized)
				{
					SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentFormNormal, UFormControlBox.MaximizeBoxRect, maximizeImageIndex);
				}
				else
				{
					SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentFormMaximize, UFormControlBox.MaximizeBoxRect, maximizeImageIndex);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawFormCustomBox(PaintEventArgs e)
		{
			// Locked buttons ignore their state and all use index 4, the index GetShowImageIndex
			// gives a Normal button on an inactive form.
			if (IsLockCustomButton)
			{
				foreach (UFormCustom uFormCustom in UFormCustomBox.Items)
				{
					SkinDrawManage.DrawImageByOriginal(e.Graphics, uFormCustom.CustomImage, uFormCustom.ImageRect, 4);
				}
				return;
			}
			foreach (UFormCustom item in UFormCustomBox.Items)
			{
				int showImageIndex = GetShowImageIndex(item.BoxState);
				SkinDrawManage.DrawImageByOriginal(e.Graphics, item.CustomImage, item.ImageRect, showImageIndex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetShowImageIndex(ControlBoxStates currentState)
		{
			// Pressed or PressedLeave gives 3, Hover 2, Normal 1 when active and 4 when inactive;
			// any other state falls back to 1.
			int result = 1;
			switch (currentState)
			{
			case ControlBoxStates.PressedLeave:
			case ControlBoxStates.Pressed:
				result = 3;
				break;
			case ControlBoxStates.Normal:
				result = (m_Active ? 1 : 4);
				break;
			case ControlBoxStates.Hover:
				result = 2;
				break;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WmNcHitTest(ref Message m)
		{
			// lParam holds screen coordinates in its low and high words; after conversion to
			// client coordinates, which cover the whole frameless window, they compare directly
			// against Width and Height.
			int lParam = (int)m.LParam.ToInt64();
			Point point = new Point(WindowsAPI.LOWORD(lParam), WindowsAPI.HIWORD(lParam));
			point = PointToClient(point);
			// The icon answers HTSYSMENU before any other test, so it wins even inside a resize
			// margin.
			if (IconRect.Contains(point))
			{
				m.Result = new IntPtr(3);
				return;
			}
			// Corners use a 5-pixel square and are tested before the 3-pixel edges; with Width
			// 300, point (298, 2) returns HTTOPRIGHT, not HTTOP. Codes are the standard ones: 13,
			// 14, 16, 17 for corners, 12 top, 15 bottom, 10 left, 11 right.
			if (CanResize)
			{
				if (point.X < 5 && point.Y < 5)
				{
					m.Result = new IntPtr(13);
					return;
				}
				if (point.X > base.Width - 5 && point.Y < 5)
				{
					m.Result = new IntPtr(14);
					return;
				}
				if (point.X < 5 && point.Y > base.Height - 5)
				{
					m.Result = new IntPtr(16);
					return;
				}
				if (point.X > base.Width - 5 && point.Y > base.Height - 5)
				{
					m.Result = new IntPtr(17);
					return;
				}
				if (point.Y < 3)
				{
					m.Result = new IntPtr(12);
					return;
				}
				if (point.Y > base.Height - 3)
				{
					m.Result = new IntPtr(15);
					return;
				}
				if (point.X < 3)
				{
					m.Result = new IntPtr(10);
					return;
				}
				if (point.X > base.Width - 3)
				{
					m.Result = new IntPtr(11);
					return;
				}
			}
			// In the caption strip, points outside the control buttons and custom buttons return
			// HTCAPTION, so the system drags the window; custom buttons return HTCLIENT so their
			// mouse messages reach the overrides above.
			if (point.Y < CaptionHeight)
			{
				bool outsideControlBoxes;
				if (!UFormControlBox.CloseBoxRect.Contains(point) && !UFormControlBox.MaximizeBoxRect.Contains(point))
				{
					outsideControlBoxes = !UFormControlBox.MinimizeBoxRect.Contains(point);
				}
				else
				{
					outsideControlBoxes = false;
				}
				if (outsideControlBoxes)
				{
					foreach (UFormCustom item in UFormCustomBox.Items)
					{
						if (item.ImageRect.Contains(point))
						{
							m.Result = new IntPtr(1);
							return;
						}
					}
					m.Result = new IntPtr(2);
					return;
				}
			}
			// Control buttons, the area below the caption and all remaining points are HTCLIENT.
			m.Result = new IntPtr(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WmGetMinMaxInfo(ref Message m)
		{
			// MINMAXINFO is read from lParam, edited and written back in place; only the
			// write-back passes the changes to the system.
			WindowsAPI.MINMAXINFO minMaxInfo = (WindowsAPI.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(WindowsAPI.MINMAXINFO));
			if (base.MaximumSize != Size.Empty)
			{
				minMaxInfo.maxTrackSize = base.MaximumSize;
			}
			else
			{
				// With no MaximumSize, the maximized window spans the working area shifted left by
				// BorderWidth, two borders wider and one taller, so the side and bottom borders
				// lie just outside it; area (0, 0, 1920, 1040) with BorderWidth 1 gives position
				// (-1, 0) and track size 1922 x 1041.
				Rectangle workingArea = Screen.GetWorkingArea(this);
				minMaxInfo.maxPosition = new Point(workingArea.X - BorderWidth, workingArea.Y);
				minMaxInfo.maxTrackSize = new Size(workingArea.Width + BorderWidth * 2, workingArea.Height + BorderWidth);
			}
			if (base.MinimumSize != Size.Empty)
			{
				minMaxInfo.minTrackSize = base.MinimumSize;
			}
			else
			{
				// With no MinimumSize, the smallest width fits the three control button rects, the
				// offset, twice ControlBoxSpace, a small icon, both borders and 3 pixels, and the
				// smallest height is the caption. A rect reset to Rectangle.Empty by OnSizeChanged
				// adds 0.
				minMaxInfo.minTrackSize = new Size(UFormControlBox.CloseBoxRect.Width + UFormControlBox.MinimizeBoxRect.Width + UFormControlBox.MaximizeBoxRect.Width + ControlBoxOffset.X + UFormControlBox.ControlBoxSpace * 2 + SystemInformation.SmallIconSize.Width + BorderWidth * 2 + 3, CaptionHeight);
			}
			Marshal.StructureToPtr(minMaxInfo, m.LParam, fDeleteOld: false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WmNcActive(ref Message m)
		{
			// wParam 1 marks the window active and any other value inactive; base is not called, 1
			// is returned directly, and the repaint switches caption color and button images.
			if (m.WParam.ToInt32() == 1)
			{
				m_Active = true;
			}
			else
			{
				m_Active = false;
			}
			m.Result = new IntPtr(1);
			Invalidate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The static skin events are unhooked only on explicit disposal, before the components
			// and the base form are disposed.
			if (disposing)
			{
				SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
				SkinStyleManage.OnImageFormInvalidate -= ImageFormConfig_OnImageFormInvalidate;
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// KeyPreview set here lets OnKeyDown see Escape before a focused child control does.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(284, 262);
			DoubleBuffered = true;
			base.KeyPreview = true;
			base.Name = "UBaseForm";
			Text = "UBaseForm";
			ResumeLayout(false);
		}
	}
}
