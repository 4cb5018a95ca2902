namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    partial class FrmPersonInfo2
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uLabel7 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_CloudAccount = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_pb_HeadPortraits = new System.Windows.Forms.PictureBox();
            this.t_grp_UserInfo = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_Department = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_DataPopedom = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_txt_Role = new BRIRITOR.UStyle.UTextBox(this.components);
            this.t_btn_ModifyPw = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_ModifyHead = new BRIRITOR.UStyle.UButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_HeadPortraits)).BeginInit();
            this.t_grp_UserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(18, 132);
            this.uLabel7.Name = "uLabel7";
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 14;
            this.uLabel7.Text = "Role:";
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(18, 105);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 12;
            this.uLabel6.Text = "Data scope:";
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(18, 78);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(53, 12);
            this.uLabel5.TabIndex = 10;
            this.uLabel5.Text = "Department:";
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(77, 47);
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.ReadOnly = true;
            this.t_txt_UserName.Size = new System.Drawing.Size(222, 21);
            this.t_txt_UserName.TabIndex = 2;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(18, 50);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 3;
            this.uLabel2.Text = "User name:";
            // 
            // t_txt_CloudAccount
            // 
            this.t_txt_CloudAccount.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_CloudAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CloudAccount.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_CloudAccount.GoToNextControlByEnter = true;
            this.t_txt_CloudAccount.Location = new System.Drawing.Point(77, 20);
            this.t_txt_CloudAccount.MustInput = true;
            this.t_txt_CloudAccount.Name = "t_txt_CloudAccount";
            this.t_txt_CloudAccount.ReadOnly = true;
            this.t_txt_CloudAccount.Size = new System.Drawing.Size(163, 21);
            this.t_txt_CloudAccount.TabIndex = 0;
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(18, 24);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 1;
            this.uLabel1.Text = "Account:";
            // 
            // t_pb_HeadPortraits
            // 
            this.t_pb_HeadPortraits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pb_HeadPortraits.Cursor = System.Windows.Forms.Cursors.Default;
            this.t_pb_HeadPortraits.Location = new System.Drawing.Point(320, 20);
            this.t_pb_HeadPortraits.Name = "t_pb_HeadPortraits";
            this.t_pb_HeadPortraits.Size = new System.Drawing.Size(96, 96);
            this.t_pb_HeadPortraits.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.t_pb_HeadPortraits.TabIndex = 0;
            this.t_pb_HeadPortraits.TabStop = false;
            // 
            // t_grp_UserInfo
            // 
            this.t_grp_UserInfo.CaptionTextFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_UserInfo.Controls.Add(this.t_txt_Department);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_DataPopedom);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_Role);
            this.t_grp_UserInfo.Controls.Add(this.uLabel7);
            this.t_grp_UserInfo.Controls.Add(this.uLabel6);
            this.t_grp_UserInfo.Controls.Add(this.uLabel5);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserName);
            this.t_grp_UserInfo.Controls.Add(this.uLabel2);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_CloudAccount);
            this.t_grp_UserInfo.Controls.Add(this.uLabel1);
            this.t_grp_UserInfo.Controls.Add(this.t_pb_HeadPortraits);
            this.t_grp_UserInfo.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grp_UserInfo.Location = new System.Drawing.Point(14, 38);
            this.t_grp_UserInfo.Name = "t_grp_UserInfo";
            this.t_grp_UserInfo.Size = new System.Drawing.Size(427, 160);
            this.t_grp_UserInfo.TabIndex = 19;
            this.t_grp_UserInfo.TabStop = false;
            // 
            // t_txt_Department
            // 
            this.t_txt_Department.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Department.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Department.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Department.GoToNextControlByEnter = true;
            this.t_txt_Department.Location = new System.Drawing.Point(77, 76);
            this.t_txt_Department.MustInput = true;
            this.t_txt_Department.Name = "t_txt_Department";
            this.t_txt_Department.ReadOnly = true;
            this.t_txt_Department.Size = new System.Drawing.Size(222, 21);
            this.t_txt_Department.TabIndex = 3;
            // 
            // t_txt_DataPopedom
            // 
            this.t_txt_DataPopedom.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_DataPopedom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_DataPopedom.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_DataPopedom.GoToNextControlByEnter = true;
            this.t_txt_DataPopedom.Location = new System.Drawing.Point(77, 103);
            this.t_txt_DataPopedom.MustInput = true;
            this.t_txt_DataPopedom.Name = "t_txt_DataPopedom";
            this.t_txt_DataPopedom.ReadOnly = true;
            this.t_txt_DataPopedom.Size = new System.Drawing.Size(222, 21);
            this.t_txt_DataPopedom.TabIndex = 4;
            // 
            // t_txt_Role
            // 
            this.t_txt_Role.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_Role.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Role.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Role.GoToNextControlByEnter = true;
            this.t_txt_Role.Location = new System.Drawing.Point(77, 130);
            this.t_txt_Role.MustInput = true;
            this.t_txt_Role.Name = "t_txt_Role";
            this.t_txt_Role.ReadOnly = true;
            this.t_txt_Role.Size = new System.Drawing.Size(222, 21);
            this.t_txt_Role.TabIndex = 5;
            // 
            // t_btn_ModifyPw
            // 
            this.t_btn_ModifyPw.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_ModifyPw.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_ModifyPw.Location = new System.Drawing.Point(285, 204);
            this.t_btn_ModifyPw.Name = "t_btn_ModifyPw";
            this.t_btn_ModifyPw.Size = new System.Drawing.Size(75, 23);
            this.t_btn_ModifyPw.TabIndex = 20;
            this.t_btn_ModifyPw.Text = "Change password";
            this.t_btn_ModifyPw.UseVisualStyleBackColor = false;
            this.t_btn_ModifyPw.Click += new System.EventHandler(this.t_btn_ModifyPw_Click);
            // 
            // t_btn_ModifyHead
            // 
            this.t_btn_ModifyHead.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_ModifyHead.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_ModifyHead.Location = new System.Drawing.Point(366, 204);
            this.t_btn_ModifyHead.Name = "t_btn_ModifyHead";
            this.t_btn_ModifyHead.Size = new System.Drawing.Size(75, 23);
            this.t_btn_ModifyHead.TabIndex = 21;
            this.t_btn_ModifyHead.Text = "Change portrait";
            this.t_btn_ModifyHead.UseVisualStyleBackColor = false;
            this.t_btn_ModifyHead.Click += new System.EventHandler(this.t_btn_ModifyHead_Click);
            // 
            // FrmPersonInfo2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 240);
            this.Controls.Add(this.t_btn_ModifyHead);
            this.Controls.Add(this.t_btn_ModifyPw);
            this.Controls.Add(this.t_grp_UserInfo);
            this.Name = "FrmPersonInfo2";
            this.Text = "Personal information";
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_HeadPortraits)).EndInit();
            this.t_grp_UserInfo.ResumeLayout(false);
            this.t_grp_UserInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        private BRIRITOR.UStyle.ULabel uLabel7;
        private BRIRITOR.UStyle.ULabel uLabel6;
        private BRIRITOR.UStyle.ULabel uLabel5;
        private BRIRITOR.UStyle.UTextBox t_txt_UserName;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_CloudAccount;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private System.Windows.Forms.PictureBox t_pb_HeadPortraits;
        private BRIRITOR.UStyle.UGroupBox t_grp_UserInfo;
        private BRIRITOR.UStyle.UTextBox t_txt_Department;
        private BRIRITOR.UStyle.UTextBox t_txt_DataPopedom;
        private BRIRITOR.UStyle.UTextBox t_txt_Role;
        private BRIRITOR.UStyle.UButton t_btn_ModifyPw;
        private BRIRITOR.UStyle.UButton t_btn_ModifyHead;
    }
}
