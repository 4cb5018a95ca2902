namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    partial class FrmAccountAuthorize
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
            this.t_grp_Account = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_Account = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Authorize = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pgp_Wait = new BRIRITOR.UStyle.UProgressPanel();
            this.t_grp_Account.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_Account
            // 
            this.t_grp_Account.CaptionTextFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_Account.Controls.Add(this.t_txt_Password);
            this.t_grp_Account.Controls.Add(this.uLabel2);
            this.t_grp_Account.Controls.Add(this.t_txt_Account);
            this.t_grp_Account.Controls.Add(this.uLabel1);
            this.t_grp_Account.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grp_Account.Location = new System.Drawing.Point(11, 45);
            this.t_grp_Account.Name = "t_grp_Account";
            this.t_grp_Account.Size = new System.Drawing.Size(291, 83);
            this.t_grp_Account.TabIndex = 1;
            this.t_grp_Account.TabStop = false;
            this.t_grp_Account.Text = "授权账号";
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.DisAllow;
            this.t_txt_Password.Location = new System.Drawing.Point(82, 50);
            this.t_txt_Password.MustInput = true;
            this.t_txt_Password.Name = "t_txt_Password";
            this.t_txt_Password.PasswordChar = '*';
            this.t_txt_Password.Size = new System.Drawing.Size(181, 21);
            this.t_txt_Password.TabIndex = 3;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(23, 54);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 2;
            this.uLabel2.Text = "授权密码";
            // 
            // t_txt_Account
            // 
            this.t_txt_Account.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_Account.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Account.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.DisAllow;
            this.t_txt_Account.Location = new System.Drawing.Point(82, 23);
            this.t_txt_Account.MustInput = true;
            this.t_txt_Account.Name = "t_txt_Account";
            this.t_txt_Account.Size = new System.Drawing.Size(181, 21);
            this.t_txt_Account.TabIndex = 1;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(23, 27);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "授权账号";
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(233, 137);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 4;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Authorize
            // 
            this.t_btn_Authorize.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Authorize.Location = new System.Drawing.Point(162, 137);
            this.t_btn_Authorize.Name = "t_btn_Authorize";
            this.t_btn_Authorize.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Authorize.TabIndex = 3;
            this.t_btn_Authorize.Text = "授权";
            this.t_btn_Authorize.UseVisualStyleBackColor = false;
            this.t_btn_Authorize.Click += new System.EventHandler(this.t_btn_Authorize_Click);
            // 
            // t_pgp_Wait
            // 
            this.t_pgp_Wait.BackColor = System.Drawing.Color.White;
            this.t_pgp_Wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pgp_Wait.Description = "正在验证账号，请等待......";
            this.t_pgp_Wait.DescriptionFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Location = new System.Drawing.Point(26, 65);
            this.t_pgp_Wait.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pgp_Wait.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pgp_Wait.Name = "t_pgp_Wait";
            this.t_pgp_Wait.Size = new System.Drawing.Size(260, 64);
            this.t_pgp_Wait.TabIndex = 8;
            this.t_pgp_Wait.Title = "";
            this.t_pgp_Wait.TitleFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Visible = false;
            // 
            // FrmAccountAuthorize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 177);
            this.Controls.Add(this.t_pgp_Wait);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Authorize);
            this.Controls.Add(this.t_grp_Account);
            this.Name = "FrmAccountAuthorize";
            this.Text = "故障预警服务授权";
            this.t_grp_Account.ResumeLayout(false);
            this.t_grp_Account.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BRIRITOR.UStyle.UGroupBox t_grp_Account;
        private BRIRITOR.UStyle.UTextBox t_txt_Password;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_Account;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UButton t_btn_Authorize;
        private BRIRITOR.UStyle.UProgressPanel t_pgp_Wait;
    }
}
