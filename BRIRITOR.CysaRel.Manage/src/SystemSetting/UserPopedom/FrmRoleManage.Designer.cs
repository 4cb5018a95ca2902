namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    partial class FrmRoleManage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRoleManage));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_tol_Main = new System.Windows.Forms.ToolStrip();
            this.t_btn_Add = new System.Windows.Forms.ToolStripButton();
            this.t_btn_Edit = new System.Windows.Forms.ToolStripButton();
            this.t_btn_Delete = new System.Windows.Forms.ToolStripButton();
            this.t_btn_Close = new System.Windows.Forms.ToolStripButton();
            this.t_menu_Right = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_btn_ExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.t_btn_CollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.t_spl_Main = new BRIRITOR.UStyle.USplitContainer(this.components);
            this.t_dge_Roles = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_tvw_Module = new BRIRITOR.UStyle.UTreeView(this.components);
            this.t_tol_Main.SuspendLayout();
            this.t_menu_Right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Main)).BeginInit();
            this.t_spl_Main.Panel1.SuspendLayout();
            this.t_spl_Main.Panel2.SuspendLayout();
            this.t_spl_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Roles)).BeginInit();
            this.SuspendLayout();
            // 
            // t_tol_Main
            // 
            this.t_tol_Main.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.t_tol_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_btn_Add,
            this.t_btn_Edit,
            this.t_btn_Delete,
            this.t_btn_Close});
            this.t_tol_Main.Location = new System.Drawing.Point(1, 35);
            this.t_tol_Main.Name = "t_tol_Main";
            this.t_tol_Main.Size = new System.Drawing.Size(731, 30);
            this.t_tol_Main.TabIndex = 0;
            this.t_tol_Main.Text = "toolStrip1";
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.AddRole;
            this.t_btn_Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Add.Margin = new System.Windows.Forms.Padding(5, 4, 0, 5);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(92, 21);
            this.t_btn_Add.Text = "添加角色";
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Edit
            // 
            this.t_btn_Edit.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.ModifyRole;
            this.t_btn_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Edit.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Edit.Name = "t_btn_Edit";
            this.t_btn_Edit.Size = new System.Drawing.Size(91, 21);
            this.t_btn_Edit.Text = "修改角色";
            this.t_btn_Edit.Click += new System.EventHandler(this.t_btn_Edit_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.DeleteRole;
            this.t_btn_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Delete.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(93, 21);
            this.t_btn_Delete.Text = "删除角色";
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Close
            // 
            this.t_btn_Close.Image = global::BRIRITOR.CysaRel.Manage.Properties.Resources.Close;
            this.t_btn_Close.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Close.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Close.Name = "t_btn_Close";
            this.t_btn_Close.Size = new System.Drawing.Size(68, 21);
            this.t_btn_Close.Text = "关闭";
            this.t_btn_Close.Click += new System.EventHandler(this.t_btn_Close_Click);
            // 
            // t_menu_Right
            // 
            this.t_menu_Right.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_btn_ExpandAll,
            this.t_btn_CollapseAll});
            this.t_menu_Right.Name = "t_menu_Right";
            this.t_menu_Right.Size = new System.Drawing.Size(141, 48);
            // 
            // t_btn_ExpandAll
            // 
            this.t_btn_ExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("t_btn_ExpandAll.Image")));
            this.t_btn_ExpandAll.Name = "t_btn_ExpandAll";
            this.t_btn_ExpandAll.Size = new System.Drawing.Size(140, 22);
            this.t_btn_ExpandAll.Text = "全部展开";
            this.t_btn_ExpandAll.Click += new System.EventHandler(this.t_btn_ExpandAll_Click);
            // 
            // t_btn_CollapseAll
            // 
            this.t_btn_CollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("t_btn_CollapseAll.Image")));
            this.t_btn_CollapseAll.Name = "t_btn_CollapseAll";
            this.t_btn_CollapseAll.Size = new System.Drawing.Size(140, 22);
            this.t_btn_CollapseAll.Text = "全部折叠";
            this.t_btn_CollapseAll.Click += new System.EventHandler(this.t_btn_CollapseAll_Click);
            // 
            // t_spl_Main
            // 
            this.t_spl_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_spl_Main.Cursor = System.Windows.Forms.Cursors.Default;
            this.t_spl_Main.Location = new System.Drawing.Point(12, 74);
            this.t_spl_Main.Name = "t_spl_Main";
            // 
            // t_spl_Main.Panel1
            // 
            this.t_spl_Main.Panel1.Controls.Add(this.t_dge_Roles);
            // 
            // t_spl_Main.Panel2
            // 
            this.t_spl_Main.Panel2.Controls.Add(this.t_tvw_Module);
            this.t_spl_Main.Size = new System.Drawing.Size(708, 444);
            this.t_spl_Main.SplitterDistance = 440;
            this.t_spl_Main.SplitterWidth = 8;
            this.t_spl_Main.TabIndex = 1;
            // 
            // t_dge_Roles
            // 
            this.t_dge_Roles.AllowFilter = false;
            this.t_dge_Roles.AllowUserToAddRows = false;
            this.t_dge_Roles.AllowUserToDeleteRows = false;
            this.t_dge_Roles.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dge_Roles.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dge_Roles.BackgroundColor = System.Drawing.Color.White;
            this.t_dge_Roles.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dge_Roles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dge_Roles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dge_Roles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_dge_Roles.ExcelExportConfig = null;
            this.t_dge_Roles.Location = new System.Drawing.Point(0, 0);
            this.t_dge_Roles.MultiSelect = false;
            this.t_dge_Roles.Name = "t_dge_Roles";
            this.t_dge_Roles.RowHeadersWidth = 24;
            this.t_dge_Roles.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dge_Roles.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dge_Roles.RowTemplate.Height = 23;
            this.t_dge_Roles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_Roles.Size = new System.Drawing.Size(440, 444);
            this.t_dge_Roles.TabIndex = 0;
            this.t_dge_Roles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.t_dgv_Roles_CellDoubleClick);
            // 
            // t_tvw_Module
            // 
            this.t_tvw_Module.BackColor = System.Drawing.Color.White;
            this.t_tvw_Module.CheckBoxes = true;
            this.t_tvw_Module.ContextMenuStrip = this.t_menu_Right;
            this.t_tvw_Module.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_tvw_Module.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.t_tvw_Module.Location = new System.Drawing.Point(0, 0);
            this.t_tvw_Module.Name = "t_tvw_Module";
            this.t_tvw_Module.ReadOnly = true;
            this.t_tvw_Module.Size = new System.Drawing.Size(260, 444);
            this.t_tvw_Module.TabIndex = 2;
            // 
            // FrmRoleManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 532);
            this.Controls.Add(this.t_spl_Main);
            this.Controls.Add(this.t_tol_Main);
            this.Name = "FrmRoleManage";
            this.Padding = new System.Windows.Forms.Padding(1, 35, 1, 6);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "角色管理";
            this.Load += new System.EventHandler(this.RoleManage_Load);
            this.t_tol_Main.ResumeLayout(false);
            this.t_tol_Main.PerformLayout();
            this.t_menu_Right.ResumeLayout(false);
            this.t_spl_Main.Panel1.ResumeLayout(false);
            this.t_spl_Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_spl_Main)).EndInit();
            this.t_spl_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Roles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip t_tol_Main;
        private System.Windows.Forms.ToolStripButton t_btn_Add;
        private System.Windows.Forms.ToolStripButton t_btn_Edit;
        private System.Windows.Forms.ToolStripButton t_btn_Delete;
        private System.Windows.Forms.ToolStripButton t_btn_Close;
        private BRIRITOR.UStyle.USplitContainer t_spl_Main;
        private BRIRITOR.UStyle.UDataGridViewExtend t_dge_Roles;
        private BRIRITOR.UStyle.UTreeView t_tvw_Module;
        private System.Windows.Forms.ContextMenuStrip t_menu_Right;
        private System.Windows.Forms.ToolStripMenuItem t_btn_ExpandAll;
        private System.Windows.Forms.ToolStripMenuItem t_btn_CollapseAll;
    }
}
