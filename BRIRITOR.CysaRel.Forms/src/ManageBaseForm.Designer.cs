namespace BRIRITOR.CysaRel.Forms
{
    partial class ManageBaseForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageBaseForm));
            this.t_tol_Main = new System.Windows.Forms.ToolStrip();
            this.t_tsb_Query = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_New = new System.Windows.Forms.ToolStripDropDownButton();
            this.t_tsb_Open = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Copy = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Delete = new System.Windows.Forms.ToolStripButton();
            this.t_tsb_Quit = new System.Windows.Forms.ToolStripButton();
            this.t_spl_Main = new BRIRITOR.UStyle.USplitContainer(this.components);
            this.t_tvw_Module = new BRIRITOR.CysaRel.Forms.BillsManage.UModuleTree(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_uec_NodeSearch = new BRIRITOR.CysaRel.Forms.Search.UecTreeSearch();
            this.t_lbl_Title = new System.Windows.Forms.Label();
            this.t_uec_DateFilter = new BRIRITOR.CysaRel.Forms.BillsDate.UecDateFilter();
            this.t_spl_Bill = new BRIRITOR.UStyle.USplitContainer(this.components);
            this.t_btn_Filter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pgg_Bills = new BRIRITOR.UStyle.UPaginationGrid();
            this.t_mem_Bill = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsm_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_ChangeStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsm_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_Line1 = new System.Windows.Forms.ToolStripSeparator();
            this.t_txt_FilterValue = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_pnl_Receipt = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_lbl_InitHint = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_tol_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Main)).BeginInit();
            this.t_spl_Main.Panel1.SuspendLayout();
            this.t_spl_Main.Panel2.SuspendLayout();
            this.t_spl_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Bill)).BeginInit();
            this.t_spl_Bill.Panel1.SuspendLayout();
            this.t_spl_Bill.Panel2.SuspendLayout();
            this.t_spl_Bill.SuspendLayout();
            this.t_mem_Bill.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_tol_Main
            // 
            this.t_tol_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsb_Query,
            this.t_tsb_New,
            this.t_tsb_Open,
            this.t_tsb_Copy,
            this.t_tsb_Delete,
            this.t_tsb_Quit});
            this.t_tol_Main.Location = new System.Drawing.Point(1, 36);
            this.t_tol_Main.Name = "t_tol_Main";
            this.t_tol_Main.Size = new System.Drawing.Size(998, 30);
            this.t_tol_Main.TabIndex = 0;
            this.t_tol_Main.Text = "toolStrip1";
            this.t_tol_Main.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.t_tol_Main_ItemClicked);
            // 
            // t_tsb_Query
            // 
            this.t_tsb_Query.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Query.Image")));
            this.t_tsb_Query.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_Query.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Query.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_Query.Name = "t_tsb_Query";
            this.t_tsb_Query.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Query.Tag = "";
            this.t_tsb_Query.Text = "Query";
            this.t_tsb_Query.ToolTipText = "Query records";
            // 
            // t_tsb_New
            // 
            this.t_tsb_New.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_New.Image")));
            this.t_tsb_New.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_New.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_New.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_New.Name = "t_tsb_New";
            this.t_tsb_New.Size = new System.Drawing.Size(61, 21);
            this.t_tsb_New.Tag = "";
            this.t_tsb_New.Text = "New";
            this.t_tsb_New.ToolTipText = "New record";
            this.t_tsb_New.DropDownOpening += new System.EventHandler(this.t_tsb_New_DropDownOpening);
            // 
            // t_tsb_Open
            // 
            this.t_tsb_Open.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Open.Image")));
            this.t_tsb_Open.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Open.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_Open.Name = "t_tsb_Open";
            this.t_tsb_Open.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Open.Tag = "";
            this.t_tsb_Open.Text = "Open";
            this.t_tsb_Open.ToolTipText = "Open record";
            // 
            // t_tsb_Copy
            // 
            this.t_tsb_Copy.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Copy.Image")));
            this.t_tsb_Copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Copy.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_Copy.Name = "t_tsb_Copy";
            this.t_tsb_Copy.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Copy.Tag = "";
            this.t_tsb_Copy.Text = "Copy";
            this.t_tsb_Copy.ToolTipText = "Copy record";
            // 
            // t_tsb_Delete
            // 
            this.t_tsb_Delete.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Delete.Image")));
            this.t_tsb_Delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Delete.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_Delete.Name = "t_tsb_Delete";
            this.t_tsb_Delete.Size = new System.Drawing.Size(52, 21);
            this.t_tsb_Delete.Tag = "";
            this.t_tsb_Delete.Text = "Delete";
            this.t_tsb_Delete.ToolTipText = "Delete record";
            // 
            // t_tsb_Quit
            // 
            this.t_tsb_Quit.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Quit.Image")));
            this.t_tsb_Quit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.t_tsb_Quit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_tsb_Quit.Margin = new System.Windows.Forms.Padding(0, 4, 8, 5);
            this.t_tsb_Quit.Name = "t_tsb_Quit";
            this.t_tsb_Quit.Size = new System.Drawing.Size(70, 21);
            this.t_tsb_Quit.Text = "Quit";
            this.t_tsb_Quit.ToolTipText = "Quit window";
            // 
            // t_spl_Main
            // 
            this.t_spl_Main.Cursor = System.Windows.Forms.Cursors.Default;
            this.t_spl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_spl_Main.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.t_spl_Main.Location = new System.Drawing.Point(1, 66);
            this.t_spl_Main.Name = "t_spl_Main";
            // 
            // t_spl_Main.Panel1
            // 
            this.t_spl_Main.Panel1.Controls.Add(this.t_tvw_Module);
            this.t_spl_Main.Panel1.Controls.Add(this.uLabel1);
            this.t_spl_Main.Panel1.Controls.Add(this.t_uec_NodeSearch);
            this.t_spl_Main.Panel1.Controls.Add(this.t_lbl_Title);
            this.t_spl_Main.Panel1.Controls.Add(this.t_uec_DateFilter);
            this.t_spl_Main.Panel1.Padding = new System.Windows.Forms.Padding(10, 10, 10, 6);
            this.t_spl_Main.Panel1MinSize = 250;
            // 
            // t_spl_Main.Panel2
            // 
            this.t_spl_Main.Panel2.Controls.Add(this.t_spl_Bill);
            this.t_spl_Main.Size = new System.Drawing.Size(998, 628);
            this.t_spl_Main.SplitterDistance = 254;
            this.t_spl_Main.SplitterWidth = 8;
            this.t_spl_Main.TabIndex = 1;
            this.t_spl_Main.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.t_spl_Main_SplitterMoved);
            // 
            // t_tvw_Module
            // 
            this.t_tvw_Module.AfterInitTree = null;
            this.t_tvw_Module.AllowDrop = true;
            this.t_tvw_Module.BackColor = System.Drawing.Color.White;
            this.t_tvw_Module.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tvw_Module.FullRowSelect = true;
            this.t_tvw_Module.HideSelection = false;
            this.t_tvw_Module.ImageIndex = 0;
            this.t_tvw_Module.ItemHeight = 25;
            this.t_tvw_Module.Location = new System.Drawing.Point(10, 57);
            this.t_tvw_Module.Name = "t_tvw_Module";
            this.t_tvw_Module.ReadUserDataFilter = null;
            this.t_tvw_Module.SelectedImageIndex = 0;
            this.t_tvw_Module.ShowLines = false;
            this.t_tvw_Module.Size = new System.Drawing.Size(234, 422);
            this.t_tvw_Module.TabIndex = 0;
            this.t_tvw_Module.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.t_tvw_Module_BeforeSelect);
            this.t_tvw_Module.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.t_tvw_Module_AfterSelect);
            this.t_tvw_Module.DragDrop += new System.Windows.Forms.DragEventHandler(this.t_tvw_Module_DragDrop);
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uLabel1.Location = new System.Drawing.Point(10, 479);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(0, 12);
            this.uLabel1.TabIndex = 4;
            // 
            // t_uec_NodeSearch
            // 
            this.t_uec_NodeSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_uec_NodeSearch.Location = new System.Drawing.Point(10, 31);
            this.t_uec_NodeSearch.Name = "t_uec_NodeSearch";
            this.t_uec_NodeSearch.Size = new System.Drawing.Size(234, 26);
            this.t_uec_NodeSearch.TabIndex = 3;
            // 
            // t_lbl_Title
            // 
            this.t_lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.t_lbl_Title.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_Title.Location = new System.Drawing.Point(10, 10);
            this.t_lbl_Title.Name = "t_lbl_Title";
            this.t_lbl_Title.Size = new System.Drawing.Size(234, 21);
            this.t_lbl_Title.TabIndex = 2;
            this.t_lbl_Title.Text = "Modules";
            this.t_lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // t_uec_DateFilter
            // 
            this.t_uec_DateFilter.CaptionText = "Date range";
            this.t_uec_DateFilter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_uec_DateFilter.Location = new System.Drawing.Point(10, 491);
            this.t_uec_DateFilter.ModuleId = null;
            this.t_uec_DateFilter.Name = "t_uec_DateFilter";
            this.t_uec_DateFilter.Size = new System.Drawing.Size(234, 131);
            this.t_uec_DateFilter.TabIndex = 1;
            this.t_uec_DateFilter.Title = null;
            // 
            // t_spl_Bill
            // 
            this.t_spl_Bill.Cursor = System.Windows.Forms.Cursors.Default;
            this.t_spl_Bill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_spl_Bill.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.t_spl_Bill.IsPaintSpliter = false;
            this.t_spl_Bill.Location = new System.Drawing.Point(0, 0);
            this.t_spl_Bill.Name = "t_spl_Bill";
            this.t_spl_Bill.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // t_spl_Bill.Panel1
            // 
            this.t_spl_Bill.Panel1.Controls.Add(this.t_btn_Filter);
            this.t_spl_Bill.Panel1.Controls.Add(this.t_pgg_Bills);
            this.t_spl_Bill.Panel1.Controls.Add(this.t_txt_FilterValue);
            // 
            // t_spl_Bill.Panel2
            // 
            this.t_spl_Bill.Panel2.Controls.Add(this.t_pnl_Receipt);
            this.t_spl_Bill.Size = new System.Drawing.Size(736, 628);
            this.t_spl_Bill.SplitterDistance = 477;
            this.t_spl_Bill.SplitterWidth = 8;
            this.t_spl_Bill.TabIndex = 0;
            this.t_spl_Bill.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.t_spl_Bill_SplitterMoved);
            // 
            // t_btn_Filter
            // 
            this.t_btn_Filter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Filter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Filter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Filter.Location = new System.Drawing.Point(661, 9);
            this.t_btn_Filter.Name = "t_btn_Filter";
            this.t_btn_Filter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Filter.TabIndex = 3;
            this.t_btn_Filter.Text = "Query";
            this.t_btn_Filter.UseVisualStyleBackColor = false;
            this.t_btn_Filter.Click += new System.EventHandler(this.t_btn_Filter_Click);
            // 
            // t_pgg_Bills
            // 
            this.t_pgg_Bills.AllowDropGridData = true;
            this.t_pgg_Bills.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_pgg_Bills.BackColor = System.Drawing.Color.Transparent;
            this.t_pgg_Bills.ContextMenuStrip = this.t_mem_Bill;
            this.t_pgg_Bills.Location = new System.Drawing.Point(10, 38);
            this.t_pgg_Bills.Name = "t_pgg_Bills";
            this.t_pgg_Bills.Size = new System.Drawing.Size(716, 439);
            this.t_pgg_Bills.TabIndex = 0;
            this.t_pgg_Bills.AfterDataLoad += new BRIRITOR.UStyle.NullParamVoidDelegate(this.t_pgg_Bill_AfterDataLoad);
            this.t_pgg_Bills.PositionChanged += new BRIRITOR.UStyle.PositionChangedEventHandler(this.t_pgg_Bill_PositionChanged);
            this.t_pgg_Bills.OnSaveOption += new BRIRITOR.UStyle.SaveOptionEventHandler(this.t_pgg_Bill_OnSaveOption);
            this.t_pgg_Bills.OnSaveStatisItems += new BRIRITOR.UStyle.SaveStatisItemsEventHandler(this.t_pgg_Bill_OnSaveStatisItems);
            this.t_pgg_Bills.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.t_pgg_Bill_CellDoubleClick);
            // 
            // t_mem_Bill
            // 
            this.t_mem_Bill.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsm_SelectAll,
            this.t_tsm_ChangeStatus,
            this.toolStripSeparator1,
            this.t_tsm_Open,
            this.t_tsm_Delete,
            this.t_tsm_Line1});
            this.t_mem_Bill.Name = "t_mem_Bill";
            this.t_mem_Bill.Size = new System.Drawing.Size(125, 104);
            // 
            // t_tsm_SelectAll
            // 
            this.t_tsm_SelectAll.Image = ((System.Drawing.Image)(resources.GetObject("t_tsm_SelectAll.Image")));
            this.t_tsm_SelectAll.Name = "t_tsm_SelectAll";
            this.t_tsm_SelectAll.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_SelectAll.Text = "Select all";
            this.t_tsm_SelectAll.Click += new System.EventHandler(this.t_tsm_SelectAll_Click);
            // 
            // t_tsm_ChangeStatus
            // 
            this.t_tsm_ChangeStatus.Image = ((System.Drawing.Image)(resources.GetObject("t_tsm_ChangeStatus.Image")));
            this.t_tsm_ChangeStatus.Name = "t_tsm_ChangeStatus";
            this.t_tsm_ChangeStatus.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_ChangeStatus.Text = "Change status";
            this.t_tsm_ChangeStatus.Click += new System.EventHandler(this.t_tsm_ChangeStatus_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // t_tsm_Open
            // 
            this.t_tsm_Open.Image = ((System.Drawing.Image)(resources.GetObject("t_tsm_Open.Image")));
            this.t_tsm_Open.Name = "t_tsm_Open";
            this.t_tsm_Open.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Open.Text = "Open";
            this.t_tsm_Open.Click += new System.EventHandler(this.t_tsm_Open_Click);
            // 
            // t_tsm_Delete
            // 
            this.t_tsm_Delete.Image = ((System.Drawing.Image)(resources.GetObject("t_tsm_Delete.Image")));
            this.t_tsm_Delete.Name = "t_tsm_Delete";
            this.t_tsm_Delete.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Delete.Text = "Delete";
            this.t_tsm_Delete.Click += new System.EventHandler(this.t_tsm_Delete_Click);
            // 
            // t_tsm_Line1
            // 
            this.t_tsm_Line1.Name = "t_tsm_Line1";
            this.t_tsm_Line1.Size = new System.Drawing.Size(121, 6);
            // 
            // t_txt_FilterValue
            // 
            this.t_txt_FilterValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_txt_FilterValue.BackColor = System.Drawing.Color.White;
            this.t_txt_FilterValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_FilterValue.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_FilterValue.EmptyTextTipValue = "Filter records";
            this.t_txt_FilterValue.EnableEmptyTextTip = true;
            this.t_txt_FilterValue.Location = new System.Drawing.Point(412, 10);
            this.t_txt_FilterValue.Name = "t_txt_FilterValue";
            this.t_txt_FilterValue.Size = new System.Drawing.Size(243, 21);
            this.t_txt_FilterValue.TabIndex = 2;
            this.t_txt_FilterValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.t_txt_FilterValue_KeyDown);
            // 
            // t_pnl_Receipt
            // 
            this.t_pnl_Receipt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_pnl_Receipt.Location = new System.Drawing.Point(10, 0);
            this.t_pnl_Receipt.Name = "t_pnl_Receipt";
            this.t_pnl_Receipt.Size = new System.Drawing.Size(716, 137);
            this.t_pnl_Receipt.TabIndex = 0;
            // 
            // t_lbl_InitHint
            // 
            this.t_lbl_InitHint.AutoSize = true;
            this.t_lbl_InitHint.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_InitHint.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_InitHint.Location = new System.Drawing.Point(409, 6);
            this.t_lbl_InitHint.Name = "t_lbl_InitHint";
            this.t_lbl_InitHint.Size = new System.Drawing.Size(182, 21);
            this.t_lbl_InitHint.TabIndex = 4;
            this.t_lbl_InitHint.Text = "Loading, please wait...";
            this.t_lbl_InitHint.Visible = false;
            // 
            // ManageBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.t_lbl_InitHint);
            this.Controls.Add(this.t_spl_Main);
            this.Controls.Add(this.t_tol_Main);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "ManageBaseForm";
            this.Padding = new System.Windows.Forms.Padding(1, 36, 1, 6);
            this.Text = "ManageBaseForm";
            this.Load += new System.EventHandler(this.ManageBaseForm_Load);
            this.t_tol_Main.ResumeLayout(false);
            this.t_tol_Main.PerformLayout();
            this.t_spl_Main.Panel1.ResumeLayout(false);
            this.t_spl_Main.Panel1.PerformLayout();
            this.t_spl_Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Main)).EndInit();
            this.t_spl_Main.ResumeLayout(false);
            this.t_spl_Bill.Panel1.ResumeLayout(false);
            this.t_spl_Bill.Panel1.PerformLayout();
            this.t_spl_Bill.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Bill)).EndInit();
            this.t_spl_Bill.ResumeLayout(false);
            this.t_mem_Bill.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ToolStrip t_tol_Main;
        private BRIRITOR.UStyle.USplitContainer t_spl_Main;
        private BRIRITOR.UStyle.USplitContainer t_spl_Bill;
        private BRIRITOR.CysaRel.Forms.BillsDate.UecDateFilter t_uec_DateFilter;
        private BRIRITOR.UStyle.UTextBox t_txt_FilterValue;
        private BRIRITOR.UStyle.UButton t_btn_Filter;
        private BRIRITOR.UStyle.UPaginationGrid t_pgg_Bills;
        private BRIRITOR.CysaRel.Forms.BillsManage.UModuleTree t_tvw_Module;
        private System.Windows.Forms.ContextMenuStrip t_mem_Bill;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_SelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Open;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Delete;
        private System.Windows.Forms.Label t_lbl_Title;
        private System.Windows.Forms.ToolStripButton t_tsb_Query;
        private System.Windows.Forms.ToolStripButton t_tsb_Open;
        private System.Windows.Forms.ToolStripButton t_tsb_Copy;
        private System.Windows.Forms.ToolStripButton t_tsb_Delete;
        private System.Windows.Forms.ToolStripButton t_tsb_Quit;
        private System.Windows.Forms.ToolStripSeparator t_tsm_Line1;
        private BRIRITOR.CysaRel.Forms.Search.UecTreeSearch t_uec_NodeSearch;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private System.Windows.Forms.ToolStripDropDownButton t_tsb_New;
        protected BRIRITOR.UStyle.UPanel t_pnl_Receipt;
        private BRIRITOR.UStyle.ULabel t_lbl_InitHint;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_ChangeStatus;
    }
}
