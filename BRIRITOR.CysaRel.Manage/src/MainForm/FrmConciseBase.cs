/*
 * Provides a main-window base on FrmMainBase that can add a login-user avatar, a bottom helper bar
 * for connection and validation status, a tray icon and a lock panel. On Load it sets the title,
 * creates the tray manager if a subclass supplies a tray config, creates the avatar manager and
 * subscribes to skin refresh. Close requests go through ShowCloseAskBox. With a tray, the tray
 * manager decides. Without one, an exit dialog offers closing, locking or switching user. Most
 * helper methods do nothing until their optional part exists.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.CysaRel.Manage.MainForm.ConciseForm;
using BRIRITOR.CysaRel.Manage.MainForm.HelpBar;
using BRIRITOR.CysaRel.Manage.MainForm.Exit;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.Common;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>   
    /// 精简主窗体基类      
    /// </summary>
    public class FrmConciseBase : FrmMainBase
    {
        /// <summary>
        /// Null unless InitUserManager found both an avatar type and a login account type; members
        /// that use it return early when it is null.
        /// </summary>
        private BFormCustomize m_UserManager;
        /// <summary>
        /// Created lazily by LockSystemPanel; while null, the system has never been locked.
        /// </summary>
        private UecLockSystem m_LockSystemPanel;
        /// <summary>
        /// Null unless CreateTrayConfig returned a config; when set, it handles close requests and
        /// start-up hiding.
        /// </summary>
        private BTrayManage m_TrayManage;
        private bool m_SupportHelperBar;
        private UecHelper m_HelperBar;
        private MTrayConfig m_TrayConfig;

        /// <summary>
        /// Created only when a tray is needed, handed to the tray manager, and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 精简主窗体基类
        /// </summary>
        public FrmConciseBase()
        {
            components = null;
            // Defaults are set here because InitUserManager reads HeadPortraitType and HeaderPoint
            // later, during Load; subclass constructors can change them before that.
            this.InitializeComponent();

            this.HeadPortraitType = HeadPortraitTypes.None;
            this.HeaderPoint = new Point(12, 20);
            m_SupportHelperBar = false;

            this.SuspendLayout();
            // Applies the skin once while layout is suspended; true tells overrides this is the
            // initial pass.
            RefreshFormStyle(true);
            this.ResumeLayout(false);
        }

        #region 属性

        /// <summary>
        /// 系统锁
        /// </summary>
        private UecLockSystem LockSystemPanel
        {
            get
            {
                if (m_LockSystemPanel == null)
                {
                    m_LockSystemPanel = new UecLockSystem();
                    // Sits just below the caption, 7 pixels above CaptionHeight; for example, a
                    // 27-pixel caption gives y = 20.
                    m_LockSystemPanel.Location = new Point(1, this.CaptionHeight - 7);
                    // Unlocking frees the custom caption buttons again and only hides the panel,
                    // so the same instance is reused next time.
                    m_LockSystemPanel.AfterUnLock = new AnonymityEventHandle(
                        delegate
                        {
                            this.IsLockCustomButton = false;
                            m_LockSystemPanel.Hide();
                        }
                        );
                    this.Controls.Add(m_LockSystemPanel);

                    m_LockSystemPanel.SetWindowState();
                }

                return m_LockSystemPanel;
            }
        }

        /// <summary>
        /// 标题位置
        /// </summary>
        public Point HeaderPoint { get; set; }
        /// <summary>
        /// 头像类型
        /// </summary>
        public HeadPortraitTypes HeadPortraitType { get; set; }

        /// <summary>
        /// 支持帮助栏
        /// </summary>
        public bool SupportHelperBar
        {
            get
            {
                return m_SupportHelperBar;
            }
            set
            {
                m_SupportHelperBar = value;
                // The bar is created and docked at the bottom on the first enable; disabling
                // removes it from Controls but keeps the instance.
                if (m_SupportHelperBar && m_HelperBar == null)
                {
                    m_HelperBar = new UecHelper();
                    m_HelperBar.Dock = DockStyle.Bottom;
                    m_HelperBar.Location = new System.Drawing.Point(1, 570);
                    m_HelperBar.Name = "bottomPanel";
                    m_HelperBar.Size = new System.Drawing.Size(878, 29);
                    // A retry request from the bar starts software validation again.
                    m_HelperBar.OnRetryValidate += new EventHandler(HelperBar_OnRetryValidate);
                    this.Controls.Add(m_HelperBar);
                    m_HelperBar.BringToFront();
                }
                else if (!m_SupportHelperBar && m_HelperBar != null)
                    this.Controls.Remove(m_HelperBar);
            }
        }

        /// <summary>
        /// 支持锁定操作
        /// </summary>
        public bool IsSupportLock { get; set; }
        /// <summary>
        /// 显示链接状态
        /// </summary>
        public bool ShowConnectionStatus { get; set; }

        #endregion

        #region 皮肤事件

        /// <summary>
        /// 皮肤输出完成事件
        /// </summary>
        private void StyleManage_OnRefreshStyle()
        {
            // Called after a skin change; the helper bar refreshes first, then the form with
            // isInitRefresh false.
            if (m_HelperBar != null)
                m_HelperBar.RefreshCurrentStyle();
            RefreshFormStyle(false);
        }

        /// <summary>
        /// 刷新窗体样式
        /// </summary>
        protected virtual void RefreshFormStyle(bool isInitRefresh)
        {
            // Overrides that change the look should call this base method to keep the background
            // image and colour.
            this.BackgroundImage = StyleManage.GetImage(StyleItemKeys.MainWindows_Background);
            this.BackColor = StyleManage.GetColor(StyleItemKeys.MainWindows_BackColor);
        }

        #endregion

        /// <summary>
        /// 初始化用户管理器
        /// </summary>
        private void InitUserManager()
        {
            // The avatar appears only when a portrait type and a login account type are both set.
            if (HeadPortraitType == HeadPortraitTypes.None)
                return;
            if (ManageConfig.FlowParam.AccountType == LoginAccountTypes.None)
                return;

            m_UserManager = new BFormCustomize();
            m_UserManager.HeadPortraitType = this.HeadPortraitType;
            m_UserManager.AddLoginUserImage(this, HeaderPoint.X, HeaderPoint.Y);
        }

        /// <summary>
        /// 处理窗口消息
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Base processing runs first; the user manager then receives each message by
            // reference.
            base.WndProc(ref m);

            if (m_UserManager != null)
                m_UserManager.SetLoginUserEnableClick(ref m);
        }

        /// <summary>
        /// 重置用户头像位置
        /// </summary>
        protected void ResetHeaderPost(int left, int top)
        {
            if (m_UserManager == null)
                return;
            m_UserManager.ResetHeaderPost(left, top);
        }

        /// <summary>
        /// 用户切换成功之后调用
        /// </summary>
        protected override void AfterUserChanged()
        {
            RefreshUserLoginInfo();
        }

        /// <summary>
        /// 切换用户
        /// </summary>
        private bool OnChangeUser()
        {
            // Runs the login flow and returns false when it gives back no account.
            MLoginAccount result = ManageConfig.OnUserLogin();
            if (result == null)
                return false;
            return true;
        }

        /// <summary>
        /// 设置用户状态信息
        /// </summary>
        /// <param name="isException"></param>
        /// <param name="ex"></param>
        protected void SetUserInfoState(bool isException, Exception ex)
        {
            if (m_UserManager == null)
                return;
            m_UserManager.SetUserInfoState(isException, ex);
        }
        /// <summary>
        /// 刷新用户登录信息
        /// </summary>
        private void RefreshUserLoginInfo()
        {
            UTipBox.Close();
        }

        /// <summary>
        /// 验证 是否可以关闭系统
        /// </summary>
        protected override bool EnableClose()
        {
            // Returns false unconditionally; subclasses override this to allow closing here.
            return false;
        }
        /// <summary>
        /// 显示关闭提示框
        /// </summary>
        protected override bool ShowCloseAskBox()
        {
            bool result = false;
            // Without a tray, a visible lock panel makes this return true at once, with no exit
            // dialog.
            if (m_TrayManage == null)
            {
                if (m_LockSystemPanel != null && m_LockSystemPanel.Visible)
                    return true;
                result = ShowCloseSelectForm();
            }
            else result = m_TrayManage.JudgeAndCloseForm();

            return result;
        }
        /// <summary>
        /// 显示关闭选择界面
        /// </summary>
        private bool ShowCloseSelectForm()
        {
            FrmExit frmExit = new FrmExit(IsSupportLock);
            frmExit.ShowDialog();
            
            bool bol = true;
            // OK returns true. Abort locks the system and Retry switches user, and both return
            // false. Cancel or any other result also returns false.
            switch (frmExit.DialogResult)
            {
                case DialogResult.OK:
                    bol = true;
                    break;
                case DialogResult.Abort:
                    bol = false;
                    LockSystem();
                    break;
                case DialogResult.Retry:
                    OnChangeUser();
                    bol = false;
                    break;
                default:
                    bol = false;
                    break;
            }
            return bol;
        }
        /// <summary>
        /// 系统锁定
        /// </summary>
        private void LockSystem()
        {
            // The caption buttons are locked before the panel is shown on top and focused; the
            // unlock handler clears the flag again.
            this.IsLockCustomButton = true;
            LockSystemPanel.Show();
            LockSystemPanel.BringToFront();
            LockSystemPanel.SetControlFocus();
        }

        /// <summary>
        /// 设置 网络链接异常显示
        /// </summary>
        protected void SetNetConnectionState(bool isException, string exceptionInfo)
        {
            if (m_HelperBar == null)
                return;
            // An exception state needs text, and empty text throws CysaRelException; a normal
            // state resets the status with a null model.
            if (isException)
            {
                if (String.IsNullOrEmpty(exceptionInfo))
                    throw new CysaRelException(ExceptionType.SystemError, "异步异常信息为空");
                m_HelperBar.SetExceptionState(exceptionInfo);
            }
            else
            {
                m_HelperBar.RefreshConnectStatus(null);
            }
        }
        /// <summary>
        /// 刷新网络链接状态
        /// </summary>
        protected void RefreshNetConnectionState(MValidateResult model)
        {
            if (m_HelperBar == null)
                return;
            m_HelperBar.RefreshConnectStatus(model);
        }
        /// <summary>
        /// 添加自义定按钮
        /// </summary>
        protected void AddStateBarControl(Control sender)
        {
            // Both overloads ignore the call when there is no helper bar or the control is null.
            if (m_HelperBar == null || sender == null)
                return;
            m_HelperBar.AddCustomButton(sender);
        }
        /// <summary>
        /// 添加自定义文本框
        /// </summary>
        protected void AddStateBarControl(MSuperiorLabel sender)
        {
            if (m_HelperBar == null || sender == null)
                return;
            m_HelperBar.AddCustomButton(sender);
        }

        /// <summary>
        /// 重试验证
        /// </summary>
        private void HelperBar_OnRetryValidate(object sender, EventArgs e)
        {
            BeginSoftwareValidate();
        }

        #region 托盘信息
        /// <summary>
        /// 初始化托盘信息
        /// </summary>
        private void InitTrayManage()
        {
            // Subclasses add a tray by overriding CreateTrayConfig; the default null leaves the
            // form without one.
            this.m_TrayConfig = CreateTrayConfig();
            if (this.m_TrayConfig == null)
                return;
            // The container exists only when a tray needs it; the tray manager receives it so
            // Dispose can free the tray's components.
            if (components == null)
                components = new System.ComponentModel.Container();
            this.m_TrayManage = new BTrayManage(this, components);
            m_TrayManage.CreateTrayNotify(m_TrayConfig);            
        }
        /// <summary>
        /// 创建托盘配置
        /// </summary>
        protected virtual MTrayConfig CreateTrayConfig()
        {
            return null;
        }
        /// <summary>
        /// 显示托盘提示信息
        /// </summary>
        protected void ShowTrayHint(string msg)
        {
            if (this.m_TrayManage == null)
                return;
            m_TrayManage.ShowTrayHint(msg);
        }
        #endregion

        /// <summary>
        /// 是否显示主窗体
        /// </summary>
        protected override bool IsShowMainForm()
        {
            // Without a tray the form always shows. With one, StartHide hides the form through the
            // tray manager and returns false.
            if (m_TrayManage == null || m_TrayConfig == null)
                return true;
            else
            {
                if (m_TrayConfig.StartHide)
                    m_TrayManage.HideForm();
                return !m_TrayConfig.StartHide;
            }
        }

        /// <summary>
        /// 加载窗体
        /// </summary>
        private void FrmConciseBase_Load(object sender, EventArgs e)
        {
            // Runtime setup is skipped in the designer.
            if (DesignMode)
                return;
            try
            {
                // The title stays as set by the designer when no software definition is loaded.
                if (FrameRunConfig.SoftwareDefine != null)
                    this.Text = FrameRunConfig.SoftwareDefine.AppTitle;

                InitTrayManage();
                InitUserManager();
                // Later skin changes reach StyleManage_OnRefreshStyle.
                StyleManage.OnRefreshStyle += new RefreshStyleEventHandle(StyleManage_OnRefreshStyle);

                RefreshUserLoginInfo();
            }
            catch (Exception ex)
            {
                // If any step fails, it is shown in a message box and the remaining steps are
                // skipped.
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 当窗体尺寸改变时调用
        /// </summary>
        private void FrmConciseBase_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // The lock panel is resized only after it has been created.
                if (m_LockSystemPanel == null)
                    return;
                m_LockSystemPanel.SetWindowState();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        
        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container created for the tray is disposed here; everything else goes to
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize

        /// <summary>
        /// Top padding of 27 keeps docked controls clear of the top 27 pixels of the client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmConciseBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 562);
            this.MinimizeBox = true;
            this.Name = "FrmConciseBase";
            this.Padding = new Padding(1, 27, 1, 1);
            this.Text = "FrmConciseBase";
            this.Load += new System.EventHandler(this.FrmConciseBase_Load);
            this.SizeChanged += new System.EventHandler(this.FrmConciseBase_SizeChanged);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
