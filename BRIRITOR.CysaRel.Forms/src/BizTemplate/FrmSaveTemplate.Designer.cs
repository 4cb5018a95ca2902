namespace BRIRITOR.CysaRel.Forms.BizTemplate
{
    partial class FrmSaveTemplate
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
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Remark = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_TemplateName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_OK = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_Remark);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.t_txt_TemplateName);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.RegionBorder;
            this.uGroupBox1.Location = new System.Drawing.Point(9, 44);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(391, 112);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "模板基本信息";
            // 
            // t_txt_Remark
            // 
            this.t_txt_Remark.BackColor = System.Drawing.Color.White;
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Remark.Location = new System.Drawing.Point(85, 50);
            this.t_txt_Remark.MaxLength = 200;
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.Name = "t_txt_Remark";
            this.t_txt_Remark.Size = new System.Drawing.Size(296, 57);
            this.t_txt_Remark.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(50, 53);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(29, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "备注";
            // 
            // t_txt_TemplateName
            // 
            this.t_txt_TemplateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(228)))), ((int)(((byte)(192)))));
            this.t_txt_TemplateName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_TemplateName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_TemplateName.GoToNextControlByEnter = true;
            this.t_txt_TemplateName.Location = new System.Drawing.Point(85, 20);
            this.t_txt_TemplateName.MaxLength = 50;
            this.t_txt_TemplateName.MustInput = true;
            this.t_txt_TemplateName.Name = "t_txt_TemplateName";
            this.t_txt_TemplateName.Size = new System.Drawing.Size(296, 21);
            this.t_txt_TemplateName.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(26, 24);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "模板名称";
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_OK.Location = new System.Drawing.Point(254, 163);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new System.Drawing.Size(65, 23);
            this.t_btn_OK.TabIndex = 5;
            this.t_btn_OK.Text = "确定(&O) ";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new System.EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(325, 163);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取消(&C) ";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // FrmSaveTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(414, 200);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.uGroupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSaveTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保存模板";
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private UStyle.UGroupBox uGroupBox1;
        private UStyle.UTextBox t_txt_TemplateName;
        private UStyle.ULabel uLabel1;
        private UStyle.ULabel uLabel2;
        private UStyle.UTextBox t_txt_Remark;
        private UStyle.UButton t_btn_OK;
        private UStyle.UButton t_btn_Cancel;

    }
}
