using BRIRITOR.CysaRel.Forms;

namespace BRIRITOR.DataManage
{
    partial class FrmExecuteLog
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.uPanel1 = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_rdb_Recovery = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdb_Backup = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdb_All = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_btn_Query = new BRIRITOR.UStyle.UButton(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dtp_End = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dtp_Start = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.t_rdb_Custom = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdb_Month = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdb_Week = new BRIRITOR.UStyle.URadioButton(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dgv_Log = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.uGroupBox1.SuspendLayout();
            this.uPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Log)).BeginInit();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.uPanel1);
            this.uGroupBox1.Controls.Add(this.t_btn_Query);
            this.uGroupBox1.Controls.Add(this.uLabel3);
            this.uGroupBox1.Controls.Add(this.t_dtp_End);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.t_dtp_Start);
            this.uGroupBox1.Controls.Add(this.t_rdb_Custom);
            this.uGroupBox1.Controls.Add(this.t_rdb_Month);
            this.uGroupBox1.Controls.Add(this.t_rdb_Week);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.uGroupBox1.Location = new System.Drawing.Point(12, 42);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(776, 85);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "查询条件";
            // 
            // uPanel1
            // 
            this.uPanel1.Controls.Add(this.t_rdb_Recovery);
            this.uPanel1.Controls.Add(this.t_rdb_Backup);
            this.uPanel1.Controls.Add(this.t_rdb_All);
            this.uPanel1.Location = new System.Drawing.Point(90, 48);
            this.uPanel1.Name = "uPanel1";
            this.uPanel1.Size = new System.Drawing.Size(346, 26);
            this.uPanel1.TabIndex = 11;
            // 
            // t_rdb_Recovery
            // 
            this.t_rdb_Recovery.AutoSize = true;
            this.t_rdb_Recovery.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Recovery.Location = new System.Drawing.Point(166, 5);
            this.t_rdb_Recovery.Name = "t_rdb_Recovery";
            this.t_rdb_Recovery.Size = new System.Drawing.Size(71, 16);
            this.t_rdb_Recovery.TabIndex = 4;
            this.t_rdb_Recovery.TabStop = true;
            this.t_rdb_Recovery.Text = "恢复日志";
            this.t_rdb_Recovery.UseVisualStyleBackColor = false;
            // 
            // t_rdb_Backup
            // 
            this.t_rdb_Backup.AutoSize = true;
            this.t_rdb_Backup.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Backup.Location = new System.Drawing.Point(84, 5);
            this.t_rdb_Backup.Name = "t_rdb_Backup";
            this.t_rdb_Backup.Size = new System.Drawing.Size(71, 16);
            this.t_rdb_Backup.TabIndex = 3;
            this.t_rdb_Backup.TabStop = true;
            this.t_rdb_Backup.Text = "备份日志";
            this.t_rdb_Backup.UseVisualStyleBackColor = false;
            // 
            // t_rdb_All
            // 
            this.t_rdb_All.AutoSize = true;
            this.t_rdb_All.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_All.Checked = true;
            this.t_rdb_All.Location = new System.Drawing.Point(3, 5);
            this.t_rdb_All.Name = "t_rdb_All";
            this.t_rdb_All.Size = new System.Drawing.Size(71, 16);
            this.t_rdb_All.TabIndex = 2;
            this.t_rdb_All.TabStop = true;
            this.t_rdb_All.Text = "全部日志";
            this.t_rdb_All.UseVisualStyleBackColor = false;
            // 
            // t_btn_Query
            // 
            this.t_btn_Query.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Query.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Query.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Query.Location = new System.Drawing.Point(700, 50);
            this.t_btn_Query.Name = "t_btn_Query";
            this.t_btn_Query.Size = new System.Drawing.Size(70, 23);
            this.t_btn_Query.TabIndex = 10;
            this.t_btn_Query.Text = "查询";
            this.t_btn_Query.UseVisualStyleBackColor = false;
            this.t_btn_Query.Click += new System.EventHandler(this.t_btn_Query_Click);
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(29, 55);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 7;
            this.uLabel3.Text = "记录类型";
            // 
            // t_dtp_End
            // 
            this.t_dtp_End.BackColor = System.Drawing.Color.White;
            this.t_dtp_End.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_End.Enabled = false;
            this.t_dtp_End.FormattingEnabled = true;
            this.t_dtp_End.Location = new System.Drawing.Point(480, 21);
            this.t_dtp_End.MaxLength = 32767;
            this.t_dtp_End.Name = "t_dtp_End";
            this.t_dtp_End.Size = new System.Drawing.Size(121, 20);
            this.t_dtp_End.TabIndex = 6;
            this.t_dtp_End.TextDisplayFormat = null;
            this.t_dtp_End.TextSearchFormat = null;
            this.t_dtp_End.ValidateRecord = false;
            this.t_dtp_End.Value = new System.DateTime(((long)(0)));
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(457, 25);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(17, 12);
            this.uLabel2.TabIndex = 5;
            this.uLabel2.Text = "至";
            // 
            // t_dtp_Start
            // 
            this.t_dtp_Start.BackColor = System.Drawing.Color.White;
            this.t_dtp_Start.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_Start.Enabled = false;
            this.t_dtp_Start.FormattingEnabled = true;
            this.t_dtp_Start.Location = new System.Drawing.Point(330, 21);
            this.t_dtp_Start.MaxLength = 32767;
            this.t_dtp_Start.Name = "t_dtp_Start";
            this.t_dtp_Start.Size = new System.Drawing.Size(121, 20);
            this.t_dtp_Start.TabIndex = 4;
            this.t_dtp_Start.TextDisplayFormat = null;
            this.t_dtp_Start.TextSearchFormat = null;
            this.t_dtp_Start.ValidateRecord = false;
            this.t_dtp_Start.Value = new System.DateTime(((long)(0)));
            // 
            // t_rdb_Custom
            // 
            this.t_rdb_Custom.AutoSize = true;
            this.t_rdb_Custom.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Custom.Location = new System.Drawing.Point(256, 23);
            this.t_rdb_Custom.Name = "t_rdb_Custom";
            this.t_rdb_Custom.Size = new System.Drawing.Size(59, 16);
            this.t_rdb_Custom.TabIndex = 3;
            this.t_rdb_Custom.Text = "自定义";
            this.t_rdb_Custom.UseVisualStyleBackColor = false;
            this.t_rdb_Custom.CheckedChanged += new System.EventHandler(this.t_rdb_Custom_CheckedChanged);
            // 
            // t_rdb_Month
            // 
            this.t_rdb_Month.AutoSize = true;
            this.t_rdb_Month.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Month.Location = new System.Drawing.Point(174, 23);
            this.t_rdb_Month.Name = "t_rdb_Month";
            this.t_rdb_Month.Size = new System.Drawing.Size(71, 16);
            this.t_rdb_Month.TabIndex = 2;
            this.t_rdb_Month.Text = "最近一月";
            this.t_rdb_Month.UseVisualStyleBackColor = false;
            // 
            // t_rdb_Week
            // 
            this.t_rdb_Week.AutoSize = true;
            this.t_rdb_Week.BackColor = System.Drawing.Color.Transparent;
            this.t_rdb_Week.Checked = true;
            this.t_rdb_Week.Location = new System.Drawing.Point(92, 23);
            this.t_rdb_Week.Name = "t_rdb_Week";
            this.t_rdb_Week.Size = new System.Drawing.Size(71, 16);
            this.t_rdb_Week.TabIndex = 1;
            this.t_rdb_Week.TabStop = true;
            this.t_rdb_Week.Text = "最近一周";
            this.t_rdb_Week.UseVisualStyleBackColor = false;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(29, 25);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "记录时间";
            // 
            // t_dgv_Log
            // 
            this.t_dgv_Log.AllowFilter = false;
            this.t_dgv_Log.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(245)))), ((int)(((byte)(249)))));
            this.t_dgv_Log.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_Log.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_Log.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_Log.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_Log.ColumnHeadersHeight = 32;
            this.t_dgv_Log.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_dgv_Log.ExcelExportConfig = null;
            this.t_dgv_Log.Location = new System.Drawing.Point(12, 127);
            this.t_dgv_Log.Name = "t_dgv_Log";
            this.t_dgv_Log.RowHeadersWidth = 24;
            this.t_dgv_Log.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_Log.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_Log.RowTemplate.Height = 23;
            this.t_dgv_Log.Size = new System.Drawing.Size(776, 421);
            this.t_dgv_Log.TabIndex = 1;
            this.t_dgv_Log.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.t_dgv_Log_CellDoubleClick);
            // 
            // FrmExecuteLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = true;
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.t_dgv_Log);
            this.Controls.Add(this.uGroupBox1);
            this.MaximizeBox = true;
            this.Name = "FrmExecuteLog";
            this.Padding = new System.Windows.Forms.Padding(12, 42, 12, 12);
            this.Text = "执行日志";
            this.Load += new System.EventHandler(this.FrmExecuteLog_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.uPanel1.ResumeLayout(false);
            this.uPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_Log)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UDataGridViewExtend t_dgv_Log;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UDateTimePicker t_dtp_End;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UDateTimePicker t_dtp_Start;
        private BRIRITOR.UStyle.URadioButton t_rdb_Custom;
        private BRIRITOR.UStyle.URadioButton t_rdb_Month;
        private BRIRITOR.UStyle.URadioButton t_rdb_Week;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UPanel uPanel1;
        private BRIRITOR.UStyle.URadioButton t_rdb_Recovery;
        private BRIRITOR.UStyle.URadioButton t_rdb_Backup;
        private BRIRITOR.UStyle.URadioButton t_rdb_All;
        private BRIRITOR.UStyle.UButton t_btn_Query;
    }
}
