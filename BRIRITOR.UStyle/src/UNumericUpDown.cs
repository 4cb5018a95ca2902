/*
 * A NumericUpDown that adds read-only, must-input and Enter-to-next-control settings, paints its
 * frame and spin buttons from the current skin, and checks itself for an empty required value.
 * Both constructors set the read-only colour, build the component container and turn on double
 * buffering with a handler for skin changes. Once the control is created, its back colour comes
 * from ReadOnly, ReadOnlyColor and MustInput through ReSetControlBackColor, and each of those
 * setters calls it again. A UNumericUpDownButton helper lives from handle creation to handle
 * destruction, and the spin buttons are drawn by OnPaintUpDownButton. Dispose detaches the skin
 * handler and releases the empty-value hint.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.UStyle.ControlEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 数值增减框
    /// </summary>
    [ToolboxBitmap(typeof(NumericUpDown))]
    public class UNumericUpDown : NumericUpDown, IUStyleEntering, IUStyleList, IUStyle
    {
        #region 内部变量

        private bool m_ReadOnly;        //当前数值选择框是否为只读
        private bool m_MustInput;       //当前数值选择框是否为必输
        private bool m_IsGotoNext;      //是否根据回车键光标跳转到下一个控件上

        private BorderPenManage m_BorderPenInstance;  //控件是否绘制边框
        private UMessageHit m_EmptyHitInstance;     //空提示框

        private ReadOnlyColors m_ReadOnlyColor;       //只读状态下的颜色

        /// <summary>
        /// Created in OnHandleCreated and disposed in OnHandleDestroyed, so it is null whenever no
        /// window handle exists.
        /// </summary>
        private UNumericUpDownButton m_UpDownButton; //管理当前数值选择框的UpDown按钮

        #endregion

        /// <summary>
        /// 初始化数值增减框
        /// </summary>
        public UNumericUpDown()
        {
            m_ReadOnlyColor = ReadOnlyColors.Standard;
            InitializeComponent();

            InitControlStyle();

            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// 初始化数值增减框 2012.12.25 添加
        /// </summary>
        /// <param name="container">包含IContainer的实例</param>
        public UNumericUpDown(IContainer container)
        {
            m_ReadOnlyColor = ReadOnlyColors.Standard;
            // Adding the control to the given container before initialising means the container
            // disposes it together with its other components.
            container.Add(this);
            InitializeComponent();

            InitControlStyle();

            BControlSecurity.ValidateLicense();
        }

        #region 内部属性

        /// <summary>
        /// Built on first use, so a hint object exists only once an empty check has needed it;
        /// Dispose releases it if it was made.
        /// </summary>
        private UMessageHit EmptyHitInstance
        {
            get
            {
                if (m_EmptyHitInstance == null)
                {
                    m_EmptyHitInstance = new UMessageHit(this);
                }
                return m_EmptyHitInstance;
            }
        }

        /// <summary>
        /// The first child control, used as the spin-button part; it is read without a count check,
        /// so it may only be used once the child controls exist.
        /// </summary>
        internal Control UpDownButtonControl
        {
            get
            {
                return Controls[0];
            }
        }

        /// <summary>
        /// Created lazily and kept for the life of the control; OnPaint draws the frame with its
        /// pen and the skin-change handler calls its Invalidate.
        /// </summary>
        private BorderPenManage BorderPenInstance
        {
            get
            {
                if (m_BorderPenInstance == null)
                {
                    m_BorderPenInstance = new BorderPenManage(this);

                }
                return m_BorderPenInstance;
            }
        }

        #endregion

        #region 主题切换事件

        /// <summary>
        /// Runs on every skin change: it repaints the spin buttons, first checking that child
        /// controls exist, and invalidates the border pen holder.
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            if (Controls.Count != 0) UpDownButtonControl.Invalidate();

            BorderPenInstance.Invalidate();
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 当前组件的类型
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UNumericUpDown;
            }
        }

        /// <summary>
        /// 当前数值选择框是否为只读
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的内容值是否为只读")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // Returning on an unchanged value keeps the recolouring and the ReadOnlyChanged
                // event from running when nothing changed.
                if (m_ReadOnly == value) return;

                m_ReadOnly = value;
                // The base ReadOnly stops typing into the text part, and disabling the button part
                // also stops changes by the arrows; OnPaintUpDownButton then picks the disabled
                // images.
                base.ReadOnly = value;
                UpDownButtonControl.Enabled = !value;
                ReSetControlBackColor();
                // The event fires only after the state, the button part and the back colour are
                // updated, so handlers see the new state.
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 当前数值选择框只读状态下的颜色
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件只读状态下的颜色")]
        [DefaultValue(ReadOnlyColors.Standard)]
        [Localizable(true)]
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
                ReSetControlBackColor();
            }
        }

        /// <summary>
        /// 当前数值选择框是否为必输
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件是否进行必输操作和验证")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool MustInput
        {
            get
            {
                return m_MustInput;
            }
            set
            {
                if (m_MustInput == value) return;

                m_MustInput = value;
                ReSetControlBackColor();
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        [DefaultValue(false)]
        [Localizable(true)]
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

                // Registration with the shared auto-focus helper follows the flag, and the
                // equality check above keeps the control from being registered or removed twice in
                // a row.
                if (value) BControlAutoFocus.Instance.StartControlFocusByEnter(this);
                else BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            }
        }

        #endregion

        #region 公共事件

        /// <summary>
        /// 在 ReadOnly 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在 ReadOnly 属性更改后发生")]
        [Localizable(true)]
        [Browsable(false)]
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 在 MustInput 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在 MustInput 属性更改后发生")]
        [Localizable(true)]
        [Browsable(false)]
        public event EventHandler MustInputChanged;

        #endregion

        #region 公共方法

        /// <summary>
        /// 返回当前控件是否为空值
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // Only enabled, editable, must-input controls can count as empty; hidden ones are
            // checked only when includeHide is true.
            if (Enabled == false || ReadOnly == true || MustInput == false) return false;
            if (!this.Visible && !includeHide) return false;

            bool isEmptyValue = false;
            // Blank text or a value that converts to 0 is empty. Convert.ToInt32 rounds a decimal
            // to the nearest whole number with ties to even, so 0.4 and 0.5 both give 0 and count
            // as empty while 0.6 gives 1; a Value outside the Int32 range makes the conversion
            // throw OverflowException.
            isEmptyValue = string.IsNullOrEmpty(Text.Trim()) || Convert.ToInt32(Value) == 0;
            // Outside the designer, an empty result also moves focus here and shows the hint, so
            // this check has a visible side effect.
            if (!this.DesignMode && isEmptyValue)
            {
                this.Focus();
                this.EmptyHitInstance.ShowHit();
            }
            return isEmptyValue;
        }

        #endregion

        #region 重载方法

        /// <summary>
        /// 重绘数值选框控件
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Under the system theme the base painting is kept; otherwise the client area is
            // filled white and framed with the border pen.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e);
                return;
            }

            Graphics g = e.Graphics;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            g.FillRectangle(SkinDrawManage.BrushWhite, ClientRectangle);

            // Width - 1 and Height - 1 are used because DrawRectangle covers one pixel more than
            // the size it is given: a 100 by 20 control gets a frame from (0,0) to (99,19).
            g.DrawRectangle(BorderPenInstance.BorderPen, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>
        /// 创建UpDownButton事件
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The null check keeps a single helper per handle; after OnHandleDestroyed clears it,
            // a recreated handle gets a fresh one.
            if (m_UpDownButton == null) m_UpDownButton = new UNumericUpDownButton(this);
        }

        /// <summary>
        /// 销毁UpDownButton
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            if (m_UpDownButton != null)
            {
                m_UpDownButton.Dispose();
                m_UpDownButton = null;
            }
        }

        /// <summary>
        /// 加载控件完成
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Colours are applied here because ReSetControlBackColor does nothing until Created is
            // true, so values set before creation take effect at this point.
            ReSetControlBackColor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Detaching from the skin-change event keeps the event source from holding
                    // this control and calling into it after disposal.
                    SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
                }
                catch { }
            }

            if (disposing && m_EmptyHitInstance != null)
            {
                m_EmptyHitInstance.Dispose();
                m_EmptyHitInstance = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region 内部方法

        //绘制当前控件的UpDown按钮  增加判断条件 为了应对数值框没有背景图情况
        internal void OnPaintUpDownButton(SubButtonPaintEventArgs e)
        {
            // Falls back to base painting under the system theme, and also when the skin has no
            // button image.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e);
                return;
            }

            //当背景图为null时不处理此事件
            if (SkinStyleManage.CurrentSkin.CurrentNumUpDown.ButtonBackImage == null)
            {
                base.OnPaint(e);
                return;
            }

            Graphics g = e.Graphics;
            // Each arrow is a 15 by 8 box at the left of the clip area, one pixel apart: with a
            // clip Y of 0 the up box covers rows 1 to 8 and the down box rows 10 to 17.
            Rectangle upRect = e.ClipRectangle;
            upRect.Y += 1;
            upRect.Width = 15;
            upRect.Height = 8;

            Rectangle downRect = e.ClipRectangle;
            downRect.Y = upRect.Bottom + 1;
            downRect.Width = 15;
            downRect.Height = 8;

            // Image indices 1 to 4 are the up arrow and 5 to 8 the down arrow, in the order
            // normal, hover, pressed, disabled; while enabled, only the arrow under the mouse
            // leaves its normal image.
            int upIndex = 1;
            int downIndex = 5;

            // A disabled control and a disabled button part, which ReadOnly causes, both give the
            // disabled images for the two arrows.
            if (Enabled == false || UpDownButtonControl.Enabled == false)
            {
                upIndex = 4;
                downIndex = 8;
            }
            else
            {
                if (e.MouseOver)
                {
                    if (e.MousePress)
                    {
                        if (e.MouseInUpButton) upIndex = 3;
                        else downIndex = 7;
                    }
                    else
                    {
                        if (e.MouseInUpButton) upIndex = 2;
                        else downIndex = 6;
                    }
                }
            }

            // The clip area is cleared to white first, so the two images are drawn over a blank
            // background.
            g.FillRectangle(SkinDrawManage.BrushWhite, e.ClipRectangle);
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentNumUpDown, upRect, upIndex);
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentNumUpDown, downRect, downIndex);
        }

        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            // Exceptions here are caught and ignored, so construction goes on even if a style
            // setting or the subscription fails.
            try
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ResizeRedraw = true;

                //主题改变时的的事件处理
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            catch { }
        }

        /// <summary>
        /// 根据是否只读，是否为空等情况 重新设置控件的背景色
        /// </summary>
        private void ReSetControlBackColor()
        {
            // Nothing is set before the control is created; OnCreateControl calls this again. The
            // read-only colour wins only with ReadOnlyColors.Standard, so with any other
            // ReadOnlyColor a read-only control takes the must-input or normal colour.
            if (!this.Created) return;

            if (ReadOnly && ReadOnlyColor == ReadOnlyColors.Standard)
                BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            else
            {
                if (MustInput)
                    BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
                else
                    BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
            }
        }

        #endregion

        #region 组件设计器
        private System.ComponentModel.IContainer components = null;
        private static readonly object EventPaintUpDownButton = new object();

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// These explicit interface members forward to the inherited Enabled, Visible and Focus of
        /// the control.
        /// </summary>
        bool IUStyleEntering.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }

        bool IUStyleEntering.Visible
        {
            get => Visible;
            set => Visible = value;
        }

        bool IUStyle.Focus() => Focus();
    }
}
