namespace BRIRITOR.CysaRel.Manage
{
    partial class FrmSysAdmLogin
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_MachineCode = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.uGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_Password);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.t_txt_MachineCode);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.uGroupBox1.Location = new System.Drawing.Point(6, 42);
            this.uGroupBox1.Name = "";
            this.uGroupBox1.Size = new System.Drawing.Size(368, 92);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "";
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.White;
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_Password.Location = new System.Drawing.Point(85, 49);
            this.t_txt_Password.Name = "";
            this.t_txt_Password.Size = new System.Drawing.Size(240, 21);
            this.t_txt_Password.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(26, 58);
            this.uLabel2.Name = "";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "";
            // 
            // t_txt_MachineCode
            // 
            this.t_txt_MachineCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_MachineCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_MachineCode.DoubleByteControlMode = default(BRIRITOR.UStyle.Model.DoubleByteControlModes);
            this.t_txt_MachineCode.Location = new System.Drawing.Point(85, 22);
            this.t_txt_MachineCode.Name = "";
            this.t_txt_MachineCode.ReadOnly = true;
            this.t_txt_MachineCode.Size = new System.Drawing.Size(240, 21);
            this.t_txt_MachineCode.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(26, 31);
            this.uLabel1.Name = "";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "";
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Enter.Location = new System.Drawing.Point(205, 140);
            this.t_btn_Enter.Name = "";
            this.t_btn_Enter.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Enter.TabIndex = 1;
            this.t_btn_Enter.Text = "";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Cancel.Location = new System.Drawing.Point(286, 140);
            this.t_btn_Cancel.Name = "";
            this.t_btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Cancel.TabIndex = 2;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // FrmSysAdmLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(380, 180);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.uGroupBox1);
            this.Name = "";
            this.Padding = new System.Windows.Forms.Padding(6, 42, 6, 6);
            this.Text = "";
            this.Load += new System.EventHandler(this.FrmSysAdmLogin_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UTextBox t_txt_Password;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_MachineCode;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UButton t_btn_Enter;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
    }
}
