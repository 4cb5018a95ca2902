/*
 * Shows one date as a text label with two small image buttons: one opens a drop-down month
 * calendar to pick a new date, and the other asks the owner to remove this row. The calendar and
 * its drop-down menu are built on first use through the DropHostContainer and DropMenu getters.
 * Picking a day writes it into the UDateTime object held in CurrentDate, updates the label, closes
 * the menu and raises ValueChanged. The delete button only raises DeleteDateTimePanel and leaves
 * the removal to the subscriber. CurrentDate must be assigned before the control loads, because
 * the Load handler reads it to fill the label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.DateSelectorEx
{
    /// <summary>
    /// 表示多日期控件的日期容器
    /// </summary>
    internal class UDatePanel : UUserControl
    {
        #region 初始化

        /// <summary>
        /// 初始化类型<see cref="UDatePanel"/>的新实例
        /// </summary>
        public UDatePanel()
        {
            // InitializeComponent has to run first, since InitControlStyle assigns images to the
            // select and delete labels that it creates.
            InitializeComponent();
            InitControlStyle();
        }

        #endregion

        #region 变量

        /// <summary>
        /// 设置控件是否为只读
        /// </summary>
        private bool m_ReadOnly = false;

        /// <summary>
        /// 选择日期的下拉日期菜单宿主容器
        /// </summary>
        private ToolStripControlHost m_DropHostContainer;

        /// <summary>
        /// 设置选择日期时显示的下拉菜单
        /// </summary>
        private ToolStripDropDown m_DropMenu;

        /// <summary>
        /// 绑定日期菜单宿主容器的日期控件控件
        /// </summary>
        private MonthCalendar bindCalendar;

        /// <summary>
        /// 存储最近一次选择日期时下拉菜单的关闭日期,以毫秒为计算单位
        /// </summary>
        private DateTime m_MenuCloseSpan = DateTime.MinValue;
        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置控件的日期值
        /// </summary>
        public UDateTime CurrentDate { get; set; }
        /// <summary>
        /// 选择日期的下拉日期菜单宿主容器，用于在限制选择模式下加载关联的日期控件
        /// </summary>
        protected ToolStripControlHost DropHostContainer
        {
            get
            {
                if (m_DropHostContainer == null)
                {
                    // Built only once, on first read. The calendar accepts the whole range a
                    // DateTimePicker allows and only a single day, so the selected range's start
                    // and end are the same day.
                    bindCalendar = new MonthCalendar();
                    bindCalendar.MinDate = DateTimePicker.MinimumDateTime;
                    bindCalendar.MaxDate = DateTimePicker.MaximumDateTime;
                    bindCalendar.MaxSelectionCount = 1;
                    bindCalendar.DateSelected += bindCalendar_DateSelected;
                    bindCalendar.Font = Font;
                    bindCalendar.Margin = new Padding(0, 0, 0, 0);

                    m_DropHostContainer = new ToolStripControlHost(bindCalendar);
                    m_DropHostContainer.AutoSize = false;
                    // With AutoSize off, the host keeps this fixed 200 pixel height regardless of
                    // the calendar's preferred size.
                    m_DropHostContainer.Height = 200;
                }
                return m_DropHostContainer;
            }
        }
        /// <summary>
        /// 设置选择日期时显示的下拉菜单
        /// </summary>
        protected ToolStripDropDown DropMenu
        {
            get
            {
                if (m_DropMenu == null)
                {
                    m_DropMenu = new ToolStripDropDown();
                    // Closed is hooked so that the close time can be recorded for the click guard
                    // in t_lbl_Select_Click.
                    m_DropMenu.Closed += DropMenu_Closed;
                    m_DropMenu.Items.Add(DropHostContainer);
                }
                return m_DropMenu;
            }
        }
        /// <summary>
        /// 获取或设置控件是否为只读
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // Assigning the same value does nothing. Otherwise both buttons are disabled while
                // read-only, so neither the calendar nor the delete request can be triggered.
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                t_lbl_Select.Enabled = !value;
                t_lbl_Delete.Enabled = !value;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 当日期值变化后发生
        /// </summary>
        [Localizable(true)]
        [Description("当日期值变化后发生")]
        [Category("UStyle控件集")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// 当删除当前日期面板后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("当删除当前日期面板后发生")]
        public event EventHandler DeleteDateTimePanel;

        private void UDatePanel_Load(object sender, EventArgs e)
        {
            // Throws if CurrentDate is still null at load time, so the owner must assign it before
            // the control is shown.
            t_lbl_Date.Text = CurrentDate.Value.ToString("yyyy年MM月dd日");
        }
        #endregion

        #region 区域代码----回调方法
        /// <summary>
        /// 当日期关闭时记录关闭时间
        /// </summary>
        private void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Time of the most recent close, compared against the current time in
            // t_lbl_Select_Click.
            m_MenuCloseSpan = DateTime.Now;
        }

        /// <summary>
        /// 计算日期
        /// </summary>
        private void bindCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            // Writes into the shared UDateTime instance, so any holder of the same object sees the
            // new day without copying. With single-day selection e.End equals e.Start.
            CurrentDate.Value = e.End;
            t_lbl_Date.Text = e.End.ToString("yyyy年MM月dd日");
            DropMenu.Close();
            // Raised with null event args, after the label and the stored value are already
            // updated.
            if (ValueChanged != null) ValueChanged(this, null);
        }

        /// <summary>
        /// 点击日期选择按钮的时候进行计算
        /// </summary>
        private void t_lbl_Select_Click(object sender, EventArgs e)
        {
            // A click on the select button while the calendar is open first closes the menu and
            // then delivers Click. If that close happened within 50 ms, the click is ignored so
            // the menu is not reopened at once. For example, a close at t and a click handled at
            // t+30 ms is ignored, while a click at t+80 ms shows the menu.
            if ((DateTime.Now - m_MenuCloseSpan).TotalMilliseconds <= 50) return;
            // Opens directly below this panel, aligned with its left edge.
            DropMenu.Show(this, new Point(0, Height));
            DropHostContainer.Focus();
        }

        /// <summary>
        /// 点击删除按钮的时候进行的转发
        /// </summary>
        private void t_lbl_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // The removal itself is up to the subscriber. Any exception it throws is caught
                // here and shown through UMessageBox instead of escaping the click handler.
                if (DeleteDateTimePanel!=null)DeleteDateTimePanel(this, null);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #region 区域代码----按钮图标随着鼠标的变化
        /// <summary>
        /// 当鼠标进入日期按钮的时候，发生改变
        /// </summary>
        private void t_lbl_Select_MouseEnter(object sender, EventArgs e)
        {
            // The four mouse handlers swap each button's image between its hover and normal
            // images, read from the current skin.
            t_lbl_Select.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.Drop_Hover);
        }

        /// <summary>
        /// 当鼠标离开日期按钮的时候，发生改变
        /// </summary>
        private void t_lbl_Select_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Select.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.Drop_Normal);
        }
        /// <summary>
        /// 当鼠标进入删除按钮的时候，发生改变
        /// </summary>
        private void t_lbl_Delete_MouseEnter(object sender, EventArgs e)
        {
            t_lbl_Delete.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.RemoveButton_Hover);
        }

        /// <summary>
        /// 当鼠标离开删除按钮的时候，发生改变
        /// </summary>
        private void t_lbl_Delete_MouseLeave(object sender, EventArgs e)
        {
            t_lbl_Delete.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.RemoveButton_Normal);
        }

        #endregion
        #endregion

        #region 区域代码----设置控件的样式
        /// <summary>
        /// 设置控件的样式
        /// </summary>
        private void InitControlStyle()
        {
			// Start with the normal-state images; the mouse handlers switch them afterwards.
			t_lbl_Select.Image= BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.Drop_Normal);
            t_lbl_Delete.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.RemoveButton_Normal);
        }
        #endregion

        #region 区域代码----设计器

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
            this.t_lbl_Delete = new System.Windows.Forms.Label();
            this.t_lbl_Select = new System.Windows.Forms.Label();
            this.t_tip_Info = new System.Windows.Forms.ToolTip(this.components);
            this.t_lbl_Date = new ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_lbl_Delete
            // 
            this.t_lbl_Delete.Location = new System.Drawing.Point(123, 3);
            this.t_lbl_Delete.Name = "t_lbl_Delete";
            this.t_lbl_Delete.Size = new System.Drawing.Size(16, 16);
            this.t_lbl_Delete.TabIndex = 4;
            this.t_tip_Info.SetToolTip(this.t_lbl_Delete, "点击删除当前日期控件");
            this.t_lbl_Delete.Click += t_lbl_Delete_Click;
            this.t_lbl_Delete.MouseEnter += t_lbl_Delete_MouseEnter;
            this.t_lbl_Delete.MouseLeave += t_lbl_Delete_MouseLeave;
            // 
            // t_lbl_Select
            // 
            this.t_lbl_Select.Location = new System.Drawing.Point(103, 3);
            this.t_lbl_Select.Name = "t_lbl_Select";
            this.t_lbl_Select.Size = new System.Drawing.Size(16, 16);
            this.t_lbl_Select.TabIndex = 3;
            this.t_tip_Info.SetToolTip(this.t_lbl_Select, "点击打开日期选择控件");
            this.t_lbl_Select.Click += t_lbl_Select_Click;
            this.t_lbl_Select.MouseEnter += t_lbl_Select_MouseEnter;
            this.t_lbl_Select.MouseLeave += t_lbl_Select_MouseLeave;
            // 
            // t_lbl_Date
            // 
            this.t_lbl_Date.AutoSize = true;
            this.t_lbl_Date.BackColor = Color.Transparent;
            this.t_lbl_Date.Location = new System.Drawing.Point(3, 4);
            this.t_lbl_Date.Name = "t_lbl_Date";
            this.t_lbl_Date.Size = new System.Drawing.Size(65, 12);
            this.t_lbl_Date.TabIndex = 5;
            this.t_lbl_Date.Text = "label1";
            // 
            // UDatePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_lbl_Date);
            this.Controls.Add(this.t_lbl_Delete);
            this.Controls.Add(this.t_lbl_Select);
            this.Name = "UDatePanel";
            this.Size = new System.Drawing.Size(144, 21);
            this.Load += UDatePanel_Load;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label t_lbl_Delete;
        private Label t_lbl_Select;
        private ToolTip t_tip_Info;
        private ULabel t_lbl_Date;
        #endregion

        #region IDisposable 成员
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
