/*
 * Combines a read-only text box with a drop-down list of UDatePanel rows, one per UDateTime in
 * Items, so that several dates can be collected and edited. The text shows every date formatted
 * with DateFormat through the ResourcesEx H_052 pattern, and ReSetCounter rebuilds it when the
 * list changes. CreateBindControl builds the drop-down table from the current Items. After that,
 * AddDateTime, AddExistDateTime, Clear and row deletion keep the table, its 27-pixel-per-row
 * height and the text in step. Edits and deletions made in the rows are forwarded as this
 * control's ValueChanged event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.DateSelectorEx
{
    /// <summary>
    /// 表示一个多日期的文本容器
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    internal class UDateSelectorBox : UComboBoxExclude
    {
        #region 初始化

        /// <summary>
        /// 初始化类型<see cref="UDateSelectorBox"/>的新实例
        /// </summary>
        public UDateSelectorBox()
        {
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 初始化类型<see cref="UDateSelectorBox"/>的新实例
        /// </summary>
        public UDateSelectorBox(System.ComponentModel.IContainer container)
        {
            // Registering with the container lets the container dispose this control along with
            // its other components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }
        #endregion

        #region 变量

        /// <summary>
        /// 日期容器的控件是否为只读的
        /// </summary>
        private bool m_ReadOnly = false;

        /// <summary>
        /// 承载各日期面板的表格容器
        /// </summary>
        private UTableLayoutPanel m_CurrentPanel;
        #endregion

        #region 属性
        /// <summary>
        /// 判断是否允许显示下拉容器
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            get
            {
                // The drop-down is offered only when at least one date exists; a null or empty
                // list keeps it hidden.
                if (Items== null) return false;
                return Items.Count == 0 ? false : true;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 定义多选日期容器的日期列表
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义多选日期容器的日期列表")]
        public List<UDateTime> Items { get; set; }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Description("定义当前控件的内容值是否为只读")]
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
                // Pushes the new flag into every row panel already built.
                ReSetControlReadOnly();
            }
        }

        /// <summary>
        /// 定义多选日期容器的显示日期格式
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义多选日期容器的显示日期格式")]
        public string DateFormat { get; set; }
        #endregion

        #region 事件

        /// <summary>
        /// 当改变多日期控件的值后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("当改变多日期控件的值后发生")]
        public event EventHandler ValueChanged;

        #endregion

        #region 区域代码----容器方法
        /// <summary>
        /// 用于产生下拉列表容器对象
        /// </summary>
        protected override Control CreateBindControl()
        {
            // Builds the table fresh from Items, which must be non-null here. It has one column
            // and one row per date at 27 pixels per row, so three dates give a height of 81.
            m_CurrentPanel = new UTableLayoutPanel();
            m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            m_CurrentPanel.ColumnCount = 1;
            m_CurrentPanel.RowCount = Items.Count;
            DropMenuHeight = m_CurrentPanel.RowCount * 27;
            m_CurrentPanel.Width = 147;
            int index = 0;
            foreach (UDateTime subModel in Items)
            {
                CreateDatePanel(subModel, index);
                index++;
            }
            // With AutoClose off, the menu stays open until code closes it. OnGotFocus, OnLeave
            // and ReSetContainerHeight therefore close it explicitly.
            DropMenu.AutoClose = false;
            return m_CurrentPanel;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // When the base control has an edit window handle, that window is made read-only, so
            // the text changes only through this class's own methods.
            if (m_EditHandle == IntPtr.Zero) return;
            WindowsAPI.SetControlReadOnly(m_EditHandle, true);
        }

        /// <summary>
        /// 去除原始的的选择状态
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Clears any selected text when focus arrives, then closes the menu if it is one that
            // does not close itself.
            this.SelectionStart = 0;
            this.SelectionLength = 0;
            if(m_DropMenu!=null && !m_DropMenu.AutoClose)m_DropMenu.Close();
        }

        /// <summary>
        /// 去除原始的的选择状态
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (m_DropMenu != null && !m_DropMenu.AutoClose) m_DropMenu.Close();
        }
        #endregion

        #region 区域代码----公共方法

        /// <summary>
        /// 判断日期控件中是否存在相同的日期项目
        /// </summary>
        internal bool ExistDateTime(UDateTime myModel)
        {
            // A null list is replaced with an empty one and reported as no match. Dates compare by
            // full DateTime value, so the same day with a different time of day does not count as
            // a duplicate.
            if (Items== null)
            {
                Items = new List<UDateTime>();
                return false;
            }
            return Items.Exists(mySub => mySub.Value == myModel.Value);
        }

        /// <summary>
        /// 增加一个新的计算日期
        /// </summary>
        /// <param name="myModel"></param>
        internal void AddDateTime(UDateTime myModel)
        {
            if (Items== null)Items = new List<UDateTime>();
            // Rebuilds the whole text. Only if the table already exists is a row added at the new
            // last index and the menu resized; otherwise CreateBindControl creates the row later.
            Items.Add(myModel);
            ReSetCounter();
            if (m_CurrentPanel != null)
            {
                CreateDatePanel(myModel, Items.Count - 1);
                ReSetContainerHeight();
            }
        }

        /// <summary>
        /// 增加一个已经存在的计算日期
        /// </summary>
        internal void AddExistDateTime(UDateTime myModel)
        {
            if (Items== null)Items = new List<UDateTime>();
            Items.Add(myModel);
            // Unlike AddDateTime, this appends only the new date's text to the current Text
            // instead of rebuilding it from all items.
            this.Text += string.Format(Properties.ResourcesEx.H_052, myModel.Value.ToString(DateFormat));
            if (m_CurrentPanel != null)
            {
                CreateDatePanel(myModel, Items.Count - 1);
                ReSetContainerHeight();
            }
        }

        /// <summary>
        /// 清除所有的元素项目
        /// </summary>
        internal void Clear()
        {
            if (Items == null) return;
            // Empties the list and, once built, the table. The text then becomes empty and the
            // menu is closed because no items remain.
            Items.Clear();
            if(m_CurrentPanel!=null)m_CurrentPanel.Controls.Clear();
            ReSetCounter();
            ReSetContainerHeight();
        }

        #endregion

        #region 区域代码----内部方法

        /// <summary>
        /// 设置控件的样式
        /// </summary>
        private void InitControlStyle()
        {
            try
            {
                if (Items== null) Items = new List<UDateTime>();
                DateFormat = "yyyy年MM月dd日";
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置控件的日期计数器
        /// </summary>
        private void ReSetCounter()
        {
            // Concatenates each date formatted with DateFormat through the H_052 pattern; with no
            // dates the text is empty.
            if (Items == null || Items.Count == 0) Text = string.Empty;
            else
            {
                string Content = string.Empty;
                foreach (UDateTime subModel in Items) Content += string.Format(Properties.ResourcesEx.H_052, subModel.Value.ToString(DateFormat));
                Text = Content;
            }
        }

        /// <summary>
        /// 重新设置容器的高度
        /// </summary>
        private void ReSetContainerHeight()
        {
            if (Items.Count > 0)
            {
                // For example, four dates give 108 pixels, applied to both the stored menu height
                // and the host. An empty list closes the menu instead.
                DropMenuHeight = Items.Count * 27;
                DropHostContainer.Height = DropMenuHeight;
            }
            else
            {
                DropMenu.Close();
            }
        }

        /// <summary>
        /// 重新设置子项目的只读属性
        /// </summary>
        private void ReSetControlReadOnly()
        {
            if (m_CurrentPanel == null) return;
            // Only rows already in the table are updated; rows created later take the flag in
            // CreateDatePanel.
            foreach (Control myControl in m_CurrentPanel.Controls) if (myControl is UDatePanel) ((UDatePanel)myControl).ReadOnly = ReadOnly;
        }

        /// <summary>
        /// 创建一个新的日期面板
        /// </summary>
        private void CreateDatePanel(UDateTime myModel, int rowIndex)
        {
            UDatePanel myDateTimePanel = new UDatePanel();
            myDateTimePanel.Dock = DockStyle.Fill;
            // The row receives the same UDateTime instance as the list, so a date picked in the
            // row changes the list entry in place. It is set before the row is added so that the
            // row's Load handler finds a date.
            myDateTimePanel.CurrentDate = myModel;
            myDateTimePanel.ReadOnly = ReadOnly;
            myDateTimePanel.ValueChanged += myControl_ValueChanged;
            myDateTimePanel.DeleteDateTimePanel += myControl_DeleteDateTimePanel;
            m_CurrentPanel.Controls.Add(myDateTimePanel, 0, rowIndex);
        }

        /// <summary>
        /// 当改变日期面板的值的时候进行的转发
        /// </summary>
        private void myControl_ValueChanged(object sender, EventArgs e)
        {
            // The list already holds the new value through the shared instance, so only the text
            // needs rebuilding before the event is raised.
            if (!(sender is UDatePanel)) return;
            ReSetCounter();
            if (ValueChanged != null) ValueChanged(this, null);
        }

        /// <summary>
        /// 当删除日期面板的时候进行的转发
        /// </summary>
        private void myControl_DeleteDateTimePanel(object sender, EventArgs e)
        {
            if (!(sender is UDatePanel)) return;
            UDatePanel myCurrentPanel = (UDatePanel)sender;
            // The row index must be read before the control is removed. Items.Remove finds the
            // entry by reference, since UDateTime does not override equality. Each later row then
            // moves up by one: with rows 0, 1 and 2 and row 1 deleted, the loop moves the control
            // from row 2 to row 1.
            int CurrentIndex = m_CurrentPanel.GetRow(myCurrentPanel);
            m_CurrentPanel.Controls.Remove(myCurrentPanel);
            Items.Remove(myCurrentPanel.CurrentDate);
            for (int i = CurrentIndex; i < Items.Count; i++)
            {
                Control myControl = m_CurrentPanel.GetControlFromPosition(0, i + 1);
                if (myControl == null) continue;
                m_CurrentPanel.SetRow(myControl, i);
            }
            // Text and height follow the shrunken list; when the list becomes empty,
            // ReSetContainerHeight closes the menu.
            ReSetCounter();
            ReSetContainerHeight();
            if (ValueChanged != null) ValueChanged(this, null);
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        #endregion
    }
}
