/*
 * Extends SplitContainer so that one container can carry form-wide settings, and it paints its own
 * border and splitter from the current skin. Setting MustInput, ReadOnly, ReadOnlyColor or
 * GoToNextControlByEnter pushes the new value through the shared BContainerValidate instance into
 * the child controls of Panel1 and then Panel2. Empty must-input checks walk the same two panels
 * in that order. When IsAutoSplitPanel is on, the splitter is fixed, and a click on the container
 * either collapses the chosen panel (saving the splitter distance and minimum size) or restores
 * it, and then CollapseChanged is raised. Each constructor subscribes to the static style-change
 * event, which Dispose unsubscribes.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 自定义分割窗口
    /// </summary>
    [ToolboxBitmap(typeof(SplitContainer))]
    public partial class USplitContainer:SplitContainer, IUStyleContainer
    {
        #region 变量模块

        private bool m_ReadOnly = false;
        private bool m_MustInput = false;
        private bool m_IsGotoNext = false;
        private bool m_IsAutoSplitPanel = false;
        private bool m_IsPaintSpliter = true;
        /// <summary>
        /// Holds the chosen panel's minimum size while it is collapsed. ProcessCollapse saves it
        /// and ProcessExpand restores it.
        /// </summary>
        private int m_MinSize = 0;
        /// <summary>
        /// Holds the splitter position from before the last collapse. ProcessExpand moves the
        /// splitter back to it.
        /// </summary>
        private int m_SplitterDistance = 0;
        /// <summary>
        /// Tracks the collapsed state. The IsCollapse setter only stores it; ProcessCollapse and
        /// ProcessExpand change it together with the layout.
        /// </summary>
        private bool m_IsCollapse = false;
        private USplitCollapsePanels m_CollapsePanel = USplitCollapsePanels.Panel1;
        private ReadOnlyColors m_ReadOnlyColor = ReadOnlyColors.Standard;

        #endregion

        #region 用户 只读 变更事件
        /// <summary>
        /// 在 ReadOnly 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("在 ReadOnly 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler ReadOnlyChanged;
        #endregion

        #region 用户 是否必输 变更事件
        /// <summary>
        /// 在 MustInput 属性更改后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("在 MustInput 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler MustInputChanged;
        #endregion

        #region 用户 折叠式 变更事件
        /// <summary>
        /// 在点击进行折叠或者展开后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在点击进行折叠或者展开后发生")]
        [Localizable(true)]
        public event EventHandler CollapseChanged;
        #endregion

        #region 构造函数

        /// <summary>
        /// Sets the paint styles and splitter width and subscribes to style changes before the
        /// license check runs.
        /// </summary>
        public USplitContainer()
        {
            InitializeComponent();
            InitControlStyle();

            #region 许可证检查
            BControlSecurity.ValidateLicense();
            #endregion
        }

        public USplitContainer(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            InitControlStyle();

            #region 许可证检查
            BControlSecurity.ValidateLicense();
            #endregion
        }

        /// <summary>
        /// 外观模式改变后触发
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Repaints the whole control so that the border and splitter use the newly selected
            // skin.
            this.Invalidate();
        }
        #endregion

        #region 用户属性
        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false), Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            // Always returns the same fixed type value, whatever the state of the control.
            get { return ControlTypes.USplitContainer; }
        }

        /// <summary>
        /// 定义当前控件是否进行必输操作和验证
        /// </summary>
        [Category("UStyle控件集")]
        [DefaultValue(false), Localizable(true)]
        [Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            get
            {
                return m_MustInput;
            }
            set
            {
                // Returning early on an unchanged value avoids walking both panels again and
                // avoids raising MustInputChanged twice.
                if (m_MustInput == value)
                    return;

                this.m_MustInput = value;

                // 将容器下的全部控件设置为 必输模式
                BContainerValidate.Instance.SetChildControlMustInput(this.Panel1, value);
                BContainerValidate.Instance.SetChildControlMustInput(this.Panel2, value);

                // 如果 MustInput 属性改变后，已经定义了event事件，则触发event事件
                if (this.MustInputChanged != null)
                    this.MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的内容值是否为只读"), DefaultValue(false), Localizable(true)]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // As with MustInput, an unchanged value returns without propagating anything or
                // raising ReadOnlyChanged.
                if (m_ReadOnly == value)
                    return;

                this.m_ReadOnly = value;

                // 将容器下的全部控件设置为 只读模式
                BContainerValidate.Instance.SetChildControlReadOnly(this.Panel1, value);
                BContainerValidate.Instance.SetChildControlReadOnly(this.Panel2, value);

                // 如果 ReadOnly 属性改变后，已经定义了event事件，则触发event事件
                if (this.ReadOnlyChanged != null)
                    this.ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 定义当前控件只读状态下的颜色
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件只读状态下的颜色")]
        [DefaultValue(ReadOnlyColors.Standard), Localizable(true)]
        public ReadOnlyColors ReadOnlyColor
        {
            get
            {
                return m_ReadOnlyColor;
            }
            set
            {
                // Only a real change is pushed to the children of both panels. No event is raised
                // for this property.
                if (m_ReadOnlyColor == value)
                    return;

                m_ReadOnlyColor = value;

                BContainerValidate.Instance.SetChildControlReadOnlyColor(this.Panel1, value);
                BContainerValidate.Instance.SetChildControlReadOnlyColor(this.Panel2, value);
            }
        }

        /// <summary>
        /// 定义当前控件是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        [DefaultValue(false), Localizable(true)]
        public bool GoToNextControlByEnter
        {
            get
            {
                return m_IsGotoNext;
            }
            set
            {
                // Only a real change is pushed to the children of both panels.
                if (m_IsGotoNext == value)
                    return;

                this.m_IsGotoNext = value;

                BContainerValidate.Instance.SetChildControlAutoGoToNext(this.Panel1, value);
                BContainerValidate.Instance.SetChildControlAutoGoToNext(this.Panel2, value);
            }
        }

        /// <summary>
        /// 定义当前是否启用自动折叠Panel
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前是否启用自动折叠Panel")]
        [DefaultValue(false), Localizable(true)]
        public bool IsAutoSplitPanel
        {
            get
            {
                return m_IsAutoSplitPanel;
            }
            set
            {
                if (m_IsAutoSplitPanel == value)
                    return;

                m_IsAutoSplitPanel = value;

                /// 默认关闭拆分器(如果 IsAutoSplitPanel 为true, 则IsSplitterFixed则为true)
                IsSplitterFixed = m_IsAutoSplitPanel; 
                // Repaints because OnPaint picks a different focus state, and sets the hand
                // cursor, only when auto-split is on.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 定义自动折叠时默认的折叠状态
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义自动折叠时默认的折叠状态")]
        [DefaultValue(false),Localizable(true)]
        public bool IsCollapse
        {
            get
            {
                return m_IsCollapse;
            }
            set
            {
                // Only stores the flag. The layout changes later, through OnCreateControl or a
                // click.
                if (m_IsCollapse == value)
                    return;
                m_IsCollapse = value;
            }
        }

        /// <summary>
        /// 定义当前是否绘制分隔器
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前是否绘制分隔器")]
        [DefaultValue(true), Localizable(true)]
        public bool IsPaintSpliter
        {
            get
            {
                return m_IsPaintSpliter;
            }
            set
            {
                // Repaints at once so that the splitter appears or disappears.
                if (m_IsPaintSpliter == value)
                    return;
                m_IsPaintSpliter = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 定义当前自动折叠时默认隐藏的Panel
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前自动折叠时默认隐藏的Panel")]
        [DefaultValue(USplitCollapsePanels.Panel1),Localizable(true)]
        public USplitCollapsePanels CollapsePanel
        {
            get
            {
                return m_CollapsePanel;
            }
            set
            {
                if (m_CollapsePanel == value)
                    return;
                // Only stores the choice. It takes effect at the next collapse, expand or paint.
                m_CollapsePanel = value;
            }
        }

        /// <summary>
        /// 确定拆分器是水平的还是垂直的
        /// </summary>
        [Category("UStyle控件集")]
        [Description("确定拆分器是水平的还是垂直的")]
        [DefaultValue(Orientation.Vertical), Localizable(true)]
        public new Orientation Orientation
        {
            get
            {
                return base.Orientation;
            }
            set
            {
                // Unlike the other setters, there is no equality check, so every assignment forces
                // a repaint.
                base.Orientation = value;
                this.Invalidate();
            }
        }
        #endregion

        #region IUStyleContainer 成员

        /// <summary>
        /// 获取当前容器中第一个为空的必输控件
        /// </summary>
        /// <returns>如果存在，则返回该控件;否则null</returns>
        public Control GetEmptyMustInputControl(bool includeHide = false)
        {
            // Searches Panel1 first and searches Panel2 only when Panel1 has no empty must-input
            // control, so a control in Panel1 wins.
            Control ctrl = BContainerValidate.Instance.GetEmptyMustInputControl(this.Panel1, true, includeHide);
            if (ctrl == null)
                ctrl = BContainerValidate.Instance.GetEmptyMustInputControl(this.Panel2, true, includeHide);
            return ctrl;
        }

        /// <summary>
        /// 验证当前容器中是否存在为空的必输控件
        /// </summary>
        /// <returns>如果是，则返回true;否则false</returns>
        public Boolean IsEmptyValue(bool includeHide = false)
        {
            // The Panel2 check is skipped once Panel1 already contains an empty must-input
            // control.
            bool isEmpty = BContainerValidate.Instance.IsContainEmptyMustInputControl(this.Panel1, includeHide);
            if (!isEmpty)
                isEmpty = BContainerValidate.Instance.IsContainEmptyMustInputControl(this.Panel2, includeHide);
            return isEmpty;
        }

        #endregion

        #region 内部事件

        protected override void OnPaint(PaintEventArgs e)
        {
            // Under the system theme, the base class paints and none of the custom border or
            // splitter drawing runs.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e);
            }
            else
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                //边框
                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, 0, 0, this.Width - 1, this.Height - 1);
                }

                /// 当前用户不绘制分割器
                if (!IsPaintSpliter)
                    return;

                // When either panel has zero width, the splitter is not drawn.
                if (this.Panel1.Width == 0 || this.Panel2.Width == 0)
                    return;

                // Resets the cursor on every paint, so the hand cursor lasts only while a later
                // branch sets it again.
                this.Cursor = Cursors.Default;
                Point point = this.PointToClient(MousePosition);
                Rectangle mainRectange = base.SplitterRectangle;
                Boolean isVerticalOrientation = this.Orientation == Orientation.Vertical;

                // The base state is 1 when auto-split is off. With auto-split it is 3 or 5, chosen
                // by the collapsed panel and state, and hovering adds 1. For example, Panel1
                // collapsed and hovered gives 3 + 1 = 4; Panel2 expanded and not hovered gives 3.
                int focusState = 1;
                if (this.IsAutoSplitPanel)
                {
                    if (this.CollapsePanel == USplitCollapsePanels.Panel1)
                    {
                        if (m_IsCollapse)
                            focusState = 3;
                        else
                            focusState = 5;
                    }
                    else
                    {
                        if (m_IsCollapse)
                            focusState = 5;
                        else
                            focusState = 3;
                    }

                    // The mouse position was converted to client coordinates, so it is compared
                    // directly with the splitter rectangle.
                    if (mainRectange.Contains(point))
                    {
                        focusState++;
                        this.Cursor = Cursors.Hand;
                    }
                }
                else if (mainRectange.Contains(point))
                    focusState++;

                // Vertical orientation uses the vertical split-button image and horizontal uses
                // the horizontal one. Both receive the same focus state.
                if (isVerticalOrientation)
                    SkinDrawManage.VerticalDrawMiddleStandard(g, SkinStyleManage.CurrentSkin.CurrentVSplitButton, mainRectange, focusState);
                else
                    SkinDrawManage.HorizontalDrawMiddleStandard(g, SkinStyleManage.CurrentSkin.CurrentHSplitButton, mainRectange, focusState);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Repainting only the splitter rectangle lets the hover highlight appear without
            // redrawing the whole control.
            Invalidate(base.SplitterRectangle);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate(base.SplitterRectangle);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Clicks are ignored unless auto-split is on. Only clicks that reach the container
            // itself arrive here, because the panels are separate child controls.
            if (!IsAutoSplitPanel)
                return;

            // Toggles between states. A collapsed container expands and an expanded one collapses.
            if (this.m_IsCollapse)
                ProcessExpand();
            else
                ProcessCollapse();

            // The mouse arguments of the click are passed on as the event data.
            if (this.CollapseChanged != null)
                this.CollapseChanged(this, e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Applies IsCollapse at creation so that a container set to start collapsed opens
            // collapsed.
            if (!IsAutoSplitPanel)
                return;

            if (this.IsCollapse)
                ProcessCollapse();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Refreshes the splitter area after a resize, but only when the splitter is painted.
            if (IsPaintSpliter)
                this.Invalidate(base.SplitterRectangle);
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// 分割容器初始化方法
        /// </summary>
        private void InitControlStyle()
        {
            // Any exception raised while setting styles or subscribing is swallowed, so the
            // constructor still completes.
            try
            {
                // 重绘控件
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // Sets a fixed splitter thickness of 8. ProcessCollapse subtracts this width when
                // it places the splitter for Panel2.
                this.SplitterWidth = 8;
                // This static event keeps a reference to the control until Dispose removes the
                // handler.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            catch { }
        }

        /// <summary>
        /// 折叠处理
        /// </summary>
        private void ProcessCollapse()
        {
            this.m_IsCollapse = true;
            // Saves the current position before it is changed, so that ProcessExpand can put the
            // splitter back.
            this.m_SplitterDistance = SplitterDistance;

            if (CollapsePanel == USplitCollapsePanels.Panel1)
            {
                // The minimum size is lowered to 1 so that the splitter can move to the edge; the
                // original value is kept in m_MinSize.
                m_MinSize = Panel1MinSize;
                Panel1MinSize = 1;
                SplitterDistance = 0;
            }
            else
            {
                // Uses Height for horizontal orientation and Width otherwise. For example, a
                // vertical container 400 wide with splitter width 8 and Padding.Vertical 0 gets
                // SplitterDistance 400 - (8 + 0) = 392.
                int maxy = this.Orientation == Orientation.Horizontal ? this.Height : this.Width;
                m_MinSize = Panel2MinSize;
                Panel2MinSize = 1;
                SplitterDistance = maxy - (SplitterWidth + Padding.Vertical);
            }
            this.Invalidate();
        }

        /// <summary>
        /// 展开处理
        /// </summary>
        private void ProcessExpand()
        {
            this.m_IsCollapse = false;
            // Restores the minimum size of the panel that was collapsed. If no collapse ran first,
            // m_MinSize and m_SplitterDistance still hold their initial 0.
            if (CollapsePanel == USplitCollapsePanels.Panel1)
                Panel1MinSize = m_MinSize;
            else
                Panel2MinSize = m_MinSize;

            // Returns the splitter to the position saved by the last ProcessCollapse.
            SplitterDistance = m_SplitterDistance;
            this.Invalidate();
        }
        #endregion
    }

}
