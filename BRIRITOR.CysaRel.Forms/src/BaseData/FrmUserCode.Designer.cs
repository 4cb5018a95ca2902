namespace BRIRITOR.CysaRel.Forms.BaseData
{
    partial class FrmUserCode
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
            this.t_grp_BaseInfo = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_tlp_BaseInfo = new BRIRITOR.UStyle.UTableLayoutPanel(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_grp_BaseInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_BaseInfo
            // 
            this.t_grp_BaseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.t_grp_BaseInfo.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_BaseInfo.Controls.Add(this.t_tlp_BaseInfo);
            this.t_grp_BaseInfo.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
            this.t_grp_BaseInfo.Location = new System.Drawing.Point(11, 44);
            this.t_grp_BaseInfo.Name = "t_grp_BaseInfo";
            this.t_grp_BaseInfo.Size = new System.Drawing.Size(378, 354);
            this.t_grp_BaseInfo.TabIndex = 0;
            this.t_grp_BaseInfo.TabStop = false;
            this.t_grp_BaseInfo.Text = "基础信息";
            // 
            // t_tlp_BaseInfo
            // 
            this.t_tlp_BaseInfo.ColumnCount = 2;
            this.t_tlp_BaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.t_tlp_BaseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.t_tlp_BaseInfo.Location = new System.Drawing.Point(21, 18);
            this.t_tlp_BaseInfo.Name = "t_tlp_BaseInfo";
            this.t_tlp_BaseInfo.RowCount = 1;
            this.t_tlp_BaseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.t_tlp_BaseInfo.Size = new System.Drawing.Size(346, 248);
            this.t_tlp_BaseInfo.TabIndex = 0;
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_OK.Location = new System.Drawing.Point(240, 423);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 1;
            this.t_btn_OK.Text = "确定(&S)";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(311, 423);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 2;
            this.t_btn_Cancel.Text = "取消(&C)";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // FrmUserCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 460);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_grp_BaseInfo);
            this.Name = "FrmUserCode";
            this.Text = "基础编码";
            this.Load += new System.EventHandler(this.FrmUserCode_Load);
            this.t_grp_BaseInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox t_grp_BaseInfo;
        private BRIRITOR.UStyle.UButton t_btn_OK;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UTableLayoutPanel t_tlp_BaseInfo;
    }
}
