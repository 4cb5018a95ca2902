/*
 * Lets the current user change their password, either locally through BUserManage or, for a cloud
 * account, remotely through AccountFactory. Load chooses the mode and fills the account box. The
 * Change button checks the inputs and then takes one of two paths. The local path finishes at
 * once. The remote path finishes in the AfterAccountOperator callback. Both paths end in
 * SetPasswordChanged and close the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.Account;
using System.Runtime.CompilerServices;
using BRIRITOR.CysaRel.AuthInfo;
using System.Drawing;
using BRIRITOR.ClientUpdate;
using BRIRITOR.Common;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
	internal class FrmChangePassword : UBaseForm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmChangePassword()
		{
			this.components = null;
			this.InitializeComponent();
			// Taken once at construction; the remote path reads its UserId and writes its
			// ModifySign.
			this.m_CurrentUser = UserPersonalize.UserInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FrmChangePassword_Load(object sender, EventArgs e)
		{
			try
			{
				// Created only here, so both change paths depend on Load having run.
				this.m_UserManager = new BUserManage();
				// When the current-password box is read-only, neither the account name nor
				// m_IsCloudAccount is set here, so the flag keeps its default false.
				if (!this.t_txt_Password.ReadOnly)
				{
					// Account info, when present, decides cloud or local and the shown name;
					// otherwise the local user account is shown and local mode is used.
					if (InitMonitoring.AccountInfo != null)
					{
						this.m_IsCloudAccount = InitMonitoring.AccountInfo.IsCloudAccount;
						this.t_txt_Account.Text = InitMonitoring.AccountInfo.AccountName;
					}
					else
					{
						this.m_IsCloudAccount = false;
						this.t_txt_Account.Text = this.m_CurrentUser.UserAccount;
					}
				}
			}
			catch (Exception ex)
			{
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Change_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing happens while the group reports empty values.
				if (!this.t_grp_Account.IsEmptyValue(false))
				{
					// The two new-password boxes must match exactly; on a mismatch the dialog
					// warns and sends nothing.
					if (this.t_txt_NewPass.Text != this.t_txt_RNewPass.Text)
					{
						UMessageBox.Waring(Resources.H_284, DialogSizes.Standard);
					}
					else
					{
						bool isCloudAccount = this.m_IsCloudAccount;
						if (isCloudAccount)
						{
							// The wait panel is shown only for the remote path; the callback hides
							// it, or the catch below does if the request throws.
							this.t_pgp_Wait.Visible = true;
							this.ModifyRemotePassword();
						}
						else
						{
							this.ModifyLocalUserPassword();
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.t_pgp_Wait.Visible = false;
				UMessageBox.Exception(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void t_btn_Cancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ModifyLocalUserPassword()
		{
			// On failure the dialog stays open and focus returns to the current-password box so it
			// can be retyped.
			if (!this.m_UserManager.ModifyLocalUserPassword(this.t_txt_Password.Text, this.t_txt_NewPass.Text))
			{
				UMessageBox.Waring(Resources.H_332, DialogSizes.Standard);
				this.t_txt_Password.Focus();
			}
			else
			{
				UMessageBox.Enter(Resources.H_331, DialogSizes.Standard);
				this.SetPasswordChanged(this.t_txt_NewPass.Text);
				base.DialogResult = DialogResult.OK;
				base.Close();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ModifyRemotePassword()
		{
			// A fresh sign is made for each attempt and is copied to the current user only after
			// the server accepts the change.
			this.m_ModifySign = LocalCodeManage.CreateUUID();
			MAccountUpdate model = new MAccountUpdate
			{
				AccountName = this.t_txt_Account.Text,
				AccountPassword = this.t_txt_Password.Text,
				NewPassword = this.t_txt_NewPass.Text,
				LocalUserId = this.m_CurrentUser.UserId,
				ModifySign = this.m_ModifySign
			};
			bool readOnly = this.t_txt_Password.ReadOnly;
			// A read-only current-password box selects Password_LoginPassword; an editable one
			// selects LoginPassword.
			if (readOnly)
			{
				model.UpdateType = UpdateTypes.Password_LoginPassword;
			}
			else
			{
				model.UpdateType = UpdateTypes.LoginPassword;
			}
			AccountFactory accountFactory = new AccountFactory();
			// The outcome arrives later through AfterAccountOperator.
			accountFactory.UpdateAccount(model, new CommResponseEventHandle(this.AfterAccountOperator));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AfterAccountOperator(MCommResponse model)
		{
			// If the form is no longer created, the result is dropped; otherwise Invoke runs the
			// handling on the UI thread.
			bool created = base.Created;
			if (created)
			{
				base.Invoke(new AnonymityEventHandle(delegate()
				{
					this.t_pgp_Wait.Visible = false;
					bool isException = model.IsException;
					if (isException)
					{
						UMessageBox.Exception(model.ExceptionInfo);
					}
					else
					{
						// Success is judged only by the first two characters of ResultCode; any
						// other code shows ResultDesc in an error.
						if (model.ResultCode.Substring(0, 2) == EncryptedStrings.Get(22998))
						{
							this.m_CurrentUser.ModifySign = this.m_ModifySign;
							// The local store then either takes the full password change or, when
							// sync is off and the current password was editable, only a
							// login-cache update.
							bool syncLocalPassword = ManageConfig.SyncLocalPassword;
							if (syncLocalPassword)
							{
								this.m_UserManager.ModifyLocalUserPassword(this.t_txt_Password.Text, this.t_txt_NewPass.Text);
							}
							else
							{
								if (!this.t_txt_Password.ReadOnly)
								{
									this.m_UserManager.UpdateLoginCachePassword(this.t_txt_NewPass.Text);
								}
							}
							this.m_UserManager.UpdateModifySign(this.m_CurrentUser);
							UMessageBox.Enter(Resources.H_331, DialogSizes.Standard);
							this.SetPasswordChanged(this.t_txt_NewPass.Text);
							base.DialogResult = DialogResult.OK;
							base.Close();
						}
						else
						{
							UMessageBox.Error(string.Format(Resources.H_286, model.ResultDesc), DialogSizes.Standard);
						}
					}
				}));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetPasswordChanged(string newPassword)
		{
			// Raised only when a handler exists; the name comes from UserPersonalize.UserInfo at
			// call time, not from the account box.
			if (FormManage.AfterPasswordChanged != null)
			{
				MLoginAccount mLoginAccount = new MLoginAccount();
				mLoginAccount.AccountName = UserPersonalize.UserInfo.UserAccount;
				mLoginAccount.AccountPassword = newPassword;
				mLoginAccount.IsCloud = this.m_IsCloudAccount;
				FormManage.AfterPasswordChanged(mLoginAccount);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// t_pgp_Wait is added to Controls first, so it draws above the group box when shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.t_grp_Account = new UGroupBox(this.components);
			this.t_txt_RNewPass = new UTextBox(this.components);
			this.uLabel4 = new ULabel(this.components);
			this.t_txt_NewPass = new UTextBox(this.components);
			this.uLabel3 = new ULabel(this.components);
			this.t_txt_Password = new UTextBox(this.components);
			this.uLabel2 = new ULabel(this.components);
			this.t_txt_Account = new UTextBox(this.components);
			this.uLabel1 = new ULabel(this.components);
			this.t_btn_Cancel = new UButton(this.components);
			this.t_btn_Change = new UButton(this.components);
			this.t_pgp_Wait = new UProgressPanel();
			this.t_grp_Account.SuspendLayout();
			base.SuspendLayout();
			this.t_grp_Account.CaptionTextFont = new Font(EncryptedStrings.Get(556), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			this.t_grp_Account.Controls.Add(this.t_txt_RNewPass);
			this.t_grp_Account.Controls.Add(this.uLabel4);
			this.t_grp_Account.Controls.Add(this.t_txt_NewPass);
			this.t_grp_Account.Controls.Add(this.uLabel3);
			this.t_grp_Account.Controls.Add(this.t_txt_Password);
			this.t_grp_Account.Controls.Add(this.uLabel2);
			this.t_grp_Account.Controls.Add(this.t_txt_Account);
			this.t_grp_Account.Controls.Add(this.uLabel1);
			this.t_grp_Account.DrawType = UGroupBoxDrawTypes.LineBorder;
			this.t_grp_Account.Location = new Point(12, 41);
			this.t_grp_Account.Name = EncryptedStrings.Get(9046);
			this.t_grp_Account.Size = new Size(319, 134);
			this.t_grp_Account.TabIndex = 2;
			this.t_grp_Account.TabStop = false;
			this.t_txt_RNewPass.BackColor = Color.FromArgb(205, 235, 205);
			this.t_txt_RNewPass.BorderStyle = BorderStyle.FixedSingle;
			this.t_txt_RNewPass.DoubleByteControlMode = DoubleByteControlModes.DisAllow;
			this.t_txt_RNewPass.GoToNextControlByEnter = true;
			this.t_txt_RNewPass.Location = new Point(82, 105);
			this.t_txt_RNewPass.MustInput = true;
			this.t_txt_RNewPass.Name = EncryptedStrings.Get(9872);
			this.t_txt_RNewPass.PasswordChar = '*';
			this.t_txt_RNewPass.Size = new Size(206, 21);
			this.t_txt_RNewPass.TabIndex = 7;
			this.uLabel4.AutoSize = true;
			this.uLabel4.BackColor = Color.Transparent;
			this.uLabel4.Location = new Point(23, 113);
			this.uLabel4.Name = EncryptedStrings.Get(9904);
			this.uLabel4.Size = new Size(53, 12);
			this.uLabel4.TabIndex = 6;
			this.uLabel4.Text = EncryptedStrings.Get(9922);
			this.t_txt_NewPass.BackColor = Color.FromArgb(205, 235, 205);
			this.t_txt_NewPass.BorderStyle = BorderStyle.FixedSingle;
			this.t_txt_NewPass.DoubleByteControlMode = DoubleByteControlModes.DisAllow;
			this.t_txt_NewPass.GoToNextControlByEnter = true;
			this.t_txt_NewPass.Location = new Point(82, 77);
			this.t_txt_NewPass.MustInput = true;
			this.t_txt_NewPass.Name = EncryptedStrings.Get(9934);
			this.t_txt_NewPass.PasswordChar = '*';
			this.t_txt_NewPass.Size = new Size(206, 21);
			this.t_txt_NewPass.TabIndex = 5;
			this.uLabel3.AutoSize = true;
			this.uLabel3.BackColor = Color.Transparent;
			this.uLabel3.Location = new Point(23, 86);
			this.uLabel3.Name = EncryptedStrings.Get(9122);
			this.uLabel3.Size = new Size(53, 12);
			this.uLabel3.TabIndex = 4;
			this.uLabel3.Text = EncryptedStrings.Get(9964);
			this.t_txt_Password.BackColor = Color.FromArgb(205, 235, 205);
			this.t_txt_Password.BorderStyle = BorderStyle.FixedSingle;
			this.t_txt_Password.DoubleByteControlMode = DoubleByteControlModes.DisAllow;
			this.t_txt_Password.GoToNextControlByEnter = true;
			this.t_txt_Password.Location = new Point(82, 50);
			this.t_txt_Password.MustInput = true;
			this.t_txt_Password.Name = EncryptedStrings.Get(600);
			this.t_txt_Password.PasswordChar = '*';
			this.t_txt_Password.Size = new Size(206, 21);
			this.t_txt_Password.TabIndex = 3;
			this.uLabel2.AutoSize = true;
			this.uLabel2.BackColor = Color.Transparent;
			this.uLabel2.Location = new Point(23, 59);
			this.uLabel2.Name = EncryptedStrings.Get(632);
			this.uLabel2.Size = new Size(53, 12);
			this.uLabel2.TabIndex = 2;
			this.uLabel2.Text = EncryptedStrings.Get(9978);
			this.t_txt_Account.BackColor = Color.FromArgb(240, 240, 240);
			this.t_txt_Account.BorderStyle = BorderStyle.FixedSingle;
			this.t_txt_Account.DoubleByteControlMode = DoubleByteControlModes.DisAllow;
			this.t_txt_Account.GoToNextControlByEnter = true;
			this.t_txt_Account.Location = new Point(82, 23);
			this.t_txt_Account.Name = EncryptedStrings.Get(9164);
			this.t_txt_Account.ReadOnly = true;
			this.t_txt_Account.Size = new Size(206, 21);
			this.t_txt_Account.TabIndex = 1;
			this.uLabel1.AutoSize = true;
			this.uLabel1.BackColor = Color.Transparent;
			this.uLabel1.Location = new Point(23, 32);
			this.uLabel1.Name = EncryptedStrings.Get(700);
			this.uLabel1.Size = new Size(53, 12);
			this.uLabel1.TabIndex = 0;
			this.uLabel1.Text = EncryptedStrings.Get(9992);
			this.t_btn_Cancel.BackColor = Color.Transparent;
			this.t_btn_Cancel.Location = new Point(266, 181);
			this.t_btn_Cancel.Name = EncryptedStrings.Get(766);
			this.t_btn_Cancel.Size = new Size(65, 23);
			this.t_btn_Cancel.TabIndex = 6;
			this.t_btn_Cancel.Text = EncryptedStrings.Get(9248);
			this.t_btn_Cancel.UseVisualStyleBackColor = false;
			this.t_btn_Cancel.Click += this.t_btn_Cancel_Click;
			this.t_btn_Change.BackColor = Color.Transparent;
			this.t_btn_Change.Location = new Point(195, 181);
			this.t_btn_Change.Name = EncryptedStrings.Get(10008);
			this.t_btn_Change.Size = new Size(65, 23);
			this.t_btn_Change.TabIndex = 5;
			this.t_btn_Change.Text = EncryptedStrings.Get(10036);
			this.t_btn_Change.UseVisualStyleBackColor = false;
			this.t_btn_Change.Click += this.t_btn_Change_Click;
			this.t_pgp_Wait.BackColor = Color.White;
			this.t_pgp_Wait.BorderStyle = BorderStyle.FixedSingle;
			this.t_pgp_Wait.Description = EncryptedStrings.Get(10052);
			this.t_pgp_Wait.DescriptionFont = new Font(EncryptedStrings.Get(556), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
			this.t_pgp_Wait.Location = new Point(49, 76);
			this.t_pgp_Wait.MaximumSize = new Size(600, 86);
			this.t_pgp_Wait.MinimumSize = new Size(260, 64);
			this.t_pgp_Wait.Name = EncryptedStrings.Get(9296);
			this.t_pgp_Wait.Size = new Size(260, 64);
			this.t_pgp_Wait.TabIndex = 8;
			this.t_pgp_Wait.Title = "";
			this.t_pgp_Wait.TitleFont = new Font(EncryptedStrings.Get(556), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
			this.t_pgp_Wait.Visible = false;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(340, 220);
			base.Controls.Add(this.t_pgp_Wait);
			base.Controls.Add(this.t_btn_Cancel);
			base.Controls.Add(this.t_btn_Change);
			base.Controls.Add(this.t_grp_Account);
			base.Name = EncryptedStrings.Get(10080);
			this.Text = EncryptedStrings.Get(10118);
			this.Load += this.FrmChangePassword_Load;
			this.t_grp_Account.ResumeLayout(false);
			this.t_grp_Account.PerformLayout();
			base.ResumeLayout(false);
		}

		private MUserDefine m_CurrentUser;

		/// <summary>
		/// Chooses the remote or local path and is passed on as IsCloud.
		/// </summary>
		private bool m_IsCloudAccount;

		private BUserManage m_UserManager;

		private string m_ModifySign;

		private IContainer components;

		private UGroupBox t_grp_Account;

		private UTextBox t_txt_Password;

		private ULabel uLabel2;

		private UTextBox t_txt_Account;

		private ULabel uLabel1;

		private UTextBox t_txt_RNewPass;

		private ULabel uLabel4;

		private UTextBox t_txt_NewPass;

		private ULabel uLabel3;

		private UButton t_btn_Cancel;

		private UButton t_btn_Change;

		private UProgressPanel t_pgp_Wait;
	}
}
