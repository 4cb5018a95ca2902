namespace BRIRITOR.DataManage.ExecPanel
{
    partial class UcExecuteProcess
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_gb_Process = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Process = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_pl_Result = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_lbl_Image = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Result = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Detail = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Return = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pl_RecoveryResult = new BRIRITOR.UStyle.UPanel(this.components);
            this.uLabel11 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_RecoveryMode = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel9 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_RecoveryRange = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_RecoverySource = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel7 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_RecoveryFile = new System.Windows.Forms.LinkLabel();
            this.t_lbl_RecoveryTime = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_pl_BackupResult = new BRIRITOR.UStyle.UPanel(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_BackupType = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel4 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_lbl_Path = new System.Windows.Forms.LinkLabel();
            this.t_lbl_Time = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_pl_Process = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_pp_Process = new BRIRITOR.UStyle.UProgressPanel();
            this.t_gb_Process.SuspendLayout();
            this.t_pl_Result.SuspendLayout();
            this.t_pl_RecoveryResult.SuspendLayout();
            this.t_pl_BackupResult.SuspendLayout();
            this.t_pl_Process.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gb_Process
            // 
            this.t_gb_Process.CaptionTextFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Process.Controls.Add(this.t_txt_Process);
            this.t_gb_Process.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_gb_Process.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.t_gb_Process.Location = new System.Drawing.Point(0, 108);
            this.t_gb_Process.Name = "t_gb_Process";
            this.t_gb_Process.Padding = new System.Windows.Forms.Padding(0, 8, 0, 3);
            this.t_gb_Process.Size = new System.Drawing.Size(620, 192);
            this.t_gb_Process.TabIndex = 20;
            this.t_gb_Process.TabStop = false;
            // 
            // t_txt_Process
            // 
            this.t_txt_Process.BackColor = System.Drawing.Color.White;
            this.t_txt_Process.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Process.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_txt_Process.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Process.Location = new System.Drawing.Point(0, 22);
            this.t_txt_Process.Multiline = true;
            this.t_txt_Process.Name = "t_txt_Process";
            this.t_txt_Process.ReadOnly = true;
            this.t_txt_Process.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_txt_Process.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.t_txt_Process.Size = new System.Drawing.Size(620, 167);
            this.t_txt_Process.TabIndex = 1;
            // 
            // t_pl_Result
            // 
            this.t_pl_Result.Controls.Add(this.t_lbl_Image);
            this.t_pl_Result.Controls.Add(this.t_lbl_Result);
            this.t_pl_Result.Controls.Add(this.t_btn_Detail);
            this.t_pl_Result.Controls.Add(this.t_btn_Return);
            this.t_pl_Result.Controls.Add(this.t_pl_RecoveryResult);
            this.t_pl_Result.Controls.Add(this.t_pl_BackupResult);
            this.t_pl_Result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_pl_Result.Location = new System.Drawing.Point(0, 0);
            this.t_pl_Result.Name = "t_pl_Result";
            this.t_pl_Result.Size = new System.Drawing.Size(620, 300);
            this.t_pl_Result.TabIndex = 21;
            // 
            // t_lbl_Image
            // 
            this.t_lbl_Image.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Image.Location = new System.Drawing.Point(38, 26);
            this.t_lbl_Image.Name = "t_lbl_Image";
            this.t_lbl_Image.Size = new System.Drawing.Size(53, 51);
            this.t_lbl_Image.TabIndex = 9;
            // 
            // t_lbl_Result
            // 
            this.t_lbl_Result.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Result.AutoEllipsis = true;
            this.t_lbl_Result.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Result.Font = new System.Drawing.Font("Microsoft YaHei", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_Result.ForeColor = System.Drawing.Color.Black;
            this.t_lbl_Result.Location = new System.Drawing.Point(97, 27);
            this.t_lbl_Result.Name = "t_lbl_Result";
            this.t_lbl_Result.Size = new System.Drawing.Size(413, 51);
            this.t_lbl_Result.TabIndex = 8;
            this.t_lbl_Result.Text = "Result";
            this.t_lbl_Result.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_lbl_Result.UseCompatibleTextRendering = true;
            // 
            // t_btn_Detail
            // 
            this.t_btn_Detail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Detail.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Detail.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Detail.Location = new System.Drawing.Point(516, 55);
            this.t_btn_Detail.Name = "t_btn_Detail";
            this.t_btn_Detail.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Detail.TabIndex = 7;
            this.t_btn_Detail.Text = "Detail";
            this.t_btn_Detail.UseVisualStyleBackColor = false;
            this.t_btn_Detail.Click += new System.EventHandler(this.t_btn_Detail_Click);
            // 
            // t_btn_Return
            // 
            this.t_btn_Return.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_btn_Return.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Return.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Return.Location = new System.Drawing.Point(516, 26);
            this.t_btn_Return.Name = "t_btn_Return";
            this.t_btn_Return.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Return.TabIndex = 6;
            this.t_btn_Return.Text = "Return";
            this.t_btn_Return.UseVisualStyleBackColor = false;
            this.t_btn_Return.Click += new System.EventHandler(this.t_btn_Return_Click);
            // 
            // t_pl_RecoveryResult
            // 
            this.t_pl_RecoveryResult.Controls.Add(this.uLabel11);
            this.t_pl_RecoveryResult.Controls.Add(this.t_lbl_RecoveryMode);
            this.t_pl_RecoveryResult.Controls.Add(this.uLabel9);
            this.t_pl_RecoveryResult.Controls.Add(this.t_lbl_RecoveryRange);
            this.t_pl_RecoveryResult.Controls.Add(this.uLabel2);
            this.t_pl_RecoveryResult.Controls.Add(this.t_lbl_RecoverySource);
            this.t_pl_RecoveryResult.Controls.Add(this.uLabel6);
            this.t_pl_RecoveryResult.Controls.Add(this.uLabel7);
            this.t_pl_RecoveryResult.Controls.Add(this.t_lbl_RecoveryFile);
            this.t_pl_RecoveryResult.Controls.Add(this.t_lbl_RecoveryTime);
            this.t_pl_RecoveryResult.Location = new System.Drawing.Point(11, 108);
            this.t_pl_RecoveryResult.Name = "t_pl_RecoveryResult";
            this.t_pl_RecoveryResult.Size = new System.Drawing.Size(580, 180);
            this.t_pl_RecoveryResult.TabIndex = 11;
            // 
            // uLabel11
            // 
            this.uLabel11.AutoSize = true;
            this.uLabel11.BackColor = System.Drawing.Color.Transparent;
            this.uLabel11.Location = new System.Drawing.Point(26, 56);
            this.uLabel11.Name = "uLabel11";
            this.uLabel11.Size = new System.Drawing.Size(53, 12);
            this.uLabel11.TabIndex = 8;
            this.uLabel11.Text = "Range:";
            // 
            // t_lbl_RecoveryMode
            // 
            this.t_lbl_RecoveryMode.AutoSize = true;
            this.t_lbl_RecoveryMode.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_RecoveryMode.Location = new System.Drawing.Point(85, 79);
            this.t_lbl_RecoveryMode.Name = "t_lbl_RecoveryMode";
            this.t_lbl_RecoveryMode.Size = new System.Drawing.Size(17, 12);
            this.t_lbl_RecoveryMode.TabIndex = 9;
            this.t_lbl_RecoveryMode.Text = "--";
            // 
            // uLabel9
            // 
            this.uLabel9.AutoSize = true;
            this.uLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uLabel9.Location = new System.Drawing.Point(26, 34);
            this.uLabel9.Name = "uLabel9";
            this.uLabel9.Size = new System.Drawing.Size(53, 12);
            this.uLabel9.TabIndex = 6;
            this.uLabel9.Text = "File:";
            // 
            // t_lbl_RecoveryRange
            // 
            this.t_lbl_RecoveryRange.AutoSize = true;
            this.t_lbl_RecoveryRange.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_RecoveryRange.Location = new System.Drawing.Point(85, 56);
            this.t_lbl_RecoveryRange.Name = "t_lbl_RecoveryRange";
            this.t_lbl_RecoveryRange.Size = new System.Drawing.Size(17, 12);
            this.t_lbl_RecoveryRange.TabIndex = 7;
            this.t_lbl_RecoveryRange.Text = "--";
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(26, 12);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 0;
            this.uLabel2.Text = "Source:";
            // 
            // t_lbl_RecoverySource
            // 
            this.t_lbl_RecoverySource.AutoSize = true;
            this.t_lbl_RecoverySource.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_RecoverySource.Location = new System.Drawing.Point(85, 12);
            this.t_lbl_RecoverySource.Name = "t_lbl_RecoverySource";
            this.t_lbl_RecoverySource.Size = new System.Drawing.Size(11, 12);
            this.t_lbl_RecoverySource.TabIndex = 1;
            this.t_lbl_RecoverySource.Text = "-";
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(26, 101);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 2;
            this.uLabel6.Text = "Time:";
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(26, 79);
            this.uLabel7.Name = "uLabel7";
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 4;
            this.uLabel7.Text = "Mode:";
            // 
            // t_lbl_RecoveryFile
            // 
            this.t_lbl_RecoveryFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_RecoveryFile.Location = new System.Drawing.Point(85, 34);
            this.t_lbl_RecoveryFile.Name = "t_lbl_RecoveryFile";
            this.t_lbl_RecoveryFile.Size = new System.Drawing.Size(454, 12);
            this.t_lbl_RecoveryFile.TabIndex = 3;
            // 
            // t_lbl_RecoveryTime
            // 
            this.t_lbl_RecoveryTime.AutoSize = true;
            this.t_lbl_RecoveryTime.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_RecoveryTime.Location = new System.Drawing.Point(85, 101);
            this.t_lbl_RecoveryTime.Name = "t_lbl_RecoveryTime";
            this.t_lbl_RecoveryTime.Size = new System.Drawing.Size(17, 12);
            this.t_lbl_RecoveryTime.TabIndex = 5;
            this.t_lbl_RecoveryTime.Text = "--";
            // 
            // t_pl_BackupResult
            // 
            this.t_pl_BackupResult.Controls.Add(this.uLabel1);
            this.t_pl_BackupResult.Controls.Add(this.t_lbl_BackupType);
            this.t_pl_BackupResult.Controls.Add(this.uLabel3);
            this.t_pl_BackupResult.Controls.Add(this.uLabel4);
            this.t_pl_BackupResult.Controls.Add(this.t_lbl_Path);
            this.t_pl_BackupResult.Controls.Add(this.t_lbl_Time);
            this.t_pl_BackupResult.Location = new System.Drawing.Point(11, 108);
            this.t_pl_BackupResult.Name = "t_pl_BackupResult";
            this.t_pl_BackupResult.Size = new System.Drawing.Size(580, 180);
            this.t_pl_BackupResult.TabIndex = 10;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(26, 12);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "Type:";
            // 
            // t_lbl_BackupType
            // 
            this.t_lbl_BackupType.AutoSize = true;
            this.t_lbl_BackupType.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_BackupType.Location = new System.Drawing.Point(85, 12);
            this.t_lbl_BackupType.Name = "t_lbl_BackupType";
            this.t_lbl_BackupType.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_BackupType.TabIndex = 1;
            this.t_lbl_BackupType.Text = "Type:";
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(26, 58);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 2;
            this.uLabel3.Text = "Time:";
            // 
            // uLabel4
            // 
            this.uLabel4.AutoSize = true;
            this.uLabel4.BackColor = System.Drawing.Color.Transparent;
            this.uLabel4.Location = new System.Drawing.Point(26, 34);
            this.uLabel4.Name = "uLabel4";
            this.uLabel4.Size = new System.Drawing.Size(53, 12);
            this.uLabel4.TabIndex = 4;
            this.uLabel4.Text = "Path:";
            // 
            // t_lbl_Path
            // 
            this.t_lbl_Path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Path.Location = new System.Drawing.Point(85, 34);
            this.t_lbl_Path.Name = "t_lbl_Path";
            this.t_lbl_Path.Size = new System.Drawing.Size(454, 19);
            this.t_lbl_Path.TabIndex = 3;
            this.t_lbl_Path.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.t_lbl_Path_LinkClicked);
            // 
            // t_lbl_Time
            // 
            this.t_lbl_Time.AutoSize = true;
            this.t_lbl_Time.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Time.Location = new System.Drawing.Point(85, 58);
            this.t_lbl_Time.Name = "t_lbl_Time";
            this.t_lbl_Time.Size = new System.Drawing.Size(53, 12);
            this.t_lbl_Time.TabIndex = 5;
            this.t_lbl_Time.Text = "Type:";
            // 
            // t_pl_Process
            // 
            this.t_pl_Process.Controls.Add(this.t_pp_Process);
            this.t_pl_Process.Controls.Add(this.t_gb_Process);
            this.t_pl_Process.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_pl_Process.Location = new System.Drawing.Point(0, 0);
            this.t_pl_Process.Name = "t_pl_Process";
            this.t_pl_Process.Size = new System.Drawing.Size(620, 300);
            this.t_pl_Process.TabIndex = 22;
            // 
            // t_pp_Process
            // 
            this.t_pp_Process.AutoCenter = false;
            this.t_pp_Process.BackColor = System.Drawing.Color.Transparent;
            this.t_pp_Process.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pp_Process.Description = "";
            this.t_pp_Process.DescriptionFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Process.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_pp_Process.ForeColor = System.Drawing.Color.Black;
            this.t_pp_Process.IsTransparentBackgroup = true;
            this.t_pp_Process.Location = new System.Drawing.Point(0, 44);
            this.t_pp_Process.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pp_Process.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pp_Process.Name = "t_pp_Process";
            this.t_pp_Process.Size = new System.Drawing.Size(600, 64);
            this.t_pp_Process.TabIndex = 21;
            this.t_pp_Process.Title = "Processing";
            this.t_pp_Process.TitleFont = new System.Drawing.Font("SimSun", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Process.Visible = false;
            // 
            // UcExecuteProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_pl_Process);
            this.Controls.Add(this.t_pl_Result);
            this.Name = "UcExecuteProcess";
            this.Size = new System.Drawing.Size(620, 300);
            this.t_gb_Process.ResumeLayout(false);
            this.t_gb_Process.PerformLayout();
            this.t_pl_Result.ResumeLayout(false);
            this.t_pl_RecoveryResult.ResumeLayout(false);
            this.t_pl_RecoveryResult.PerformLayout();
            this.t_pl_BackupResult.ResumeLayout(false);
            this.t_pl_BackupResult.PerformLayout();
            this.t_pl_Process.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox t_gb_Process;
        private BRIRITOR.UStyle.UTextBox t_txt_Process;
        private BRIRITOR.UStyle.UPanel t_pl_Result;
        private BRIRITOR.UStyle.UButton t_btn_Detail;
        private BRIRITOR.UStyle.UButton t_btn_Return;
        private BRIRITOR.UStyle.ULabel t_lbl_Time;
        private BRIRITOR.UStyle.ULabel uLabel4;
        private System.Windows.Forms.LinkLabel t_lbl_Path;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.ULabel t_lbl_BackupType;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.ULabel t_lbl_Result;
        private BRIRITOR.UStyle.ULabel t_lbl_Image;
        private BRIRITOR.UStyle.UPanel t_pl_RecoveryResult;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.ULabel t_lbl_RecoverySource;
        private BRIRITOR.UStyle.ULabel uLabel6;
        private BRIRITOR.UStyle.ULabel uLabel7;
        private System.Windows.Forms.LinkLabel t_lbl_RecoveryFile;
        private BRIRITOR.UStyle.ULabel t_lbl_RecoveryTime;
        private BRIRITOR.UStyle.UPanel t_pl_BackupResult;
        private BRIRITOR.UStyle.ULabel uLabel9;
        private BRIRITOR.UStyle.ULabel t_lbl_RecoveryRange;
        private BRIRITOR.UStyle.ULabel uLabel11;
        private BRIRITOR.UStyle.ULabel t_lbl_RecoveryMode;
        private BRIRITOR.UStyle.UPanel t_pl_Process;
        private BRIRITOR.UStyle.UProgressPanel t_pp_Process;
    }
}
