/*
 * Lets the user pick a list of dates in a combo-style control whose text box shows them joined
 * together. Each time the drop-down opens, the control checks the list. With no dates it shows one
 * calendar, and picking a day adds the first date and closes the menu. With dates it shows a table
 * holding one date row per entry plus an add button, and the button opens a second calendar
 * drop-down. Adding, editing or deleting a date updates the shared Items list, rebuilds Text,
 * resizes the table and raises ValueChanged; the table is built lazily from Items the first time
 * multi mode is entered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.DateSelectorEx;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// Multi-date picker whose own ReadOnly flag is kept apart from the base text-box read-only
    /// state, which InitControlStyle sets to true so no text can be typed.
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class UMultiDateTimePicker : UComboBoxExclude
    {
        /// <summary>
        /// Backs the public ReadOnly property; the base ReadOnly stays true whatever this holds.
        /// </summary>
        bool m_ReadOnly;
        MonthCalendar m_BindCalendar;
        /// <summary>
        /// Null until MultiHostContainer is first read; AddDateTime, Clear and ReSetControlReadOnly
        /// skip table updates while it is null, and CreateTableLayoutPanel fills it from Items when
        /// built.
        /// </summary>
        private UTableLayoutPanel m_CurrentPanel;
        /// <summary>
        /// True when the drop menu holds the table host, false when it holds the single calendar
        /// host; DropMenu_Opened switches only when this disagrees with whether Items is empty.
        /// </summary>
        bool m_IsMultiMode;
        private ToolStripControlHost m_MultiHostContainer;
        private ULabel m_AddButton;
        private ToolStripDropDown m_AddDateDropMenu;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UMultiDateTimePicker()
        {
            m_ReadOnly = false;
            m_IsMultiMode = false;
            InitializeComponent();
            InitControlStyle();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="container">容器句柄</param>
        public UMultiDateTimePicker(System.ComponentModel.IContainer container)
        {
            m_ReadOnly = false;
            m_IsMultiMode = false;
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }
        #region 定义当前控件默认属性

        /// <summary>
        /// Lazily created single-mode calendar covering the full DateTimePicker range with one day
        /// per selection; picking a day adds it through bindCalendar_DateSelected.
        /// </summary>
        private MonthCalendar BindMonthCalendar
        {
            get
            {
                if (m_BindCalendar == null)
                {
                    m_BindCalendar = new MonthCalendar();
                    m_BindCalendar.MinDate = DateTimePicker.MinimumDateTime;
                    m_BindCalendar.MaxDate = DateTimePicker.MaximumDateTime;
                    m_BindCalendar.MaxSelectionCount = 1;
                    m_BindCalendar.DateSelected += new DateRangeEventHandler(bindCalendar_DateSelected);
                }
                return m_BindCalendar;
            }
        }
        List<UDateTime> Items { get; set; }
        /// <summary>
        /// Built on first access from the current Items at 27 px per row including the add row,
        /// e.g. 3 dates give (3+1)*27 = 108; with no dates the panel's own height is used.
        /// </summary>
        private ToolStripControlHost MultiHostContainer
        {
            get
            {
                if (m_MultiHostContainer == null)
                {
                    m_CurrentPanel = CreateTableLayoutPanel();
                    m_CurrentPanel.Margin = new Padding(0, 0, 0, 0);
                    m_MultiHostContainer = new ToolStripControlHost(m_CurrentPanel);
                    m_MultiHostContainer.AutoSize = false;
                    if (Items.Count > 0)
                    {
                        DropMenuHeight = (Items.Count + 1) * 27;
                        m_MultiHostContainer.Height = DropMenuHeight;
                    }
                    else
                    {
                        m_MultiHostContainer.Height = m_CurrentPanel.Height;
                    }
                }
                return m_MultiHostContainer;
            }
        }
        /// <summary>
        /// Sits in the last table row; a left margin of 124 plus a width of 20 spans the 144 px
        /// content width. Enabled follows ReadOnly here and later in ReSetControlReadOnly.
        /// </summary>
        private ULabel AddDateButton
        {
            get
            {
                if (m_AddButton == null)
                {
                    m_AddButton = new ULabel();
                    m_AddButton.Margin = new Padding(124, 3, 0, 0);
                    m_AddButton.Size = new Size(20, 20);
                    m_AddButton.AutoSize = false;
                    m_AddButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
                    m_AddButton.ImageAlign = ContentAlignment.TopLeft;
                    m_AddButton.Enabled = !ReadOnly;
                    m_AddButton.MouseEnter += new EventHandler(AddButton_MouseEnter);
                    m_AddButton.MouseLeave += new EventHandler(AddButton_MouseLeave);
                    m_AddButton.MouseDown += new MouseEventHandler(AddButton_MouseDown);
                    m_AddButton.MouseUp += new MouseEventHandler(AddButton_MouseUp);
                    m_AddButton.Click += new EventHandler(AddButton_Click);
                }
                return m_AddButton;
            }
        }
        /// <summary>
        /// Second drop-down opened from the add button in multi mode; its calendar adds through
        /// AddCalendar_DateSelected, which closes this menu rather than the main one.
        /// </summary>
        private ToolStripDropDown AddDateDropMenu
        {
            get
            {
                if (m_AddDateDropMenu == null)
                {
                    m_AddDateDropMenu = new ToolStripDropDown();
                    MonthCalendar chooseDate = new MonthCalendar();
                    chooseDate.MinDate = DateTimePicker.MinimumDateTime;
                    chooseDate.MaxDate = DateTimePicker.MaximumDateTime;
                    chooseDate.MaxSelectionCount = 1;
                    chooseDate.Margin = new Padding(0, 0, 0, 0);
                    chooseDate.DateSelected += new DateRangeEventHandler(AddCalendar_DateSelected);
                    ToolStripControlHost container = new ToolStripControlHost(chooseDate);
                    container.AutoSize = false;
                    container.Height = chooseDate.Height;
                    m_AddDateDropMenu.Items.Add(container);
                }
                return m_AddDateDropMenu;
            }
        }
        /// <summary>
        /// 获取控件的类型
        /// </summary>
        [Browsable(false)]
        [Category("UStyle控件集"), Description("定义当前组件的类型")]
        public override ControlTypes ControlType
        {
            get { return ControlTypes.UMultiDateTimePicker; }
        }
        /// <summary>
        /// 获取或设置是否为只读
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前控件的内容值是否为只读")]
        [Localizable(true), Browsable(true)]
        public override bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                m_ReadOnly = value;
                ReSetControlReadOnly();
            }
        }
        [Browsable(false)]
        [Localizable(true)]
        [Category("UStyle控件集"), Description("定义多选日期容器的显示日期格式")]
        public string DateFormat { get; set; }
        /// <summary>
        /// Zero means no limit; otherwise once Items.Count reaches it the selection handlers show a
        /// message and AddDateTime throws.
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true), DefaultValue(0), Description("定义日期多选控件最多允许日期数量")]
        public int MaxDateNum { get; set; }
        #endregion
        #region 定义当前控件事件
        /// <summary>
        /// 值发生改变
        /// </summary>
        [Category("UStyle控件集"), Description("当改变多日期控件的值后发生")]
        [Localizable(true)]
        public new event EventHandler ValueChanged;
        #endregion
        #region 方法

        #region 检测当前控件输入值是否为空
        /// <summary>
        /// 检测当前下拉选择控件选择值是否为空
        /// </summary>
        /// <param name="includeHide">曾经隐藏后是否包含隐藏</param>
        /// <returns></returns>
        public override bool IsEmptyValue(bool includeHide = false)
        {
            // Reports not empty when the control is disabled, read-only, optional, or hidden,
            // unless includeHide asks that a hidden control still be checked.
            if (!Enabled || ReadOnly || !MustInput) return false;
            if (!this.Visible && !includeHide) return false;
            bool isEmpty = false;
            //文本为空(无值选择)的情况
            if (Items == null || Items.Count == 0)
                isEmpty = true;
            // On an empty value outside the designer, focus moves here and the empty hint is shown
            // before returning true.
            if (!this.DesignMode && isEmpty)
            {
                this.Focus();
                EmptyHitInstance.ShowHit();
            }
            return isEmpty;
        }
        #endregion
        #region 重写基类方法
        /// <summary>
        /// 下拉菜单打开之后发生
        /// </summary>
        protected override void DropMenu_Opened(object sender, EventArgs e)
        {
            // Mode is chosen by content on every opening, e.g. after the last date is deleted the
            // next opening goes back to the single calendar.
            if (Items == null || Items.Count == 0)
            {
                if (m_IsMultiMode)
                    SwitchToSingleMode();
            }
            else
            {
                if (!m_IsMultiMode)
                    SwitchToMultiMode();
            }
            base.DropMenu_Opened(sender, e);
            this.Focus();
            MultiHostContainer.Focus();
        }
        //创建子控件
        protected override Control CreateBindControl()
        {
            // The calendar rides in Tag so InitControlStyle can read it back and hand it to
            // InitInterface.
            UComboBoxPanel panel = new UComboBoxPanel();
            panel.Tag = BindMonthCalendar;
            return panel;
        }
        //获取焦点事件
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SelectionStart = 0;
            SelectionLength = 0;
            // In multi mode AutoClose is false, so the menu would stay open; focusing the text box
            // or leaving the control closes it here.
            if (m_DropMenu != null && !m_DropMenu.AutoClose)
                m_DropMenu.Close();
        }
        //失去焦点事件
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (m_DropMenu != null && !m_DropMenu.AutoClose)
                m_DropMenu.Close();
        }
        //只读属性重设
        protected override void ReSetReadOnlyStyle()
        {
            // Without a native edit window there is nothing to make read-only, so the method
            // returns before touching the button.
            if (m_EditHandle == IntPtr.Zero) return;
            // 使输入框只读
            WindowsAPI.SetControlReadOnly(m_EditHandle, true);

            // With ButtonExc the drop button status is set to Down, and invalidating ButtonRect
            // repaints it in that state.
            if (ReadOnlyType == Model.ReadOnlyTypes.ButtonExc)
            {
                m_DropButtonStatus = DropButtonStatuses.Down;
            }
            Invalidate(ButtonRect);
        }
        #endregion
        #region 重载自定义方法
        /// <summary>
        /// 添加日期(对外提供添加日期的公共方法)
        /// </summary>
        /// <param name="myDate"></param>
        public void AddDateTime(DateTime myDate)
        {
            // Throws rather than warns; both calendar handlers check the same limit first and show
            // a message, so the throw reaches only direct callers.
            if (MaxDateNum != 0 && Items != null && Items.Count >= MaxDateNum)
            {
                throw new UStyleException(ResourcesEx.H_062, BRIRITOR.Common.ExceptionType.Runtime);
            }
            UDateTime time = new UDateTime();
            time.Value = myDate;
            if (Items == null)
                Items = new List<UDateTime>();
            Items.Add(time);
            // Appends just the new date, giving the same text ReSetCounter would build for the
            // whole list.
            Text += string.Format(ResourcesEx.H_052, time.Value.ToString(DateFormat));
            // The table exists only after multi mode was entered; otherwise the date shows up when
            // the table is later built from Items.
            if (m_CurrentPanel != null)
            {
                CreateDatePanel(time, Items.Count - 1);
                ReSetContainerHeight();
            }
        }
        /// <summary>
        /// 获取当前控件选择的日期
        /// </summary>
        public List<DateTime> GetValues()
        {
            List<DateTime> result = new List<DateTime>();
            if (Items == null) return result;
            foreach (var item in Items)
                result.Add(item.Value);
            return result;
        }
        /// <summary>
        /// 清除所有添加的日期
        /// </summary>
        public void Clear()
        {
            // With no list there is nothing to clear and Text is left as it is.
            if (Items == null) return;
            Items.Clear();
            if (m_CurrentPanel != null)
            {
                m_CurrentPanel.Controls.Clear();
                // Clearing the table also removes the add button, so it is put back at row 0.
                m_CurrentPanel.Controls.Add(AddDateButton, 0, 0);
            }
            ReSetCounter();
            // With Items now empty this closes the drop menu instead of resizing.
            ReSetContainerHeight();
        }
        #endregion
        #region 设置当前控件的默认样式
        void InitControlStyle()
        {
            // Any exception during setup is caught and ignored, leaving the later steps undone.
            try
            {
                if (Items == null) Items = new List<UDateTime>();
                DateFormat = "yyyy-MM-dd";
                AutoHideButton = false;
                ReadOnlyType = Model.ReadOnlyTypes.ButtonExc;
                ReadOnlyColor = Model.ReadOnlyColors.Unchanged;
                // Makes the inner text box read-only so the text is only ever built from chosen
                // dates; the public ReadOnly still governs editing of the dates.
                base.ReadOnly = true;
                UComboBoxPanel panel = DropHostContainer.Control as UComboBoxPanel;
                if (panel != null)
                {
                    MonthCalendar bindCalendar = panel.Tag as MonthCalendar;
                    panel.InitInterface(bindCalendar);
                }
                DropMenu.Close();
            }
            catch
            {
            }
        }
        #endregion
        UTableLayoutPanel CreateTableLayoutPanel()
        {
            m_CurrentPanel = new UTableLayoutPanel();
            m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            m_CurrentPanel.ColumnCount = 1;
            // One row per date plus one for the add button at 27 px each, e.g. 2 dates give 3 rows
            // and 81 px, at a width of 147.
            m_CurrentPanel.RowCount = Items.Count + 1;
            DropMenuHeight = m_CurrentPanel.RowCount * 27;
            m_CurrentPanel.Width = 144 + 3;
            int index = 0;
            foreach (UDateTime item in Items)
            {
                CreateDatePanel(item, index);
                index++;
            }
            // index equals Items.Count here, so the add button takes the row after the last date.
            m_CurrentPanel.Controls.Add(AddDateButton, 0, index);
            return m_CurrentPanel;
        }
        void CreateDatePanel(UDateTime myModel, int rowIndex)
        {
            UDatePanel dateControl = new UDatePanel();
            dateControl.Dock = DockStyle.Fill;
            dateControl.CurrentDate = myModel;
            dateControl.ReadOnly = this.ReadOnly;
            dateControl.ValueChanged += new EventHandler(myControl_ValueChanged);
            dateControl.DeleteDateTimePanel += new EventHandler(myControl_DeleteDateTimePanel);
            m_CurrentPanel.Controls.Add(dateControl, 0, rowIndex);
            // Moves the add button below the last date; from AddDateTime the new date is already
            // in Items, so with 3 dates the new panel takes row 2 and the button row 3.
            m_CurrentPanel.SetRow(AddDateButton, Items.Count);
        }
        void SwitchToSingleMode()
        {
            // Swaps the table host for the calendar host; AutoClose true lets an outside click
            // dismiss the menu, and the height is taken from the calendar.
            DropMenu.Items.Clear();
            DropMenu.Items.Add(DropHostContainer);
            DropMenu.AutoClose = true;
            DropMenuHeight = BindMonthCalendar.Height;
            DropHostContainer.Height = DropMenuHeight;
            m_IsMultiMode = false;
        }
        void SwitchToMultiMode()
        {
            DropMenu.Items.Clear();
            DropMenu.Items.Add(MultiHostContainer);
            // AutoClose false keeps the menu open while date rows are edited and the add-date menu
            // is used; OnGotFocus and OnLeave close it explicitly.
            DropMenu.AutoClose = false;
            m_IsMultiMode = true;
        }
        void ReSetCounter()
        {
            // Text is rebuilt from Items: each date is formatted with DateFormat, passed through
            // the H_052 format and joined in list order.
            if (Items == null || Items.Count == 0)
                Text = string.Empty;
            else
            {
                string text = string.Empty;
                foreach (var item in Items)
                    text += string.Format(ResourcesEx.H_052, item.Value.ToString(DateFormat));
                Text = text;
            }
        }
        void ReSetContainerHeight()
        {
            // Uses the same 27 px per row rule as construction; reading MultiHostContainer here
            // builds the table if it does not exist yet.
            if (Items.Count > 0)
            {
                DropMenuHeight = (Items.Count + 1) * 27;
                MultiHostContainer.Height = DropMenuHeight;
            }
            else
            {
                DropMenu.Close();
            }
        }
        void ReSetControlReadOnly()
        {
            if (m_CurrentPanel == null) return;
            foreach (Control myControl in m_CurrentPanel.Controls)
            {
                UDatePanel picker = myControl as UDatePanel;
                if (picker == null) continue;
                picker.ReadOnly = this.ReadOnly;
            }
            if (m_AddButton != null)
                m_AddButton.Enabled = !ReadOnly;
        }
        void bindCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // The limit is checked here so the user gets a message box instead of the exception
            // AddDateTime would throw; e.End is the picked day because only one day can be
            // selected.
            if (MaxDateNum != 0 && Items != null && Items.Count >= MaxDateNum)
            {
                UMessageBox.Enter(ResourcesEx.H_062, Model.DialogSizes.Standard);
                return;
            }
            AddDateTime(e.End);
            // Closes after one pick; the next opening finds a date and switches to the table.
            DropMenu.Close();
            if (ValueChanged != null)
                ValueChanged(this, null);
        }
        void AddCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (MaxDateNum != 0 && Items != null && Items.Count >= MaxDateNum)
            {
                UMessageBox.Enter(ResourcesEx.H_062, Model.DialogSizes.Standard);
                return;
            }
            AddDateTime(e.End);
            AddDateDropMenu.Close();
            if (ValueChanged != null)
                ValueChanged(this, null);
        }
        void myControl_ValueChanged(object sender, EventArgs e)
        {
            UDatePanel picker = sender as UDatePanel;
            if (picker == null) return;
            // The edited row changes a date held in Items, so Text is rebuilt from the whole list
            // before ValueChanged is raised.
            ReSetCounter();
            if (ValueChanged != null)
                ValueChanged(this, null);
        }
        void myControl_DeleteDateTimePanel(object sender, EventArgs e)
        {
            UDatePanel picker = sender as UDatePanel;
            if (picker == null) return;
            // The row is read before removal, and then the rows after it move up by one. For
            // example, deleting row 1 of three dates leaves two Items, so the loop runs once with
            // i=1 and moves row 2's panel to row 1.
            int row = m_CurrentPanel.GetRow(picker);
            m_CurrentPanel.Controls.Remove(picker);
            Items.Remove(picker.CurrentDate);
            for (int i = row; i < Items.Count; i++) //+1:排除删除控件，- 1:排除添加组件
            {
                Control myControl = m_CurrentPanel.GetControlFromPosition(0, i + 1);
                if (myControl == null) continue;
                m_CurrentPanel.SetRow(myControl, i);
            }
            ReSetCounter();
            ReSetContainerHeight();
            if (ValueChanged != null)
                ValueChanged(this, null);
        }
        /// <summary>
        /// Each of the four mouse handlers sets the AddButton_Normal image.
        /// </summary>
        void AddButton_MouseEnter(object sender, EventArgs e)
        {
            m_AddButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }
        void AddButton_MouseLeave(object sender, EventArgs e)
        {
            m_AddButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }
        void AddButton_MouseDown(object sender, MouseEventArgs e)
        {
            m_AddButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }
        void AddButton_MouseUp(object sender, MouseEventArgs e)
        {
            m_AddButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.AddButton_Normal);
        }
        void AddButton_Click(object sender, EventArgs e)
        {
            Control myControl = sender as Control;
            // Shows the add-date calendar at this control's left edge, 22 px below the button's
            // bottom.
            AddDateDropMenu.Show(this, new Point(0, myControl.Bottom + 22));
        }
        #endregion

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
