/*
 * Runs the main window's lifecycle. Loading sets the title, adds any configured custom buttons and
 * hands the still-transparent form to the plugin manager. Showing makes the form visible and may
 * start periodic software validation. Results from both the one-shot and the periodic validation
 * reach the UI thread through ExecByDelegate, are applied by EndOneValidate, and are passed to the
 * plugin manager with a first-result flag kept in m_IsFirstValidate. Closing runs a chain of
 * overridable checks before an optional confirmation box, and subclasses customise behaviour
 * through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 主窗体基类
    /// </summary>
    public class FrmMainBase : BRIRITOR.UStyle.UBaseForm
    {
        /// <summary>
        /// 标记是否首次验证的开关
        /// </summary>
        protected bool m_IsFirstValidate = true;

        /// <summary>
        /// 指示是否已经循环验证
        /// </summary>
        bool m_BeginLoopValidate = false;

        /// <summary>
        /// 主窗体基类
        /// </summary>
        public FrmMainBase()
        {
            // Left null because the designer code adds no components; Dispose skips it when null.
            this.components = null;
            InitializeComponent();

            // Created before any form event can fire, since Load, FormClosed, the validation
            // callbacks and the user-change handler all call it without a null check.
            PluginManager = new Forms.BizPlugin.BBizMainPlugin();
            //注册 重新加载界面时需要的事件处理---------------------
            UserPersonalize.AfterUserChanged += new UserChangedEventHandle(UserPersonalize_AfterUserChanged);
            
            //设置默认值
            LoopTimespan = 15;
        }



        /// <summary>
        /// 接收或设置关闭软件的方式
        /// </summary>
        protected internal ExitTypes ExitType { get; set; }

       

        /// <summary>
        /// 接收或设置管理面板的插件管理器
        /// </summary>
        internal Forms.BizPlugin.BBizMainPlugin PluginManager { get; private set; }

        /// <summary>
        /// 接收或设置当前系统是否支持周期性验证
        /// </summary>
        /// <example>
        /// 软件注册认证范围可以由软件注册人员设置
        /// </example>
        public bool SupportLoopValidation { get; set; }

        /// <summary>
        /// 接收或设置周期性验证的时间间隔
        /// </summary>
        /// <example>
        /// 以分钟为单位
        /// </example>
        public int LoopTimespan { get; set; }




        #region 窗体

        /// <summary>
        /// 窗体装载默认处理
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        private void FrmMainBase_Load(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            try
            {
                // The title is the configured application title, extended with " - " and the
                // registered name only when that name is non-empty.
                this.Text = FrameRunConfig.SoftwareDefine.AppTitle;
                if (!string.IsNullOrEmpty(RegisterInfo.RegisterCName))
                    this.Text = this.Text + " - " + RegisterInfo.RegisterCName;
                InitCustomBox();
                // Starts from ExitTypes.None, so FormClosing runs its full check chain unless code
                // later sets DirectExit.
                ExitType = ExitTypes.None;

                //设置透明效果------------------------------
                this.Opacity = 0.0d;//设置为0后将不再显示，防止影响软件的验证效果
                // Plugins receive the form while its opacity is still zero; it can only become
                // visible in Shown.
                PluginManager.LoadBizMainPlugin(this);

            }
            catch (Exception ex)
            {
                // Errors during loading are reported but keep the form open, unlike errors in
                // Shown, which end the application.
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 窗体关闭处理
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        private void FrmMainBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DirectExit or a forced application exit skips every check and prompt, so the close
            // always proceeds.
            if (ExitType == ExitTypes.DirectExit || ManageConfig.IsForceExit) return;
            try
            {
                //如果没有正确关闭的情况下，那么就需要操作检查是否允许退出----
                bool isEnableExit = EnableClose();
                // The default EnableClose returns true, so the base form closes without asking; an
                // override must return false to reach the exit-form and confirmation steps.
                if (isEnableExit)
                {
                    return;
                }
                //如果不是显示关闭窗体的情况下，那么就直接退出---------------------
                bool isShowExitForm = IsShowExitForm();
                if (!isShowExitForm)
                {
                    return;
                }

                //如果过放弃退出操作，那么就取消关闭操作-------
                bool exitConfirmed = ShowCloseAskBox();
                if (!exitConfirmed)
                {
                    // Cancelling keeps the window open; ShowCloseAskBox has already reset ExitType
                    // to None in this case.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // An exception in any check leaves e.Cancel unchanged, so the close still goes
                // ahead after the message.
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 窗体关闭后的处理事件
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        /// <example>
        /// 这些处理需要在窗体关闭后操作
        /// </example>
        private void FrmMainBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Runs only once the close can no longer be cancelled.
                PluginManager.AfterCloseForm();
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
            }
        }


        #endregion



        /// <summary>
        /// 窗体显示后的操作
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        private void FrmMainBase_Shown(object sender, EventArgs e)
        {
            if (this.DesignMode) return;
            try
            {
                //绘制后形成透明效果------------------------------
                bool isShow = IsShowMainForm();
                // Only a true IsShowMainForm lifts the zero opacity set in Load; otherwise the
                // form keeps running invisibly.
                if (isShow)
                    this.Opacity = 1.0d;
                //使用监测器监控程序的使用操作（只用窗体显示后才可以操作）----------
                //监测器也要将验证的数据反馈给主窗体----------
                if (SupportLoopValidation)
                    StartLoopValidate();

                //窗体显示时获取焦点-------------------
                SendKeys.Send("");
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
                // A failure while showing is fatal: after the message the whole application is
                // forced to exit.
                FormManage.ForceExitApp();
            }
        }


        

        /// <summary>
        /// 窗体消息检查，识别是否需要打开超级管理员模块的处理
        /// </summary>
        /// <param name="sender">事件触发对象</param>
        /// <param name="e">事件参数</param>
        private void FrmMainBase_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so Ctrl+Alt+R reaches the form even when a
            // child control has focus.
            if (e.Alt && e.Control && e.KeyCode == Keys.R)
            {
                try
                {
                    FrmSysAdmLogin myForm = new FrmSysAdmLogin();
                    myForm.ShowDialog();
                    // The login dialog reports success through FrameRunConfig.SysAdm; only then
                    // are the title extended and the admin hook opened.
                    if (FrameRunConfig.SysAdm)
                    {
                        this.Text = this.Text + Properties.Resources.H_213;
                        OpenSysAdmDefine();
                    }
                }
                catch (Exception ex)
                {
                    UStyle.UMessageBox.Exception(ex);
                }
            }
        }

        /// <summary>
        /// 初始化自定义按钮
        /// </summary>
        private void InitCustomBox()
        {
            
            List<MFunctionButton> functionList = ReadFunctionButtons();
            if (functionList == null || functionList.Count == 0) return;
            BCreateFormButton myAngent=new BCreateFormButton(this);
            List<UStyle.ControlEx.UFormCustom> myList = myAngent.CreateButtons(functionList);
            foreach (UStyle.ControlEx.UFormCustom uFormCustom in myList)
            {
                this.AddCustomBox(uFormCustom);
            }


        }

        //在软件注册验证时调用
        void ExecByDelegate(Common.AnonymityEventHandle myBizDeal)
        {
            // Invoke runs the delegate on the UI thread and waits for it; before the window handle
            // exists, the delegate is dropped instead of run.
            if (this.Created)
                this.Invoke((Common.AnonymityEventHandle)(() => myBizDeal()));
        }

        /// <summary>
        /// 启动循环验证
        /// </summary>
        private void StartLoopValidate()
        {
            // Both Shown and every user change call this method, so the flag stops a second loop
            // from starting; with no monitoring server info nothing starts.
            if (m_BeginLoopValidate || Monitoring.InitMonitoring.ServerInfo == null) return;
            BRIRITOR.CysaRel.Manage.SoftwareAuth.BActivateManage validator = new SoftwareAuth.BActivateManage();
            // LoopTimespan is passed by value at this moment, so changing it later does not affect
            // a loop that is already running.
            validator.BeginLoopValidate(ExecByDelegate, ValidateOneCallBack, LoopTimespan);
            // Set only after BeginLoopValidate returns, so if that call throws, a later call can
            // try again.
            m_BeginLoopValidate = true;
        }

        private bool IsShowExitForm()
        {
            var mgr = new MainForm.Exit.BExitMange();
            var isShow = mgr.IsShowExit();
            return isShow;
        }


        #region 可由调用者重写和调用的方法

        /// <summary>
        /// 用户修改后触发的操作------
        /// </summary>
        protected virtual void AfterUserChanged()
        {
        }

        /// <summary>
        /// 读取功能按钮清单
        /// </summary>
        /// <returns><see cref="MFunctionButton"/>功能按钮配置集合</returns>
        protected virtual List<MFunctionButton> ReadFunctionButtons()
        {
            return null;
        }

        /// <summary>
        /// 退出程序前进行的业务检查
        /// </summary>
        /// <returns>检查状态</returns>
        /// <example>
        /// 此检查必须在窗体退出的状态下进行，因为需要确定产生的关闭事件不是来自于窗体关闭事件
        /// </example>
        protected virtual bool EnableClose()
        {
            return true;
        }

        /// <summary>
        /// 是否显示主窗体
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsShowMainForm()
        {
            // Returning false keeps the form at zero opacity after Shown, but loop validation
            // still starts.
            return true;
        }

        /// <summary>
        /// 打开系统管理员设置------
        /// </summary>
        protected virtual void OpenSysAdmDefine()
        {
        }

        /// <summary>
        /// 一次性验证结束后的处理
        /// </summary>
        /// <param name="model">验证结果</param>
        protected virtual void EndOneValidate(Monitoring.Model.FlowControl.MValidateResult model)
        {
            // An override that skips this base call also skips storing the result and any plugin
            // refresh.
            ManageConfig.RefreshSoftwareValidateResult(model);

            if (model.IsUpdateBuyTool)
                Forms.BizPlugin.PluginConfig.RefreshPlugins();
        }


        #endregion

        #region 接口实现

        /// <summary>
        /// 确定当前窗体允许关闭后，显示提示窗口
        /// </summary>
        /// <returns>是否退出</returns>
        protected virtual bool ShowCloseAskBox()
        {
            string askText = string.Format(Properties.Resources.H_216, FrameRunConfig.SoftwareDefine.AppTitle);
            DialogResult result = UStyle.UMessageBox.Ask(askText, UStyle.Model.DialogSizes.Standard);
            // Any answer other than Yes counts as refusing to exit.
            if (result == System.Windows.Forms.DialogResult.Yes)
                return true;
            else
            {
                // Clears whatever exit mode was set before asking, so a refused exit does not
                // leave DirectExit active for the next close.
                this.ExitType = ExitTypes.None;
                return false;
            }
        }
        



     

        /// <summary>
        /// 初始化软件的验证操作
        /// </summary>
        /// <example>
        /// 验证用户权限
        /// 
        /// 控制软件窗口操作能力
        /// </example>
        protected void BeginSoftwareValidate()
        {
            if (Monitoring.InitMonitoring.ServerInfo == null) return;
            BRIRITOR.CysaRel.Manage.SoftwareAuth.BActivateManage validator=new SoftwareAuth.BActivateManage();
            // Unlike StartLoopValidate, no flag guards this call; each call starts another
            // one-shot validation that reports to ValidateAllCallBack.
            validator.BeginValidate(ExecByDelegate, ValidateAllCallBack);
        }
        #endregion


        #region 系统窗体基本接口

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmMainBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 450);
            this.KeyPreview = true;
            this.Name = "FrmMainBase";
            this.Text = "创造";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMainBase_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainBase_FormClosed);
            this.Load += new System.EventHandler(this.FrmMainBase_Load);
            this.Shown += new System.EventHandler(this.FrmMainBase_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMainBase_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion



        /// <summary>
        /// The loop is started first (a no-op once it runs), then plugins are notified, and the
        /// subclass hook runs last.
        /// </summary>
        void UserPersonalize_AfterUserChanged()
        {
            if (SupportLoopValidation)
                StartLoopValidate();
            PluginManager.AfterUserChanged();
            AfterUserChanged();
        }

        void ValidateOneCallBack(Monitoring.Model.FlowControl.MValidateResult model)
        {
            // The result is applied before plugins are notified, so they see the refreshed
            // configuration.
            EndOneValidate(model);
            PluginManager.AfterValidated(m_IsFirstValidate);
            m_IsFirstValidate = false;
        }

        void ValidateAllCallBack(Monitoring.Model.FlowControl.MValidateResult model)
        {
            // Takes the same steps as the periodic callback and shares m_IsFirstValidate, so
            // whichever result arrives first counts as the first validation.
            EndOneValidate(model);
            PluginManager.AfterValidated(m_IsFirstValidate);
            m_IsFirstValidate = false;
        }
    }
 }
