/*
 * Draws a skinned tab strip on top of the standard WinForms TabControl while the global style is
 * ControlsTheme, and leaves drawing to the native control under the system theme. The settings
 * ReadOnly, MustInput, Enter-to-next and read-only color are pushed into the children of every
 * current page through BContainerValidate. Validation walks the pages in order to find the first
 * empty required control and selects that page. OnPaint fills the background, then draws each tab,
 * its image, close button, text and trailing add button, and finally a border joining the selected
 * tab to the page area. Clicks are hit-tested against the same rectangles painting computes, so
 * the add button's position is known only after a paint.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.UStyle.Common;
    using BRIRITOR.UStyle.ControlEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// The designer toolbox shows the stock TabControl icon for this control.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TabControl))]
    public class UTabControl : TabControl, IUStyleContainer, IUStyleEntering, IUStyleList, IUStyle
    {
        /// <summary>
        /// Only the ReadOnly property reads or writes this field; it is pushed to page children and
        /// plays no part in painting.
        /// </summary>
        private bool m_ReadOnly;
        private bool m_MustInput;
        private bool m_IsGotoNext;
        /// <summary>
        /// Defaults to true: the background comes from Parent.BackColor rather than the skin's
        /// TabControlBackColor.
        /// </summary>
        private bool m_IsFollowParentBackColor;
        private bool m_IsShowClosePageButton;
        private bool m_IsShowAddPageButton;
        /// <summary>
        /// Wrapper around the native up-down child window (the scroll arrows). Several overrides
        /// create it lazily once that window exists, and OnHandleDestroyed disposes it; it stays
        /// null while no such child is found.
        /// </summary>
        private UTabControlLeftRightButton m_LeftRightButton;
        /// <summary>
        /// Cached background rectangle. Empty means it must be recomputed, and OnSizeChanged resets
        /// it to Empty.
        /// </summary>
        private Rectangle m_BackRect;
        /// <summary>
        /// Add-button hit rectangle, written by PaintAddButton during painting and read by
        /// OnMouseClickAddButton. It stays empty until the add button has been painted once.
        /// </summary>
        private Rectangle m_AddButton;
        private ReadOnlyColors m_ReadOnlyColor;
        private System.ComponentModel.IContainer components;

        [Description("在 ReadOnly 属性更改后发生"), Category("UStyle控件集"), Browsable(false), Localizable(true)]
        public event EventHandler ReadOnlyChanged;

        [Category("UStyle控件集"), Description("在 MustInput 属性更改后发生"), Localizable(true), Browsable(false)]
        public event EventHandler MustInputChanged;

        /// <summary>
        /// Raised with the selected TabPage as sender and null EventArgs. The control does not
        /// remove the page itself.
        /// </summary>
        [Category("UStyle控件集"), Description("在点击关闭TabPage页按钮后发生"), Localizable(true)]
        public event EventHandler AfterClickCloseButton;

        /// <summary>
        /// The AddPageEventHandle delegate receives the add button's rectangle instead of a sender
        /// and EventArgs.
        /// </summary>
        [Category("UStyle控件集"), Description("在点击添加TabPage页按钮后发生"), Localizable(true)]
        public event AddPageEventHandle AfterClickAddButton;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UTabControl()
        {
            // Defaults are set before InitializeComponent. InitControlStyle then subscribes to the
            // global style-change event, which Dispose removes again.
            this.m_IsFollowParentBackColor = true;
            this.m_IsShowClosePageButton = false;
            this.m_IsShowAddPageButton = false;
            this.m_ReadOnlyColor = ReadOnlyColors.Standard;
            this.components = null;
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UTabControl(System.ComponentModel.IContainer container)
        {
            this.m_IsFollowParentBackColor = true;
            this.m_IsShowClosePageButton = false;
            this.m_IsShowAddPageButton = false;
            this.m_ReadOnlyColor = ReadOnlyColors.Standard;
            this.components = null;
            // Registering with the container lets the designer container own and dispose this
            // control. A null container throws here, before any initialization runs.
            container.Add(this);
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Finds the first child window of class "msctls_updown32", the up-down control the native
        /// tab control shows when tabs overflow. Returns IntPtr.Zero when there is none. Reading
        /// Handle creates the window handle if it does not exist yet.
        /// </summary>
        internal IntPtr LeftRightButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return WindowsAPI.FindWindowEx(this.Handle, IntPtr.Zero, "msctls_updown32", null); }
        }

        /// <summary>
        /// The client rectangle grown by one pixel on every side. For example, a 200x100 client at
        /// (0,0) becomes (-1,-1,202,102). Computed once and reused until OnSizeChanged clears the
        /// cache.
        /// </summary>
        internal Rectangle BackRectangle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (this.m_BackRect.IsEmpty)
                {
                    this.m_BackRect = this.ClientRectangle;
                    this.m_BackRect.Inflate(1, 1);
                }
                return this.m_BackRect;
            }
        }

        /// <summary>
        /// Runs when the global style mode switches. It turns UserPaint on only for ControlsTheme,
        /// so OnPaint runs only in that mode and the native renderer draws otherwise. Invalidate
        /// then forces a redraw in the new mode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            if (BRIRITOR.UStyle.StyleManage.SkinStyleManage.StyleType == BRIRITOR.UStyle.StyleManage.StyleTypes.ControlsTheme)
                this.SetStyle(ControlStyles.UserPaint, true);
            else
                this.SetStyle(ControlStyles.UserPaint, false);
            this.Invalidate();
        }

        /// <summary>
        /// Fixed kind identifier that the style framework reads.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Browsable(false), System.ComponentModel.Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ControlTypes.UTabControl; }
        }

        /// <summary>
        /// Setting a new value pushes it to the children of every page that exists at that moment,
        /// then raises MustInputChanged. Pages added later are not updated by this setter.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件是否进行必输操作和验证"), System.ComponentModel.DefaultValue(false), System.ComponentModel.Localizable(true)]
        public bool MustInput
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_MustInput; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // An unchanged value returns early, so nothing is propagated and no event is
                // raised.
                if (this.m_MustInput == value) return;
                this.m_MustInput = value;
                foreach (TabPage page in this.TabPages)
                {
                    BContainerValidate.Instance.SetChildControlMustInput(page, value);
                }
                // Raised only after every page has been updated.
                if (this.MustInputChanged != null)
                    this.MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same pattern as MustInput: the setter propagates to every current page, then raises
        /// ReadOnlyChanged.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件的内容值是否为只读"), System.ComponentModel.DefaultValue(false), System.ComponentModel.Localizable(true)]
        public bool ReadOnly
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_ReadOnly; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_ReadOnly == value) return;
                this.m_ReadOnly = value;
                foreach (TabPage page in this.TabPages)
                {
                    BContainerValidate.Instance.SetChildControlReadOnly(page, value);
                }
                if (this.ReadOnlyChanged != null)
                    this.ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Propagated to every current page like ReadOnly, but no change event is raised.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件只读状态下的颜色"), System.ComponentModel.DefaultValue(ReadOnlyColors.Standard), System.ComponentModel.Localizable(true)]
        public ReadOnlyColors ReadOnlyColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_ReadOnlyColor; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_ReadOnlyColor == value) return;
                this.m_ReadOnlyColor = value;
                foreach (TabPage page in this.TabPages)
                {
                    BContainerValidate.Instance.SetChildControlReadOnlyColor(page, value);
                }
            }
        }

        /// <summary>
        /// Lets Enter move focus to the next control. The setter propagates to the children of
        /// every current page and raises no event.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件是否根据回车键光标跳转到下一个控件上"), System.ComponentModel.DefaultValue(false), System.ComponentModel.Localizable(true)]
        public bool GoToNextControlByEnter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_IsGotoNext; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_IsGotoNext == value) return;
                this.m_IsGotoNext = value;
                foreach (TabPage page in this.TabPages)
                {
                    BContainerValidate.Instance.SetChildControlAutoGoToNext(page, value);
                }
            }
        }

        /// <summary>
        /// Changing this only affects painting, so the setter just invalidates.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件背景色是否跟随父类控件或窗体"), System.ComponentModel.DefaultValue(true), System.ComponentModel.Localizable(true)]
        public bool IsFollowParentBackColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_IsFollowParentBackColor; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_IsFollowParentBackColor == value) return;
                this.m_IsFollowParentBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Painting honours this only on selected or hovered tabs, and only under ControlsTheme,
        /// where OnPaint runs.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件是否显示页面关闭按钮"), System.ComponentModel.DefaultValue(false), System.ComponentModel.Localizable(true)]
        public bool IsShowClosePageButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_IsShowClosePageButton; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_IsShowClosePageButton == value) return;
                this.m_IsShowClosePageButton = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// When true, one add button is drawn after the last tab, or near the top-left when there
        /// are no tabs.
        /// </summary>
        [System.ComponentModel.Category("UStyle控件集"), System.ComponentModel.Description("定义当前控件是否显示页面添加按钮"), System.ComponentModel.DefaultValue(false), System.ComponentModel.Localizable(true)]
        public bool IsShowAddPageButton
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.m_IsShowAddPageButton; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (this.m_IsShowAddPageButton == value) return;
                this.m_IsShowAddPageButton = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Checks pages in tab order, passing includeHide through unchanged. The first page that
        /// yields a control becomes SelectedTab, so a successful call switches tabs. With no pages,
        /// or no empty required control, it returns null and leaves the selection alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Control GetEmptyMustInputControl(bool includeHide = false)
        {
            Control control = null;
            foreach (TabPage page in this.TabPages)
            {
                control = BContainerValidate.Instance.GetEmptyMustInputControl(page, true, includeHide);
                if (control != null)
                {
                    this.SelectedTab = page;
                    break;
                }
            }
            return control;
        }

        /// <summary>
        /// Runs the same search as GetEmptyMustInputControl, but also focuses the found control and
        /// calls its own IsEmptyValue(false), whose result is ignored. Returns true because a
        /// control was found, false otherwise. Only the first match is handled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsEmptyValue(bool includeHide = false)
        {
            bool result = false;
            foreach (TabPage page in this.TabPages)
            {
                Control tempControl = BContainerValidate.Instance.GetEmptyMustInputControl(page, true, includeHide);
                if (tempControl != null)
                {
                    this.SelectedTab = page;
                    result = true;
                    (tempControl as IUStyleList).Focus();
                    (tempControl as IUStyleList).IsEmptyValue(false);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs only while UserPaint is set, which means ControlsTheme. The background goes first
        /// so tabs and the border draw over it. With zero tabs, only an add button and a fixed
        /// frame are drawn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.PaintBackColor(g);
            if (this.TabCount != 0)
            {
                this.PaintTabPagesOfNormal(g);
                this.PaintTabBorderOfNormal(g);
            }
            else
            {
                this.PaintTabPagesOfNone(g);
                this.PaintTabBorderOfNone(g);
            }
        }

        /// <summary>
        /// The up-down child can appear at different moments: handle creation, control creation, a
        /// page being added, or a resize that makes tabs overflow. This check is repeated in each
        /// of those overrides, and the null test keeps a single wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.LeftRightButton == IntPtr.Zero)
                return;
            if (this.m_LeftRightButton == null)
                this.m_LeftRightButton = new UTabControlLeftRightButton(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (this.LeftRightButton == IntPtr.Zero)
                return;
            if (this.m_LeftRightButton == null)
                this.m_LeftRightButton = new UTabControlLeftRightButton(this);
        }

        /// <summary>
        /// The wrapper is tied to the current handle. If the handle is recreated, OnHandleCreated
        /// builds a new wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (this.m_LeftRightButton != null)
            {
                this.m_LeftRightButton.Dispose();
                this.m_LeftRightButton = null;
            }
        }

        /// <summary>
        /// Adding a page can make the tabs overflow, so the up-down child is looked for again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (this.LeftRightButton == IntPtr.Zero)
                return;
            if (this.m_LeftRightButton == null)
                this.m_LeftRightButton = new UTabControlLeftRightButton(this);
        }

        /// <summary>
        /// A resize can show the up-down child, so it is looked for again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.LeftRightButton != IntPtr.Zero)
            {
                if (this.m_LeftRightButton == null)
                    this.m_LeftRightButton = new UTabControlLeftRightButton(this);
            }
            // Clearing the cache makes BackRectangle recompute from the new ClientRectangle on the
            // next paint.
            this.m_BackRect = Rectangle.Empty;
        }

        /// <summary>
        /// Custom buttons exist only when this control paints itself, and never in design mode.
        /// Both handlers run on each click and each does its own hit test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (BRIRITOR.UStyle.StyleManage.SkinStyleManage.StyleType == BRIRITOR.UStyle.StyleManage.StyleTypes.SystemTheme)
                return;
            if (this.DesignMode)
                return;
            this.OnMouseClickCloseButton();
            this.OnMouseClickAddButton();
        }

        /// <summary>
        /// 0x84 is WM_NCHITTEST. WMNCHITTEST decides whether the base handler runs, so the return
        /// skips the base call here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x84:
                    this.WMNCHITTEST(ref m);
                    return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Called by the up-down wrapper to draw the scroll arrows. Under the system theme, or when
        /// the skin has no arrow image, it falls back to base.OnPaint. Otherwise it draws two 17x17
        /// frames 4 px inside the clip area, the second 2 px right of the first. For example, a
        /// clip at (0,0) gives arrows at (4,4,17,17) and (23,4,17,17).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void OnPaintLeftRightButton(SubButtonPaintEventArgs e)
        {
            if (BRIRITOR.UStyle.StyleManage.SkinStyleManage.StyleType == BRIRITOR.UStyle.StyleManage.StyleTypes.SystemTheme)
            {
                base.OnPaint(e);
                return;
            }
            if (SkinStyleManage.CurrentSkin.CurrentTabLeftRight.ButtonBackImage == null)
            {
                base.OnPaint(e);
                return;
            }

            Graphics graphics = e.Graphics;
            Rectangle destRect = e.ClipRectangle;
            destRect.X += 4;
            destRect.Y += 4;
            destRect.Width = 17;
            destRect.Height = 17;
            Rectangle rightRect = destRect;
            rightRect.X = rightRect.Right + 2;

            // Frame indices: the first arrow uses 1 to 4 and the second 5 to 8, in the order
            // normal, hover, pressed, disabled. Only the arrow under the mouse leaves its normal
            // frame. Disabled changes both arrows.
            int upIndex = 1;
            int rightIndex = 5;
            if (!this.Enabled)
            {
                upIndex = 4;
                rightIndex = 8;
            }
            else
            {
                if (e.MouseOver)
                {
                    if (e.MousePress)
                    {
                        if (e.MouseInUpButton)
                            upIndex = 3;
                        else
                            rightIndex = 7;
                    }
                    else
                    {
                        if (e.MouseInUpButton)
                            upIndex = 2;
                        else
                            rightIndex = 6;
                    }
                }
            }

            // The background is filled before the frames, so transparent parts of the arrow images
            // show the parent or skin color.
            Brush brush;
            if (this.IsFollowParentBackColor)
                brush = new SolidBrush(this.Parent.BackColor);
            else
                brush = SkinStyleManage.CurrentSkin.TabControlBackColor;
            graphics.FillRectangle(brush, e.ClipRectangle);
            SkinDrawManage.DrawImageByOriginal(graphics, SkinStyleManage.CurrentSkin.CurrentTabLeftRight, destRect, upIndex);
            SkinDrawManage.DrawImageByOriginal(graphics, SkinStyleManage.CurrentSkin.CurrentTabLeftRight, rightRect, rightIndex);
        }

        /// <summary>
        /// Turns on double buffering and all-painting-in-WM_PAINT, and sets UserPaint according to
        /// the current style mode. Any exception in the block is swallowed, and the steps after it,
        /// including the event subscription, are then skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitControlStyle()
        {
            try
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                if (BRIRITOR.UStyle.StyleManage.SkinStyleManage.StyleType == BRIRITOR.UStyle.StyleManage.StyleTypes.ControlsTheme)
                    this.SetStyle(ControlStyles.UserPaint, true);
                else
                    this.SetStyle(ControlStyles.UserPaint, false);

                // A static event, so the style manager keeps a reference to this control until
                // Dispose unsubscribes.
                BRIRITOR.UStyle.StyleManage.SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            { }
        }

        /// <summary>
        /// A disabled control always uses BrushControl. An enabled one follows the parent color
        /// only when a Parent exists, and otherwise uses the skin color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintBackColor(Graphics g)
        {
            Brush b;
            if (this.Enabled)
            {
                if (this.IsFollowParentBackColor && this.Parent != null)
                    b = new SolidBrush(this.Parent.BackColor);
                else
                    b = SkinStyleManage.CurrentSkin.TabControlBackColor;
            }
            else
            {
                b = SkinDrawManage.BrushControl;
            }
            g.FillRectangle(b, this.BackRectangle);
        }

        /// <summary>
        /// Each tab's state is worked out at paint time. Selected wins over Hover, and Hover comes
        /// from the current cursor position, not from mouse events, so hover changes rely on the
        /// repaints WMNCHITTEST triggers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabPagesOfNormal(Graphics g)
        {
            Point mousePosition = this.PointToClient(Control.MousePosition);
            for (int i = 0; i < this.TabCount; i++)
            {
                Rectangle tabPageRect = this.GetTabRect(i);
                TabPage myPage = this.TabPages[i];
                TabPageTypes myType = TabPageTypes.Normal;
                if (this.SelectedIndex == i)
                    myType = TabPageTypes.Selected;
                else if (tabPageRect.Contains(mousePosition))
                    myType = TabPageTypes.Hover;
                this.PaintTabMainPage(g, tabPageRect, myType);
                // The image and close-button results feed PaintTabText, which narrows the text
                // area to suit.
                bool hasImage = this.PaintTabImage(g, myPage, tabPageRect);
                bool hasClose = this.PaintCloseButton(g, tabPageRect, mousePosition, myType);
                this.PaintTabText(g, myPage, tabPageRect, hasImage, hasClose, myType);
                // Called for every tab, but PaintAddButton draws only when i is the last index.
                this.PaintAddButton(g, tabPageRect, i, mousePosition);
            }
        }

        /// <summary>
        /// The zero-width rectangle stands in for a missing last tab. Index -1 equals TabCount - 1
        /// when TabCount is 0, so the button is drawn at (8,4,15,15).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabPagesOfNone(Graphics g)
        {
            Point mousePosition = this.PointToClient(Control.MousePosition);
            Rectangle tabPageRect = new Rectangle(0, 2, 0, 22);
            this.PaintAddButton(g, tabPageRect, -1, mousePosition);
        }

        /// <summary>
        /// Shifts the tab up 2 px and picks a skin frame: 1 normal, 2 hover, 3 selected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabMainPage(Graphics g, Rectangle myRect, TabPageTypes myType)
        {
            myRect.Y -= 2;
            int ImageIndex = 1;
            if (myType == TabPageTypes.Selected)
                ImageIndex = 3;
            else if (myType == TabPageTypes.Hover)
                ImageIndex = 2;
            SkinDrawManage.HorizontalDrawBorderNormal(g, SkinStyleManage.CurrentSkin.CurrentTabPage, myRect, ImageIndex);
        }

        /// <summary>
        /// ImageIndex wins over ImageKey. The image is drawn at its own size at X + 6 (i / 2 + 2
        /// with i = 8) and Y + 3. Returns false when there is no ImageList or no image, and
        /// PaintTabText uses the result to lay out the text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool PaintTabImage(Graphics g, TabPage myPage, Rectangle myRect)
        {
            if (this.ImageList == null)
                return false;
            int i = 8;
            Image img = null;
            if (myPage.ImageIndex != -1)
                img = this.ImageList.Images[myPage.ImageIndex];
            else if (myPage.ImageKey != null)
                img = this.ImageList.Images[myPage.ImageKey];
            if (img == null)
                return false;

            Rectangle srcRect = new Rectangle(Point.Empty, img.Size);
            Rectangle destRect = new Rectangle(myRect.X + i / 2 + 2, myRect.Y + 3, img.Width, img.Height);
            g.DrawImage(img, destRect, srcRect, GraphicsUnit.Pixel);
            return true;
        }

        /// <summary>
        /// Drawn only on selected or hovered tabs. X is 17 px left of the tab's right edge. Y is
        /// centred within the tab height, plus 2, measured from the client top and not from the
        /// tab's Y. For example, tab height 20 and button height 10 give Y = 7, or 6 when selected.
        /// Frame 3 is used while the cursor is inside, otherwise frame 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool PaintCloseButton(Graphics g, Rectangle myRect, Point myPoint, TabPageTypes myType)
        {
            if (!this.IsShowClosePageButton)
                return false;
            if (myType == TabPageTypes.Normal)
                return false;
            myRect.X = myRect.Right - 17;
            myRect.Y = (myRect.Height - SkinStyleManage.CurrentSkin.CurrentTabClose.Height) / 2 + 2;
            myRect.Width = SkinStyleManage.CurrentSkin.CurrentTabClose.Width;
            myRect.Height = SkinStyleManage.CurrentSkin.CurrentTabClose.Height;
            if (myType == TabPageTypes.Selected)
                myRect.Y -= 1;

            int myIndex = 1;
            if (myRect.Contains(myPoint))
                myIndex = 3;
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentTabClose, myRect, myIndex);
            return true;
        }

        /// <summary>
        /// With an image, the text starts img.Width + 8 past the tab's X. For example, a 16 px
        /// image at X = 10 gives X = 34, with the width reduced by 24. Without an image the text
        /// just moves 6 px right. A close button removes its width plus 10 from the right. The
        /// selected tab's text is raised 1 px, matching the close button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabText(Graphics g, TabPage myPage, Rectangle myRect, bool hasImage, bool hasClose, TabPageTypes myType)
        {
            if (hasImage)
            {
                Image img = myPage.ImageIndex != -1 ? ImageList.Images[myPage.ImageIndex] : ImageList.Images[myPage.ImageKey];
                myRect.X = myRect.X + img.Width + 8;
                myRect.Width = myRect.Width - img.Width - 8;
            }
            else
            {
                myRect.X += 6;
            }
            if (hasClose)
            {
                myRect.Width -= SkinStyleManage.CurrentSkin.CurrentTabClose.Width + 10;
            }
            if (myType == TabPageTypes.Selected)
                myRect.Y -= 1;
            TextRenderer.DrawText(g, myPage.Text, myPage.Font, myRect, myPage.ForeColor, Color.Transparent, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Placed 8 px past the last tab's right edge, 2 px lower, 15x15. For example, a last tab
        /// at (100,2,80,20) gives (188,4,15,15). The hover image is used while the cursor is
        /// inside. The rectangle is kept for the click hit test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintAddButton(Graphics g, Rectangle myRect, int index, Point myPoint)
        {
            if (!this.IsShowAddPageButton)
                return;
            if (index != this.TabCount - 1)
                return;
            this.m_AddButton = myRect;
            this.m_AddButton.X += myRect.Width + 8;
            this.m_AddButton.Y += 2;
            this.m_AddButton.Width = 15;
            this.m_AddButton.Height = 15;
            string imageKey = UStyleSkinConfig.AddButton_Normal;
            if (this.m_AddButton.Contains(myPoint))
                imageKey = UStyleSkinConfig.AddButton_Hover;

            g.DrawImage(SkinStyleManage.CurrentSkin.ReadImage(imageKey), this.m_AddButton);
        }

        /// <summary>
        /// Draws an open outline around the page area and leaves a gap under the selected tab, so
        /// the tab looks joined to its page. It returns without drawing when there is no valid
        /// selection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabBorderOfNormal(Graphics g)
        {
            if (this.SelectedIndex == -1)
                return;
            if (this.SelectedIndex > this.TabPages.Count - 1)
                return;
            Rectangle selectedRect = this.GetTabRect(this.SelectedIndex);
            Rectangle myRect = this.ClientRectangle;

            Point[] myPoints = new Point[6];

            IntPtr hwndButton = this.LeftRightButton;
            // When the scroll arrows are visible, the selected tab is clamped so the gap stops at
            // their left edge. For example, with arrows at X = 350, a tab at X = 300 with width 80
            // gets width 50. A tab at X = 400 moves to X = 350 with width 0.
            if (hwndButton != IntPtr.Zero)
            {
                if (WindowsAPI.IsWindowVisible(this.LeftRightButton))
                {
                    WindowsAPI.RECT rctButton = new WindowsAPI.RECT();
                    WindowsAPI.GetWindowRect(this.LeftRightButton, ref rctButton);
                    Rectangle myButtonRect = Rectangle.FromLTRB(rctButton.Left, rctButton.Top, rctButton.Right, rctButton.Bottom);
                    myButtonRect = this.RectangleToClient(myButtonRect);
                    selectedRect.X = selectedRect.X > myButtonRect.X ? myButtonRect.X : selectedRect.X;
                    selectedRect.Width = selectedRect.Right > myButtonRect.X ? myButtonRect.X - selectedRect.X : selectedRect.Width;
                }
            }

            // Only Top and Bottom alignment fill the points. The polyline runs from the selected
            // tab's left end out to the client edge, around the page, and back to the tab's right
            // end. The segment between the last and first point, the gap, is never drawn.
            switch (this.Alignment)
            {
                case TabAlignment.Top:
                    myPoints[0] = new Point(selectedRect.X, selectedRect.Bottom);
                    myPoints[1] = new Point(myRect.X, selectedRect.Bottom);
                    myPoints[2] = new Point(myRect.X, myRect.Bottom - 1);
                    myPoints[3] = new Point(myRect.Right - 1, myRect.Bottom - 1);
                    myPoints[4] = new Point(myRect.Right - 1, selectedRect.Bottom);
                    myPoints[5] = new Point(selectedRect.Right, selectedRect.Bottom);
                    break;
                case TabAlignment.Bottom:
                    myPoints[0] = new Point(selectedRect.X, selectedRect.Y);
                    myPoints[1] = new Point(myRect.X, selectedRect.Y);
                    myPoints[2] = new Point(myRect.X, myRect.Y);
                    myPoints[3] = new Point(myRect.Right - 1, myRect.Y);
                    myPoints[4] = new Point(myRect.Right - 1, selectedRect.Y);
                    myPoints[5] = new Point(selectedRect.Right, selectedRect.Y);
                    break;
            }
            g.DrawLines(SkinStyleManage.CurrentSkin.BoderDefaultColor, myPoints);
        }

        /// <summary>
        /// Draws a frame below a 24 px header strip. For example, a 200x100 client gives
        /// (0,24,199,75). The width is reduced by 1 so the right edge falls inside the client.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintTabBorderOfNone(Graphics g)
        {
            Rectangle rect = this.ClientRectangle;
            rect.Width -= 1;
            rect.Height -= 25;
            rect.Y += 24;
            g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, rect);
        }

        /// <summary>
        /// At run time under ControlsTheme, with the close or add button enabled, every hit test
        /// invalidates the tab strip (the skin tab height plus 1). This keeps hover images current
        /// as the mouse moves. The result is then 1 (HTCLIENT) without calling base. In every other
        /// case the default handling runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WMNCHITTEST(ref Message m)
        {
            if (BRIRITOR.UStyle.StyleManage.SkinStyleManage.StyleType == BRIRITOR.UStyle.StyleManage.StyleTypes.SystemTheme)
            {
                base.WndProc(ref m);
                return;
            }
            if (this.DesignMode || !this.IsShowClosePageButton && !this.IsShowAddPageButton)
            {
                base.WndProc(ref m);
            }
            else
            {
                Rectangle invalidateRect = this.ClientRectangle;
                invalidateRect.Height = SkinStyleManage.CurrentSkin.CurrentTabPage.Height + 1;
                this.Invalidate(invalidateRect);
                m.Result = new IntPtr(1);
            }
        }

        /// <summary>
        /// Rebuilds the close-button rectangle the same way PaintCloseButton does, but only for the
        /// selected tab and without the selected tab's 1 px lift. The event fires only when the
        /// cursor is inside that rectangle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMouseClickCloseButton()
        {
            if (!this.IsShowClosePageButton || this.SelectedIndex == -1)
                return;
            Rectangle myRect = this.GetTabRect(this.SelectedIndex);
            myRect.X = myRect.Right - 17;
            myRect.Y = (myRect.Height - SkinStyleManage.CurrentSkin.CurrentTabClose.Height) / 2 + 2;
            myRect.Width = SkinStyleManage.CurrentSkin.CurrentTabClose.Width;
            myRect.Height = SkinStyleManage.CurrentSkin.CurrentTabClose.Height;
            Point mousePosition = this.PointToClient(Control.MousePosition);
            if (!myRect.Contains(mousePosition))
                return;
            if (this.AfterClickCloseButton != null)
                this.AfterClickCloseButton(this.SelectedTab, null);
        }

        /// <summary>
        /// Uses the rectangle stored by the last paint. An empty rectangle contains no point, so
        /// nothing fires before the first paint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMouseClickAddButton()
        {
            if (!this.IsShowAddPageButton)
                return;
            Point mousePosition = this.PointToClient(Control.MousePosition);
            if (!this.m_AddButton.Contains(mousePosition))
                return;
            if (this.AfterClickAddButton != null)
                this.AfterClickAddButton(this.m_AddButton);
        }

        /// <summary>
        /// Removing the handler from the static style event lets the style manager drop its
        /// reference to this control. A newly built delegate with the same target and method
        /// compares equal, so the removal matches the earlier subscription.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            if (disposing)
                BRIRITOR.UStyle.StyleManage.SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The explicit interface members forward to the inherited Control properties.
        /// </summary>
        bool IUStyleEntering.Enabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.Enabled; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.Enabled = value; }
        }

        bool IUStyleEntering.Visible
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.Visible; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { this.Visible = value; }
        }

        /// <summary>
        /// Forwards to Control.Focus, which returns whether focus was obtained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool IUStyle.Focus()
        {
            return this.Focus();
        }
    }
}
