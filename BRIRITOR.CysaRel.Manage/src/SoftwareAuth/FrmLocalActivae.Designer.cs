namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    partial class FrmLocalActivae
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
            this.uGroupBox1 = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_MachineCode = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Select = new BRIRITOR.UStyle.UButton(this.components);
            this.t_txt_CertPath = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Activate = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_ofd_Cert = new System.Windows.Forms.OpenFileDialog();
            this.uGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_txt_MachineCode);
            this.uGroupBox1.Controls.Add(this.uLabel2);
            this.uGroupBox1.Controls.Add(this.t_btn_Select);
            this.uGroupBox1.Controls.Add(this.t_txt_CertPath);
            this.uGroupBox1.Controls.Add(this.uLabel1);
            this.uGroupBox1.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.OnlyTitle;
            this.uGroupBox1.Location = new System.Drawing.Point(15, 51);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new System.Drawing.Size(485, 116);
            this.uGroupBox1.TabIndex = 0;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "Activation";
            // 
            // t_txt_MachineCode
            // 
            this.t_txt_MachineCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_MachineCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_MachineCode.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_MachineCode.Location = new System.Drawing.Point(81, 20);
            this.t_txt_MachineCode.Name = "t_txt_MachineCode";
            this.t_txt_MachineCode.ReadOnly = true;
            this.t_txt_MachineCode.Size = new System.Drawing.Size(398, 21);
            this.t_txt_MachineCode.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(34, 29);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(41, 12);
            this.uLabel2.TabIndex = 3;
            this.uLabel2.Text = "Machine code:";
            // 
            // t_btn_Select
            // 
            this.t_btn_Select.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Select.Location = new System.Drawing.Point(404, 74);
            this.t_btn_Select.Name = "t_btn_Select";
            this.t_btn_Select.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Select.TabIndex = 7;
            this.t_btn_Select.Text = "Select...";
            this.t_btn_Select.UseVisualStyleBackColor = false;
            this.t_btn_Select.Click += new System.EventHandler(this.t_btn_Select_Click);
            // 
            // t_txt_CertPath
            // 
            this.t_txt_CertPath.BackColor = System.Drawing.Color.White;
            this.t_txt_CertPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CertPath.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_CertPath.Location = new System.Drawing.Point(81, 47);
            this.t_txt_CertPath.Name = "t_txt_CertPath";
            this.t_txt_CertPath.ReadOnly = true;
            this.t_txt_CertPath.ReadOnlyColor = BRIRITOR.UStyle.Model.ReadOnlyColors.Unchanged;
            this.t_txt_CertPath.Size = new System.Drawing.Size(398, 21);
            this.t_txt_CertPath.TabIndex = 5;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(22, 56);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "Cert file:";
            // 
            // t_btn_Activate
            // 
            this.t_btn_Activate.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Activate.Location = new System.Drawing.Point(338, 173);
            this.t_btn_Activate.Name = "t_btn_Activate";
            this.t_btn_Activate.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Activate.TabIndex = 3;
            this.t_btn_Activate.Text = "Activate";
            this.t_btn_Activate.UseVisualStyleBackColor = false;
            this.t_btn_Activate.Click += new System.EventHandler(this.t_btn_Activate_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(419, 173);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "Cancel";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_ofd_Cert
            // 
            this.t_ofd_Cert.DefaultExt = "cert";
            this.t_ofd_Cert.Filter = "Cert files (*.*)|*.*";
            // 
            // FrmLocalActivae
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 218);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Activate);
            this.Controls.Add(this.uGroupBox1);
            this.Name = "FrmLocalActivae";
            this.Text = "Software activation";
            this.Load += new System.EventHandler(this.FrmLocalActivae_Load);
            this.uGroupBox1.ResumeLayout(false);
            this.uGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox uGroupBox1;
        private BRIRITOR.UStyle.UButton t_btn_Select;
        private BRIRITOR.UStyle.UTextBox t_txt_CertPath;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UButton t_btn_Activate;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UTextBox t_txt_MachineCode;
        private BRIRITOR.UStyle.ULabel uLabel2;
    }
}
