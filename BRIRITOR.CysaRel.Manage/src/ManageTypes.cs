using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Manage.BizPlugin;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.CysaRel.Manage.UserLogin;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 授权类型。排在 Commercial 之后的类型不做账户类型检查（MFlowDefine.EndInit）。
    /// </summary>
    public enum ClientLicenseTypes
    {
        None,
        ActivateInit,
        LocalCert,
        Trial,
        LocalAccount,
        Commercial,
        RemoteAccount,
        Standard
    }

    /// <summary>
    /// 登录账户类型
    /// </summary>
    public enum LoginAccountTypes
    {
        None,
        Local,
        /// <summary>
        /// 本地账户登录，与 Local 相同
        /// </summary>
        LocalAccount = Local,
        Softeware,
        SoftewareDB,
        Remote,
        All,
        VistorOfUsingService
    }

    /// <summary>
    /// FormManage.CreateForm 创建的窗体类型
    /// </summary>
    public enum FormTypes
    {
        About,
        Manage,
        Links,
        Dept,
        LoginPerson,
        PasswordChange,
        HeadPortrait,
        CertAuth,
        PluginManage
    }

    /// <summary>
    /// 系统运行参数初始化（欢迎窗体，启动缓存）
    /// </summary>
    public delegate bool AddInInitEventHandle(Form myFrm, MStartCache myConfig);

    /// <summary>
    /// 业务初始化
    /// </summary>
    public delegate bool AddInBizInitEventHanle();

    /// <summary>
    /// 创建自定义控件
    /// </summary>
    public delegate Control CreateControlEventHandle();

    /// <summary>
    /// 按编号创建功能面板
    /// </summary>
    public delegate Control CreatePanelEventHandle(string myId);

    /// <summary>
    /// 读取自定义人员资料窗体
    /// </summary>
    public delegate IPersonInfo ReadPersonFormEventHandler(MUserDefine myUser);

    /// <summary>
    /// 密码修改后
    /// </summary>
    public delegate void ModifyPasswordEventHandle(MLoginAccount myAccount);

    /// <summary>
    /// 业务异常显示
    /// </summary>
    public delegate void ExceptionEventHandle(string title, Exception ex);

    /// <summary>
    /// 用户登录，返回登录账户；null 表示未登录
    /// </summary>
    public delegate MLoginAccount UserLoginEventHandle();

    /// <summary>
    /// 界面风格刷新
    /// </summary>
    public delegate void RefreshStyleEventHandle();

    /// <summary>
    /// 执行工具流程；结束时以工具的状态回调
    /// </summary>
    public delegate void PluginFlowEventHandle(string pluginId, ToolStatus myState, Action<ToolStatus> afterFlow);

    /// <summary>
    /// 读取工具参数的值
    /// </summary>
    public delegate string ReadParamValueEventHandle(string toolId, string paramName);
}
