/*
 * Collects a list of dates: the inner date selector box holds the chosen dates, and a small label
 * button opens a drop-down MonthCalendar whose picked day is appended to the box before
 * ValueChanged is raised. The calendar and its drop-down are built lazily on the first click.
 * MaxDateNum caps the count both for calendar picks, which show a message, and for AddDateTime,
 * which throws. ReadOnly and MustInput are mirrored onto the inner box, and IsEmptyValue performs
 * required-input checking. Skin images load at construction and refresh on skin style changes
 * until the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.DateSelectorEx;
using BRIRITOR.UStyle.Model;
using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(System.Windows.Forms.DateTimePicker))]
    public partial class UMultiDateSelector : UUserControl, IUStyleEntering
    {
        #region 构造方法

        /// <summary>
        /// InitializeComponent must run first, because InitControlStyle sets the image of
        /// t_lbl_Add, which it creates.
        /// </summary>
        public UMultiDateSelector()
        {
            InitializeComponent();

            InitControlStyle();
        }

        #endregion

        #region 字段

        private bool m_ReadOnly = false;

        [Category("UStyle控件集")]
        [Description("在 ReadOnly 属性更改后发生")]
        [Localizable(true)]
        public event EventHandler ReadOnlyChanged;

        private bool m_MustInput = false;

        [Localizable(true)]
        [Description("在 MustInput 属性更改后发生")]
        [Category("UStyle控件集")]
        public event EventHandler MustInputChanged;

        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("当改变多日期控件的值后发生")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Created on first use by EmptyHitInstance and attached to the inner selector box, so the
        /// empty hint points at it.
        /// </summary>
        private UMessageHit m_EmptyHitInstance = null;

        private ToolStripControlHost m_DropHostContainer = null;

        private ToolStripDropDown m_DropMenu = null;

        /// <summary>
        /// Assigned only when DropHostContainer is first read, together with the host that wraps
        /// it.
        /// </summary>
        private MonthCalendar bindCalendar = null;

        /// <summary>
        /// Time the drop-down last closed; t_lbl_Add_Click compares against it.
        /// </summary>
        private DateTime m_MenuCloseSpan = DateTime.MinValue;

        /// <summary>
        /// Any nonzero value is compared with Items.Count, so a negative value blocks every
        /// addition once Items is non-null.
        /// </summary>
        private int m_MaxDateNum = 0;//0为不进行任何控制

        #endregion

        #region 属性

        private UMessageHit EmptyHitInstance
        {
            get
            {
                if (m_EmptyHitInstance == null)
                {
                    m_EmptyHitInstance = new UMessageHit(t_dsb_DateSelector);
                }
                return m_EmptyHitInstance;
            }
        }

        /// <summary>
        /// The calendar accepts the full DateTimePicker range; AutoSize is off so the fixed height
        /// of 200 is kept inside the drop-down.
        /// </summary>
        protected ToolStripControlHost DropHostContainer
        {
            get
            {
                if (m_DropHostContainer == null)
                {
                    //容器控件
                    bindCalendar = new MonthCalendar();

                    bindCalendar.MinDate = DateTimePicker.MinimumDateTime;
                    bindCalendar.MaxDate = DateTimePicker.MaximumDateTime;
                    // With one day per selection, e.Start and e.End are the same day in
                    // bindCalendar_DateSelected, which reads e.End.
                    bindCalendar.MaxSelectionCount = 1;

                    bindCalendar.DateSelected += new DateRangeEventHandler(bindCalendar_DateSelected);
                    bindCalendar.Font = this.Font;
                    bindCalendar.Margin = new Padding(0, 0, 0, 0);
                    m_DropHostContainer = new ToolStripControlHost(bindCalendar);
                    m_DropHostContainer.AutoSize = false;
                    m_DropHostContainer.Height = 200;
                }
                return m_DropHostContainer;
            }
        }

        /// <summary>
        /// Reading DropHostContainer here also creates the calendar, so the first access builds the
        /// whole drop-down chain.
        /// </summary>
        protected ToolStripDropDown DropMenu
        {
            get
            {
                if (m_DropMenu == null)
                {
                    m_DropMenu = new ToolStripDropDown();
                    m_DropMenu.Closed += new ToolStripDropDownClosedEventHandler(DropMenu_Closed);
                    m_DropMenu.Items.Add(DropHostContainer);
                }
                return m_DropMenu;
            }
        }

        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        [Browsable(false)]
        public ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UMultiDateSelector;
            }
        }

        [Localizable(true)]
        [Description("定义当前控件的内容值是否为只读")]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            // Returns early on an unchanged value, so ReadOnlyChanged fires only on a real change;
            // disabling the add label stops the calendar from opening while read-only.
            set
            {
                if (m_ReadOnly == value)
                { return; }

                m_ReadOnly = value;
                t_dsb_DateSelector.ReadOnly = value;
                t_lbl_Add.Enabled = !value;

                if (ReadOnlyChanged != null)
                    ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        [Category("UStyle控件集")]
        [Description("定义当前控件只读状态下的颜色")]
        [DefaultValue(ReadOnlyColors.Standard)]
        [Localizable(true)]
        public ReadOnlyColors ReadOnlyColor { get; set; }

        [Description("定义当前控件是否进行必输操作和验证")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [DefaultValue(false)]
        public bool MustInput
        {
            get
            {
                return m_MustInput;
            }
            // Same early return as ReadOnly; the inner box gets the flag before the field and
            // event are updated.
            set
            {
                if (m_MustInput == value)
                { return; }

                t_dsb_DateSelector.MustInput = value;
                m_MustInput = value;

                if (MustInputChanged != null)
                    MustInputChanged(this, EventArgs.Empty);
            }
        }

        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [DefaultValue(false)]
        public bool GoToNextControlByEnter
        {
            get
            {
                return t_dsb_DateSelector.GoToNextControlByEnter;
            }
            set
            {
                t_dsb_DateSelector.GoToNextControlByEnter = value;
            }
        }

        [Description("定义日期多选控件最多允许日期数量")]
        [Localizable(true)]
        [DefaultValue(0)]
        [Category("UStyle控件集")]
        public int MaxDateNum
        {
            get
            {
                return m_MaxDateNum;
            }
            // Existing dates are not trimmed, so lowering the cap below the current count only
            // blocks further additions.
            set
            {
                m_MaxDateNum = value;
            }
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// Swaps in the hover image from the current skin; MouseLeave restores the normal one.
        /// </summary>
        private void t_lbl_Add_MouseEnter(object sender, EventArgs e)
        {
            this.t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Drop_Hover);
        }

        private void t_lbl_Add_MouseLeave(object sender, EventArgs e)
        {
            this.t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Drop_Normal);
        }

        /// <summary>
        /// A click within 50 ms of the drop-down closing is ignored, so a click that arrives just
        /// after closing does not reopen it at once.
        /// </summary>
        private void t_lbl_Add_Click(object sender, EventArgs e)
        {
            if ((DateTime.Now - m_MenuCloseSpan).TotalMilliseconds <= 50)
            { return; }

            // Opens directly under the control at its left edge.
            DropMenu.Show(this, new System.Drawing.Point(0, this.Height));
            DropHostContainer.Focus();
        }

        private void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            m_MenuCloseSpan = DateTime.Now;
        }

        /// <summary>
        /// If MaxDateNum is 3 and three dates are already present, a message is shown and nothing
        /// is added; the drop-down stays open because Close is skipped.
        /// </summary>
        private void bindCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            //日期数达到上限 不允许添加了
            if (MaxDateNum != 0 && t_dsb_DateSelector.Items != null && t_dsb_DateSelector.Items.Count >= MaxDateNum)
            {
                UMessageBox.Enter(ResourcesEx.H_062);
                return;
            }

            // Otherwise the picked day is wrapped in a UDateTime, added to the box, the drop-down
            // closes and ValueChanged is raised with null arguments.
            UDateTime newDate = new UDateTime();

            newDate.Value = e.End;

            t_dsb_DateSelector.AddDateTime(newDate);

            DropMenu.Close();

            if (ValueChanged != null)
                ValueChanged(this, null);
        }

        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Drop_Normal);
        }

        #endregion

        #region 方法

        /// <summary>
        /// Returns true only when the control is enabled, editable, required, visible (or
        /// includeHide is set) and holds no dates; every other case returns false even if no dates
        /// exist. When empty outside design mode it also takes focus and shows the empty hint as a
        /// side effect.
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            if (!(this.Enabled && !ReadOnly) || !MustInput)
            { return false; }

            if (!this.Visible && !includeHide)
            { return false; }

            bool isEmpty = false;

            if (t_dsb_DateSelector.Items == null || t_dsb_DateSelector.Items.Count == 0)
                isEmpty = true;

            if (!this.DesignMode && isEmpty)
            {
                base.Focus();
                EmptyHitInstance.ShowHit();
            }

            return isEmpty;
        }

        /// <summary>
        /// Every bounds change forces the height to 20, whatever height was requested.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            height = 20;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Unlike a calendar pick, exceeding the cap throws a warning-type UStyleException, the
        /// date goes through AddExistDateTime, and ValueChanged is not raised here.
        /// </summary>
        public void AddDateTime(DateTime myDate)
        {
            //日期数达到上限 不允许添加了
            if (MaxDateNum != 0 && t_dsb_DateSelector.Items != null && t_dsb_DateSelector.Items.Count >= MaxDateNum)
            {
                throw new UStyleException(ResourcesEx.H_062, BRIRITOR.Common.ExceptionType.Warning);
            }

            UDateTime newDate = new UDateTime();

            newDate.Value = myDate;

            t_dsb_DateSelector.AddExistDateTime(newDate);
        }

        /// <summary>
        /// Returns a new list in the order of Items, or an empty list when Items is null; each item
        /// is cast to UDateTime by the foreach.
        /// </summary>
        public List<DateTime> GetValues()
        {
            List<DateTime> values = new List<DateTime>();

            if (t_dsb_DateSelector.Items == null)
            { return values; }

            foreach (UDateTime item in t_dsb_DateSelector.Items)
            {
                values.Add(item.Value);
            }

            return values;
        }

        public void Clear()
        {
            t_dsb_DateSelector.Clear();
        }

        /// <summary>
        /// The static AfterStyleModeChanged subscription is removed on Disposed so SkinStyleManage
        /// does not keep a disposed control referenced; removal matches because delegates compare
        /// by target and method.
        /// </summary>
        private void InitControlStyle()
        {
            this.t_lbl_Add.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Drop_Normal);
            SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            this.Disposed += (s, e) => SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
        }

        #endregion

        /// <summary>
        /// Re-raises the inner box's change with this control as sender and null arguments.
        /// </summary>
        private void t_dsb_DateSelector_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, null);
        }

        #region "接口方法"

        /// <summary>
        /// The explicit interface members forward to the base control so IUStyleEntering callers
        /// see the real Enabled, Visible and Focus state.
        /// </summary>
        bool IUStyleEntering.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        bool IUStyleEntering.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        bool IUStyle.Focus()
        {
            return base.Focus();
        }

        #endregion

    }
}
