/*
 * Implements a lock screen control that shows the current account and asks for the password before
 * unlocking. Pressing Enter in the password box and clicking the unlock label both lead to
 * BeginUserReLogin. That method rejects an empty box, then checks the password locally against the
 * stored encrypted password, or through AccountFactory for cloud accounts. On success the control
 * clears the box, runs AfterUnLock and hides itself. On failure it shows a warning and stays
 * visible. The remote reply is applied to the controls through Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    ///     锁定系统操作界面
    /// </summary>
    internal class UecLockSystem : UUserControl
    {
        #region 静态变量

        #endregion 静态变量

        #region 实例变量

        /// <summary>
        ///     解锁后执行的操作
        /// </summary>
        public AnonymityEventHandle AfterUnLock { get; set; }

        #endregion 实例变量

        #region 构造方法

        public UecLockSystem()
        {
            InitializeComponent();
        }

        #endregion 构造方法

        #region 静态方法

        #endregion 静态方法

        #region 公共方法

        /// <summary>
        ///     该方法完成控件的位置调整，仅在控件位置固定的情况下才会正确执行
        /// </summary>
        public void SetWindowState()
        {
            //计算控件的大小
            var parentControl = Parent as UBaseForm;
            // The control must sit directly on a UBaseForm, because CaptionHeight is read through
            // that cast. Example: an 880×600 parent with CaptionHeight 220 gives 880−2 = 878 and
            // 600−220+6 = 386, so the control becomes 878×386.
            Size = new Size(Parent.Width - 2,
                Parent.Height - parentControl.CaptionHeight + 6);

            //移动控件位置
            var leftPos = (Size.Width - t_pl_Body.Width) / 2;
            // This centres the body panel. Continuing the example, the 337×284 body gives left
            // (878−337)/2 = 270 (integer division drops the .5) and top (386−284)/2 = 51.
            var topPos = (Size.Height - t_pl_Body.Height) / 2;
            t_pl_Body.Location = new Point(leftPos, topPos);
        }

        /// <summary>
        ///     将当前控件的焦点设置到密码输入框
        /// </summary>
        public void SetControlFocus()
        {
            // Focusing the control first moves focus inside it, so the following call can put the
            // caret in the password box.
            Focus();
            t_txt_Password.Focus();
        }

        #endregion 公共方法

        #region Private Events

        private void UecLockSystem_Load(object sender, EventArgs e)
        {
            t_lbl_Lock.Image = Resources.LockSystem;
            // The null-conditional operator leaves the account label empty when no user info is
            // loaded.
            t_lbl_UserAccount.Text = UserPersonalize.UserInfo?.UserAccount;
        }

        private void t_pl_Body_Paint(object sender, PaintEventArgs e)
        {
            // Draws a 1-pixel grey frame around the borderless password box. The box spans 100–261
            // × 201–223 and fits inside the frame's 72–268 × 196–223.
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(196, 198, 195)), new Rectangle(72, 196, 196, 27));
            // The white fill starts one pixel inside the frame and is one pixel narrower and
            // shorter, so it does not paint over the top and left border lines.
            e.Graphics.FillRectangle(Brushes.White, new Rectangle(73, 197, 195, 26));
            // The lock icon is drawn at x = 75, inside the frame and to the left of the text box,
            // which starts at x = 100.
            e.Graphics.DrawImage(Resources.Lock, new Point(75, 201));
        }

        private void t_lbl_Unlock_Click(object sender, EventArgs e)
        {
            try
            {
                BeginUserReLogin();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Exit_Click(object sender, EventArgs e)
        {
            // The application is force-closed only when the user answers Yes; any other answer
            // leaves the lock screen up.
            var dr = UMessageBox.Ask(Resources.H_260);
            if (dr == DialogResult.Yes)
                FormManage.ForceExitApp();
        }

        private void t_txt_Password_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key starts verification; every other key is left for the text box to
            // handle normally.
            if (e.KeyCode != Keys.Return) return;
            try
            {
                BeginUserReLogin();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion Private Events

        #region 私有方法

        private void BeginUserReLogin()
        {
            // An empty password gets the same warning as a wrong one, and no check is made locally
            // or remotely.
            if (string.IsNullOrEmpty(t_txt_Password.Text))
            {
                UMessageBox.Waring(Resources.H_259);
                return;
            }

            //如果账户是注册的，则需要到云端去验证账号、密码，反馈是否可以登录成功；如果不是注册的，则本地验证账号密码是否正确
            //如果未初始化，则将按照本地账户处理
            if (InitMonitoring.AccountInfo != null && InitMonitoring.AccountInfo.IsCloudAccount)
                BeginRemoteLogin();
            else
                BeginLocalLogin();
        }

        /// <summary>
        ///     解锁时，在本地输入账户名称、密码，用来解锁系统
        /// </summary>
        private void BeginLocalLogin()
        {
            var login = new BLoginManage();
            // The typed text is put through the same encryption as the stored password, and the
            // two results are compared as strings.
            var pwd = login.UserPasswordEncrypt(t_txt_Password.Text);

            if (UserPersonalize.UserInfo.UserPassword != pwd)
            {
                UMessageBox.Waring(Resources.H_259);
                t_txt_Password.Focus();
                return;
            }

            // The box is cleared before AfterUnLock runs, so the next lock starts with an empty
            // field.
            t_txt_Password.Clear();

            AfterUnLock?.Invoke();

            Hide();
        }

        /// <summary>
        ///     解锁时，在本地输入账户名称、密码，需要联网验证身份是否正确
        /// </summary>
        private void BeginRemoteLogin()
        {
            // The lock image changes to the unlocked image while the remote check is in progress.
            // AfterLoginSuccess changes it back to the locked image whatever the outcome.
            t_lbl_Lock.Image = Resources.UnLockSystem;
            var login = new AccountFactory();
            // The reply is handled in AfterLoginSuccess, which deals with exceptions, rejected
            // logins and successful logins alike.
            login.AccountLogin(InitMonitoring.AccountInfo.AccountName, t_txt_Password.Text, AfterLoginSuccess);
        }

        private void AfterLoginSuccess(MCommResponse model)
        {
            AnonymityEventHandle handle = () =>
            {
                t_lbl_Lock.Image = Resources.LockSystem;
                if (model.IsException)
                {
                    // An exception whose message contains H_405 is reported as a wrong password;
                    // any other exception is shown in full.
                    if (model.ExceptionInfo.Message.Contains(Resources.H_405))
                        UMessageBox.Waring(Resources.H_259);
                    else
                        UMessageBox.Exception(model.ExceptionInfo);
                }
                else
                {
                    // Success is a prefix match, so any ResultCode that begins with the
                    // LoginSuccess code unlocks the system.
                    if (model.ResultCode.StartsWith(Login_Info_Codes.LoginSuccess))
                    {
                        t_txt_Password.Clear();
                        AfterUnLock?.Invoke();
                        Hide();
                    }
                    else
                    {
                        UMessageBox.Waring(Resources.H_259);
                        t_txt_Password.Focus();
                    }
                }
            };

            // Invoke runs the handler on the UI thread and waits for it. If the control has not
            // been created, the reply is dropped and the unlocked image set at the start of the
            // check stays in place.
            if (Created)
                Invoke(handle);
        }

        #endregion 私有方法

        #region 保护方法

        /// <summary>
        ///     清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion 保护方法

        #region 生成代码

        /// <summary>
        ///     设计器支持所需的方法 - 不要修改
        ///     使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UecLockSystem));
            this.t_txt_Password = new BRIRITOR.UStyle.UTextBox(components);
            this.t_pl_Body = new BRIRITOR.UStyle.UPanel(components);
            this.t_lbl_Lock = new BRIRITOR.UStyle.ULabel(components);
            this.t_lbl_Unlock = new BRIRITOR.UStyle.ULabel(components);
            this.t_lbl_UserAccount = new BRIRITOR.UStyle.ULabel(components);
            t_pl_Body.SuspendLayout();
            SuspendLayout();
            // 
            // t_txt_Password
            // 
            t_txt_Password.BackColor = Color.White;
            t_txt_Password.BorderStyle = BorderStyle.None;
            t_txt_Password.DoubleByteControlMode = DoubleByteControlModes.None;
            t_txt_Password.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            t_txt_Password.GoToNextControlByEnter = true;
            t_txt_Password.Location = new Point(100, 201);
            t_txt_Password.MaxLength = 30;
            t_txt_Password.Name = "t_txt_Password";
            t_txt_Password.PasswordChar = '*';
            t_txt_Password.Size = new Size(161, 22);
            t_txt_Password.TabIndex = 14;
            t_txt_Password.KeyDown += new KeyEventHandler(t_txt_Password_KeyDown);
            // 
            // t_pl_Body
            // 
            t_pl_Body.Controls.Add(t_lbl_UserAccount);
            t_pl_Body.Controls.Add(t_lbl_Lock);
            t_pl_Body.Controls.Add(t_lbl_Unlock);
            t_pl_Body.Controls.Add(t_txt_Password);
            t_pl_Body.Location = new Point(25, 12);
            t_pl_Body.Name = "t_pl_Body";
            t_pl_Body.Size = new Size(337, 284);
            t_pl_Body.TabIndex = 18;
            t_pl_Body.Paint += new PaintEventHandler(t_pl_Body_Paint);
            // 
            // t_lbl_Lock
            // 
            t_lbl_Lock.BackColor = Color.Transparent;
            t_lbl_Lock.Location = new Point(101, 6);
            t_lbl_Lock.Name = "t_lbl_Lock";
            t_lbl_Lock.Size = new Size(140, 140);
            t_lbl_Lock.TabIndex = 20;
            // 
            // t_lbl_Unlock
            // 
            t_lbl_Unlock.BackColor = Color.Transparent;
            t_lbl_Unlock.Image = ((Image)(resources.GetObject("t_lbl_Unlock.Image")));
            t_lbl_Unlock.Location = new Point(71, 230);
            t_lbl_Unlock.Name = "t_lbl_Unlock";
            t_lbl_Unlock.Size = new Size(200, 31);
            t_lbl_Unlock.TabIndex = 23;
            t_lbl_Unlock.Click += new EventHandler(t_lbl_Unlock_Click);
            // 
            // t_lbl_UserAccount
            // 
            t_lbl_UserAccount.BackColor = Color.Transparent;
            t_lbl_UserAccount.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            t_lbl_UserAccount.Location = new Point(73, 154);
            t_lbl_UserAccount.Name = "t_lbl_UserAccount";
            t_lbl_UserAccount.Size = new Size(198, 21);
            t_lbl_UserAccount.TabIndex = 24;
            t_lbl_UserAccount.TextAlign = ContentAlignment.TopCenter;
            // 
            // UecLockSystem
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(203, 225, 239);
            Controls.Add(t_pl_Body);
            Name = "UecLockSystem";
            Size = new Size(387, 308);
            Load += new EventHandler(UecLockSystem_Load);
            t_pl_Body.ResumeLayout(false);
            t_pl_Body.PerformLayout();
            ResumeLayout(false);
        }

        #endregion 生成代码

        #region 私有变量

        private IContainer components;
        /// <summary>
        ///     密码输入框
        /// </summary>
        private UTextBox t_txt_Password;
        /// <summary>
        ///     锁定系统界面的层
        /// </summary>
        private UPanel t_pl_Body;
        /// <summary>
        /// Shows the lock image, which is swapped for the unlocked image while a remote check runs.
        /// </summary>
        private ULabel t_lbl_Lock;
        private ULabel t_lbl_Unlock;
        private ULabel t_lbl_UserAccount;
        #endregion 私有变量

        #region 公共属性

        #endregion 公共属性
    }
}
