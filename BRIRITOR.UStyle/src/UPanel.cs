/*
 * A Panel that holds read-only, must-input, read-only colour and Enter-to-next-control settings as
 * container values and passes each change down to its child controls through the shared
 * BContainerValidate instance. Empty must-input checks are handed to that same instance, which
 * searches the panel's children. The panel also keeps its scroll position when a child becomes
 * active, and turns on double buffering at construction. ReadOnly and MustInput raise change
 * events after the children are updated; ReadOnlyColor, GoToNextControlByEnter and SplitHideMode
 * raise none.
 */
namespace BRIRITOR.UStyle
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.StyleManage;

    [ToolboxBitmap(typeof(Panel))]
    public class UPanel : Panel, IUStyleContainer, IUStyleEntering, IUStyleList, IUStyle
    {
        #region 内部变量

        private bool m_ReadOnly;        //是否为只读
        private bool m_MustInput;       //是否为必输
        private bool m_IsGotoNext;      //是否根据回车键光标跳转到下一个控件上
        private ReadOnlyColors m_ReadOnlyColor;       //只读状态下的颜色

        /// <summary>
        /// Nothing in this class reads it apart from the SplitHideMode property.
        /// </summary>
        private bool m_SplitHideMode;

        #endregion
        public UPanel()
        {
            m_ReadOnlyColor = ReadOnlyColors.Standard;
            InitializeComponent();

            //初始化控件样式
            InitControlStyle();

            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Adding the panel to the given container before initialising means the container disposes
        /// it together with its other components.
        /// </summary>
        public UPanel(IContainer container)
        {
            m_ReadOnlyColor = ReadOnlyColors.Standard;
            container.Add(this);
            InitializeComponent();

            //初始化控件样式
            InitControlStyle();

            BControlSecurity.ValidateLicense();
        }

        #region 公共属性

        /// <summary>
        /// 当前控件类型
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        public virtual ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UPanel;
            }
        }

        /// <summary>
        /// 当前控件是否必输项
        /// 当该属性被更改后，该Panel里面所包含的所有控件需同步为此属性里新设置的值
        /// 当在程序代码中动态添加控件时，该控件的此属性根据所属容器的此属性值设定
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
                // An unchanged value returns early, so the children are not set again and no event
                // fires.
                if (m_MustInput == value) return;

                m_MustInput = value;

                //设置沾边控件必输属性状态
                BContainerValidate.Instance.SetChildControlMustInput(this, value);
                // The event is raised after the children have been updated, so handlers see them
                // in the new state.
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 当前控件内容是否为只读状态
        /// 当该属性被更改后，该Panel里面所包含的所有控件需同步为此属性里新设置的值
        /// 当在程序代码中动态添加控件时，该控件的此属性根据所属容器的此属性值设定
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
                if (m_ReadOnly == value) return;

                m_ReadOnly = value;

                //设置沾边控件是否为只读状态
                BContainerValidate.Instance.SetChildControlReadOnly(this, value);
                // As with MustInput, the event follows the update of the children.
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 当前控件只读状态下的颜色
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

                // The colour is only passed on to the children; the panel uses it for nothing else
                // and raises no event for it.
                BContainerValidate.Instance.SetChildControlReadOnlyColor(this, value);
            }
        }

        /// <summary>
        /// 是否根据回车键光标跳转到下一个控件上
        /// 当该属性被更改后，该Panel里面所包含的所有控件需同步为此属性里新设置的值
        /// 当在程序代码中动态添加控件时，该控件的此属性根据所属容器的此属性值设定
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

                // The children are updated through the same helper; the panel itself does not
                // register with the auto-focus helper and raises no event.
                BContainerValidate.Instance.SetChildControlAutoGoToNext(this, value);
            }
        }

        /// <summary>
        /// 当前Panel控件在嵌套USplitGroupBox时的显示模式
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件在嵌套USplitGroupBox时的显示模式")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool SplitHideMode
        {
            get
            {
                return this.m_SplitHideMode;
            }
            set
            {
                // Stored without a change check or an event, so any value is accepted and nothing
                // is redrawn.
                this.m_SplitHideMode = value;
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
        /// 获得当前Panel中为空的必输控件
        /// </summary>
        public Control GetEmptyMustInputControl(bool includeHide = false)
        {
            // The search is done by the shared helper; includeHide is passed through unchanged,
            // and the control it finds is returned as is.
            Control ctrl = BContainerValidate.Instance.GetEmptyMustInputControl(this, true, includeHide);

            return ctrl;
        }

        /// <summary>
        /// 判断当前Panel中是否包含为空的必输控件
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // The same helper answers only whether such a control exists, with includeHide passed
            // on.
            return BContainerValidate.Instance.IsContainEmptyMustInputControl(this , includeHide);
        }

        #endregion

        #region 重载方法

        #region 解决.Net 自动滚动问题
        /// <summary>
        /// Returning the current AutoScrollPosition keeps the panel where it is when a child gets
        /// focus, instead of scrolling that child into view.
        /// </summary>
        protected override Point ScrollToControl(Control activeControl)
        {
            return this.AutoScrollPosition;
        }
        #endregion
        #endregion

        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            // Exceptions while setting styles are caught and ignored, so construction goes on.
            try
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                ResizeRedraw = true;
            }
            catch
            {

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// These explicit interface members forward to the inherited Enabled, Visible and Focus of
        /// the panel.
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
