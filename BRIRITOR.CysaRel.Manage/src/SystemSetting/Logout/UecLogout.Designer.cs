namespace BRIRITOR.CysaRel.Manage.SystemSetting.Logout
{
    partial class UecLogout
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_dgv_Client = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_btn_Logout = new BRIRITOR.UStyle.UButton(this.components);
            this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
            this.uGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Client)).BeginInit();
            this.uPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_dgv_Client);
            this.uGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.uGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(531, 327);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "";
            // 
            // t_dgv_Client
            // 
            this.t_dgv_Client.AllowFilter = false;
            this.t_dgv_Client.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(249)))));
            this.t_dgv_Client.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_Client.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_Client.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_Client.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_Client.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dgv_Client.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_dgv_Client.ExcelExportConfig = null;
            this.t_dgv_Client.Location = new System.Drawing.Point(3, 17);
            this.t_dgv_Client.Name = "t_dgv_Client";
            this.t_dgv_Client.RowHeadersWidth = 24;
            this.t_dgv_Client.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_Client.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_Client.RowTemplate.Height = 23;
            this.t_dgv_Client.Size = new System.Drawing.Size(525, 307);
            this.t_dgv_Client.TabIndex = 0;
            // 
            // t_btn_Logout
            // 
            this.t_btn_Logout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Logout.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Logout.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Logout.Location = new System.Drawing.Point(453, 8);
            this.t_btn_Logout.Name = "t_btn_Logout";
            this.t_btn_Logout.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Logout.TabIndex = 1;
            this.t_btn_Logout.Text = "";
            this.t_btn_Logout.UseVisualStyleBackColor = false;
            this.t_btn_Logout.Click += new System.EventHandler(this.t_btn_Logout_Click);
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_btn_Logout);
            this.uPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uPanel1.Location = new System.Drawing.Point(0, 327);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(531, 34);
            this.uPanel1.TabIndex = 2;
            // 
            // UecLogout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uGroupBox1);
            this.Controls.Add(this.uPanel1);
            this.Name = "UecLogout";
            this.Size = new System.Drawing.Size(531, 361);
            this.Load += new System.EventHandler(this.UecLogout_Load);
            this.uGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Client)).EndInit();
            this.uPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UDataGridViewExtend t_dgv_Client;
        private BRIRITOR.UStyle.UButton t_btn_Logout;
        private BRIRITOR.UStyle.UPanel uPanel1;
    }
}
