/*
 * Collects an account name and a password typed twice, then sends an account-apply request without
 * blocking the dialog. The Apply click validates the input, shows a wait panel, builds the request
 * model and hands AfterAccountOperator to the factory as the reply callback. That callback hides
 * the panel and reports the result. On a reply code starting with "00" it records the new account
 * locally and closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal class FrmAccountApply : BRIRITOR.UStyle.UBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private BRIRITOR.UStyle.UGroupBox t_grp_Account;
        private BRIRITOR.UStyle.ULabel uLabel1;
        private BRIRITOR.UStyle.UTextBox t_txt_RPassword;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UTextBox t_txt_Password;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_Account;
        private BRIRITOR.UStyle.UButton t_btn_Apply;
        private BRIRITOR.UStyle.UButton t_btn_Cancel;
        private BRIRITOR.UStyle.UProgressPanel t_pgp_Wait;

        #region 构造、析构函数
        public FrmAccountApply()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 事件
        private void t_btn_Apply_Click(object sender, EventArgs e)
        {
            // The group check runs first, so nothing further happens while IsEmptyValue reports
            // true.
            if (t_grp_Account.IsEmptyValue())
                return;

            // This is an exact, case-sensitive match. On a mismatch a warning is shown and no
            // request is sent.
            if (t_txt_Password.Text != t_txt_RPassword.Text)
            {
                UStyle.UMessageBox.Waring(Properties.Resources.H_284);
                return;
            }

            // Only AfterAccountOperator hides this panel again.
            t_pgp_Wait.Visible = true;

            Monitoring.Model.Account.MAccountApply model =
                new Monitoring.Model.Account.MAccountApply();
            model.SoftwareId = Monitoring.InitMonitoring.ServerInfo.SoftwareId;
            model.AccountName = t_txt_Account.Text;
            model.AccountPassword = t_txt_Password.Text;
            model.LocalUserId = UserPersonalize.UserInfo.UserId;
            model.UserName = UserPersonalize.UserInfo.UserName;

            Monitoring.AccountFactory factory = new BRIRITOR.Monitoring.AccountFactory();
            // The call returns without the result; the outcome arrives later through
            // AfterAccountOperator.
            factory.AccountApply(model,new Monitoring.CommResponseEventHandle( AfterAccountOperator));
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 当账号操作之后
        /// </summary>
        private void AfterAccountOperator(Monitoring.Model.FlowControl.MCommResponse model)
        {
            // Invoke runs the UI work on the form's thread. If the form is not created, the reply
            // is ignored and the dialog stays open.
            if (this.Created)
                this.Invoke(new BRIRITOR.Common.AnonymityEventHandle(delegate()
                {
                    t_pgp_Wait.Visible = false;

                    if (model.IsException)
                    {
                        UStyle.UMessageBox.Error(string.Format(Properties.Resources.H_288, model.ExceptionInfo.Message));
                    }
                    else
                    {
                        // Only the first two characters decide success. For example, "0012" counts
                        // as success, while "0100" goes to the error branch.
                        if (model.ResultCode.Substring(0, 2) == "00")
                        {
                            // Local records are updated before the confirmation is shown and the
                            // dialog closes with OK.
                            AfterApplySuccess();
                            UStyle.UMessageBox.Enter(model.ResultDesc);
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                            this.Close();
                        }
                        else
                        {
                            UStyle.UMessageBox.Error(string.Format(Properties.Resources.H_288, model.ResultDesc));
                        }
                    }

                }));
        }
        #endregion

        #region AfterApplySuccess
        /// <summary>
        /// Clears any cloud-user link held for the entered account name, stores the name on the
        /// current user, saves that user, and copies it into the user config.
        /// </summary>
        private void AfterApplySuccess()
        {
            BUserManage buserManage = new BUserManage();

            buserManage.ClearCloudUser(t_txt_Account.Text);
            UserPersonalize.UserInfo.CloudAccount = t_txt_Account.Text;
            buserManage.UpdateUser(UserPersonalize.UserInfo);
            UserPersonalize.UserConfig.AccountName = t_txt_Account.Text;
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The wait panel is added to Controls first, which puts it in front of the group box it
        /// overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_grp_Account = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_txt_RPassword = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_Account = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Apply = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pgp_Wait = new BRIRITOR.UStyle.UProgressPanel();
            this.t_grp_Account.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_Account
            // 
            this.t_grp_Account.CaptionTextFont = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_Account.Controls.Add(this.t_txt_RPassword);
            this.t_grp_Account.Controls.Add(this.uLabel3);
            this.t_grp_Account.Controls.Add(this.t_txt_Password);
            this.t_grp_Account.Controls.Add(this.uLabel2);
            this.t_grp_Account.Controls.Add(this.t_txt_Account);
            this.t_grp_Account.Controls.Add(this.uLabel1);
            this.t_grp_Account.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.t_grp_Account.Location = new System.Drawing.Point(13, 48);
            this.t_grp_Account.Name = "t_grp_Account";
            this.t_grp_Account.Size = new System.Drawing.Size(291, 109);
            this.t_grp_Account.TabIndex = 0;
            this.t_grp_Account.TabStop = false;
            this.t_grp_Account.Text = "";
            // 
            // t_txt_RPassword
            // 
            this.t_txt_RPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_RPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_RPassword.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_RPassword.Location = new System.Drawing.Point(82, 77);
            this.t_txt_RPassword.MustInput = true;
            this.t_txt_RPassword.Name = "t_txt_RPassword";
            this.t_txt_RPassword.PasswordChar = '*';
            this.t_txt_RPassword.Size = new System.Drawing.Size(181, 21);
            this.t_txt_RPassword.TabIndex = 5;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(23, 81);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 4;
            this.uLabel3.Text = "";
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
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
            this.uLabel2.Text = "";
            // 
            // t_txt_Account
            // 
            this.t_txt_Account.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_Account.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Account.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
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
            this.uLabel1.Text = "";
            // 
            // t_btn_Apply
            // 
            this.t_btn_Apply.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Apply.Location = new System.Drawing.Point(163, 166);
            this.t_btn_Apply.Name = "t_btn_Apply";
            this.t_btn_Apply.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Apply.TabIndex = 1;
            this.t_btn_Apply.Text = "";
            this.t_btn_Apply.UseVisualStyleBackColor = false;
            this.t_btn_Apply.Click += new System.EventHandler(this.t_btn_Apply_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.Location = new System.Drawing.Point(234, 166);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 2;
            this.t_btn_Cancel.Text = "";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_pgp_Wait
            // 
            this.t_pgp_Wait.AutoCenter = false;
            this.t_pgp_Wait.BackColor = System.Drawing.Color.White;
            this.t_pgp_Wait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pgp_Wait.Description = "";
            this.t_pgp_Wait.DescriptionFont = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.IsDisableParentControl = true;
            this.t_pgp_Wait.Location = new System.Drawing.Point(31, 75);
            this.t_pgp_Wait.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pgp_Wait.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pgp_Wait.Name = "t_pgp_Wait";
            this.t_pgp_Wait.Size = new System.Drawing.Size(260, 64);
            this.t_pgp_Wait.TabIndex = 6;
            this.t_pgp_Wait.Title = "";
            this.t_pgp_Wait.TitleFont = new System.Drawing.Font("", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pgp_Wait.Visible = false;
            // 
            // FrmAccountApply
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 203);
            this.Controls.Add(this.t_pgp_Wait);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Apply);
            this.Controls.Add(this.t_grp_Account);
            this.Name = "FrmAccountApply";
            this.Text = "";
            this.t_grp_Account.ResumeLayout(false);
            this.t_grp_Account.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
