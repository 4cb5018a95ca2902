/*
 * Draws a WinForms group box in one of several styles chosen by DrawType, and passes read-only,
 * must-input, colour and Enter-navigation settings on to child controls through the
 * BContainerValidate singleton. OnPaint falls back to the stock GroupBox look when the skin
 * manager is in the system theme; otherwise it sends the paint to the line-border, region-border
 * or simple-line routine. Those routines share lazily built caches: the rounded border path, the
 * caption text brush and the measured title width. Each cache is cleared when its inputs change,
 * by a resize, a new radius, a new colour or new text, so the next paint rebuilds it. A handler is
 * attached to the skin manager's static AfterStyleModeChanged event at construction and removed in
 * Dispose, so that event does not keep a disposed control alive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// Group box with skinnable borders, a caption band on any of the four edges, and settings that
    /// cascade to child input controls.
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class UGroupBox : GroupBox, IUStyleContainer
    {

        public UGroupBox()
        {
            // InitializeComponent runs first so the components container exists before styles and
            // the skin event are set up.
            InitializeComponent();
            InitControlStyle();

            #region 注册license组件
            BControlSecurity.ValidateLicense();
            #endregion
        }

        public UGroupBox(IContainer container)
        {
            // Adding the control to the designer-supplied container lets that container dispose it
            // along with its other components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();

            #region 注册license组件
            BControlSecurity.ValidateLicense();
            #endregion
        }

        #region 字段

        private bool m_ReadOnly;
        private bool m_MustInput;
        private bool m_IsGotoNext;

        /// <summary>
        /// Corner arc size in pixels, used as the width and height of each arc; the BorderRadian
        /// setter keeps it between 2 and 40.
        /// </summary>
        private int m_BorderRadian = 10;
        /// <summary>
        /// Cached width of the measured title text. The Text setter sets it to NaN, which makes the
        /// next line-border or top-line paint measure it again.
        /// </summary>
        private float m_TitleWidth;
        /// <summary>
        /// Cached outline for the line-border style; OnResize and the BorderRadian setter set it to
        /// null so the path is rebuilt at the new size.
        /// </summary>
        private GraphicsPath m_BorderPath;
        private Color m_CaptionTextColor = Color.Black;
        private Brush m_CaptionTextBrush;

        private Pen m_TitleBackColor;
        private ReadOnlyColors m_ReadOnlyColor = ReadOnlyColors.Standard;

        private BorderRoundTypes m_BorderRoundType = BorderRoundTypes.None;
        private UGroupBoxDrawTypes m_DrawType = UGroupBoxDrawTypes.System;
        private CaptionLocations m_CaptionLocation = CaptionLocations.Top;
        private ContentAlignment m_CaptionTextAlign = ContentAlignment.MiddleLeft;
        private Font m_CaptionTextFont;

        private int m_CaptionHeight = 24;
        private Image m_CaptionImage = null;
        /// <summary>
        /// Y coordinate of the top border line in the line-based styles, so the line runs through
        /// the caption text drawn at y = 0 rather than above it.
        /// </summary>
        private readonly int BorderTopY = 7;

        private int m_CaptionLeftSpace = 0;
        private int m_CaptionRightSpace = 0;

        private IContainer components = null;

        #endregion

        #region 属性

        private GraphicsPath LineBorderPath
        {
            get
            {
                // The four arcs are joined in clockwise order but the figure is never closed, so
                // the straight top edge between the two upper arcs is left open;
                // PaintLineBorderMode draws that edge only to the right of the caption.
                if (m_BorderPath == null)
                {
                    // For example, with Width 200 and radian 10 the right arcs start at x = 189,
                    // so their 10-pixel bounds end at 199, the last pixel column.
                    int right = Width - (BorderRadian + 1);
                    int bottom = Height - (BorderRadian + 1);
                    m_BorderPath = new GraphicsPath();
                    m_BorderPath.AddArc(right, BorderTopY, BorderRadian, BorderRadian, 270, 90);
                    m_BorderPath.AddArc(right, bottom, BorderRadian, BorderRadian, 360, 90);
                    m_BorderPath.AddArc(0, bottom, BorderRadian, BorderRadian, 90, 90);
                    m_BorderPath.AddArc(0, BorderTopY, BorderRadian, BorderRadian, 180, 90);
                }
                return m_BorderPath;
            }
        }

        /// <summary>
        /// 获取父组件背景色画笔或者设置当前背景色画笔
        /// </summary>
        private Pen TitleBackColor
        {
            get
            {
                // The pen is built once and reused until a back colour change on this control or a
                // watched parent sets it back to null.
                if (m_TitleBackColor == null)
                {
                    // A transparent control takes its colour from the nearest ancestor that is not
                    // transparent, found by GetParentBackColor.
                    if (BackColor == Color.Transparent)
                    {
                        Color color = GetParentBackColor(Parent);
                        m_TitleBackColor = new Pen(color);
                    }
                    else
                    {
                        m_TitleBackColor = new Pen(BackColor);
                    }
                }
                return m_TitleBackColor;
            }
            set { m_TitleBackColor = value; }
        }

        private Brush CaptionTextBrush
        {
            get
            {
                if (m_CaptionTextBrush == null)
                {
                    // Built from CaptionTextColor on first use; the CaptionTextColor setter drops
                    // the brush so the new colour takes effect.
                    m_CaptionTextBrush = new SolidBrush(CaptionTextColor);
                }
                return m_CaptionTextBrush;
            }
        }

        private Rectangle CaptionRect
        {
            get
            {
                // Starts from the full client area and narrows it to a strip CaptionHeight thick
                // along the chosen edge. For example, a 200x100 client area with Bottom gives Y =
                // 100 - 24 = 76 and Height = 24.
                Rectangle rect = ClientRectangle;
                switch (m_CaptionLocation)
                {
                    case CaptionLocations.Top:
                        rect.Height = m_CaptionHeight;
                        break;
                    case CaptionLocations.Left:
                        rect.Width = m_CaptionHeight;
                        break;
                    case CaptionLocations.Bottom:
                        rect.Y = rect.Bottom - m_CaptionHeight;
                        rect.Height = m_CaptionHeight;
                        break;
                    case CaptionLocations.Right:
                        rect.X = rect.Right - m_CaptionHeight;
                        rect.Width = m_CaptionHeight;
                        break;
                }
                return rect;
            }
        }

        protected int BorderWidth
        {
            // Square corners count as 1 pixel. Rounded corners use radian * (1 - sin 45°), which
            // is about how far the arc curves in from the corner, so radian 10 gives 10 * 0.293 =
            // 2.93, truncated to 2.
            get { return BorderRoundType == BorderRoundTypes.None ? 1 : (int)(BorderRadian * (1 - Math.Sin(Math.PI / 4))); }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Repaints whenever the global skin style changes, because the border pen and caption
        /// colours come from the current skin.
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void parent_BackColorChanged(object sender, EventArgs e)
        {
            // Setting the pen to null makes the TitleBackColor getter look up the parent colour
            // again the next time it is read.
            TitleBackColor = null;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 定义当前组件的类型（如果是自定义的控件，请层次且具有唯一性，不能与现有的类型名称相同）
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        public virtual ControlTypes ControlType
        {
            get { return ControlTypes.UGroupBox; }
        }

        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            get { return m_MustInput; }
            set
            {
                // The child controls are updated and the event is raised only when the value
                // actually changes.
                if (m_MustInput == value) return;
                m_MustInput = value;
                // BContainerValidate applies the flag to the controls inside this box.
                BContainerValidate.Instance.SetChildControlMustInput(this, value);
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("定义当前控件的内容值是否为只读")]
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                // As with MustInput, nothing happens when the value is unchanged; otherwise the
                // children are updated before ReadOnlyChanged is raised.
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                BContainerValidate.Instance.SetChildControlReadOnly(this, value);
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(ReadOnlyColors.Standard)]
        [Localizable(true)]
        [Description("定义当前控件只读状态下的颜色")]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return m_ReadOnlyColor; }
            set
            {
                if (m_ReadOnlyColor == value) return;
                m_ReadOnlyColor = value;
                // Passes the chosen read-only colour scheme on to the child controls.
                BContainerValidate.Instance.SetChildControlReadOnlyColor(this, value);
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        public bool GoToNextControlByEnter
        {
            get { return m_IsGotoNext; }
            set
            {
                if (m_IsGotoNext == value) return;
                m_IsGotoNext = value;
                // Passes the Enter-key navigation setting on to the child controls.
                BContainerValidate.Instance.SetChildControlAutoGoToNext(this, value);
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(UGroupBoxDrawTypes.System)]
        [Localizable(true)]
        [Description("定义当前控件的绘制类型")]
        public UGroupBoxDrawTypes DrawType
        {
            get { return m_DrawType; }
            set
            {
                if (m_DrawType == value) return;
                m_DrawType = value;
                // Only a repaint is needed; OnPaint reads m_DrawType each time to pick the drawing
                // routine.
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(10)]
        [Localizable(true)]
        [Description("定义当前控件的边框弧度")]
        public int BorderRadian
        {
            get { return m_BorderRadian; }
            set
            {
                if (m_BorderRadian == value) return;
                // Values are clamped to the range 2..40, so 1 becomes 2 and 50 becomes 40; the
                // early return above compares the unclamped value.
                if (value < 2) m_BorderRadian = value = 2;
                else if (value > 40) m_BorderRadian = value = 40;
                else m_BorderRadian = value;

                // The cached line-border path was built with the old radian, so it is dropped and
                // rebuilt on the next paint.
                m_BorderPath = null;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(BorderRoundTypes.None)]
        [Localizable(true)]
        [Description("定义当前控件圆角边框的类型")]
        public BorderRoundTypes BorderRoundType
        {
            get { return m_BorderRoundType; }
            set
            {
                if (m_BorderRoundType == value) return;
                m_BorderRoundType = value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(CaptionLocations.Top)]
        [Localizable(true)]
        [Description("定义当前控件标题区域的位置")]
        public CaptionLocations CaptionLocation
        {
            get { return m_CaptionLocation; }
            set
            {
                if (m_CaptionLocation == value) return;
                m_CaptionLocation = value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(null)]
        [Localizable(true)]
        [Description("定义当前控件标题区域的图标")]
        public Image CaptionImage
        {
            get { return m_CaptionImage; }
            set
            {
                m_CaptionImage = value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(24)]
        [Localizable(true)]
        [Description("定义当前控件标题区域的高度")]
        public int CaptionHeight
        {
            get { return m_CaptionHeight; }
            set
            {
                if (m_CaptionHeight == value) return;
                // Heights below 8 are raised to 8, so the caption band and the image size of
                // CaptionHeight - 6 stay positive.
                m_CaptionHeight = value < 8 ? 8 : value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(typeof(Color), "Black")]
        [Localizable(true)]
        [Description("定义当前控件的标题文字前景色")]
        public Color CaptionTextColor
        {
            get { return m_CaptionTextColor; }
            set
            {
                m_CaptionTextColor = value;
                // An empty colour falls back to the current ForeColor.
                if (m_CaptionTextColor.IsEmpty) m_CaptionTextColor = ForeColor;
                // Dropping the brush makes CaptionTextBrush create a new one with the new colour.
                m_CaptionTextBrush = null;
                Invalidate();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // NaN tells the paint routines that the cached title width no longer matches the
                // text and must be measured again.
                m_TitleWidth = Single.NaN;
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(ContentAlignment.MiddleLeft)]
        [Localizable(true)]
        [Description("定义当前控件标题区域的文字对齐方式")]
        public ContentAlignment CaptionTextAlign
        {
            get { return m_CaptionTextAlign; }
            set
            {
                m_CaptionTextAlign = value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义当前控件标题文字的字体")]
        public Font CaptionTextFont
        {
            get
            {
                if (m_CaptionTextFont == null)
                {
                    // The first read copies the control's Font at that moment into the field, and
                    // later reads return that copy.
                    m_CaptionTextFont = Font;
                }
                return m_CaptionTextFont;
            }
            set
            {
                m_CaptionTextFont = value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(0)]
        [Localizable(true)]
        [Description("定义当前控件标题文本的左间距")]
        public int CaptionLeftSpace
        {
            get { return m_CaptionLeftSpace; }
            set
            {
                if (m_CaptionLeftSpace == value) return;
                // Negative spacing is stored as 0.
                m_CaptionLeftSpace = value < 0 ? 0 : value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [DefaultValue(0)]
        [Localizable(true)]
        [Description("定义当前控件标题文本的右间距")]
        public int CaptionRightSpace
        {
            get { return m_CaptionRightSpace; }
            set
            {
                if (m_CaptionRightSpace == value) return;
                // Negative spacing is stored as 0; only the TopLine style adds this spacing after
                // the measured title.
                m_CaptionRightSpace = value < 0 ? 0 : value;
                Invalidate();
            }
        }

        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        [Description("在 ReadOnly 属性更改后发生")]
        public event EventHandler ReadOnlyChanged;

        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(false)]
        [Description("在 MustInput 属性更改后发生")]
        public event EventHandler MustInputChanged;

        #endregion

        #region 公共方法

        public Control GetEmptyMustInputControl(bool includeHide = false)
        {
            // Delegates the search over this box's children to BContainerValidate, passing true
            // along with the caller's includeHide flag.
            return BContainerValidate.Instance.GetEmptyMustInputControl(this, true, includeHide);
        }

        public bool IsEmptyValue(bool includeHide = false)
        {
            // Delegates to BContainerValidate's check for empty must-input controls, passing the
            // caller's includeHide flag.
            return BContainerValidate.Instance.IsContainEmptyMustInputControl(this, includeHide);
        }

        #endregion

        #region 重写父类方法

        protected override void OnPaint(PaintEventArgs e)
        {
            // The system theme ignores DrawType and always uses the stock GroupBox rendering.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e);
                return;
            }
            switch (m_DrawType)
            {
                case UGroupBoxDrawTypes.System:
                    base.OnPaint(e);
                    break;
                case UGroupBoxDrawTypes.LineBorder:
                    PaintLineBorderMode(e);
                    break;
                case UGroupBoxDrawTypes.RegionBorder:
                    PaintRegionBorderMode(e);
                    break;
                default:
                    // TopLine, BottomLine and any other value not listed above are drawn by
                    // PaintSimpleLineMode, which then chooses between them itself.
                    PaintSimpleLineMode(e);
                    break;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The line-border path depends on Width and Height, so it must be rebuilt after a
            // resize; ResizeRedraw makes sure the new size is repainted.
            m_BorderPath = null;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Clears the cached pen so it is rebuilt from the new colour, or from a parent's
            // colour if the new one is transparent.
            TitleBackColor = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing from the static skin event releases the reference that event holds to
            // this control.
            if (disposing) SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 接口实现

        /// <summary>
        /// Explicit interface members map the UStyle interfaces onto the Control members of the
        /// same name.
        /// </summary>
        bool IUStyleEntering.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        bool IUStyleEntering.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        bool IUStyle.Focus()
        {
            return Focus();
        }

        #endregion

        #region 私有方法

        private void InitializeComponent()
        {
            components = new Container();
        }

        private void InitControlStyle()
        {
            try
            {
                // Double buffering together with AllPaintingInWmPaint keeps the custom drawing
                // from flickering; ResizeRedraw repaints the whole control on every resize.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ResizeRedraw = true;

                // Any exception raised during this setup is caught and discarded, so construction
                // goes on.
                SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取当前控件的背景颜色
        /// </summary>
        private Color GetParentBackColor(Control parentControl)
        {
            // With no parent left, the search ends at the form that holds this control and uses
            // the form's colour.
            if (parentControl == null)
            {
                Form form = FindForm();
                form.BackColorChanged += parent_BackColorChanged;
                return form.BackColor;
            }
            Color backColor = parentControl.BackColor;
            // Each control read here is watched for colour changes so the cached TitleBackColor
            // pen can be cleared.
            parentControl.BackColorChanged += parent_BackColorChanged;
            // A transparent parent sends the search on up the parent chain.
            if (backColor == Color.Transparent) backColor = GetParentBackColor(parentControl.Parent);
            return backColor;
        }

        private void PaintLineBorderMode(PaintEventArgs e)
        {
            // The caption starts just past the top-left arc: radian 10 with no left space gives
            // 10/2 + 1 = 6.
            int leftOffSet = BorderRadian / 2 + 1 + CaptionLeftSpace;
            Pen pen;
            Brush brush;
            if (Enabled)
            {
                pen = SkinStyleManage.CurrentSkin.GroupBoxBorderColor;
                brush = CaptionTextBrush;
            }
            else
            {
                pen = SkinDrawManage.PenControlDark;
                brush = SkinDrawManage.BrushGrayText;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPath(pen, LineBorderPath);
            // The width is measured only when the cache is NaN. This cache is shared with the
            // TopLine style, and only the Text setter resets it.
            if (Single.IsNaN(m_TitleWidth)) m_TitleWidth = e.Graphics.MeasureString(Text, CaptionTextFont).Width;
            // Closes the open top edge from 2 pixels before the end of the title text to x = Width
            // - radian/2 - 1, where the top-right arc begins (194 for width 200 and radian 10), so
            // the title sits in a gap in the border.
            e.Graphics.DrawLine(pen, leftOffSet + m_TitleWidth - 2, BorderTopY, Width - BorderRadian / 2 - 1, BorderTopY);
            e.Graphics.DrawString(Text, CaptionTextFont, brush, leftOffSet, 0);
        }

        private void PaintRegionBorderMode(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The caption strip is computed once and used for both the band background and the
            // image and text layout.
            Rectangle rect = CaptionRect;

            // The outer border is drawn first so the caption band painted next covers it along the
            // caption edge.
            PaintCaptionBorder(g);

            PaintCaptionBackGround(g, rect);

            PaintCaptionImageAndText(g, rect);
        }

        /// <summary>
        /// Square corners draw a one-pixel rectangle around the client area; rounded corners draw a
        /// path built from the current radian and corner flags.
        /// </summary>
        private void PaintCaptionBorder(Graphics g)
        {
            Pen pen;
            if (Enabled) pen = SkinStyleManage.CurrentSkin.GroupBoxBorderColor;
            else pen = SkinDrawManage.PenControlDark;
            if (m_BorderRoundType == BorderRoundTypes.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, pen.Color, ButtonBorderStyle.Solid);
            }
            else
            {
                using (GraphicsPath path = SkinDrawManage.CreateRoundPath(ClientRectangle, BorderRadian, m_BorderRoundType, true))
                {
                    g.DrawPath(pen, path);
                }
            }
        }

        private void PaintCaptionBackGround(Graphics g, Rectangle rect)
        {
            BorderRoundTypes type = BorderRoundTypes.None;
            LinearGradientMode mode = LinearGradientMode.Vertical;
            switch (CaptionLocation)
            {
                case CaptionLocations.Top:
                    // ANDing with one side's corner flags keeps only the corners on the caption's
                    // edge rounded, so the inner side of the band stays square.
                    type = BorderRoundType & BorderRoundTypes.Top;
                    break;
                case CaptionLocations.Left:
                    mode = LinearGradientMode.Horizontal;
                    type = BorderRoundType & BorderRoundTypes.Left;
                    break;
                case CaptionLocations.Bottom:
                    type = BorderRoundType & BorderRoundTypes.Bottom;
                    break;
                case CaptionLocations.Right:
                    mode = LinearGradientMode.Horizontal;
                    type = BorderRoundType & BorderRoundTypes.Right;
                    break;
            }
            // The strip is shrunk by one pixel because DrawRectangle and DrawPath draw a Width+1
            // by Height+1 outline, which would otherwise run past the strip.
            rect.Width--;
            rect.Height--;
            // A strip that is zero pixels wide or tall is skipped.
            if (rect.Width == 0 || rect.Height == 0) return;

            Color color;
            Pen pen;
            if (Enabled)
            {
                pen = SkinStyleManage.CurrentSkin.GroupBoxBorderColor;
                color = SkinStyleManage.CurrentSkin.CustomCaptionBackColor;
            }
            else
            {
                pen = SkinDrawManage.PenControlDark;
                // When disabled, the band is filled with shades of the dark control pen colour
                // instead of the skin's caption colour.
                color = pen.Color;
            }

            // 渐变色的 像素位置
            float pos1 = 0.45f;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))
            {
                Color[] colors = new Color[4];
                colors[0] = SkinDrawManage.GetColor(color, 0, 35, 24, 9);
                colors[1] = SkinDrawManage.GetColor(color, 0, 13, 8, 3);
                colors[2] = color;
                colors[3] = SkinDrawManage.GetColor(color, 0, 35, 24, 9);
                ColorBlend blend = new ColorBlend();
                // Four stops: a light tint at 0, a lighter shade at 0.45, the full colour at 0.5,
                // and the first tint again at 1. This gives a sharp step just before the middle of
                // the band.
                blend.Positions = new[] { 0f, pos1, pos1 + 0.05f, 1f };
                blend.Colors = colors;
                brush.InterpolationColors = blend;

                if (BorderRoundType != BorderRoundTypes.None)
                {
                    using (GraphicsPath path = SkinDrawManage.CreateRoundPath(rect, BorderRadian, type, false))
                    {
                        g.FillPath(brush, path);
                    }
                    // 绘制上方渐变色
                    if (color.A > 80)
                    {
                        // Opaque enough colours (alpha above 80) get an extra alpha overlay on the
                        // first 45% of the band, measured along the gradient direction. For
                        // example, a 23-pixel-tall top band gets an overlay 10 pixels tall.
                        Rectangle temp = rect;
                        if (mode == LinearGradientMode.Vertical)
                            temp.Height = (int)(temp.Height * pos1);
                        else
                            temp.Width = (int)(rect.Width * pos1);
                        using (GraphicsPath path = SkinDrawManage.CreateRoundPath(temp, BorderRadian, BorderRoundTypes.Top, false))
                            g.FillPath(SkinDrawManage.BrushAlpha, path);
                    }

                    using (GraphicsPath path = SkinDrawManage.CreateRoundPath(rect, BorderRadian, type, false))
                        g.DrawPath(pen, path);

                    // The white line inset by one pixel inside the outer border gives the band a
                    // raised look.
                    rect.Inflate(-1, -1);
                    using (GraphicsPath path = SkinDrawManage.CreateRoundPath(rect, BorderRadian, type, false))
                        g.DrawPath(Pens.White, path);

                }
                else
                {
                    g.FillRectangle(brush, rect);
                    // 绘制上方渐变色
                    if (color.A > 80)
                    {
                        Rectangle temp = rect;
                        if (mode == LinearGradientMode.Vertical)
                            temp.Height = (int)(temp.Height * pos1);
                        else
                            temp.Width = (int)(rect.Width * pos1);
                        g.FillRectangle(SkinDrawManage.BrushAlpha, temp);
                    }
                    g.DrawRectangle(pen, rect);
                    rect.Inflate(-1, -1);
                    g.DrawRectangle(Pens.White, rect);
                }
            }
        }

        private void PaintCaptionImageAndText(Graphics g, Rectangle rect)
        {
            Rectangle imageRect = Rectangle.Empty;
            Rectangle textRect = Rectangle.Empty;

            // The inset from the band edges follows BorderWidth, so rounded corners push the
            // content away from the arcs.
            int padding = BorderWidth;
            // The image is a square 6 pixels smaller than the band, so a 24-pixel caption gives an
            // 18-pixel image.
            int imageSize = m_CaptionHeight - 6;

            StringFormat sFormat = new StringFormat();
            sFormat.LineAlignment = StringAlignment.Center;
            sFormat.FormatFlags = StringFormatFlags.NoWrap;
            sFormat.Trimming = StringTrimming.EllipsisCharacter;

            // ContentAlignment gives nine positions; the masks reduce them to near, far or center
            // horizontally, and vertical centering is always used.
            if ((SkinDrawManage.s_AnyLeft & m_CaptionTextAlign) != 0) sFormat.Alignment = StringAlignment.Near;
            else if ((SkinDrawManage.s_AnyRight & m_CaptionTextAlign) != 0) sFormat.Alignment = StringAlignment.Far;
            else sFormat.Alignment = StringAlignment.Center;
            bool rtl = RightToLeft == RightToLeft.Yes;
            if (rtl) sFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            Brush brush;
            if (Enabled) brush = CaptionTextBrush;
            else brush = SkinDrawManage.BrushGrayText;
            switch (m_CaptionLocation)
            {
                case CaptionLocations.Top:
                case CaptionLocations.Bottom:
                    if (m_CaptionImage != null)
                    {
                        imageRect = new Rectangle(padding, rect.Y + 2, imageSize, imageSize);
                    }
                    else
                    {
                        // Without an image, X is set to padding - 3 so that imageRect.Right + 3
                        // equals padding. The text then starts at the same inset that an image
                        // would have used.
                        imageRect.X = padding - 3;
                    }
                    if (!string.IsNullOrEmpty(Text))
                    {
                        // The text starts 3 pixels after the image plus CaptionLeftSpace and runs
                        // to padding before the band's right edge.
                        textRect = new Rectangle(imageRect.Right + 3 + CaptionLeftSpace, rect.Y, rect.Width - (imageRect.Right + 3) - padding + CaptionLeftSpace, rect.Height);
                        if (rtl)
                        {
                            // Right-to-left mirrors both rectangles inside the band: new X =
                            // rect.Right - old Right.
                            imageRect.X = rect.Right - imageRect.Right;
                            textRect.X = rect.Right - textRect.Right;
                        }
                        g.DrawString(Text, CaptionTextFont, brush, textRect, sFormat);
                    }
                    break;
                case CaptionLocations.Left:
                    if (m_CaptionImage != null)
                    {
                        // On the left edge the image sits at the bottom of the band and the text
                        // runs upward above it.
                        imageRect = new Rectangle(rect.X + 3, rect.Bottom - padding - imageSize, imageSize, imageSize);
                    }
                    else
                    {
                        // Without an image, Y is set so that imageRect.Y - 3 places the end of the
                        // text at padding above the bottom, matching the layout that has an image.
                        imageRect.Y = rect.Bottom - (padding - 3);
                    }

                    if (!string.IsNullOrEmpty(Text))
                    {
                        textRect = new Rectangle(rect.X, rect.Y + padding, rect.Width, imageRect.Y - 3 - padding);
                        if (rtl)
                        {
                            imageRect.Y = rect.Bottom - imageRect.Bottom;
                            textRect.Y = rect.Bottom - textRect.Bottom;
                        }
                        // Moving the origin to the bottom-left of textRect and rotating 270
                        // degrees makes the text read from bottom to top. outRect swaps width and
                        // height to match the rotated axes.
                        g.TranslateTransform(textRect.X, textRect.Bottom);
                        g.RotateTransform(270);

                        Rectangle outRect = new Rectangle(0, 0, textRect.Height, textRect.Width);
                        g.DrawString(Text, CaptionTextFont, brush, outRect, sFormat);
                        // ResetTransform sets the transform back to identity, so the image drawn
                        // after the switch is placed without the rotation.
                        g.ResetTransform();
                    }
                    break;
                case CaptionLocations.Right:
                    if (m_CaptionImage != null)
                    {
                        // On the right edge the image sits at the top and the text runs downward
                        // below it.
                        imageRect = new Rectangle(rect.X + 3, padding, imageSize, imageSize);
                    }
                    else
                    {
                        imageRect.Y = padding - 3;
                    }
                    if (!string.IsNullOrEmpty(Text))
                    {
                        textRect = new Rectangle(rect.X, imageRect.Bottom + 3, rect.Width, rect.Height - (imageRect.Bottom + 3) - padding);
                        if (rtl)
                        {
                            imageRect.Y = rect.Bottom - imageRect.Bottom;
                            textRect.Y = rect.Bottom - textRect.Bottom;
                        }

                        // Moving the origin to the top-right of textRect and rotating 90 degrees
                        // makes the text read from top to bottom.
                        g.TranslateTransform(textRect.Right, textRect.Y);
                        g.RotateTransform(90);

                        Rectangle outRect = new Rectangle(0, 0, textRect.Height, textRect.Width);
                        g.DrawString(Text, CaptionTextFont, brush, outRect, sFormat);
                        g.ResetTransform();
                    }
                    break;
            }

            if (m_CaptionImage != null)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The whole source image is scaled into the square imageRect, after any text
                // rotation has been reset.
                g.DrawImage(m_CaptionImage, imageRect, 0, 0, m_CaptionImage.Width, m_CaptionImage.Height, GraphicsUnit.Pixel);
            }
        }

        private void PaintSimpleLineMode(PaintEventArgs e)
        {
            // The text starts 6 pixels in plus CaptionLeftSpace and is drawn at y = 0 for every
            // simple-line style.
            int leftOffSet = 6 + CaptionLeftSpace;
            Pen pen;
            Brush brush;
            if (Enabled)
            {
                pen = SkinStyleManage.CurrentSkin.GroupBoxBorderColor;
                brush = CaptionTextBrush;
            }
            else
            {
                pen = SkinDrawManage.PenControlDark;
                brush = SkinDrawManage.BrushGrayText;
            }
            e.Graphics.DrawString(Text, CaptionTextFont, brush, leftOffSet, 0);
            switch (m_DrawType)
            {
                case UGroupBoxDrawTypes.TopLine:
                    if (Single.IsNaN(m_TitleWidth))
                    {
                        SizeF s = e.Graphics.MeasureString(Text, CaptionTextFont);
                        // Unlike the line-border style, this adds CaptionRightSpace to the
                        // measured width before caching it, which opens a gap between the title
                        // and the line.
                        m_TitleWidth = s.Width + CaptionRightSpace;
                    }
                    e.Graphics.DrawLine(pen, leftOffSet + m_TitleWidth, BorderTopY, Width - leftOffSet, BorderTopY);
                    // A white line one pixel below the coloured line gives the rule an etched
                    // look.
                    e.Graphics.DrawLine(Pens.White, leftOffSet + m_TitleWidth, BorderTopY + 1, Width - leftOffSet, BorderTopY + 1);
                    break;
                case UGroupBoxDrawTypes.BottomLine:
                    // BottomLine draws only a rule along the last pixel row, inset 4 pixels at
                    // each end.
                    e.Graphics.DrawLine(pen, 4, Height - 1, Width - 4, Height - 1);
                    break;
            }
        }

        #endregion

    }

}
