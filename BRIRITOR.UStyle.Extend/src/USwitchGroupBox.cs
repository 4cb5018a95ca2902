/*
 * Implements a group box that can lay a read-only grid over its content. Two 16x16 labels near the
 * top right switch the view: the grid button shows the grid, and the detail button hides it. The
 * labels and the grid are each created on first property access and added to Controls. DataSource
 * is stored and forwarded to the grid. The grid sits at (2, 20) and is resized on every size
 * change to Width - 4 by Height - 24. Double-clicking a cell hides the grid again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 可视化切换的GroupBox容器.
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class USwitchGroupBox : UGroupBox
    {
        #region 字段定义

        /// <summary>
        /// 详细按钮.
        /// </summary>
        private ULabel m_DetailButton;

        /// <summary>
        ///表格按钮.
        /// </summary>
        private ULabel m_GridButton;

        /// <summary>
        /// 绑定列表.
        /// </summary>
        private UDataGridView m_BindGridView;

        /// <summary>
        ///数据源.
        /// </summary>
        private object m_DataSource;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造方法.
        /// </summary>
        public USwitchGroupBox()
        {            
            // The buttons and the grid are created later, on first access from OnCreateControl,
            // OnSizeChanged or DataSource.
            InitializeComponent();
        }

        /// <summary>
        /// 构造方法.
        /// </summary>
        public USwitchGroupBox(IContainer container)
        {
            // Registers with the supplied container before initializing; a null container throws.
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region 私有属性

        /// <summary>
        /// 详细按钮
        /// </summary>
        private ULabel DetailButton
        {
            get
            {
                // Built once; the tooltip is created and attached only during this first build.
                if (m_DetailButton == null)
                {
                    //初始化
                    m_DetailButton = new ULabel();
                    m_DetailButton.Size = new Size(16, 16);
                    // Only the normal image is set; hover feedback comes from moving the label,
                    // not from swapping the image.
                    m_DetailButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.DetailButton_Normal);
                    //事件重定向
                    m_DetailButton.MouseEnter += new EventHandler(Button_MouseEnter);
                    // Both buttons share the enter and leave handlers, which move the sender by
                    // one pixel up-left and then back.
                    m_DetailButton.MouseLeave += new EventHandler(Buttonn_MouseLeave);
                    m_DetailButton.MouseClick += new MouseEventHandler(DetailButton_MouseClick);
                    //控件追加
                    Controls.Add(m_DetailButton);
                    //增加提示信息
                    ToolTip toolDetail = new ToolTip();
                    // ShowAlways lets the tip appear even when the form is not active;
                    // AutomaticDelay of 500 ms sets the tip timings.
                    toolDetail.ShowAlways = true;
                    toolDetail.AutomaticDelay = 500;
                    toolDetail.SetToolTip(m_DetailButton, "详细");
                }
                return m_DetailButton;
            }
        }

        /// <summary>
        /// 表格按钮
        /// </summary>
        private ULabel GridButton
        {
            get
            {
                if (m_GridButton == null)
                {
                    //初始化
                    m_GridButton = new ULabel();
                    m_GridButton.Size = new Size(16, 16);
                    m_GridButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.GridButton_Normal);
                    //事件重定向
                    m_GridButton.MouseEnter += new EventHandler(Button_MouseEnter);
                    m_GridButton.MouseLeave += new EventHandler(Buttonn_MouseLeave);
                    m_GridButton.MouseClick += new MouseEventHandler(GridButton_MouseClick);
                    //控件追加
                    Controls.Add(m_GridButton);
                    //增加提示信息
                    ToolTip toolGrid = new ToolTip();
                    toolGrid.ShowAlways = true;
                    toolGrid.AutomaticDelay = 500;
                    toolGrid.SetToolTip(m_GridButton, "表格");
                }
                return m_GridButton;
            }
        }

        /// <summary>
        /// 数据绑定列表控件.
        /// </summary>
        private UDataGridView BindGridView
        {
            get
            {
                if (m_BindGridView == null)
                {
                    //初始化控件
                    m_BindGridView = new UDataGridView();
                    // The grid is display-only: no editing, no added or deleted rows, no row
                    // resizing, and a click selects the whole row.
                    m_BindGridView.ReadOnly = true;
                    m_BindGridView.AllowUserToAddRows = false;
                    m_BindGridView.AllowUserToDeleteRows = false;
                    m_BindGridView.AllowUserToResizeRows=false;
                    m_BindGridView.SelectionMode=DataGridViewSelectionMode.FullRowSelect;
                    m_BindGridView.ScrollBars = ScrollBars.Both;
                    // Columns fill the grid width, so resizing the box in OnSizeChanged stretches
                    // the columns.
                    m_BindGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    // Starts hidden, so the box first shows its own content until the grid button
                    // is clicked.
                    m_BindGridView.Visible = false;

                    // Offset 2 from the left and 20 from the top, matching the Width - 4 and
                    // Height - 24 sizing in OnSizeChanged.
                    m_BindGridView.Location = new Point(2, 20);
                    //事件重定向
                    m_BindGridView.CellDoubleClick += new DataGridViewCellEventHandler(BindGridView_CellDoubleClick);                    

                    //加入控件
                    Controls.Add(m_BindGridView);
                }
                return m_BindGridView;
            }
        }
        #endregion           

        #region 重写事件绑定

        /// <summary>
        /// 鼠标进入控件时.
        /// </summary>
        private void Button_MouseEnter(object sender, EventArgs e)
        {
            (sender as Control).Left--;
            (sender as Control).Top--;
        }

        /// <summary>
        /// 鼠标离开控件时.
        /// </summary>
        private void Buttonn_MouseLeave(object sender, EventArgs e)
        {
            (sender as Control).Left++;
            (sender as Control).Top++;            
        }

        /// <summary>
        /// 鼠标点击表格按钮时.
        /// </summary>
        private void GridButton_MouseClick(object sender, MouseEventArgs e)
        {           
            // Brought to the front first so that, once visible, it covers the other child
            // controls.
            BindGridView.BringToFront();
            BindGridView.Visible = true;
        }

        /// <summary>
        /// 鼠标点击详细按钮时.
        /// </summary>
        private void DetailButton_MouseClick(object sender, MouseEventArgs e)
        {            
            // Hiding the grid reveals the content underneath; the grid keeps its data.
            BindGridView.Visible = false;
        }

        /// <summary>
        /// 鼠标双击表格里的记录时，自动让列表不显示.
        /// </summary>
        private void BindGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Any cell double-click, including on a header cell, hides the grid.
            BindGridView.Visible = false;
        }
        #endregion

        #region 公共属性支持
        /// <summary>
        /// 定义当前组件类型
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false), Description("定义当前组件的类型")]
        public override ControlTypes ControlType
        {
            // Always reports USwitchGroupBox.
            get
            {
                //返回当前组件的类型
                return ControlTypes.USwitchGroupBox;
            }
        }

        /// <summary>
        /// 绑定的数据源.
        /// </summary>
        [Browsable(false)]
        [Localizable(true), Category("UStyle控件集"), Description("定义绑定的数据源")]
        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                // Stores the value and passes it to the grid, creating the grid if it does not
                // exist yet.
                m_DataSource = value;
                BindGridView.DataSource = value;
            }
        }
        #endregion

        #region 重写控件

        /// <summary>
        /// 控件加载时.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Anchors both buttons to the right edge at y = 2; with Width 300, the detail button
            // is at x = 235 and the grid button at x = 260.
            DetailButton.Location = new Point(Width - 65, 2);
            GridButton.Location = new Point(Width - 40, 2);
        }

        /// <summary>
        /// 控件大小发生变化时.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            DetailButton.Location = new Point(Width - 65, 2);
            GridButton.Location = new Point(Width - 40, 2);
            // With the box at 300 by 200, the grid becomes 296 by 176 and spans from (2, 20) to
            // (298, 196).
            BindGridView.Width = Width - 4;
            BindGridView.Height = Height - 24;
        }
        #endregion 

        #region 组件设计生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, before the base class
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
       
        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
