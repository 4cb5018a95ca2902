namespace BRIRITOR.UStyle.PaginationEx
{
    partial class UPaginationOptionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_gb_DataMode = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_ra_AllRecord = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_num_PageMaxRecord = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_ra_Pagination = new BRIRITOR.UStyle.URadioButton(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_num_TopMaxRecord = new BRIRITOR.UStyle.UNumericUpDown(this.components);
            this.t_ra_TopRecord = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_gb_Statistics = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_ra_StatistAll = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_ra_StatistCurrent = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_gb_DataMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_PageMaxRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_TopMaxRecord)).BeginInit();
            this.t_gb_Statistics.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gb_DataMode
            // 
            this.t_gb_DataMode.BackColor = System.Drawing.Color.Transparent;
            this.t_gb_DataMode.CaptionRightSpace = 5;
            this.t_gb_DataMode.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_DataMode.Controls.Add(this.t_ra_AllRecord);
            this.t_gb_DataMode.Controls.Add(this.t_num_PageMaxRecord);
            this.t_gb_DataMode.Controls.Add(this.uLabel2);
            this.t_gb_DataMode.Controls.Add(this.t_ra_Pagination);
            this.t_gb_DataMode.Controls.Add(this.uLabel1);
            this.t_gb_DataMode.Controls.Add(this.t_num_TopMaxRecord);
            this.t_gb_DataMode.Controls.Add(this.t_ra_TopRecord);
            this.t_gb_DataMode.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_DataMode.Location = new System.Drawing.Point(12, 47);
            this.t_gb_DataMode.Name = "t_gb_DataMode";
            this.t_gb_DataMode.Size = new System.Drawing.Size(340, 100);
            this.t_gb_DataMode.TabIndex = 0;
            this.t_gb_DataMode.TabStop = false;
            this.t_gb_DataMode.Text = "数据收集方式";
            // 
            // t_ra_AllRecord
            // 
            this.t_ra_AllRecord.AutoSize = true;
            this.t_ra_AllRecord.BackColor = System.Drawing.Color.Transparent;
            this.t_ra_AllRecord.Location = new System.Drawing.Point(43, 75);
            this.t_ra_AllRecord.Name = "t_ra_AllRecord";
            this.t_ra_AllRecord.Size = new System.Drawing.Size(95, 16);
            this.t_ra_AllRecord.TabIndex = 5;
            this.t_ra_AllRecord.TabStop = true;
            this.t_ra_AllRecord.Text = "按所有记录";
            this.t_ra_AllRecord.UseVisualStyleBackColor = false;
            // 
            // t_num_PageMaxRecord
            // 
            this.t_num_PageMaxRecord.BackColor = System.Drawing.Color.White;
            this.t_num_PageMaxRecord.Location = new System.Drawing.Point(250, 47);
            this.t_num_PageMaxRecord.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.t_num_PageMaxRecord.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.t_num_PageMaxRecord.Name = "t_num_PageMaxRecord";
            this.t_num_PageMaxRecord.Size = new System.Drawing.Size(67, 21);
            this.t_num_PageMaxRecord.TabIndex = 11;
            this.t_num_PageMaxRecord.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.t_num_PageMaxRecord.Enter += new System.EventHandler(this.t_num_PageMaxRecord_Enter);
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(155, 51);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(89, 12);
            this.uLabel2.TabIndex = 1;
            this.uLabel2.Text = "记录/次，读取";
            // 
            // t_ra_Pagination
            // 
            this.t_ra_Pagination.AutoSize = true;
            this.t_ra_Pagination.BackColor = System.Drawing.Color.Transparent;
            this.t_ra_Pagination.Location = new System.Drawing.Point(43, 49);
            this.t_ra_Pagination.Name = "t_ra_Pagination";
            this.t_ra_Pagination.Size = new System.Drawing.Size(95, 16);
            this.t_ra_Pagination.TabIndex = 3;
            this.t_ra_Pagination.TabStop = true;
            this.t_ra_Pagination.Text = "按页数据量";
            this.t_ra_Pagination.UseVisualStyleBackColor = false;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(193, 26);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(41, 12);
            this.uLabel1.TabIndex = 2;
            this.uLabel1.Text = "条记录";
            // 
            // t_num_TopMaxRecord
            // 
            this.t_num_TopMaxRecord.BackColor = System.Drawing.Color.White;
            this.t_num_TopMaxRecord.Location = new System.Drawing.Point(118, 22);
            this.t_num_TopMaxRecord.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.t_num_TopMaxRecord.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.t_num_TopMaxRecord.Name = "t_num_TopMaxRecord";
            this.t_num_TopMaxRecord.Size = new System.Drawing.Size(67, 21);
            this.t_num_TopMaxRecord.TabIndex = 10;
            this.t_num_TopMaxRecord.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.t_num_TopMaxRecord.Enter += new System.EventHandler(this.t_num_TopMaxRecord_Enter);
            // 
            // t_ra_TopRecord
            // 
            this.t_ra_TopRecord.AutoSize = true;
            this.t_ra_TopRecord.BackColor = System.Drawing.Color.Transparent;
            this.t_ra_TopRecord.Location = new System.Drawing.Point(43, 24);
            this.t_ra_TopRecord.Name = "t_ra_TopRecord";
            this.t_ra_TopRecord.Size = new System.Drawing.Size(71, 16);
            this.t_ra_TopRecord.TabIndex = 0;
            this.t_ra_TopRecord.TabStop = true;
            this.t_ra_TopRecord.Text = "按前面";
            this.t_ra_TopRecord.UseVisualStyleBackColor = false;
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(214, 219);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 1;
            this.t_btn_OK.Text = "确定";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(285, 219);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 2;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_gb_Statistics
            // 
            this.t_gb_Statistics.BackColor = System.Drawing.Color.Transparent;
            this.t_gb_Statistics.CaptionRightSpace = 5;
            this.t_gb_Statistics.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gb_Statistics.Controls.Add(this.t_ra_StatistAll);
            this.t_gb_Statistics.Controls.Add(this.t_ra_StatistCurrent);
            this.t_gb_Statistics.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gb_Statistics.Location = new System.Drawing.Point(12, 155);
            this.t_gb_Statistics.Name = "t_gb_Statistics";
            this.t_gb_Statistics.Size = new System.Drawing.Size(340, 49);
            this.t_gb_Statistics.TabIndex = 3;
            this.t_gb_Statistics.TabStop = false;
            this.t_gb_Statistics.Text = "结果汇总方式";
            // 
            // t_ra_StatistAll
            // 
            this.t_ra_StatistAll.AutoSize = true;
            this.t_ra_StatistAll.BackColor = System.Drawing.Color.Transparent;
            this.t_ra_StatistAll.Location = new System.Drawing.Point(157, 25);
            this.t_ra_StatistAll.Name = "t_ra_StatistAll";
            this.t_ra_StatistAll.Size = new System.Drawing.Size(95, 16);
            this.t_ra_StatistAll.TabIndex = 2;
            this.t_ra_StatistAll.TabStop = true;
            this.t_ra_StatistAll.Text = "汇总所有页";
            this.t_ra_StatistAll.UseVisualStyleBackColor = false;
            // 
            // t_ra_StatistCurrent
            // 
            this.t_ra_StatistCurrent.AutoSize = true;
            this.t_ra_StatistCurrent.BackColor = System.Drawing.Color.Transparent;
            this.t_ra_StatistCurrent.Location = new System.Drawing.Point(43, 25);
            this.t_ra_StatistCurrent.Name = "t_ra_StatistCurrent";
            this.t_ra_StatistCurrent.Size = new System.Drawing.Size(95, 16);
            this.t_ra_StatistCurrent.TabIndex = 1;
            this.t_ra_StatistCurrent.TabStop = true;
            this.t_ra_StatistCurrent.Text = "汇总当前页";
            this.t_ra_StatistCurrent.UseVisualStyleBackColor = false;
            // 
            // UPaginationOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(368, 256);
            this.Controls.Add(this.t_gb_Statistics);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_gb_DataMode);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UPaginationOptionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "分页参数";
            this.Load += new System.EventHandler(this.UPaginationOptionForm_Load);
            this.t_gb_DataMode.ResumeLayout(false);
            this.t_gb_DataMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_PageMaxRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_num_TopMaxRecord)).EndInit();
            this.t_gb_Statistics.ResumeLayout(false);
            this.t_gb_Statistics.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private BRIRITOR.UStyle.UGroupBox t_gb_DataMode;
        private BRIRITOR.UStyle.URadioButton t_ra_TopRecord;
        private BRIRITOR.UStyle.UNumericUpDown t_num_TopMaxRecord;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.URadioButton t_ra_Pagination;
        private BRIRITOR.UStyle.URadioButton t_ra_AllRecord;
        private BRIRITOR.UStyle.UNumericUpDown t_num_PageMaxRecord;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UButton t_btn_OK;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UGroupBox t_gb_Statistics;
        private BRIRITOR.UStyle.URadioButton t_ra_StatistCurrent;
        private BRIRITOR.UStyle.URadioButton t_ra_StatistAll;

    }
}
