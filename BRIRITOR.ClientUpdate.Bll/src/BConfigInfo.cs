/*
 * Keeps the upgrade program's settings for the whole process in static members and builds them at
 * startup. InitBizData sets the log state names and reads the main client's XML configuration from
 * the run directory. The business configuration then fills in software, run, proxy, database and
 * tool data, and the result is stored in AppCollection and as MainAppConfig. Extended applications
 * are added the same way, but an ordinary extension that fails goes into ErrorCollection instead.
 * After that it works out each application's cache and policy directories and loads user and
 * unified settings. Other members save those settings, switch an auto-upgrade registry value and
 * delete directories.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using System.IO;
using BRIRITOR.Log;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility;
using System.Drawing;
using BRIRITOR.ClientUpdate.Bll.Properties;
using Microsoft.Win32;
using BRIRITOR.Common;
using Microsoft.Win32.SafeHandles;
using BRIRITOR.ClientUpdate.Bll.UnifiedUpgrade;

namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// All state is static, so every caller in the process shares one set of settings, and
    /// InitBizData has to run before the settings, collections or MainAppConfig are read.
    /// </summary>
    public static class BConfigInfo
    {
        #region 属性

        #region 内部使用属性   
        /// <summary>
        /// One shared helper that reads the client XML, copies the business models and resolves
        /// parent directories for every application loaded here.
        /// </summary>
        private static BConfigManage s_ConfigManage = new BConfigManage();
        /// <summary>
        /// Stays empty until CacheRootDirecory is first read, which fills it in and creates the
        /// folder.
        /// </summary>
        private static string s_CacheRootDirecory;//缓存根目录

        /// <summary>
        /// 升级报表标记，凡目录名是该值的目录都是用来存放升级信息的提交目录
        /// </summary>
        internal const string UPGRADE_REPORT_SIGN = "UpgradeReport";
        internal const string UPGRADE_PROCESS_SIGN = "UpgradeProcess";

        /// <summary>
        /// Runs before any member is used, so RunDirectory is already set when InitBizData and the
        /// registry and directory helpers build paths from it. StartMode starts at the enum's zero
        /// value.
        /// </summary>
        static BConfigInfo()
        {
            StartMode = default(StartModes);
            RunDirectory = AppDomain.CurrentDomain.BaseDirectory;
            UpgradeSelfFilePath = RunDirectory + "UpgradeSelfFileName";
            AppCollection = new Dictionary<string, MAppConfig>();
            ErrorCollection = new Dictionary<MAppConfig, Exception>();
            LockMin = 3;
            ProgressBlock = 1f;
        }

        /// <summary>
        /// 日志文件锁当前锁定时间对应的分钟数
        /// </summary>
        internal static int LockMin { get; private set; }

        /// <summary>
        /// 更新下载进度条的块宽百分比
        /// <remarks>乘以100，若相对父容器获取表示百分比，如乘以D30等待其显示</remarks>
        /// </summary>
        internal static float ProgressBlock { get; set; }

        /// <summary>
        /// 当前执行升级工具的升级目录名
        /// </summary>
        internal static string UpgradeDirectoryName { get; private set; }

        /// <summary>
        /// 当前执行升级工具的升级程序文件
        /// </summary>
        internal static string UpgradeSelfFilePath { get; private set; }

        /// <summary>
        /// 升级程序的运行目录 
        /// <remarks>目录以/结束</remarks>
        /// </summary>
        internal static string RunDirectory { get; private set; }

        /// <summary>
        /// 本地用于存放客户端升级库文件的目录
        /// <remarks>位于当前用户的 Application Data 目录下</remarks>
        /// </summary>
        internal static string CacheRootDirecory
        {
            get
            {
                if (string.IsNullOrEmpty(s_CacheRootDirecory))
                {
                    s_CacheRootDirecory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    s_CacheRootDirecory += @"\DEZJ_UPG";
                    if (!Directory.Exists(s_CacheRootDirecory)) Directory.CreateDirectory(s_CacheRootDirecory);
                }
                return s_CacheRootDirecory;
            }
        }

        /// <summary>
        /// 获取本地客户端根节点对象数据
        /// </summary>
        internal static MAppConfig MainAppConfig { get; private set; }

        /// <summary>
        /// Stays unset until InitEnterpriseOfClient finishes successfully.
        /// </summary>
        internal static BUpgradeOfClient ClientHelper { get; set; }

        /// <summary>
        /// 当前是否为集中部署的升级程序
        /// </summary>
        internal static bool IsUnifiedSync { get; set; }

        /// <summary>
        /// Set by ReflectUpgradeConfig to the Package subfolder of the cache root.
        /// </summary>
        internal static string PackageTempDir { get; set; }

        #region 配置集
        /// <summary>
        /// 用于获取本地客户端根节点对象数据
        /// </summary>
        internal static Dictionary<string, MAppConfig> AppCollection {get;set ;}

        /// <summary>
        /// 用于登记配置错误的根节点对象数据信息
        /// </summary>
        internal static Dictionary<MAppConfig, Exception> ErrorCollection { get; set; }
        #endregion

        #endregion

        #region 对外公开属性
        /// <summary>
        /// 获取或设置升级程序启动模式
        /// </summary>
        public static StartModes StartMode { get; set; }

        /// <summary>
        /// 获取用户设置信息
        /// </summary>
        public static MUserSetting UserSetting { get; private set; }

        /// <summary>
        /// 获取统一设置信息
        /// </summary>
        public static MUnifiedSetting UnifiedSetting { get; private set; }

        /// <summary>
        /// 升级程序窗体的图标
        /// </summary>
        public static Icon FormIcon { get; private set; }

        /// <summary>
        /// 升级程序窗体的背景色
        /// </summary>
        public static Color FormBackColor { get; private set; }

        /// <summary>
        /// 获取升级时的UI界面电流名称
        /// </summary>
        public static string StyleName { get; private set; }

        /// <summary>
        /// 获取升级时的UI界面样式目录名称
        /// </summary>
        public static string StyleDirecotry { get; private set; }
        #endregion

        #endregion

        #region 公开方法

        /// <summary>
        /// 初始化应用数据
        /// </summary>
        /// <param name="relativeTempDir">临时目录附属后缀信息</param>
        public static void InitBizData(string relativeTempDir)
        {
            // The log names are set up before the configuration is read, so anything logged while
            // loading the configuration already has its state names.
            InitLogConfig();
            // May throw a ClientUpdateException when the main client XML cannot be read or the
            // software information or upgrade URL is missing. If it throws, the user settings
            // below are never loaded.
            ReflectUpgradeConfig(relativeTempDir);

            DirectoryInfo myDirInfo = new DirectoryInfo(RunDirectory);
            // Keeps only the last folder name of the run directory, with a backslash in front. A
            // run directory of C:\App\Upgrade\ gives \Upgrade.
            UpgradeDirectoryName = @"\" + myDirInfo.Name;

            #region 初始化用户设置信息
            // The user and unified settings are both read from RunDirectory, the same place
            // UpdateUserSetting and UpdateUnifiedSetting write them back to.
            BUserSettingManage myUSManager = new BUserSettingManage(RunDirectory);
            UserSetting = myUSManager.ReadUserSetting();
            UnifiedSetting = myUSManager.ReadUnifiedSetting();
            #endregion
        }

        public static void InitEnterpriseOfClient()
        {
            // ClientHelper is assigned only after Init returns, so if Init throws, the property
            // keeps whatever value it had before.
            BUpgradeOfClient myHelper = new BUpgradeOfClient();
            myHelper.Init();
            ClientHelper = myHelper;
        }

        /// <summary>
        /// 更新用户设置
        /// </summary>
        public static void UpdateUserSetting()
        {
            // Writes back the current UserSetting object, so changes made to it through the public
            // property are saved only when this is called.
            BUserSettingManage myUSManager = new BUserSettingManage(RunDirectory);
            myUSManager.UpdateUserSetting(UserSetting);
        }

        /// <summary>
        /// 更新统一设置
        /// </summary>
        public static void UpdateUnifiedSetting()
        {
            BUserSettingManage myUSManager = new BUserSettingManage(RunDirectory);
            myUSManager.UpdateUnifiedSetting(UnifiedSetting);
        }

        #region 1.启用异常时是否自动启动升级程序 UpgradeByException
        /// <summary>
        /// 设置是否自动启用升级程序
        /// </summary>
        public static void SetUpgradeAutoStart(bool isAuto)
        {
            // Gets the predefined HKEY_LOCAL_MACHINE handle and wraps it. The registry view is
            // chosen by SystemInfo.Is64BitAddress rather than by the process bitness.
            IntPtr myPreHandle = GetPreexistingHandle(RegistryHive.LocalMachine);  //先得到HKEY_LOCAL_MACHINE  
            SafeRegistryHandle myHandle = new SafeRegistryHandle(myPreHandle, true);
            RegistryView myRV = SystemInfo.Is64BitAddress ? RegistryView.Registry64 : RegistryView.Registry32;
            RegistryKey myRootKey = RegistryKey.FromHandle(myHandle, myRV);  //再通过RegistryKey.FromHandle转换得到一个里面的Key从此可对Value进行操作 

            RegistryKey myFramework = null;
            // The subkey path depends on the view chosen above: the 32-bit view uses
            // Software\Microsoft\.NETFramework, and the 64-bit view goes through Wow6432Node.
            // CreateSubKey opens the key or creates it, and it throws without write access to
            // HKEY_LOCAL_MACHINE.
            if (myRV == RegistryView.Registry32)
                myFramework = myRootKey.CreateSubKey(@"Software\Microsoft\.NETFramework");
            else
                myFramework = myRootKey.CreateSubKey(@"Software\Wow6432Node\Microsoft\.NETFramework");
            // When enabled, the AutoUpgrade value holds the path of Upgrade.exe in the run
            // directory. When disabled, the value is removed, and passing false means a missing
            // value does not throw.
            if (isAuto)
                myFramework.SetValue("AutoUpgrade", RunDirectory + @"\Upgrade.exe");
            else
                myFramework.DeleteValue("AutoUpgrade", false);
            // The subkey is closed before the root key that was opened from the wrapped predefined
            // handle.
            myFramework.Close();
            myRootKey.Close();
        }
        #endregion
        #endregion

        #region 私有方法
        /// <summary>
        /// 删除指定目录
        /// </summary>
        /// <param name="myPath">要删除的目录</param>
        internal static void DeleteDirectory(string myPath)
        {
            //删除旧目录
            try
            {
                // Deletes the whole tree. Any exception, such as a locked file, is swallowed, so
                // the caller cannot tell whether the directory is gone.
                if (Directory.Exists(myPath))
                    Directory.Delete(myPath, true);
            }
            catch { }
        }

        /// <summary>
        /// 获取Upgrade.exe.config中的应用程序配置集
        /// </summary>
        /// <param name="relativeDir">临时目录附属后缀信息</param>
        private static void ReflectUpgradeConfig(string relativeDir)
        {
            MAppConfig myConfig = new MAppConfig();
            myConfig.IsMainApp = true;
            // The client root is the parent of the run directory. The client XML is looked up
            // using both the run directory and that root.
            myConfig.BizClientRoot = s_ConfigManage.GetParentDirectory(RunDirectory);
            MClientXmlConfig myClientXmlConfig = s_ConfigManage.GetClientConfigData(RunDirectory, myConfig.BizClientRoot);
            // Without the main client XML nothing can be upgraded, so startup stops here with a
            // business exception.
            if (myClientXmlConfig == null) throw new ClientUpdateException(Resources.H_007, NetLibrary.ExceptionTypes.BizDeal);
            myConfig.AppType = myClientXmlConfig.ClientMainName;
            myConfig.ClientXmlConfig = myClientXmlConfig;

            // The main application is registered, and MainAppConfig assigned, before the business
            // callback runs. InitExtendConfigOfThird, which that callback can reach, reads
            // UpgradeUrl, Proxy and BizRunConfig from MainAppConfig. InitBizConfigInfo fills those
            // fields before it reads the extended configuration.
            AppCollection.Add(myConfig.AppType, myConfig);
            MainAppConfig = myConfig;
            s_ConfigManage.UpdateClientConfigInfo(myClientXmlConfig, (myBizManager) =>
            {
                // Only the main application's callback also copies the style, icon and back
                // colour. Extended applications take their business data but not these UI
                // settings.
                InitBizConfigInfo(myBizManager, myConfig, relativeDir);
                InitCommonConfigInfo(myBizManager);
            });
            // The temp directories need AppType, which is set above, so this comes after the XML
            // is read.
            SetTempDirectory(myConfig, relativeDir);
            PackageTempDir = CacheRootDirecory + @"\Package";

            // The version is refreshed last, once paths and business data are in place.
            myConfig.RefreshVersion();
        }

        private static void InitBizConfigInfo(IBizConfig myBizManager, MAppConfig myConfig, string relativeDir)
        {
            // Missing software information or an empty upgrade URL both throw a communication
            // exception. For the main application this stops InitBizData; for an ordinary
            // extension it is recorded in ErrorCollection.
            MSoftware mySoftware = myBizManager.GetSoftwareInfo();
            if (mySoftware == null) throw new ClientUpdateException(Resources.H_014, NetLibrary.ExceptionTypes.Comm);
            myConfig.UpgradeUrl = myBizManager.UpgradeUrl;
            if (string.IsNullOrEmpty(myConfig.UpgradeUrl)) throw new ClientUpdateException(Resources.H_028, NetLibrary.ExceptionTypes.Comm);
            // Software, run configuration, proxy and tool list are copied through s_ConfigManage
            // instead of keeping the objects the business manager returned.
            myConfig.BizSoftware = s_ConfigManage.CopySoftware(mySoftware);
            MRunConfig myRunConfig = myBizManager.GetRunConfig();
            myConfig.BizRunConfig = s_ConfigManage.CopyRunConfig(myRunConfig);
            MUpgradeProxy myProxy = myBizManager.GetNetProxy();
            myConfig.Proxy = s_ConfigManage.ChangedProxyObject(myProxy);
            myConfig.BizDBType = myBizManager.BizDBType;
            myConfig.BizDBHelper = DataHelperFactory.GetEntityExecute(myBizManager.BizDBType, myBizManager.BizDbConnection);
            // Builds one EntityExecute for each user connection string, all with the business
            // database type. If UserDBConnections is null, UserDBHelpers is left unassigned.
            if (myBizManager.UserDBConnections != null)
            {
                myConfig.UserDBHelpers = new List<EntityExecute>();
                #region 取用户数据库连接集
                foreach (string item in myBizManager.UserDBConnections)
                {
                    EntityExecute tmpHelper = DataHelperFactory.GetEntityExecute(myBizManager.BizDBType, item);
                    myConfig.UserDBHelpers.Add(tmpHelper);
                }
                #endregion
            }
            List<MToolDefine> myTools = myBizManager.GetToolIds();
            myConfig.ToolCollection = s_ConfigManage.CopyToolList(myTools);
            // Needs BizSoftware and ToolCollection from the steps above, because it changes
            // BizSoftware's process list using the tools.
            ResetClientProcessNames(myConfig);
            // Extended applications are read last, after this application's own upgrade URL, run
            // configuration and proxy are filled in.
            ReadExtendBizConfig(myBizManager, relativeDir);
        }

        /// <summary>
        /// 获取通用的配置信息
        /// </summary>
        /// <param name="myBizManager"></param>
        private static void InitCommonConfigInfo(IBizConfig myBizManager)
        {
            StyleName = myBizManager.StyleName;
            StyleDirecotry = myBizManager.StyleDirecotry;
            // The icon is replaced only when the business manager supplies one, so a null icon
            // keeps the previous FormIcon.
            if (myBizManager.FormIcon != null) FormIcon = s_ConfigManage.CopyFormIcon(myBizManager.FormIcon);
            FormBackColor = myBizManager.FormBackColor;
        }

        /// <summary>
        /// 重设需要监控的进程列表
        /// </summary>
        /// <param name="myConfig"></param>
        private static void ResetClientProcessNames(MAppConfig myConfig)
        {
            // Makes sure the list exists, because the inserts and adds below would fail on null.
            if (myConfig.BizSoftware.ClientProcessNames == null)
                myConfig.BizSoftware.ClientProcessNames = new List<string>();
            // The client main name goes to the front of the list only if it is not already there
            // and does not end in ".exe". This check is case-sensitive, unlike the tool check
            // below. For example, with "MyClient" and the list ["A.exe"], the result is
            // ["MyClient", "A.exe"].
            if (!myConfig.BizSoftware.ClientProcessNames.Contains(myConfig.ClientXmlConfig.ClientMainName)
                && !myConfig.ClientXmlConfig.ClientMainName.EndsWith(".exe"))
                myConfig.BizSoftware.ClientProcessNames.Insert(0, myConfig.ClientXmlConfig.ClientMainName);

            if (myConfig.ToolCollection != null)
            {
                foreach (var item in myConfig.ToolCollection)
                {
                    // A tool is added only if its ExeName contains ".exe" in any letter case and
                    // is not already listed, so empty names and names without an exe are skipped.
                    // For example, tools "T.EXE" and "T.EXE" add a single entry.
                    if (string.IsNullOrEmpty(item.ExeName)) continue;
                    if (!item.ExeName.ToLower().Contains(".exe"))
                    {
                        continue;
                    }
                    if (!myConfig.BizSoftware.ClientProcessNames.Contains(item.ExeName))
                        myConfig.BizSoftware.ClientProcessNames.Add(item.ExeName);
                }
            }
        }

        private static void SetTempDirectory(MAppConfig myConfig, string relativeDir)
        {
            #region 设置临时目录
            // Every path ends with a backslash. With AppType "X" and relativeDir "r",
            // UpgradeTempDir is <cache root>\X\r\ and ScriptTempDir is <cache root>\X\r\Script\.
            // With an empty relativeDir, the "r\" level is left out.
            myConfig.UpgradeTempDir = CacheRootDirecory + @"\" + myConfig.AppType + @"\";
            if (!string.IsNullOrEmpty(relativeDir))
                myConfig.UpgradeTempDir = myConfig.UpgradeTempDir + relativeDir + @"\";
            myConfig.ScriptTempDir = myConfig.UpgradeTempDir + @"Script\";
            myConfig.CodeTempDir = myConfig.UpgradeTempDir + "Codebase" + @"\";
            myConfig.AssemblyTempDir = myConfig.UpgradeTempDir + "Assembly" + @"\";
            myConfig.ToolTempDir = myConfig.UpgradeTempDir + "Tool" + @"\";
            // The policy folders sit under the run directory, not the cache, and they do not use
            // relativeDir. RunDirectory already ends with a separator, so this gives <run
            // dir>Policy\X\.
            myConfig.UpgradePolicyDir = RunDirectory + @"Policy\" + myConfig.AppType + @"\";
            myConfig.AssemblyPolicyDir = myConfig.UpgradePolicyDir + "Assembly" + @"\";
            myConfig.ToolPolicyDir = myConfig.UpgradePolicyDir + "Tool" + @"\";
            #endregion
        }

        /// <summary>
        /// 初始化日志配置文件
        /// </summary>
        private static void InitLogConfig()
        {
            #region 日志文件
            BLogDebug.InitBizMark("SecWatch", false);
            BLogDebug.InitBizMark("AppWatch", true);
            // Maps log state keys to resource names. The keys are "0" to "4" and "7"; there are no
            // entries for "5" or "6".
            Dictionary<string, string> myLogNamesDict = new Dictionary<string, string>();
            myLogNamesDict.Add("0", Resources.H_015);
            myLogNamesDict.Add("1", Resources.H_016);
            myLogNamesDict.Add("2", Resources.H_017);
            myLogNamesDict.Add("3", Resources.H_018);
            myLogNamesDict.Add("4", Resources.H_019);
            myLogNamesDict.Add("7", Resources.H_020);
            BLogDebug.LogStateNames = myLogNamesDict;
            #endregion
        }

        /// <summary>
        /// 获取注册表根节点
        /// </summary>
        /// <param name="myHive"></param>
        /// <returns></returns>
        private static IntPtr GetPreexistingHandle(RegistryHive myHive)
        {
            IntPtr preexistingHandle = IntPtr.Zero;
            // Each RegistryHive value equals the matching Win32 predefined key handle, so it is
            // turned straight into a pointer. Any other value returns IntPtr.Zero.
            switch (myHive)
            {
                case RegistryHive.ClassesRoot:
                    preexistingHandle = new IntPtr((int)RegistryHive.ClassesRoot);
                    break;
                case RegistryHive.CurrentUser:
                    preexistingHandle = new IntPtr((int)RegistryHive.CurrentUser);
                    break;
                case RegistryHive.LocalMachine:
                    preexistingHandle = new IntPtr((int)RegistryHive.LocalMachine);
                    break;
                case RegistryHive.Users:
                    preexistingHandle = new IntPtr((int)RegistryHive.Users);
                    break;
                case RegistryHive.PerformanceData:
                    preexistingHandle = new IntPtr((int)RegistryHive.PerformanceData);
                    break;
                case RegistryHive.CurrentConfig:
                    preexistingHandle = new IntPtr((int)RegistryHive.CurrentConfig);
                    break;
                case RegistryHive.DynData:
                    preexistingHandle = new IntPtr((int)RegistryHive.DynData);
                    break;
            }
            return preexistingHandle;
        }

        /// <summary>
        /// 获取扩展的升级配置
        /// </summary>
        private static void ReadExtendBizConfig(IBizConfig myBizManager, string relativeDir)
        {
            // Only a BizConfigEx can supply extended configurations; any other manager means there
            // are none.
            BizConfigEx tmpBizManagerEx = myBizManager as BizConfigEx;
            if (tmpBizManagerEx == null) return;
            List<MExtendConfig> myCollection = null;
            // Any exception, including a duplicate AppType thrown from InitExtendConfigOfThird, is
            // swallowed here. It also ends the loop, so later entries are not loaded.
            try
            {
                myCollection = tmpBizManagerEx.GetExtendUpgradeConfig();
                if (myCollection != null && myCollection.Count > 0)
                {
                    foreach (MExtendConfig item in myCollection)
                    {
                        if (item.IsThirdParty)
                            InitExtendConfigOfThird(item, relativeDir);
                        else
                            InitExtendConfigOfNormal(item, relativeDir);
                    }
                }
            }
            catch { }
        }

        private static void InitExtendConfigOfNormal(MExtendConfig myModel, string relativeDir)
        {
            // The config object is made before the try, so a failure can still be recorded against
            // it even when AppType is not set yet.
            MAppConfig myConfig = new MAppConfig();
            try
            {
                myConfig.BizClientRoot = s_ConfigManage.GetParentDirectory(myModel.ConfigPath);
                MClientXmlConfig myClientXmlConfig = s_ConfigManage.GetClientConfigData(myModel.ConfigPath, myConfig.BizClientRoot);
                // A missing client XML skips this extension quietly, with no entry in either
                // collection.
                if (myClientXmlConfig == null) return;
                myConfig.AppType = myClientXmlConfig.ClientMainName;
                myConfig.ClientXmlConfig = myClientXmlConfig;
                s_ConfigManage.UpdateClientConfigInfo(myClientXmlConfig, (myBizManager) =>
                {
                    InitBizConfigInfo(myBizManager, myConfig, relativeDir);
                });
                SetTempDirectory(myConfig, relativeDir);
                myConfig.RefreshVersion();
                // The extension is registered only after every step has succeeded. A duplicate
                // AppType throws here and ends up in ErrorCollection.
                AppCollection.Add(myConfig.AppType, myConfig);
            }
            catch (Exception ex)
            {
                // Only the inner exception is stored. Failures in one ordinary extension do not
                // stop the others from loading.
                ErrorCollection.Add(myConfig, ex.InnerException);
            }
        }

        /// <summary>
        /// A third-party application has no business configuration of its own, so its client
        /// settings come from the extended model. The upgrade URL, proxy, auto-upgrade flag and
        /// machine code are taken from MainAppConfig.
        /// </summary>
        private static void InitExtendConfigOfThird(MExtendConfig myModel, string relativeDir)
        {
            MClientXmlConfig myExtConfig = new MClientXmlConfig();
            myExtConfig.ClientPath = myModel.ConfigPath;
            myExtConfig.ClientMainName = myModel.ClientMainName;
            myExtConfig.ClientTitle = myModel.ClientTitle;
            myExtConfig.FileFilter = myModel.FileFilter;
            MAppConfig myConfig = new MAppConfig();
            myConfig.AppType = myExtConfig.ClientMainName;
            myConfig.BizClientRoot = myModel.ConfigPath;
            myConfig.ClientXmlConfig = myExtConfig;
            myConfig.UpgradeUrl = MainAppConfig.UpgradeUrl;
            myConfig.Proxy = MainAppConfig.Proxy;
            // Registered before the remaining fields are filled in. Add throws on a duplicate
            // AppType, and that exception reaches the catch in ReadExtendBizConfig.
            AppCollection.Add(myConfig.AppType, myConfig);
            MSoftware mySoftware = new MSoftware();
            mySoftware.SoftwareId = myModel.SoftwareId;
            // The area and organisation codes are fixed values, not read from the model.
            mySoftware.AreaCode = "500000";
            mySoftware.OrgCode = "500000";
            myConfig.BizSoftware = mySoftware;
            MRunConfig myRunConfig = new MRunConfig();
            myRunConfig.AutoUpgrade = MainAppConfig.BizRunConfig.AutoUpgrade;
            // IsMainClient is always true for third-party applications.
            myRunConfig.IsMainClient = true;
            myRunConfig.MachineCode = MainAppConfig.BizRunConfig.MachineCode;
            myConfig.BizRunConfig = myRunConfig;

            // There is no ToolCollection here, so only the client main name can be added to the
            // process list.
            ResetClientProcessNames(myConfig);
            SetTempDirectory(myConfig, relativeDir);
            myConfig.RefreshVersion();
        }

        /// <summary>
        /// 读取工具配置信息
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private static List<MToolDefine> ReadTool(MAppConfig myConfig)
        {
            // Returns null for any AppType other than "JxdzClient". For that one it returns two
            // tool definitions.
            if (myConfig.AppType != "JxdzClient")
                return null;

            List<MToolDefine> myCollection = new List<MToolDefine>();
            MToolDefine myTool = new MToolDefine();
            myTool.ToolId = "Client.Modify";
            // ClientPath is joined without a separator, so it has to end with one for the path to
            // point inside it.
            string myFilePath = myConfig.ClientXmlConfig.ClientPath + @"ClientModify.exe";
            if (File.Exists(myFilePath))
                myTool.AssemblyVersion = myConfig.GetFileVersion(myFilePath).ToString();
            else
                myTool.AssemblyVersion = "00.00.00.00";
            myTool.ExeName = "ClientModify.exe";
            //0011	村级脚本修改工具
            myCollection.Add(myTool);

            myTool = new MToolDefine();
            myTool.ToolId = "Client.Design";
            myFilePath = myConfig.ClientXmlConfig.ClientPath + @"ServerDesign.exe";
            if (File.Exists(myFilePath))
                myTool.AssemblyVersion = myConfig.GetFileVersion(myFilePath).ToString();
            else
                myTool.AssemblyVersion = "00.00.00.00";
            myTool.ExeName = "ServerDesign.exe";
            myCollection.Add(myTool);

            return myCollection;
        }
        #endregion
    }
}
