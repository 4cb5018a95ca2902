namespace BRIRITOR.CysaRel.Forms.BizBills
{
    partial class FrmPageSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_btn_Up = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Down = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_dgvGrid = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgvGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // t_btn_Up
            // 
            this.t_btn_Up.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Up.Location = new System.Drawing.Point(366, 44);
            this.t_btn_Up.Name = "t_btn_Up";
            this.t_btn_Up.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Up.TabIndex = 1;
            this.t_btn_Up.Text = "上移";
            this.t_btn_Up.UseVisualStyleBackColor = false;
            this.t_btn_Up.Click += new System.EventHandler(this.t_btn_Up_Click);
            // 
            // t_btn_Down
            // 
            this.t_btn_Down.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Down.Location = new System.Drawing.Point(366, 73);
            this.t_btn_Down.Name = "t_btn_Down";
            this.t_btn_Down.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Down.TabIndex = 2;
            this.t_btn_Down.Text = "下移";
            this.t_btn_Down.UseVisualStyleBackColor = false;
            this.t_btn_Down.Click += new System.EventHandler(this.t_btn_Down_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.Location = new System.Drawing.Point(367, 337);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(75, 23);
            this.t_btn_OK.TabIndex = 3;
            this.t_btn_OK.Text = "确定";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(367, 366);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_dgvGrid
            // 
            this.t_dgvGrid.AllowFilter = false;
            this.t_dgvGrid.AllowUserToAddRows = false;
            this.t_dgvGrid.AllowUserToDeleteRows = false;
            this.t_dgvGrid.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dgvGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgvGrid.BackgroundColor = System.Drawing.Color.White;
            this.t_dgvGrid.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgvGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgvGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.t_dgvGrid.ExcelExportConfig = null;
            this.t_dgvGrid.Location = new System.Drawing.Point(9, 44);
            this.t_dgvGrid.Name = "t_dgvGrid";
            this.t_dgvGrid.RowHeadersWidth = 24;
            this.t_dgvGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgvGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgvGrid.RowTemplate.Height = 23;
            this.t_dgvGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dgvGrid.Size = new System.Drawing.Size(351, 345);
            this.t_dgvGrid.TabIndex = 0;
            // 
            // FrmPageSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 400);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Down);
            this.Controls.Add(this.t_btn_Up);
            this.Controls.Add(this.t_dgvGrid);
            this.Name = "FrmPageSetting";
            this.Text = "界面配置选择";
            this.Load += new System.EventHandler(this.UColumnStyleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgvGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private BRIRITOR.UStyle.UDataGridViewExtend t_dgvGrid;
        private BRIRITOR.UStyle.UButton t_btn_Up;
        private BRIRITOR.UStyle.UButton t_btn_Down;
        private BRIRITOR.UStyle.UButton t_btn_OK;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
    }
}
