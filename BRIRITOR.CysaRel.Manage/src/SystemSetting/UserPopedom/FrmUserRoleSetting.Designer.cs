namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal partial class FrmUserRoleSetting
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dge_Roles = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_btn_AddRole = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Roles)).BeginInit();
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(14, 46);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(137, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "请选择用户所属的角色：";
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
            this.t_dge_Roles.ColumnHeadersHeight = 32;
            this.t_dge_Roles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_Roles.ExcelExportConfig = null;
            this.t_dge_Roles.Location = new System.Drawing.Point(15, 64);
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
            this.t_dge_Roles.Size = new System.Drawing.Size(411, 279);
            this.t_dge_Roles.TabIndex = 1;
            // 
            // t_btn_AddRole
            // 
            this.t_btn_AddRole.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_AddRole.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_AddRole.Location = new System.Drawing.Point(15, 354);
            this.t_btn_AddRole.Name = "t_btn_AddRole";
            this.t_btn_AddRole.Size = new System.Drawing.Size(65, 23);
            this.t_btn_AddRole.TabIndex = 2;
            this.t_btn_AddRole.Text = "新增角色";
            this.t_btn_AddRole.UseVisualStyleBackColor = false;
            this.t_btn_AddRole.Click += new System.EventHandler(this.t_btn_AddRole_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(290, 354);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 3;
            this.t_btn_OK.Text = "确定";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(361, 354);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // FrmUserRoleSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 390);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_AddRole);
            this.Controls.Add(this.t_dge_Roles);
            this.Controls.Add(this.uLabel1);
            this.Name = "FrmUserRoleSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户角色设置";
            this.Load += new System.EventHandler(this.RoleSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_Roles)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UDataGridViewExtend t_dge_Roles;
        private BRIRITOR.UStyle.UButton t_btn_AddRole;
        private BRIRITOR.UStyle.UButton t_btn_OK;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
    }
}
