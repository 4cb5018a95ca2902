/*
 * Holds the startup-flow settings, with defaults set in the constructor: the welcome form is
 * shown, the environment check is off and the local certificate file is reminded seven days ahead.
 * A start-theme manager is built on first use and supplies the login-form background. EndInit
 * checks, after the properties have been set, that the license type and account type fit together.
 */
using System.Drawing;

using BRIRITOR.CysaRel;
using BRIRITOR.Common;
using BRIRITOR.Common.Log;

using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.SystemSetting.Style;

namespace BRIRITOR.CysaRel.Manage
{
    public sealed class MFlowDefine
    {
        #region 变量定义

        private BStartThemeManage m_StartThemeManager;
        #endregion

        #region 构造函数

        public MFlowDefine()
        {
            DisplayWelComeForm = true;
            IsCheckEnvironment = false;
            LocalCertRemindDays = 7;
        }
        #endregion

        #region 属性

        /// <summary>
        /// 启动创建皮肤座例类
        /// </summary>
        internal BStartThemeManage StartThemeManager
        {
            get
            {
                // The manager is created and its flow style initialised only on first access, so
                // InitFlowStyle runs once per instance. GetLoginFormBackground triggers this if
                // nothing has read the property earlier.
                if (m_StartThemeManager == null)
                {
                    m_StartThemeManager = new BStartThemeManage();
                    m_StartThemeManager.InitFlowStyle();
                }
                return m_StartThemeManager;
            }
        }
        /// <summary>
        /// 是否显示欢迎页面
        /// </summary>
        public bool DisplayWelComeForm { get; set; }
        /// <summary>
        /// 是否启用检测系统环境
        /// </summary>
        public bool IsCheckEnvironment { get; set; }
        /// <summary>
        /// 本地认证文件提醒天数
        /// </summary>
        public int LocalCertRemindDays { get; set; }
        /// <summary>
        /// 当前授权类型
        /// </summary>
        public ClientLicenseTypes LicenseType { get; set; }
        /// <summary>
        /// 当前账户类型
        /// </summary>
        public LoginAccountTypes AccountType { get; set; }


        #endregion

        #region 内部方法
        /// <summary>
        /// 初始化完成事件
        /// </summary>
        internal void EndInit()
        {
            ClientLicenseTypes licType = LicenseType;
            // Enum order decides the check. License types declared after Commercial skip the
            // account rule. Commercial and those before it need a Local or VistorOfUsingService
            // account, or a warning-type exception is thrown.
            if (licType > ClientLicenseTypes.Commercial) return;
            if (AccountType != LoginAccountTypes.Local && AccountType!=LoginAccountTypes.VistorOfUsingService) throw new CysaRelException(Properties.Resources.H_400, ExceptionType.Warning);

        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 获取背景图片
        /// </summary>
        public Bitmap GetLoginFormBackground()
        {
            return StartThemeManager.LoginFormBackground;
        }

        #endregion
    }

}
