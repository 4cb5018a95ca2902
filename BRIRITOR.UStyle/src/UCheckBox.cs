/*
 * Draws a Windows Forms check box from the current skin's check box image, falling back to stock
 * painting under the skin manager's system theme or when the image is missing. The mouse overrides
 * track hover and pressed state. OnPaint combines that state with Enabled and CheckState into an
 * offset, while CalculateCheckBoxRect places the glyph and the text from the skin image's size,
 * CheckAlign and RightToLeft. ReadOnly is the inverse of Enabled, and GoToNextControlByEnter
 * registers or unregisters the control with BControlAutoFocus.Instance. The style manager's static
 * AfterStyleModeChanged event is subscribed at construction and removed in Dispose.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 复选框
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.CheckBox))]
    public class UCheckBox : CheckBox, IUStyleEntering, IUStyleList, IUStyle
    {
        private bool m_IsGotoNext;
        /// <summary>
        /// OnPaint uses this value's int as the starting draw offset; only the mouse overrides
        /// change it.
        /// </summary>
        private ControlStates m_CurrentState = ControlStates.Normal;
        private IContainer components = null;

        #region Constructors
        public UCheckBox()
        {
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Adds the control to the container, then runs the same setup as the parameterless
        /// constructor.
        /// </summary>
        public UCheckBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }
        #endregion

        #region Properties
        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UCheckBox; }
        }

        /// <summary>
        /// 定义当前控件是否进行必输操作和验证
        /// </summary>
        [DefaultValue(false)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            // Reports false regardless of what is assigned, and the setter ignores its value.
            get { return false; }
            set { }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [DefaultValue(false)]
        [Description("定义当前控件的内容值是否为只读")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public bool ReadOnly
        {
            // Inverse of Enabled, so setting ReadOnly to true disables the check box and makes
            // OnPaint start from the disabled offset.
            get { return !this.Enabled; }
            set { this.Enabled = !value; }
        }

        /// <summary>
        /// 定义当前控件只读状态下的颜色
        /// </summary>
        [Description("定义当前控件只读状态下的颜色")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public ReadOnlyColors ReadOnlyColor { get; set; }

        /// <summary>
        /// 定义当前控件是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        public bool GoToNextControlByEnter
        {
            get { return m_IsGotoNext; }
            set
            {
                // Returning on an unchanged value keeps StartControlFocusByEnter or
                // StopControlFocusByEnter from running twice for the same setting.
                if (m_IsGotoNext == value) return;
                m_IsGotoNext = value;
                if (value)
                    BControlAutoFocus.Instance.StartControlFocusByEnter(this);
                else
                    BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// 在 ReadOnly 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("在 ReadOnly 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 在 MustInput 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("在 MustInput 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler MustInputChanged;
        #endregion

        #region Unchanged Interface Methods
        /// <summary>
        /// 以逻辑方式判断控件是否是一个空数据值（或无效数据）
        /// </summary>
        /// <param name="includeHide">是否包含不可见控件</param>
        /// <returns></returns>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // Returns false whatever includeHide is.
            return false;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// 鼠标进入当前控件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            m_CurrentState = ControlStates.Hover;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 鼠标离开当前控件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_CurrentState = ControlStates.Normal;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Only a left press sets Pressed; for other buttons the method returns before
        /// base.OnMouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            m_CurrentState = ControlStates.Pressed;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A left release resets the state to Normal; for other buttons the method returns before
        /// base.OnMouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            m_CurrentState = ControlStates.Normal;
            this.Invalidate();
            base.OnMouseUp(e);
        }
        #endregion


        #region Paint Functions
        protected override void OnPaint(PaintEventArgs e)
        {
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e); return;
            }
            if (SkinStyleManage.CurrentSkin.CurrentCheckBox.ButtonBackImage == null)
            {
                base.OnPaint(e); return;
            }
            // The stock rendering runs first and OnPaintBackground paints the background over it,
            // so only the skinned glyph and the text drawn below remain visible.
            base.OnPaint(e);
            base.OnPaintBackground(e);

            Graphics g = e.Graphics;
            Rectangle buttonRect;
            Rectangle textRect;
            this.CalculateCheckBoxRect(out buttonRect, out textRect);
            // The offset starts from the state's int value, uses 4 when disabled, then adds 4 for
            // Checked or 8 for Indeterminate. A disabled checked box gives 8 and a disabled
            // indeterminate one gives 12.
            int offset = (int)m_CurrentState;
            if (!this.Enabled) offset = 4;
            if (this.CheckState == CheckState.Checked)
                offset += 4;
            else if (this.CheckState == CheckState.Indeterminate)
                offset += 8;
            // buttonRect has the skin image's width and height, as set by CalculateCheckBoxRect.
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentCheckBox, buttonRect, offset);
            // Disabled text uses SystemColors.GrayText, and TextRenderer draws it into textRect
            // with its default flags.
            Color textColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(g, this.Text, this.Font, textRect, textColor);
            if (this.Focused)
            {
                // DrawRectangle covers width+1 by height+1 pixels, so the shrink moves the bottom
                // line up one pixel. With a textRect of height 20 at y=0, the bottom line moves
                // from y=20, just below the client area, to y=19.
                textRect.Width -= 2;
                textRect.Height -= 1;
                g.DrawRectangle(SkinDrawManage.PenControlText, textRect);
            }
        }
        #endregion

        #region Event Handlers
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            try
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // SupportsTransparentBackColor must be set before BackColor becomes Transparent,
                // otherwise that setter throws; the empty catch swallows any exception raised
                // here.
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.BackColor = Color.Transparent;
                // Subscribes to a static event; Dispose removes the handler so the manager stops
                // referencing the control.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 计算可选按钮位置
        /// </summary>
        /// <param name="buttonRect"></param>
        /// <param name="textRect"></param>
        private void CalculateCheckBoxRect(out Rectangle buttonRect, out Rectangle textRect)
        {
            // The glyph size comes from the current skin's check box image, so every position
            // computed below depends on the active skin.
            var buttonWidth = SkinStyleManage.CurrentSkin.CurrentCheckBox.Width;
            var buttonHeight = SkinStyleManage.CurrentSkin.CurrentCheckBox.Height;
            buttonRect = new Rectangle(0, 0, buttonWidth, buttonHeight);
            textRect = Rectangle.Empty;
            // s_AnyLeft and s_AnyRight are masks tested against CheckAlign. When neither matches,
            // the else branch runs, and its switch covers TopCenter, MiddleCenter and
            // BottomCenter.
            bool anyLeft = (SkinDrawManage.s_AnyLeft & this.CheckAlign) != 0;
            bool anyRight = (SkinDrawManage.s_AnyRight & this.CheckAlign) != 0;
            bool isRightToLeft = this.RightToLeft == RightToLeft.Yes;
            if (anyLeft | anyRight)
            {
                switch (this.CheckAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopRight:
                        buttonRect.Y = 2;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleRight:
                        // With a control height of 20 and a glyph height of 13, integer division
                        // gives Y = (20 - 13) / 2 = 3.
                        buttonRect.Y = (this.Height - buttonHeight) / 2;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomRight:
                        buttonRect.Y = this.Height - buttonHeight - 2;
                        break;
                }
                // RightToLeft mirrors the side, so a Left alignment puts the glyph on the right
                // and a Right alignment puts it on the left.
                if ((anyLeft && !isRightToLeft) || (anyRight && isRightToLeft))
                {
                    buttonRect.X = 1;//定义复选框左对齐偏移量
                    // For a width of 100 and a glyph width of 13, the glyph sits at X=1 with
                    // Right=14, and the text starts at X=16 with width 100 - 14 - 4 = 82.
                    textRect = new Rectangle(buttonRect.Right + 2, 0, this.Width - buttonRect.Right - 4, this.Height);//增加复选框选项文本间偏移量
                }
                else
                {
                    buttonRect.X = this.Width - buttonWidth - 1;//定义复选框右对齐偏移量
                    // For a width of 100 and a glyph width of 13, the glyph sits at X=86, and the
                    // text starts at X=2 with width 100 - 13 - 6 = 81.
                    textRect = new Rectangle(2, 0, this.Width - buttonWidth - 6, this.Height);//增加复选框选项文本间偏移量
                }
            }
            else
            {
                switch (this.CheckAlign)
                {
                    case ContentAlignment.TopCenter:
                        buttonRect.Y = 2;
                        // The text goes under the glyph; with a height of 20 and a glyph height of
                        // 13, the text starts at y=17 and is 20 - 13 - 6 = 1 pixel high.
                        textRect.Y = buttonRect.Bottom + 2;
                        textRect.Height = this.Height - buttonHeight - 6;
                        break;
                    case ContentAlignment.MiddleCenter:
                        buttonRect.Y = (this.Height - buttonHeight) / 2;
                        textRect.Y = 0;
                        textRect.Height = this.Height;
                        break;
                    case ContentAlignment.BottomCenter:
                        buttonRect.Y = this.Height - buttonHeight - 2;
                        // The text spans from the top down to 6 pixels short of the glyph's
                        // height, leaving the glyph below it.
                        textRect.Y = 0;
                        textRect.Height = this.Height - buttonHeight - 6;
                        break;
                }
                // In every center case the glyph is centered horizontally, and the text spans the
                // full width less a 2-pixel margin on each side.
                buttonRect.X = (this.Width - buttonWidth) / 2;
                textRect.X = 2;
                textRect.Width = this.Width - 4;
            }
        }
        #endregion

        #region Component Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region IUStyleEntering 成员

        /// <summary>
        /// Explicit IUStyleEntering members that read and write Control.Enabled and Control.Visible
        /// directly.
        /// </summary>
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

        #endregion

        #region IUStyle 成员

        /// <summary>
        /// Explicit IUStyle member that forwards to Control.Focus and returns its result.
        /// </summary>
        bool IUStyle.Focus()
        {
            return Focus();
        }

        #endregion
    }
}
