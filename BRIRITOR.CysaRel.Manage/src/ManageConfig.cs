/*
 * Holds process-wide settings for the management module in static properties, whose defaults are
 * set once by the static constructor. Callers can change the Init flags before Init runs; Init
 * then registers an embedded-resource reader with DataAccess and starts each engine whose flag is
 * true. StartManageModule and AddCustomSystemModule fill the module tables.
 * RefreshSoftwareValidateResult updates the expiry flag and, when asked, reloads the module lists
 * of the logged-in user. GetUserLoginId builds a "~"-joined login key, and GetMachineCodeSource
 * picks the device type for the machine code, falling back to a check of the run drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Manage.SystemSetting;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.FlowManage;

using BRIRITOR.Common;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.MachineCode;
using BRIRITOR.Monitoring.Model.FlowControl;

namespace BRIRITOR.CysaRel.Manage
{
    public static class ManageConfig
    {
        static ManageConfig()
        {
            // Both dictionaries are created here so StartManageModule can add to them without null
            // checks; CustomSystemModules is not created here and stays null until the first
            // AddCustomSystemModule call.
            SystemModules = new Dictionary<SystemModules, string>();
            ModuleNames = new Dictionary<BRIRITOR.CysaRel.Manage.SystemSetting.SystemModules, string>();
            InitReport = true;
            InitRule = true;
            InitPrint = true;
            // InitFileStorage, SyncLocalPassword, IsAutoLogin and IsForceExit are not set here, so
            // they start as false.
            InitDynamic = true;
            UserHeadSize = 40;
            MonitoringDBName = BRIRITOR.CysaRel.Manage.Properties.Resources.MonitoringDB;
            OnlySupportUSBDisk = true;
            CopyrightDetail = true;
            // The base path is the run directory when SoftwareDefine is set, otherwise the
            // application base directory, and the picture name is appended with a backslash; for
            // example a run directory of C:\App gives C:\App\ManageStartPic.jpg.
            if (FrameRunConfig.SoftwareDefine == null) StartThemeDirectory = AppDomain.CurrentDomain.BaseDirectory;
            else StartThemeDirectory = FrameRunConfig.SoftwareDefine.RunDirectory;
            StartThemeDirectory += @"\ManageStartPic.jpg";
        }

        internal static bool IsForceExit { get; set; }
        internal static Dictionary<SystemModules, string> SystemModules { get; set; }

        internal static List<MManageSort> CustomSystemModules { get; set; }
        /// <summary>
        /// 用户登录事件设置
        /// </summary>
        internal static UserLoginEventHandle OnUserLogin { get; set; }

        /// <summary>
        /// 获取流程参数
        /// </summary>
        public static MFlowDefine FlowParam { get; internal set; }


        /// <summary>
        /// 初始化报表引擎
        /// </summary>
        public static bool InitReport { get; set; }
        /// <summary>
        /// 初始化规则引擎
        /// </summary>
        public static bool InitRule { get; set; }
        /// <summary>
        /// 初始化打印引擎
        /// </summary>
        public static bool InitPrint { get; set; }
        /// <summary>
        /// 初始化动态表单
        /// </summary>
        public static bool InitDynamic { get; set; }

        /// <summary>
        /// 初始化文件存储信息
        /// </summary>
        public static bool InitFileStorage { get; set; }

        /// <summary>
        /// 用户头像大小
        /// </summary>
        public static int UserHeadSize { get; set; }
        /// <summary>
        /// 获取监视数据库名称
        /// </summary>
        public static string MonitoringDBName { get; set; }
        /// <summary>
        /// 仅支持在usb磁盘授权
        /// </summary>
        public static bool OnlySupportUSBDisk { get; set; }
        /// <summary>
        /// 显示详细版权信息
        /// </summary>
        public static bool CopyrightDetail { get; set; }

        /// <summary>
        /// 自动更新密码
        /// </summary>
        public static bool SyncLocalPassword { get; set; }

        public static string StartThemeDirectory { get; set; }

        public static bool IsAutoLogin { get; set; }
        #region 预初始化
        /// <summary>
        /// Ignores assemablyName and looks up objName in this module's resources. Returns null when
        /// the resource is missing, not a string or empty; otherwise it encodes the text with the
        /// system default code page into a new MemoryStream that the caller must dispose.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static Stream ReadObjectMappingInfo(string assemablyName, string objName)
        {
            string content = BRIRITOR.CysaRel.Manage.Properties.Resources.ResourceManager.GetObject(objName) as String;
            if (String.IsNullOrEmpty(content)) return null;
            Byte[] buffer = System.Text.Encoding.Default.GetBytes(content);
            MemoryStream stream = new MemoryStream(buffer);
            return stream;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static void SetSoftwareState(MValidateResult model)
        {
            // Only the two expiry warning states set ExpireForbidden to true; every other state
            // clears it, so each call overwrites the previous value.
            switch (model.SoftwareState)
            {
                case SoftwareStates.ExpireWarning1:
                case SoftwareStates.ExpireWarning2:
                    FrameRunConfig.ExpireForbidden = true;
                    break;
                default:
                    FrameRunConfig.ExpireForbidden = false;
                    break;
            }
        }

        /// <summary>
        /// 获取自动判断机器码来源
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static DeviceType GetMachineCodeSourceOfAuto()
        {
            try
            {
                // An explicit "MAC" or "USB硬盘" setting wins. Otherwise the first character of the
                // run directory is used as a drive letter: for RunDirectory "E:\Tools" the letter
                // is "E", and a non-empty USB disk id for E means hard disk, while an empty id
                // means MAC.
                if (FrameRunConfig.MachineCodeCreateType == "MAC") return DeviceType.ComputerMAC;
                if (FrameRunConfig.MachineCodeCreateType == "USB硬盘") return DeviceType.ComputerHardDisk;
                String letter = FrameRunConfig.SoftwareDefine.RunDirectory.Substring(0,1);
                String diskId = BRIRITOR.Common.Device.HardwareInfo.Instance.GetUSBDiskIDByLetter(letter);
                if (String.IsNullOrEmpty(diskId)) return DeviceType.ComputerMAC;
                return DeviceType.ComputerHardDisk;
            }
            catch { return DeviceType.ComputerMAC; }
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static void Init()
        {
            // The resource reader is registered before the engines start. The engines then start
            // in the order report, rule, dynamic form, print and file storage, each only if its
            // flag is true.
            DataAccess.AddResources("Manage", ReadObjectMappingInfo);
            //基本初始化
            if (InitReport) FormConfig.InitReportEngine();
            if (InitRule) FormConfig.InitRuleEngine();
            if (InitDynamic) FormConfig.InitDynamicForm();
            if (InitPrint) FormConfig.InitPrint();
            if (InitFileStorage) FormConfig.InitFileStorage(InitMonitoring.IsServer);
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 设置模块名称
        /// </summary>
        internal static Dictionary<SystemModules, string> ModuleNames { get; set; }

        /// <summary>
        /// 启动后台管理模块
        /// </summary>
        /// <param name="bindModuleId">模块标识</param>
        /// <param name="myModelueType">模块类别</param>
        /// <param name="moduleName">模块名称</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2#")]
        public static void StartManageModule(SystemModules myModelueType, String bindModuleId, String moduleName = "")
        {
            // Only the first registration for a module type is kept, and later calls with another
            // id are ignored without error. Module names follow the same rule, and a null or empty
            // moduleName leaves the name table unchanged.
            if (!SystemModules.ContainsKey(myModelueType)) SystemModules.Add(myModelueType, bindModuleId);
            if (!String.IsNullOrEmpty(moduleName))
            {
                if (!ModuleNames.ContainsKey(myModelueType)) ModuleNames.Add(myModelueType, moduleName);
            }
        }

        /// <summary>
        /// 增加自定义系统模块
        /// </summary>
        /// <param name="model"></param>
        public static void AddCustomSystemModule(MManageSort model)
        {
            // A null model throws, but duplicates are accepted and appended in call order.
            if(model == null) throw new CysaRelException(ExceptionType.ArgumentMissing,"");
            if (CustomSystemModules == null) CustomSystemModules = new List<MManageSort>();
            CustomSystemModules.Add(model);
        }

        /// <summary>
        /// 刷新软件的校验结果
        /// </summary>
        public static void RefreshSoftwareValidateResult(MValidateResult model)
        {
            // model must not be null, because SetSoftwareState reads it first. When IsUpdateModule
            // is false, only the expiry flag changes.
            SetSoftwareState(model);
            if (!model.IsUpdateModule) return;
            // The order matters: the module list is reloaded, then converted into
            // ModuleCollection, and that collection is used to recompute the user's permitted
            // modules. A user must be logged in, since UserPersonalize.UserInfo is written to.
            InitMonitoring.RefreshModuleInfo();                                       //重新加载模块清单
            BLoginManage loginManage = new BLoginManage();
            UserPersonalize.ModuleCollection = loginManage.SwitchModuleList(InitMonitoring.ModuleList);
            BUserPopedom userPopedom = new BUserPopedom();
            UserPersonalize.UserInfo.ModuleList = userPopedom.GetModuleList(UserPersonalize.UserInfo, UserPersonalize.ModuleCollection);//重新加载用户的模块清单
        }

        /// <summary>
        /// 获取用户的登录标识
        /// </summary>
        /// <returns></returns>
        public static string GetUserLoginId()
        {
            int accountInt = 0;
            // The account type is 1 for a cloud account and 0 otherwise, including when
            // AccountInfo is null.
            if (InitMonitoring.AccountInfo != null) accountInt =InitMonitoring.AccountInfo.IsCloudAccount ? 1 : 0;
            string result = GetUserLoginId(UserPersonalize.UserInfo.UserId, accountInt);
            return result;
        }
        internal static string GetUserLoginId(String userId, int myAccountType)
        {
            string result = String.Empty;
            // For example, SoftwareAccount "S1", userId "u01" and type 1 give "S1~u01~1". Without
            // server info the same user gives "u01~1".
            if (InitMonitoring.ServerInfo != null) result = InitMonitoring.ServerInfo.SoftwareAccount + "~" + userId + "~" + myAccountType.ToString();
            else result = userId + "~" + myAccountType.ToString();
            return result;
        }
        /// <summary>
        /// 获取机器码类别
        /// </summary>
        /// <returns></returns>
        public static DeviceType GetMachineCodeSource()
        {
            DeviceType sourcetype;
            // HDD and MAC map directly, and any other value uses automatic detection.
            // SoftwareDefine is read here outside any try, so it must already be set.
            switch (FrameRunConfig.SoftwareDefine.CreateMachineCode)
            {
                case MachineCodeSources.HDD: sourcetype = DeviceType.ComputerHardDisk; break;
                case MachineCodeSources.MAC: sourcetype = DeviceType.ComputerMAC; break;
                default: sourcetype = GetMachineCodeSourceOfAuto(); break;
            }
            return sourcetype;
        }

        /// <summary>
        /// 打开登录窗体
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static MLoginAccount OpenUserLoginForm()
        {
            // Returns null when no login handler is set; otherwise it returns whatever the handler
            // returns, which may also be null.
            if (OnUserLogin == null) return null;
            MLoginAccount loginAccount = OnUserLogin();
            return loginAccount;
        }
        #endregion
    }
}
