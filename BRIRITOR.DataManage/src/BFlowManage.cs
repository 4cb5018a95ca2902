/*
 * Runs the startup flow for the data management program by overriding hooks of StartFlowAbstract.
 * The constructor switches off several ManageConfig start options. DeclareSoftware loads the main
 * business settings by reflection, registers them as RunConfig.MainAppConfig and in
 * RunConfig.AppCollection, and keeps their client connection in m_BizConnection for
 * ReadClientConnectionConfig. Extension configs are found from inside that load and are registered
 * in the same collection. AfterInitialize relies on MainAppConfig already being set, because it
 * uses it to check the login before clearing temp files and overdue logs.
 */
using BRIRITOR.CysaRel.Reflect;
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Security;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Properties;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.IO; 
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.DataManage
{
    internal class BFlowManage : StartFlowAbstract
    {
        public BFlowManage()
        {
            ManageConfig.InitPrint= false;
            ManageConfig.InitRule = false;
            ManageConfig.InitDynamic = false;
            ManageConfig.OnlySupportUSBDisk = false;
            ManageConfig.CopyrightDetail = false;
        }

        /// <summary>
        /// 登录验证码
        /// </summary> 
        public string LoginValidateCode { get; set; }

        /// <summary>
        /// Passed as the last argument of the main ReflectConfigInfo call in DeclareSoftware;
        /// extension configs pass null there instead.
        /// </summary>
        public string InitParams { get; set; } 

        #region [ 声明软件定义 ]

        /// <summary>
        /// 声明软件定义
        /// </summary>
        protected override MSoftwareDefine DeclareSoftware()
        { 
            MSoftwareDefine myModel = new MSoftwareDefine();
            // Captured by the reflection callback and shown after loading only when the start mode
            // is Normal.
            string myWarning = string.Empty;
            
            // 读取配置信息 
            ReadBizConfig.ReflectConfigInfo("BRIRITOR.DataManage.Biz.dll", (sender) => {
                // A null sender returns without setting RunConfig.MainAppConfig, and the check
                // after reflection then turns that into an exception.
                if (sender == null) return;
                IBackupConfig mySub = sender as IBackupConfig;
                myModel.AppTitle = Resources.H_032;
                myModel.AppType = mySub.AppType;
                myModel.SoftwareId = mySub.SoftwareId;
                myModel.ServerId = mySub.ServerId;
               
                // Kept so ReadClientConnectionConfig can return it later; it stays null until this
                // callback runs.
                m_BizConnection = mySub.Connection;
                myWarning = mySub.WarningInfo;
                 
                MBizConfig myBizConfig = new MBizConfig();
                myBizConfig.IsMainApp = true; 
                myBizConfig.AppType = mySub.AppType;

                // The main app is registered before InitBizConfigInfo runs, so any extension apps
                // that load through it are added to the collection after it.
                RunConfig.AppCollection.Add(myBizConfig.AppType, myBizConfig);
                RunConfig.MainAppConfig = myBizConfig; 

                // The IBackupConfig overload is chosen because mySub has that static type, so the
                // main app also gets URL, proxy, authorisation and backup feature settings. It
                // sets AppType again with the same value.
                InitBizConfigInfo(mySub, myBizConfig); 
            },InitParams);

            if (RunConfig.MainAppConfig == null)
                throw new DataManageException(Resources.H_016, ExceptionType.OtherException);
             
            myModel.ConfigFrom = ConfigTypes.Setup;
            myModel.MainExeName = "BRIRITOR.DataManage.exe";
            myModel.TrayIcon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // The save directory comes from the main app config, so it has to follow the null
            // check above.
            RunConfig.SaveDirectory = RunConfig.MainAppConfig.GetLocalSaveDirectory();

            // The warning is only shown interactively; non-Normal starts skip it.
            if (string.IsNullOrEmpty(myWarning) == false && RunConfig.StartMode == StartModes.Normal)
                UMessageBox.Waring(myWarning, DialogSizes.Standard);

            return myModel;
        }
         
        /// <summary>
        /// 启动前执行的操作
        /// </summary>
        /// <returns></returns>
        protected override bool AfterInitialize()
        {
            bool myResult;
            // The base step runs first, and a false result stops here, before the login check and
            // the cleanup.
            myResult = base.AfterInitialize(); 
            if (myResult == false) return false;

            // ServerId comes from the business config read in DeclareSoftware; an empty one
            // refuses startup.
            if (this.SoftwareDefine == null || string.IsNullOrEmpty(this.SoftwareDefine.ServerId)) return false;

            // A Normal start checks the cached login user. Any other mode must supply
            // LoginValidateCode equal to the MD5 of the main config's SoftwareAccount.
            if (RunConfig.StartMode == StartModes.Normal)
                myResult = this.JudgeLoginUser(this.LoginInfo);
            else
            {
                string myLoginCode = Irreversible.GetMd5(RunConfig.MainAppConfig.SoftwareAccount);
                if (this.LoginValidateCode != myLoginCode)
                {
                    UMessageBox.Waring(Resources.H_261, DialogSizes.Standard);
                    myResult = false;
                }
            }

            //清空临时目录下的文件
            FileManage.Instance.ClearFile();

            //清空过期日志
            BackupLogManage myManage = new BackupLogManage();
            // Temp files and overdue logs are cleared even when the login check failed. This does
            // not happen when the base step or the ServerId check returned early.
            myManage.ClearOverdueLog();

            return myResult;
        }

        /// <summary>
        /// 判断是否允许运行
        /// </summary>
        /// <param name="myLoginCache"></param>
        /// <returns></returns>
        private bool JudgeLoginUser(MStartCache myLoginCache)
        {
            // With no login cache the start is refused after a warning.
            if (myLoginCache == null)
            {
                UMessageBox.Waring(Resources.H_264, DialogSizes.Standard);
                return false;
            }

            string myAccountName;
            bool myIsCloud = myLoginCache.IsCloud;
            // Logging in as the software account maps to the local "admin" user and forces a
            // non-cloud lookup.
            if (myLoginCache.AccountName == RunConfig.MainAppConfig.SoftwareAccount)
            {
                myAccountName = "admin";
                myIsCloud = false;
            }
            else
                myAccountName = myLoginCache.AccountName;

            // The user has to exist in the login store for the chosen account and cloud flag,
            // otherwise the start is refused.
            MUserDefine myModel = this.LoginManager.GetUserByAccount(myAccountName, myIsCloud);
            if (myModel == null)
            {
                UMessageBox.Waring(Resources.H_260, DialogSizes.Standard);
                return false;
            }

            // Both the software account and "admin" in any letter case, such as "Admin", are
            // flagged as admin and skip the admin-only check below.
            if (myLoginCache.AccountName == RunConfig.MainAppConfig.SoftwareAccount ||
                myLoginCache.AccountName.ToLower() == "admin")
            {
                RunConfig.IsAdminAccount = true;
                return true;
            }

            BLocalParamsManage myManage = new BLocalParamsManage();
            // When the local setting allows only the admin, any other user is refused with a
            // warning.
            bool myIsStarting = myManage.IsOnlyAdminUsing();

            if (myIsStarting)
            {
                UMessageBox.Waring(Resources.H_262, DialogSizes.Standard);
                return false;
            }
            return true; 
        }

        #endregion

        #region [ 读取配置 ]  

        /// <summary>
        /// Set in DeclareSoftware's reflection callback from the main business config.
        /// </summary>
        private MClientConnect m_BizConnection;

        /// <summary>
        /// 供CysaRel.dll调用，用于读取客户端连接配置
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        protected override MClientConnect ReadClientConnectionConfig(MStartCache myConfig)
        { 
            // The cache argument is ignored; the connection always comes from the main business
            // config.
            return this.m_BizConnection;
        }

        /// <summary>
        /// 供CysaRel.dll使用，用于生成MainForm实例
        /// </summary>
        /// <returns></returns>
        protected override Form CreateMainForm()
        {  
            // Sets the tool strip renderer for the whole process before the main form is built, so
            // its strips use that renderer.
            ToolStripManager.Renderer = new UToolStripRender();
            FrmMain myMain = new FrmMain();
            return myMain;
        }

        /// <summary>
        /// 读取流程配置
        /// </summary>
        /// <returns></returns>
        protected override MFlowDefine ReadFlowDefine()
        {
            // Takes the welcome form flag from Program, skips the environment check, and uses a
            // standard licence with local accounts.
            MFlowDefine myFlowModel = new MFlowDefine();

            myFlowModel.DisplayWelComeForm = Program.DisplayWelComeForm;
            myFlowModel.IsCheckEnvironment = false;
            myFlowModel.LicenseType = ClientLicenseTypes.Standard;
            myFlowModel.AccountType = LoginAccountTypes.LocalAccount;

            return myFlowModel;
        }

        /// <summary>
        /// 初始化主业务配置
        /// </summary> 
        private void InitBizConfigInfo(BRIRITOR.DataManage.IBiz.IBackupConfig myBizManager, MBizConfig myConfig, string myDbPath = null)
        { 
            // The business object must also implement IReflectConfig, or these casts throw
            // InvalidCastException.
            myConfig.AppType = ((IReflectConfig)myBizManager).AppType;
            myConfig.AppTitle = ((IReflectConfig)myBizManager).Title;

            myConfig.Url = myBizManager.Url;
            // Only this overload copies URL, proxy, CA and authorisation data and the backup
            // feature flags; the IBackupBase overload leaves them at MBizConfig defaults.
            myConfig.Proxy = myBizManager.GetNetProxy();

            myConfig.CAUrl = myBizManager.CAUrl;
            myConfig.CAAppType = myBizManager.CAAppType;
            myConfig.AuthUserName = myBizManager.AuthUserName;
            myConfig.AuthUserPw = myBizManager.AuthUserPw;
            myConfig.AuthBizId = myBizManager.AuthBizId;
            
            myConfig.DBVersionNo = myBizManager.DBVerionNo;
            myConfig.CodeVersionNo = myBizManager.CodeVersionNo;
            myConfig.ClientVersionNo = myBizManager.ClientVersionNo;
            myConfig.SoftwareAccount = myBizManager.SoftwareAccount;
            myConfig.SoftwareId = myBizManager.SoftwareId;
            myConfig.ServerId = myBizManager.ServerId;
            myConfig.ClientId = myBizManager.ClientId;
            myConfig.AccountValidate = myBizManager.AccountValidate;
            myConfig.SupportRemoteBackup = myBizManager.SupportRemoteBackup;
            myConfig.SupportBackupCycle = myBizManager.SupportBackupCycle;
            myConfig.SupportEmptyBackupHint = myBizManager.SupportEmptyBackupHint;
            myConfig.SupportIncrementCache = myBizManager.SupportIncrementCache;
            myConfig.ShowBackupHint = myBizManager.ShowBackupHint;
            myConfig.BackupNameFormat = myBizManager.BackupNameFormat;

           
            // Each app gets its own temp subfolder; for example a base of C:\Temp and AppType Sql
            // give C:\Temp\Sql\.
            myConfig.BackupTempDirectory = string.Format("{0}\\{1}\\", RunConfig.BackupTempDirectory, myConfig.AppType);
            myConfig.Connection = myBizManager.Connection;

            // Connection must be non-null here, since its type and string pick and configure the
            // data helper.
            myConfig.DbHelper = DataHelperFactory.GetDataHelper(myConfig.Connection.DbType, myConfig.Connection.DbConnectString); 
            myConfig.DbEntityHelper = new EntityExecute(myConfig.DbHelper);

            // Without an explicit path the shared BackupConfig.db under the program directory is
            // used; extension apps pass their own ConfigDbPath.
            if (string.IsNullOrEmpty(myDbPath)) myDbPath = AppDomain.CurrentDomain.BaseDirectory + @"BackupConfig\BackupConfig.db";
            string myConnectionString = string.Format(Resources.H_002, myDbPath);
            myConfig.ConfigDbEntityHelper= DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, myConnectionString);   
            // Called only after ConfigDbEntityHelper has been assigned above.
            myConfig.GetConfigVersion();

            // Passing this object as IBackupBase lets extension configs be loaded recursively, so
            // an extension can itself bring more extensions.
            this.ReadExtendBizConfig(myBizManager);
        }

        /// <summary>
        /// 初始化主业务配置
        /// </summary> 
        private void InitBizConfigInfo(BRIRITOR.DataManage.IBiz.IBackupBase myBizManager, MBizConfig myConfig, string myDbPath = null)
        {
            //基本信息加载
            myConfig.AppType = ((IReflectConfig)myBizManager).AppType;
            // Loads only the version, identity and temp directory fields; the rest stays at
            // MBizConfig defaults.
            myConfig.AppTitle = ((IReflectConfig)myBizManager).Title;
            myConfig.DBVersionNo = myBizManager.DBVerionNo; 
            myConfig.CodeVersionNo = myBizManager.CodeVersionNo;
            myConfig.ClientVersionNo = myBizManager.ClientVersionNo;
            myConfig.SoftwareAccount = myBizManager.SoftwareAccount;
            myConfig.SoftwareId = myBizManager.SoftwareId;
            myConfig.ServerId = myBizManager.ServerId;
            myConfig.ClientId = myBizManager.ClientId;
            myConfig.BackupTempDirectory = string.Format("{0}\\{1}\\", RunConfig.BackupTempDirectory, myConfig.AppType);
            

            //数据库连接创建
            myConfig.Connection = myBizManager.Connection;
            // The database setup matches the IBackupConfig overload: a business connection plus an
            // SQLite config database.
            myConfig.DbHelper = DataHelperFactory.GetDataHelper(myConfig.Connection.DbType, myConfig.Connection.DbConnectString);
            myConfig.DbEntityHelper = new EntityExecute(myConfig.DbHelper);

            if (string.IsNullOrEmpty(myDbPath)) myDbPath = AppDomain.CurrentDomain.BaseDirectory + @"BackupConfig\BackupConfig.db";
            string myConnectionString = string.Format(Resources.H_002, myDbPath);
            myConfig.ConfigDbEntityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, myConnectionString);
            myConfig.GetConfigVersion();
             
            // Extension loading applies here too when the object is a BackupConfigEx.
            this.ReadExtendBizConfig(myBizManager);
        }

        /// <summary>
        /// 读取主程序其他附属业务
        /// </summary>
        /// <param name="myBizManager"></param>
        private void ReadExtendBizConfig(IBackupBase myBizManager)
        {
            // Only BackupConfigEx objects carry extension configs; anything else has none to read.
            if ((myBizManager is BackupConfigEx) == false) return;
            BackupConfigEx myBack = (BackupConfigEx)myBizManager;
            List<MExtendConfig> myList = null;
            try
            {
                // Any exception is swallowed, so extensions registered before the failure stay in
                // AppCollection and the rest are skipped.
                myList = myBack.GetExtendBackupConfig();
                if(myList !=null && myList.Count>0)
                    myList.ForEach(this.InitExtendConfig);
            }
            catch
            { ; }      
        }

        /// <summary>
        /// 初始化主程序附属业务配置
        /// </summary> 
        private void InitExtendConfig(MExtendConfig myModel)
        { 
            try
            {
                // Points reflection at the extension's folder before loading the same business DLL
                // name from it; the directory is not reset here afterwards.
                ReadBizConfig.SetRefectDirectory(myModel.BizConfigPath); 
                ReadBizConfig.ReflectConfigInfo("BRIRITOR.DataManage.Biz.dll", (sender) =>
                {
                    if (sender == null) return;
                    MBizConfig myConfig = new MBizConfig();
                    
                    // The overload is picked by runtime type, so only IBackupConfig objects get
                    // the full set of settings.
                    if (sender is IBackupConfig)
                       this.InitBizConfigInfo((IBackupConfig)sender, myConfig, myModel.ConfigDbPath);
                    else
                    {
                        IBackupBase myBack = sender as IBackupBase;
                        this.InitBizConfigInfo(myBack, myConfig, myModel.ConfigDbPath);
                    }
                        
                    // Extensions are added without IsMainApp, which only the main config sets to
                    // true.
                    RunConfig.AppCollection.Add(myConfig.AppType, myConfig);

                }, null);
               
            }
            catch (Exception ex)
            {
                // On failure the exception text goes to a new log file with a GUID name under the
                // program's logs folder, and startup continues.
                string myPath = AppDomain.CurrentDomain.BaseDirectory + "logs\\";
                if (Directory.Exists(myPath) == false)
                    Directory.CreateDirectory(myPath);

                File.WriteAllText(myPath + "\\" + Guid.NewGuid().ToString("N") + ".log", ex.ToString());
            }

        }

        #endregion
    }
}
