/*
 * Creates the application's forms and function panels from enum values, and holds settable
 * delegates and flags that let the host swap in its own register control or react to password,
 * logout and error events. CreateForm maps each FormTypes value to a new UBaseForm, and
 * CreateFunctionPanel maps each SystemModules value to a new Control. Either method returns null
 * for an enum value it has no case for. ForceExitApp records a forced exit in ManageConfig and
 * then shuts the application down. SetBizException passes an exception to the registered
 * AfterBizException handler on the main form's UI thread.
 */
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.BizPlugin;
using BRIRITOR.CysaRel.Manage.MainForm;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.SystemSetting;
using BRIRITOR.CysaRel.Manage.SystemSetting.Copyright;
using BRIRITOR.CysaRel.Manage.SystemSetting.FormPage;
using BRIRITOR.CysaRel.Manage.SystemSetting.Links;
using BRIRITOR.CysaRel.Manage.SystemSetting.LocalCode;
using BRIRITOR.CysaRel.Manage.SystemSetting.Logout;
using BRIRITOR.CysaRel.Manage.SystemSetting.Notice;
using BRIRITOR.CysaRel.Manage.SystemSetting.Register;
using BRIRITOR.CysaRel.Manage.SystemSetting.Style;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage;
using BRIRITOR.Monitoring;
using System;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 窗体管理器。使用它来获得登录、主窗体、打开的对话框等常用窗体
    /// <para>假如您从中获得了登录、主窗体、打开的对话框等窗体，请不要主动释放他们！</para>
    /// </summary>
    public static class FormManage
    {

        #region -- Event --

        /// <summary>
        /// 创建部门窗体委托
        /// </summary>
        public static CreateFormEventHandle CreateDepartmentForm { get; set; }

        /// <summary>
        /// 创建注册窗体委托
        /// </summary>
        public static CreateControlEventHandle CreateRegisterInfo { get; set; }

        /// <summary>
        /// 支持自定义人员管理
        /// </summary>
        public static bool SupportCustomUserManage { get; set; } = false;

        /// <summary>
        /// 读取自定义人员窗体委托
        /// </summary>
        public static ReadPersonFormEventHandler ReadCustomPersonForm { get; set; }

        /// <summary>
        /// 密码修改窗体关闭，成功修改密码后事件
        /// </summary>
        public static ModifyPasswordEventHandle AfterPasswordChanged { get; set; }

        /// <summary>
        /// 异常信息显示窗体关闭后事件
        /// </summary>
        public static ExceptionEventHandle AfterBizException { private get; set; }

        /// <summary>
        /// 支持记住密码
        /// </summary>
        public static bool SupeportRememberPw { get; set; } = true;


        /// <summary>
        /// 注销之前的自定义事件
        /// </summary>
        public static CancelLogoutEventHandler BeforeSoftwareLogout { get; set; }

        /// <summary>
        /// 注销之后的自定义事件
        /// </summary>
        public static LogoutEventHandler AfterSoftwareLogout { get; set; }


        /// <summary>
        /// 创建注册窗体
        /// </summary>
        private static Control CreateRegisterInfoControl()
        {
            // The registered delegate's control is used only when the delegate exists and returns
            // non-null. Otherwise a new UecRegisterInfo is created, so this method never returns
            // null.
            Control result = null;
            if (CreateRegisterInfo != null)
                result = CreateRegisterInfo();
            if (result == null)
                result = new UecRegisterInfo();
            return result;
        }

        #endregion

        #region -- Method --

        #region  创建窗体

        /// <summary>
        /// 创建主窗体
        /// </summary>
        /// <param name="myType">窗体类型</param>
        /// <param name="args">自定义参数，如果是关于窗体，该参数为logo，如果是系统配置窗体，args的类型为 string，表示初始显示的业务模块，可以为null</param>
        public static BRIRITOR.UStyle.UBaseForm CreateForm(FormTypes myType, object args = null)
        {
            // Stays null for any FormTypes value without a case below, so callers must check for
            // null.
            BRIRITOR.UStyle.UBaseForm result = null;
            switch (myType)
            {
                case FormTypes.About:
                    result = new FrmCopyright();
                    break;
                case FormTypes.Manage:
                    // The `as` cast gives null when args is null or not a string, so a wrong
                    // argument type does not throw here.
                    result = new FrmSystemManage(args as string);
                    break;
                case FormTypes.Links:
                    result = new FrmLinksInfo();
                    break;
                case FormTypes.Dept:
                    result = new FrmDepartment(false);
                    break;
                case FormTypes.LoginPerson:
                    var login = new FrmPersonInfo2();
                    // Data for the current UserPersonalize.UserInfo is loaded at creation, so the
                    // form shows whoever is logged in at the moment it is created.
                    login.LoadData(UserPersonalize.UserInfo);
                    result = login;
                    break;
                case FormTypes.PasswordChange:
                    result = new FrmChangePassword();
                    break;
                case FormTypes.HeadPortrait:
                    var head = new FrmHeadPortrait();
                    head.LoadUser(UserPersonalize.UserInfo);
                    result = head;
                    break;
                case FormTypes.CertAuth:
                    // IsServerActivate is set in the initializer, so it is already true when the
                    // caller receives the form.
                    var activate = new FrmLocalActivae()
                    {
                        IsServerActivate = true
                    };
                    result = activate;
                    break;
                case FormTypes.PluginManage:
                    result = new FrmPluginManage();
                    break;
            }
            return result;
        }

        /// <summary>
        /// 创建功能面板
        /// </summary>
        /// <param name="myType">模块类型</param>
        /// <param name="initParam">自定义初始化参数，具体参见相关功能控件的自定义说明</param>
        public static Control CreateFunctionPanel(SystemModules myType, object initParam = null)
        {
            // Stays null for any SystemModules value without a case below.
            Control result = null;
            switch (myType)
            {
                case SystemModules.RegisteManage:
                    // Goes through CreateRegisterInfoControl, so a registered CreateRegisterInfo
                    // delegate can replace the default control.
                    result = CreateRegisterInfoControl();
                    break;
                case SystemModules.UserManage:
                    result = new UecUserManage();
                    break;
                case SystemModules.AccountManage:
                    result = new UecCloudUser();
                    break;
                case SystemModules.PopedomManage:
                    result = new UecRoleManage();
                    break;
                case SystemModules.NoticeManage:
                    result = new UecNoticeManage();
                    break;
                case SystemModules.StyleManage:
                    result = new UecSubjectManage();
                    break;
                case SystemModules.CodeManage:
                    // Only CodeManage and PageMode receive initParam; every other case ignores it.
                    result = new UecCodeManage(initParam);
                    break;
                case SystemModules.ClientManage:
                    result = new UecLogout();
                    break;
                case SystemModules.PageMode:
                    result = new UecPageManage(initParam);
                    break;
            }
            return result;
        }

        #endregion

        #region --  Private Method --

        /// <summary>
        /// 强制退出客户端
        /// </summary>
        public static void ForceExitApp()
        {
            // The flag is set before Application.Exit so that closing handlers raised during the
            // exit can already read it as true.
            ManageConfig.IsForceExit = true;
            Application.Exit();
        }

        #endregion

        internal static void SetBizException(string title, Exception ex)
        {
            // With no handler registered the call does nothing. Because the getter is private,
            // only this class can invoke the handler.
            if (AfterBizException != null)
            {
                // The closure captures title and ex so the handler call can be marshalled to
                // another thread as a single delegate.
                Action showError = () =>
                {
                    AfterBizException(title, ex);
                };
                // Invoke runs the handler synchronously on the main form's thread. If the main
                // form is null or its handle has not been created yet, the handler is not called
                // at all.
                if (BRIRITOR.CysaRel.Forms.FormFactory.MainForm != null && BRIRITOR.CysaRel.Forms.FormFactory.MainForm.Created)
                    BRIRITOR.CysaRel.Forms.FormFactory.MainForm.Invoke(showError);
            }
        }
        #endregion
    }
}
