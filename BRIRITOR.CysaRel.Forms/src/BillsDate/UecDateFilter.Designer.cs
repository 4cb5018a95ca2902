namespace BRIRITOR.CysaRel.Forms.BillsDate
{
    partial class UecDateFilter
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UecDateFilter));
            this.t_grp_Range = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_lbl_Option = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dtp_EndDate = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.t_lbl_To = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_dtp_StartDate = new BRIRITOR.UStyle.UDateTimePicker(this.components);
            this.t_rdo_Custom = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_All = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_Month = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_Week = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_Today = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_men_Default = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsb_IsRemember = new System.Windows.Forms.ToolStripMenuItem();
            this.t_sep_Date = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsb_Today = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_Week = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_Month = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_All = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_Custom = new System.Windows.Forms.ToolStripMenuItem();
            this.t_grp_Range.SuspendLayout();
            this.t_men_Default.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_Range
            // 
            this.t_grp_Range.BackColor = System.Drawing.Color.Transparent;
            this.t_grp_Range.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_Range.Controls.Add(this.t_lbl_Option);
            this.t_grp_Range.Controls.Add(this.t_dtp_EndDate);
            this.t_grp_Range.Controls.Add(this.t_lbl_To);
            this.t_grp_Range.Controls.Add(this.t_dtp_StartDate);
            this.t_grp_Range.Controls.Add(this.t_rdo_Custom);
            this.t_grp_Range.Controls.Add(this.t_rdo_All);
            this.t_grp_Range.Controls.Add(this.t_rdo_Month);
            this.t_grp_Range.Controls.Add(this.t_rdo_Week);
            this.t_grp_Range.Controls.Add(this.t_rdo_Today);
            this.t_grp_Range.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_grp_Range.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.OnlyTitle;
            this.t_grp_Range.Location = new System.Drawing.Point(0, 0);
            this.t_grp_Range.Name = "t_grp_Range";
            this.t_grp_Range.Size = new System.Drawing.Size(247, 136);
            this.t_grp_Range.TabIndex = 0;
            this.t_grp_Range.TabStop = false;
            this.t_grp_Range.Text = "查询日期范围";
            // 
            // t_lbl_Option
            // 
            this.t_lbl_Option.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Option.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Option.Image = ((System.Drawing.Image)(resources.GetObject("t_lbl_Option.Image")));
            this.t_lbl_Option.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.t_lbl_Option.Location = new System.Drawing.Point(213, 0);
            this.t_lbl_Option.Name = "t_lbl_Option";
            this.t_lbl_Option.Size = new System.Drawing.Size(34, 16);
            this.t_lbl_Option.TabIndex = 8;
            this.t_lbl_Option.Click += new System.EventHandler(this.t_lbl_Option_Click);
            this.t_lbl_Option.MouseEnter += new System.EventHandler(this.t_lbl_Option_MouseEnter);
            this.t_lbl_Option.MouseLeave += new System.EventHandler(this.t_lbl_Option_MouseLeave);
            // 
            // t_dtp_EndDate
            // 
            this.t_dtp_EndDate.BackColor = System.Drawing.Color.White;
            this.t_dtp_EndDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_EndDate.Enabled = false;
            this.t_dtp_EndDate.FormattingEnabled = true;
            this.t_dtp_EndDate.Location = new System.Drawing.Point(139, 106);
            this.t_dtp_EndDate.MaxLength = 32767;
            this.t_dtp_EndDate.Name = "t_dtp_EndDate";
            this.t_dtp_EndDate.Size = new System.Drawing.Size(90, 20);
            this.t_dtp_EndDate.TabIndex = 7;
            this.t_dtp_EndDate.Text = "1900-01-01";
            this.t_dtp_EndDate.TextDisplayFormat = null;
            this.t_dtp_EndDate.TextSearchFormat = null;
            this.t_dtp_EndDate.ValidateRecord = false;
            this.t_dtp_EndDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.t_dtp_EndDate.ValueChanged += new System.EventHandler(this.t_dtp_EndDate_ValueChanged);
            // 
            // t_lbl_To
            // 
            this.t_lbl_To.AutoSize = true;
            this.t_lbl_To.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_To.Location = new System.Drawing.Point(115, 110);
            this.t_lbl_To.Name = "t_lbl_To";
            this.t_lbl_To.Size = new System.Drawing.Size(17, 12);
            this.t_lbl_To.TabIndex = 6;
            this.t_lbl_To.Text = "至";
            // 
            // t_dtp_StartDate
            // 
            this.t_dtp_StartDate.BackColor = System.Drawing.Color.White;
            this.t_dtp_StartDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_dtp_StartDate.Enabled = false;
            this.t_dtp_StartDate.FormattingEnabled = true;
            this.t_dtp_StartDate.Location = new System.Drawing.Point(18, 106);
            this.t_dtp_StartDate.MaxLength = 32767;
            this.t_dtp_StartDate.Name = "t_dtp_StartDate";
            this.t_dtp_StartDate.Size = new System.Drawing.Size(90, 20);
            this.t_dtp_StartDate.TabIndex = 5;
            this.t_dtp_StartDate.Text = "1900-01-01";
            this.t_dtp_StartDate.TextDisplayFormat = null;
            this.t_dtp_StartDate.TextSearchFormat = null;
            this.t_dtp_StartDate.ValidateRecord = false;
            this.t_dtp_StartDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.t_dtp_StartDate.ValueChanged += new System.EventHandler(this.t_dtp_StartDate_ValueChanged);
            // 
            // t_rdo_Custom
            // 
            this.t_rdo_Custom.AutoSize = true;
            this.t_rdo_Custom.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Custom.Location = new System.Drawing.Point(18, 78);
            this.t_rdo_Custom.Name = "t_rdo_Custom";
            this.t_rdo_Custom.Size = new System.Drawing.Size(83, 16);
            this.t_rdo_Custom.TabIndex = 4;
            this.t_rdo_Custom.Tag = "Custom";
            this.t_rdo_Custom.Text = "自定义日期";
            this.t_rdo_Custom.UseVisualStyleBackColor = false;
            this.t_rdo_Custom.CheckedChanged += new System.EventHandler(this.OnDateFilterCheckedChanged);
            // 
            // t_rdo_All
            // 
            this.t_rdo_All.AutoSize = true;
            this.t_rdo_All.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_All.Location = new System.Drawing.Point(139, 52);
            this.t_rdo_All.Name = "t_rdo_All";
            this.t_rdo_All.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_All.TabIndex = 3;
            this.t_rdo_All.Tag = "All";
            this.t_rdo_All.Text = "全部";
            this.t_rdo_All.UseVisualStyleBackColor = false;
            this.t_rdo_All.CheckedChanged += new System.EventHandler(this.OnDateFilterCheckedChanged);
            // 
            // t_rdo_Month
            // 
            this.t_rdo_Month.AutoSize = true;
            this.t_rdo_Month.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Month.Location = new System.Drawing.Point(18, 52);
            this.t_rdo_Month.Name = "t_rdo_Month";
            this.t_rdo_Month.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Month.TabIndex = 2;
            this.t_rdo_Month.Tag = "Month";
            this.t_rdo_Month.Text = "本月";
            this.t_rdo_Month.UseVisualStyleBackColor = false;
            this.t_rdo_Month.CheckedChanged += new System.EventHandler(this.OnDateFilterCheckedChanged);
            // 
            // t_rdo_Week
            // 
            this.t_rdo_Week.AutoSize = true;
            this.t_rdo_Week.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Week.Location = new System.Drawing.Point(139, 26);
            this.t_rdo_Week.Name = "t_rdo_Week";
            this.t_rdo_Week.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Week.TabIndex = 1;
            this.t_rdo_Week.Tag = "Week";
            this.t_rdo_Week.Text = "本周";
            this.t_rdo_Week.UseVisualStyleBackColor = false;
            this.t_rdo_Week.CheckedChanged += new System.EventHandler(this.OnDateFilterCheckedChanged);
            // 
            // t_rdo_Today
            // 
            this.t_rdo_Today.AutoSize = true;
            this.t_rdo_Today.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Today.Checked = true;
            this.t_rdo_Today.Location = new System.Drawing.Point(18, 26);
            this.t_rdo_Today.Name = "t_rdo_Today";
            this.t_rdo_Today.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Today.TabIndex = 0;
            this.t_rdo_Today.TabStop = true;
            this.t_rdo_Today.Tag = "Today";
            this.t_rdo_Today.Text = "今天";
            this.t_rdo_Today.UseVisualStyleBackColor = false;
            this.t_rdo_Today.CheckedChanged += new System.EventHandler(this.OnDateFilterCheckedChanged);
            // 
            // t_men_Default
            // 
            this.t_men_Default.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsb_IsRemember,
            this.t_sep_Date,
            this.t_tsb_Today,
            this.t_tsb_Week,
            this.t_tsb_Month,
            this.t_tsb_All,
            this.t_tsb_Custom});
            this.t_men_Default.Name = "t_men_Default";
            this.t_men_Default.Size = new System.Drawing.Size(185, 142);
            // 
            // t_tsb_IsRemember
            // 
            this.t_tsb_IsRemember.Name = "t_tsb_IsRemember";
            this.t_tsb_IsRemember.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_IsRemember.Text = "记住默认选项";
            this.t_tsb_IsRemember.Click += new System.EventHandler(this.t_tsb_IsRemember_Click);
            // 
            // t_sep_Date
            // 
            this.t_sep_Date.Name = "t_sep_Date";
            this.t_sep_Date.Size = new System.Drawing.Size(181, 6);
            // 
            // t_tsb_Today
            // 
            this.t_tsb_Today.Checked = true;
            this.t_tsb_Today.CheckState = System.Windows.Forms.CheckState.Checked;
            this.t_tsb_Today.Enabled = false;
            this.t_tsb_Today.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Today.Image")));
            this.t_tsb_Today.Name = "t_tsb_Today";
            this.t_tsb_Today.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_Today.Tag = "Today";
            this.t_tsb_Today.Text = "默认显示今天";
            this.t_tsb_Today.Click += new System.EventHandler(this.OnDefaultFilterCheckedChanged);
            // 
            // t_tsb_Week
            // 
            this.t_tsb_Week.Enabled = false;
            this.t_tsb_Week.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Week.Image")));
            this.t_tsb_Week.Name = "t_tsb_Week";
            this.t_tsb_Week.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_Week.Tag = "Week";
            this.t_tsb_Week.Text = "默认显示本周";
            this.t_tsb_Week.Click += new System.EventHandler(this.OnDefaultFilterCheckedChanged);
            // 
            // t_tsb_Month
            // 
            this.t_tsb_Month.Enabled = false;
            this.t_tsb_Month.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Month.Image")));
            this.t_tsb_Month.Name = "t_tsb_Month";
            this.t_tsb_Month.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_Month.Tag = "Month";
            this.t_tsb_Month.Text = "默认显示本月";
            this.t_tsb_Month.Click += new System.EventHandler(this.OnDefaultFilterCheckedChanged);
            // 
            // t_tsb_All
            // 
            this.t_tsb_All.Enabled = false;
            this.t_tsb_All.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_All.Image")));
            this.t_tsb_All.Name = "t_tsb_All";
            this.t_tsb_All.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_All.Tag = "All";
            this.t_tsb_All.Text = "默认显示全部";
            this.t_tsb_All.Click += new System.EventHandler(this.OnDefaultFilterCheckedChanged);
            // 
            // t_tsb_Custom
            // 
            this.t_tsb_Custom.Enabled = false;
            this.t_tsb_Custom.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Custom.Image")));
            this.t_tsb_Custom.Name = "t_tsb_Custom";
            this.t_tsb_Custom.Size = new System.Drawing.Size(184, 22);
            this.t_tsb_Custom.Tag = "Custom";
            this.t_tsb_Custom.Text = "默认自定义日期";
            this.t_tsb_Custom.Click += new System.EventHandler(this.OnDefaultFilterCheckedChanged);
            // 
            // UecDateFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_grp_Range);
            this.Name = "UecDateFilter";
            this.Size = new System.Drawing.Size(247, 136);
            this.t_grp_Range.ResumeLayout(false);
            this.t_grp_Range.PerformLayout();
            this.t_men_Default.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox t_grp_Range;
        private BRIRITOR.UStyle.URadioButton t_rdo_All;
        private BRIRITOR.UStyle.URadioButton t_rdo_Month;
        private BRIRITOR.UStyle.URadioButton t_rdo_Week;
        private BRIRITOR.UStyle.URadioButton t_rdo_Today;
        private BRIRITOR.UStyle.URadioButton t_rdo_Custom;
        private BRIRITOR.UStyle.UDateTimePicker t_dtp_EndDate;
        private BRIRITOR.UStyle.ULabel t_lbl_To;
        private BRIRITOR.UStyle.UDateTimePicker t_dtp_StartDate;
        private BRIRITOR.UStyle.ULabel t_lbl_Option;
        private System.Windows.Forms.ContextMenuStrip t_men_Default;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_Today;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_Week;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_Month;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_All;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_Custom;
        private System.Windows.Forms.ToolStripSeparator t_sep_Date;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_IsRemember;
    }
}
