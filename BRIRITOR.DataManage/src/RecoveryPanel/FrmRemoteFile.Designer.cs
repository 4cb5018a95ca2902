using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle;

namespace BRIRITOR.DataManage.RecoveryPanel
{
    partial class FrmRemoteFile
    {
        private IContainer components;

        private UDataGridViewExtend t_dgv_Files;
        private ULabel t_lbl_Page;
        private UButton t_btn_Previous;
        private UButton t_btn_Next;
        private UButton t_btn_Enter;
        private UButton t_btn_Cancel;
        private UProgressPanel t_uc_WaiteQuery;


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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_dgv_Files = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_lbl_Page = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Previous = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Next = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_uc_WaiteQuery = new BRIRITOR.UStyle.UProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Files)).BeginInit();
            this.SuspendLayout();
            // 
            // t_dgv_Files
            // 
            this.t_dgv_Files.AllowFilter = false;
            this.t_dgv_Files.AllowUserToOrderColumns = true;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(249)))));
            this.t_dgv_Files.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.t_dgv_Files.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_Files.BindGridStyle = null;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_Files.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.t_dgv_Files.ColumnHeadersHeight = 32;
            this.t_dgv_Files.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_Files.ExcelExportConfig = null;
            this.t_dgv_Files.Location = new System.Drawing.Point(9, 41);
            this.t_dgv_Files.Name = "t_dgv_Files";
            this.t_dgv_Files.RowHeadersWidth = 24;
            this.t_dgv_Files.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_Files.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.t_dgv_Files.RowTemplate.Height = 23;
            this.t_dgv_Files.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dgv_Files.Size = new System.Drawing.Size(632, 397);
            this.t_dgv_Files.TabIndex = 0;
            // 
            // t_lbl_Page
            // 
            this.t_lbl_Page.AutoSize = true;
            this.t_lbl_Page.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Page.Location = new System.Drawing.Point(9, 453);
            this.t_lbl_Page.Name = "t_lbl_Page";
            this.t_lbl_Page.Size = new System.Drawing.Size(59, 12);
            this.t_lbl_Page.TabIndex = 3;
            this.t_lbl_Page.Text = "总记录数:";
            // 
            // t_btn_Previous
            // 
            this.t_btn_Previous.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Previous.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Previous.Location = new System.Drawing.Point(352, 448);
            this.t_btn_Previous.Name = "t_btn_Previous";
            this.t_btn_Previous.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Previous.TabIndex = 4;
            this.t_btn_Previous.Text = "上 页";
            this.t_btn_Previous.UseVisualStyleBackColor = false;
            this.t_btn_Previous.Click += new System.EventHandler(this.t_btn_Previous_Click);
            // 
            // t_btn_Next
            // 
            this.t_btn_Next.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Next.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Next.Location = new System.Drawing.Point(423, 448);
            this.t_btn_Next.Name = "t_btn_Next";
            this.t_btn_Next.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Next.TabIndex = 5;
            this.t_btn_Next.Text = "下 页";
            this.t_btn_Next.UseVisualStyleBackColor = false;
            this.t_btn_Next.Click += new System.EventHandler(this.t_btn_Next_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(494, 448);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Enter.TabIndex = 6;
            this.t_btn_Enter.Text = "确 定";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(565, 448);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取 消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_uc_WaiteQuery
            // 
            this.t_uc_WaiteQuery.BackColor = System.Drawing.Color.White;
            this.t_uc_WaiteQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_uc_WaiteQuery.Description = "正在读取备份文件信息";
            this.t_uc_WaiteQuery.DescriptionFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.Location = new System.Drawing.Point(173, 177);
            this.t_uc_WaiteQuery.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_uc_WaiteQuery.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_uc_WaiteQuery.Name = "t_uc_WaiteQuery";
            this.t_uc_WaiteQuery.Size = new System.Drawing.Size(315, 75);
            this.t_uc_WaiteQuery.TabIndex = 8;
            this.t_uc_WaiteQuery.Title = "";
            this.t_uc_WaiteQuery.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_uc_WaiteQuery.Visible = false;
            // 
            // FrmRemoteFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(650, 486);
            this.Controls.Add(this.t_uc_WaiteQuery);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_btn_Next);
            this.Controls.Add(this.t_btn_Previous);
            this.Controls.Add(this.t_lbl_Page);
            this.Controls.Add(this.t_dgv_Files);
            this.Name = "FrmRemoteFile";
            this.Text = "请选择备份文件";
            this.Load += new System.EventHandler(this.FrmRemoteFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Files)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
