/*
 * Shows a local-account login dialog. On Load it reads the cached logins from BLoginManage into
 * m_CurrentSource and binds them to a drop-down list under the account box. On Shown it preselects
 * the first cached entry. Selecting, deleting or leaving an account keeps m_CurrentUserName, the
 * two remember checkboxes and the password box in step, and restores a decrypted password when the
 * cache entry allows it. Login, by click or Enter, compares the encrypted typed password with the
 * stored one, fills LoginAccount, sets DialogResult.OK and closes; otherwise LoginAccount stays
 * null.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using System.Drawing;
using BRIRITOR.CysaRel.Manage.Properties;
using System.ComponentModel;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 本地账户登陆窗体
    /// </summary>
    internal class FrmLocalUserLogin : UBaseForm
    {
        /// <summary>
        /// Instance shared by loading the cache and decrypting remembered passwords;
        /// ValidateAccountPassword creates its own.
        /// </summary>
        private BLoginManage m_LoginManager = null;//登录管理对象
        /// <summary>
        /// Account name the password box and checkboxes currently reflect; the Leave handler uses
        /// it to skip repeat matching, and the delete handler uses it to decide whether to clear
        /// the inputs.
        /// </summary>
        private string m_CurrentUserName = null;
        /// <summary>
        /// Cached logins loaded on Load; when null, Leave matching is skipped and the drop-down is
        /// suppressed.
        /// </summary>
        private System.Collections.Generic.List<MLoginCache> m_CurrentSource = null;

        /// <summary>
        /// 本地账户登录窗体
        /// </summary>
        public FrmLocalUserLogin()
            :base()
        {
            InitializeComponent();

            // ToolStripManager.Renderer is static, so this renderer applies to every ToolStrip in
            // the application, not only this form.
            ToolStripManager.Renderer = new UToolStripRender();

            m_LoginManager = new BLoginManage();
        }

        /// <summary>
        /// 当前登陆的账户信息
        /// </summary>
        public MLoginAccount LoginAccount { get; private set; }

        #region "任务栏"

        /// <summary>
        /// The four mouse handlers swap the login label's image, preferring the theme image and
        /// falling back to the built-in resource when the theme image is null; mouse up returns to
        /// the hover image.
        /// </summary>
        private void t_lbl_Login_MouseEnter(object sender, EventArgs e)
        {
            if (ManageConfig.FlowParam.StartThemeManager.LoginButtonHover != null)
                t_lbl_Login.Image = ManageConfig.FlowParam.StartThemeManager.LoginButtonHover;
            else
                t_lbl_Login.Image = Resources.Login_Hover;
        }
        private void t_lbl_Login_MouseLeave(object sender, EventArgs e)
        {
            if (ManageConfig.FlowParam.StartThemeManager.LoginButtonNormal != null)
                t_lbl_Login.Image = ManageConfig.FlowParam.StartThemeManager.LoginButtonNormal;
            else
                t_lbl_Login.Image = Resources.Login_Normal;
        }
        private void t_lbl_Login_MouseDown(object sender, MouseEventArgs e)
        {
            if (ManageConfig.FlowParam.StartThemeManager.LoginButtonPress != null)
                t_lbl_Login.Image = ManageConfig.FlowParam.StartThemeManager.LoginButtonPress;
            else
                t_lbl_Login.Image = Resources.Login_Press;
        }
        private void t_lbl_Login_MouseUp(object sender, MouseEventArgs e)
        {
            if (ManageConfig.FlowParam.StartThemeManager.LoginButtonHover != null)
                t_lbl_Login.Image = ManageConfig.FlowParam.StartThemeManager.LoginButtonHover;
            else
                t_lbl_Login.Image = Resources.Login_Hover;
        }

        #endregion

        #region "窗体处理"

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            // Stops the designer from calling the login manager.
            if (this.DesignMode == true) return;
            try
            {
                t_chk_RPassword.Visible = FormManage.SupeportRememberPw;
                if (ManageConfig.FlowParam.StartThemeManager.LoginFormBackground != null)
                    this.BackgroundImage = ManageConfig.FlowParam.StartThemeManager.LoginFormBackground;
                m_CurrentSource = m_LoginManager.GetLocalUsers();
                UecLoginUserList uecUserList = new UecLoginUserList();
                // More than five cached users widens the list to 220; the delete handler sets it
                // back to 200 when the count drops to five.
                if (m_CurrentSource != null && m_CurrentSource.Count > 5)
                    uecUserList.Width = 220;
                uecUserList.AfterSelectedRecord += new EventHandler(UserList_AfterSelectedRecord);
                uecUserList.AfterClickDeleteUser += new EventHandler(UserList_AfterClickDeleteUser);
                uecUserList.BindUserList(m_CurrentSource);
                // Assigning the list as ExtendContainer makes it the account box's drop-down
                // content.
                t_cmg_Account.ExtendContainer = uecUserList;
            }
            catch (Exception ex) { UMessageBox.Exception(ex); return; }
        }
        private void FrmLogin_Shown(object sender, EventArgs e)
        {
            try
            {
                t_cmg_Account.Focus();
                // Shown runs after Load, so m_CurrentSource is already filled; the first entry
                // becomes the default.
                if (m_CurrentSource != null && m_CurrentSource.Count > 0)
                {
                    t_chk_RAccount.Checked = true;
                    // Setting m_CurrentUserName to the same text means a later Leave sees no
                    // change and does not re-match.
                    m_CurrentUserName = m_CurrentSource[0].AccountName;
                    t_cmg_Account.Text = m_CurrentSource[0].AccountName;
                    ReSetLoginUserInterface(m_CurrentSource[0]);
                }
            }
            catch (Exception ex) { UMessageBox.Exception(ex); return; }
        }

        #endregion

        #region "自动记住密码功能"

        /// <summary>
        /// 账号选取事件
        /// </summary>
        private void UserList_AfterSelectedRecord(object sender, EventArgs e)
        {
            // The sender is the row control that carries the selected cache entry; any other
            // sender is ignored.
            UecLoginUser userControl = sender as UecLoginUser;
            if (userControl == null) return;
            MLoginCache myModel = userControl.CurrentUser;
            if (myModel == null) return;

            t_cmg_Account.CloseDropMenu();
            t_chk_RAccount.Checked = true;
            m_CurrentUserName = myModel.AccountName;
            t_cmg_Account.Text = myModel.AccountName;
            ReSetLoginUserInterface(myModel);
        }

        /// <summary>
        /// 账号删除事件
        /// </summary>
        private void UserList_AfterClickDeleteUser(object sender, EventArgs e)
        {
            UecLoginUser userControl = sender as UecLoginUser;
            if (userControl == null) return;
            MLoginCache myModel = userControl.CurrentUser;
            if (myModel == null) return;

            // Removes the entry from the in-memory list that Leave matching and the drop-down
            // check read.
            m_CurrentSource.Remove(myModel);
            // The inputs are cleared only when the deleted entry is the one currently shown.
            if (m_CurrentUserName == myModel.AccountName)
            {
                t_cmg_Account.Text = string.Empty;
                t_txt_Password.Text = string.Empty;
                t_chk_RAccount.Checked = false;
                t_chk_RPassword.Checked = false;
            }

            // Example: six entries, one deleted, leaves five, so the width set on Load for more
            // than five is undone; further deletions skip this step.
            if (m_CurrentSource.Count == 5)
            {
                t_cmg_Account.ExtendContainer.Width = 200;
                t_cmg_Account.DropDownWidth = 200;
            }
        }

        /// <summary>
        /// 离开账号输入框
        /// </summary>
        private void t_cmg_Account_Leave(object sender, EventArgs e)
        {
            // 如果两个都是空的，则不用提前出数据库匹配
            if (string.IsNullOrEmpty(m_CurrentUserName) && string.IsNullOrEmpty(t_cmg_Account.Text)) return;
            // Unchanged name: nothing to resync.
            if (m_CurrentUserName == t_cmg_Account.Text) return;
            if (m_CurrentSource == null) return;

            try
            {
                // Recorded before matching so a second Leave with the same text returns early.
                m_CurrentUserName = t_cmg_Account.Text;
                // Exact, case-sensitive match on AccountName. No match clears both remember flags
                // and the password; a match restores them from the cache entry.
                MLoginCache cacheModel = m_CurrentSource.Find(delegate(MLoginCache myItem)
                {
                    return myItem.AccountName == t_cmg_Account.Text;
                });
                if (cacheModel == null)
                {
                    t_chk_RAccount.Checked = false;
                    t_chk_RPassword.Checked = false;
                    t_txt_Password.Text = string.Empty;
                }
                else
                {
                    t_chk_RAccount.Checked = true;
                    ReSetLoginUserInterface(cacheModel);
                }
            }
            catch (Exception ex) { UMessageBox.Exception(ex); return; }
        }

        /// <summary>
        /// 输入账号时验证是否显示推荐框
        /// </summary>
        private bool t_cmg_Account_ValidateDiaplayDropMenu()
        {
            // Returning false suppresses the drop-down when no cached logins exist.
            if (m_CurrentSource == null || m_CurrentSource.Count == 0)
                return false;
            return true;
        }

        #endregion

        #region "登录验证"

        /// <summary>
        /// 点击登录
        /// </summary>
        private void t_lbl_Login_Click(object sender, EventArgs e)
        {
            try
            {
                t_lbl_Login.Focus();

                // An empty account or password shows a warning without querying stored users.
                if (string.IsNullOrEmpty(t_cmg_Account.Text) || string.IsNullOrEmpty(t_txt_Password.Text))
                {
                    UMessageBox.Waring(Resources.H_003, DialogSizes.Standard);
                    return;
                }
                bool blnPass = ValidateAccountPassword(t_cmg_Account.Text, t_txt_Password.Text);
                if (!blnPass)
                    return;

                // Built only after validation succeeds; holds the plaintext password and both
                // remember choices, with IsCloud false for a local login.
                this.LoginAccount = new MLoginAccount();
                this.LoginAccount.AccountName = t_cmg_Account.Text;
                this.LoginAccount.AccountPassword = t_txt_Password.Text;
                this.LoginAccount.IsCloud = false;
                this.LoginAccount.IsRemAccount = t_chk_RAccount.Checked;
                this.LoginAccount.IsRemember = t_chk_RPassword.Checked;

                // With DialogResult set before Close, a ShowDialog call on this form returns OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex) { UMessageBox.Exception(ex); return; }
        }

        /// <summary>
        /// 记住账号勾选
        /// </summary>
        private void t_chk_RAccount_CheckedChanged(object sender, EventArgs e)
        {
            // The Focused check lets only the user's own clicks cascade, not the Checked values
            // set by other handlers. Unchecking "remember account" also unchecks "remember
            // password".
            if (t_chk_RAccount.Focused == false) return;
            if (t_chk_RAccount.Checked == false)
                t_chk_RPassword.Checked = false;
        }

        /// <summary>
        /// 记住密码勾选
        /// </summary>
        private void t_chk_RPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (t_chk_RPassword.Focused == false) return;
            // Checking "remember password" forces "remember account", so a remembered password
            // never exists without a remembered account.
            if (t_chk_RPassword.Checked == true)
                t_chk_RAccount.Checked = true;
        }

        /// <summary>
        /// 密码框回车按下
        /// </summary>
        private void t_txt_Password_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same login path; null arguments are fine because the click handler
            // does not read them.
            if (e.KeyCode == Keys.Return)
                t_lbl_Login_Click(null, null);
        }

        #endregion

        #region "方法"

        /// <summary>
        /// 验证登录的账号
        /// </summary>
        private bool ValidateAccountPassword(string accountName, string password)
        {
            BLoginManage loginMgr = new BLoginManage();
            // A null result means no stored user with this name, which shows warning H_001.
            MUserDefine userInfo = loginMgr.GetUserByAccount(accountName, false);
            if (userInfo == null)
            {
                UMessageBox.Waring(Resources.H_001, DialogSizes.Standard);
                return false;
            }
            // The typed password is encrypted and compared as a string with the stored value; a
            // mismatch shows warning H_002.
            string enPassword = loginMgr.UserPasswordEncrypt(password);
            if (enPassword != userInfo.UserPassword)
            {
                UMessageBox.Waring(Resources.H_002, DialogSizes.Standard);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新登录窗口主界面
        /// </summary>
        private void ReSetLoginUserInterface(MLoginCache myModel)
        {
            // A password is restored only when the entry is flagged remember and holds a non-empty
            // stored password, decrypted through m_LoginManager; otherwise the box is cleared.
            if (myModel.IsRemember && !string.IsNullOrEmpty(myModel.AccountPassword))
            {
                t_chk_RPassword.Checked = true;
                t_txt_Password.Text = m_LoginManager.UserPasswordDecrypt(myModel.AccountPassword);
            }
            else
            {
                t_chk_RPassword.Checked = false;
                t_txt_Password.Text = string.Empty;
            }
        }

        #endregion

        #region "窗体设计器生成的代码"

        private IContainer components = null;
        private ULabel uLabel1;
        private ULabel uLabel2;
        private UTextBox t_txt_Password;
        private UCheckBox t_chk_RAccount;
        private UCheckBox t_chk_RPassword;
        private ULabel t_lbl_Login;
        private UComboBoxContainer t_cmg_Account;

        /// <summary>
        /// Controls created with the components container are disposed with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires every event handler this form uses; the constructor must
        /// call it before any control is touched. The checkboxes have TabStop off, so Tab moves
        /// from account to password to login.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmLocalUserLogin));
            this.uLabel1 = new ULabel(this.components);
            this.uLabel2 = new ULabel(this.components);
            this.t_txt_Password = new UTextBox(this.components);
            this.t_chk_RAccount = new UCheckBox(this.components);
            this.t_chk_RPassword = new UCheckBox(this.components);
            this.t_lbl_Login = new ULabel(this.components);
            this.t_cmg_Account = new UComboBoxContainer(this.components);
            this.SuspendLayout();
            // 
            // uLabel1
            // 
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = Color.Transparent;
            this.uLabel1.ForeColor = SystemColors.ControlDarkDark;
            this.uLabel1.Location = new Point(74, 205);
            this.uLabel1.Name = "uLabel1";
            this.uLabel1.Size = new Size(35, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = "";
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = Color.Transparent;
            this.uLabel2.ForeColor = SystemColors.ControlDarkDark;
            this.uLabel2.Location = new Point(74, 235);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new Size(35, 12);
            this.uLabel2.TabIndex = 3;
            this.uLabel2.Text = "";
            // 
            // t_txt_Password
            // 
            this.t_txt_Password.BackColor = Color.White;
            this.t_txt_Password.BorderStyle = BorderStyle.FixedSingle;
            this.t_txt_Password.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txt_Password.Location = new Point(117, 230);
            this.t_txt_Password.Name = "t_txt_Password";
            this.t_txt_Password.PasswordChar = '*';
            this.t_txt_Password.Size = new Size(195, 21);
            this.t_txt_Password.TabIndex = 3;
            this.t_txt_Password.KeyDown += new KeyEventHandler(this.t_txt_Password_KeyDown);
            // 
            // t_chk_RAccount
            // 
            this.t_chk_RAccount.AutoSize = true;
            this.t_chk_RAccount.BackColor = Color.Transparent;
            this.t_chk_RAccount.ForeColor = SystemColors.ControlDarkDark;
            this.t_chk_RAccount.Location = new Point(116, 258);
            this.t_chk_RAccount.Name = "t_chk_RAccount";
            this.t_chk_RAccount.ReadOnlyColor = ReadOnlyColors.Standard;
            this.t_chk_RAccount.Size = new Size(72, 16);
            this.t_chk_RAccount.TabIndex = 4;
            this.t_chk_RAccount.TabStop = false;
            this.t_chk_RAccount.Text = "";
            this.t_chk_RAccount.UseVisualStyleBackColor = false;
            this.t_chk_RAccount.CheckedChanged += new EventHandler(this.t_chk_RAccount_CheckedChanged);
            // 
            // t_chk_RPassword
            // 
            this.t_chk_RPassword.AutoSize = true;
            this.t_chk_RPassword.BackColor = Color.Transparent;
            this.t_chk_RPassword.ForeColor = SystemColors.ControlDarkDark;
            this.t_chk_RPassword.Location = new Point(247, 258);
            this.t_chk_RPassword.Name = "t_chk_RPassword";
            this.t_chk_RPassword.ReadOnlyColor = ReadOnlyColors.Standard;
            this.t_chk_RPassword.Size = new Size(72, 16);
            this.t_chk_RPassword.TabIndex = 5;
            this.t_chk_RPassword.TabStop = false;
            this.t_chk_RPassword.Text = "";
            this.t_chk_RPassword.UseVisualStyleBackColor = false;
            this.t_chk_RPassword.CheckedChanged += new EventHandler(this.t_chk_RPassword_CheckedChanged);
            // 
            // t_lbl_Login
            // 
            this.t_lbl_Login.BackColor = Color.Transparent;
            this.t_lbl_Login.Image = Resources.Login_Normal;
            this.t_lbl_Login.Location = new Point(117, 286);
            this.t_lbl_Login.Name = "t_lbl_Login";
            this.t_lbl_Login.Size = new Size(196, 31);
            this.t_lbl_Login.TabIndex = 9;
            this.t_lbl_Login.Click += new EventHandler(this.t_lbl_Login_Click);
            this.t_lbl_Login.MouseDown += new MouseEventHandler(this.t_lbl_Login_MouseDown);
            this.t_lbl_Login.MouseEnter += new EventHandler(this.t_lbl_Login_MouseEnter);
            this.t_lbl_Login.MouseLeave += new EventHandler(this.t_lbl_Login_MouseLeave);
            this.t_lbl_Login.MouseUp += new MouseEventHandler(this.t_lbl_Login_MouseUp);
            // 
            // t_cmg_Account
            // 
            this.t_cmg_Account.BackColor = Color.White;
            this.t_cmg_Account.DropDownStyle = ComboBoxStyle.Simple;
            this.t_cmg_Account.ExtendContainer = null;
            this.t_cmg_Account.FormattingEnabled = true;
            this.t_cmg_Account.GoToNextControlByEnter = true;
            this.t_cmg_Account.Location = new Point(117, 201);
            this.t_cmg_Account.MaxLength = 32767;
            this.t_cmg_Account.Name = "t_cmg_Account";
            this.t_cmg_Account.Size = new Size(195, 20);
            this.t_cmg_Account.TabIndex = 1;
            this.t_cmg_Account.TextDisplayFormat = null;
            this.t_cmg_Account.TextSearchFormat = null;
            this.t_cmg_Account.ValidateRecord = false;
            this.t_cmg_Account.ValidateDiaplayDropMenu += new BeforeAddRecordEventHandler(this.t_cmg_Account_ValidateDiaplayDropMenu);
            this.t_cmg_Account.Leave += new EventHandler(this.t_cmg_Account_Leave);
            // 
            // FrmLocalUserLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.CanResize = false;
            this.ClientSize = new Size(430, 330);
            this.Controls.Add(this.t_cmg_Account);
            this.Controls.Add(this.t_lbl_Login);
            this.Controls.Add(this.t_chk_RPassword);
            this.Controls.Add(this.t_chk_RAccount);
            this.Controls.Add(this.t_txt_Password);
            this.Controls.Add(this.uLabel2);
            this.Controls.Add(this.uLabel1);
            this.IsHideTitle = true;
            this.MaximizeBox = false;
            this.Name = "FrmLocalUserLogin";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new EventHandler(this.FrmLogin_Load);
            this.Shown += new EventHandler(this.FrmLogin_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
