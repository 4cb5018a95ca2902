/*
 * Runs software activation and licence checks for the management client. InitMonitoringParams
 * copies the running configuration into the shared ParamsConfig and InitMonitoring settings.
 * Activation then goes through a remote account, by a login dialog or a silent login from a start
 * cache, or through a local certificate. Validation runs once or repeatedly on a path chosen by
 * ManageConfig.FlowParam.LicenseType, and each result becomes a tip, a forced exit or a refreshed
 * module list. Callers pass a dispatch delegate so UI work runs where they choose, and FlowParams
 * must be set before InitMonitoringParams or the dialog path reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.Config;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;
using MachineCode = BRIRITOR.Monitoring.MachineCode;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    /// <summary>
    /// 激活管理业务逻辑类
    /// </summary>
    class BActivateManage
    {
        #region 局部变量

        /// <summary>
        /// Gate for the certificate timer: LoopLocalCertValidate sets it true, LocalCertValidate
        /// clears it while a check runs and sets it again afterwards, and ticks that find it false
        /// are skipped so checks do not overlap.
        /// </summary>
        private bool m_IsEndValidate = false;
        /// <summary>登录管理类</summary>
        private BLoginManage m_LoginManager = null;
        #endregion

        #region 属性

        /// <summary>登录管理类属性操作</summary>
        private BLoginManage LoginManager
        {
            get
            {
                // Created on first use; the same instance then serves every later call on this
                // object.
                if (m_LoginManager == null)
                    m_LoginManager = new BLoginManage();
                return m_LoginManager;
            }
        }

        /// <summary>获得主线程的指针</summary>
        public Func<Control> ReadMainTheadControl { get; set; }
        /// <summary>登录流程参数</summary>
        public MFlowDefine FlowParams { get; set; }
        #endregion

        #region 初始化监控参数

        /// <summary>初始化监控参数</summary>
        public void InitMonitoringParams()
        {
            //监控初始化自动触发
            ParamsConfig.ActivateDevice = ManageConfig.GetMachineCodeSource();

            //如果服务器模式已经初始化了，则返回
            if (InitMonitoring.ServerInfo != null) return;

            // These identity and path values are written only when InitMonitoring.ServerInfo is
            // still null, because the early return above skips them once server info exists.
            ParamsConfig.CommSender = FrameRunConfig.SoftwareDefine.AppType;
            ParamsConfig.SoftwareId = FrameRunConfig.SoftwareDefine.SoftwareId;
            ParamsConfig.AppPath = FrameRunConfig.SoftwareDefine.MainClientPath;
            ParamsConfig.OnlySupportUSBDisk = ManageConfig.OnlySupportUSBDisk;   //激活码采用的设备类型
            //数据库登录优先：如果相同的连接，则便用用户验证机制
            if (FrameRunConfig.DBConnectionConfig.DbType == DatabaseTypes.SQLite && FlowParams.AccountType == LoginAccountTypes.SoftewareDB)
            {
                // SQLite with software-database accounts logs in directly against the database, so
                // the connection string handed on is emptied.
                ParamsConfig.LoginControlMode = LoginControlModes.DBDirect;
                ParamsConfig.DatabaseType = DatabaseTypes.SQLite;
                ParamsConfig.DbConnect = string.Empty;
            }
            else
            {
                // Each account type maps to the login mode of the same name; SoftewareDB on a
                // non-SQLite database matches no case, so LoginControlMode keeps the value it
                // already had.
                switch (FlowParams.AccountType)
                {
                    case LoginAccountTypes.Local:
                        ParamsConfig.LoginControlMode = LoginControlModes.Local;
                        break;
                    case LoginAccountTypes.Softeware:
                        ParamsConfig.LoginControlMode = LoginControlModes.Softeware;
                        break;
                    case LoginAccountTypes.Remote:
                        ParamsConfig.LoginControlMode = LoginControlModes.Remote;
                        break;
                    case LoginAccountTypes.All:
                        ParamsConfig.LoginControlMode = LoginControlModes.All;
                        break;
                }

                // Outside the SQLite direct mode, the configured database type and connection
                // string are passed on unchanged.
                ParamsConfig.DatabaseType = FrameRunConfig.DBConnectionConfig.DbType;
                ParamsConfig.DbConnect = FrameRunConfig.DBConnectionConfig.DbConnectString;
            }

            //初始化参数
            InitMonitoring.DataBaseName = ManageConfig.MonitoringDBName;
            // The handler is attached before InitInfo, so a machine-code read failure raised
            // during that call can reach ResetMachineCodeSource.
            InitMonitoring.AfterReadMachineCodeException += ResetMachineCodeSource;
            InitMonitoring.InitInfo(true);
        }

        /// <summary>重装机器码来源类型</summary>
        private void ResetMachineCodeSource(ref bool reRead)
        {
            //机器码选用方式-之前没有设置过
            if (!string.IsNullOrEmpty(FrameRunConfig.MachineCodeCreateType))
                return;

            // Acts only when no machine-code type was configured and the device is not already
            // NetCard; otherwise reRead stays as the caller passed it.
            if (ParamsConfig.ActivateDevice == MachineCode.DeviceType.NetCard)
                return;

            //将Auth.dll.config文件的MachineCodeCreateType参数的机器码来源类型改成NetCard
            string authConfigPath = FrameRunConfig.SoftwareDefine.MainClientPath + FrameRunConfig.SoftwareDefine.MainExeName + ".Auth.dll.config";
            // The path is plain concatenation, so MainClientPath must end with a separator: "bin\"
            // + "Main" gives "bin\Main.Auth.dll.config". A missing file returns without asking for
            // a reread.
            if (!System.IO.File.Exists(authConfigPath))
                return;

            ConfigManage cm = new ConfigManage(authConfigPath);
            cm.SetConfiguration("MachineCodeCreateType", "NetCard");

            //设置驱动对象重新读取配置文件
            ParamsConfig.ActivateDevice = MachineCode.DeviceType.NetCard;
            // The config file and ParamsConfig are both switched to NetCard before reRead is set,
            // so the repeated read uses the network card source.
            reRead = true;
        }
        #endregion

        #region 初始化激活注册账号信息

        /// <summary>更新账号信息：即：对应多租户中分配登录的管理员账号</summary>
        /// <param name="myModel">更新的注册信息对象</param>
        private void UpdateAccountInfo(MLorraRenAccount myModel)
        {
            // A null model leaves every RegisterInfo value as it was.
            if (myModel == null)
                return;

            // For an int-based enum, GetHashCode returns the underlying value, so the numeric
            // account type is stored.
            RegisterInfo.AccountType = myModel.AccountType.GetHashCode();
            RegisterInfo.Address = myModel.Address;
            RegisterInfo.AdminAccount = myModel.SoftwareAccount;
            RegisterInfo.Email = myModel.Email;
            RegisterInfo.Fax = myModel.Fax;
            RegisterInfo.IsLeaseMain = myModel.IsLeaseMain;
            RegisterInfo.Linkman = myModel.Linkman;
            RegisterInfo.OrgCode = myModel.OrgCode;
            RegisterInfo.RegisterCName = myModel.RegisterCName;
            RegisterInfo.RegisterDate = myModel.RegisterDate;
            RegisterInfo.RegisterEName = myModel.RegisterEName;
            RegisterInfo.Remark = myModel.Remark;
            // SoftwareAccount becomes AdminAccount above, and ActivateByRemoteDefaultAccount
            // checks that value to avoid overwriting it.
            RegisterInfo.TechRegCode = myModel.CustomerCode;
            RegisterInfo.Tel = myModel.Tel;
        }
        #endregion

        #region 远程登录验证账户

        /// <summary>远程验证</summary>
        /// <param name="myManager">监控管理对象</param>
        /// <param name="myBizDeal">软件激活业务处理代理</param>
        private void RemoteLoginValidate(ControlFactory myManager, SoftwareActivateEventHandle myBizDeal)
        {
            bool isValidated = false;
            // The callback dispatches the UI reaction first and then sets the flag; the loop below
            // polls every 500 ms, so the calling thread blocks until the callback has run.
            myManager.SoftwareValidate((model) =>
            {
                myBizDeal(delegate()
                {
                    SoftwareLocalControl(model);
                });
                isValidated = true;
            });

            while (!isValidated)
            {
                System.Threading.Thread.Sleep(500);
            }
        }
        #endregion

        #region 软件为控制登录账户控制

        /// <summary>软件远程验证控制</summary>
        /// <param name="model">验证结果参数</param>
        private void SoftwareLocalControl(MValidateResult model)
        {
            try
            {
                // Both clear states only show a tip over the main form with the value 30;
                // Softwaresafe, Freeze and InvalidSoftware lead to a forced exit; any other state
                // does nothing.
                switch (model.SoftwareState)
                {
                    case SoftwareStates.InvalidClear:
                        UTipBox.Show(model.HitText, FormFactory.MainForm, FormLocations.MiddleCenter, 30);
                        break;
                    case SoftwareStates.SoftwaresafeClear:
                        UTipBox.Show(model.HitText, FormFactory.MainForm, FormLocations.MiddleCenter, 30);
                        break;
                    case SoftwareStates.Softwaresafe:
                    case SoftwareStates.Freeze:
                    case SoftwareStates.InvalidSoftware:
                        AutoExitApp(model.HitText);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the dialogs are shown instead of propagated, so the validation
                // callback that called in does not fail.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>软件远程-失败退出登录账户</summary>
        /// <param name="myHitText">提示的文本</param>
        private void AutoExitApp(string myHitText)
        {
            // Resources.H_336 receives 30 as its first argument and the hit text as its second;
            // the callback given to the dialog is what exits the application.
            string hitText = string.Format(Resources.H_336, 30, myHitText);

            //显示激活失败提示对话框；且指定时间退出程序
            UMessageBox.WaringOfShow(hitText, DialogSizes.Standard, 30, false, delegate()
            {
                FormManage.ForceExitApp();
            });
        }
        #endregion

        #region 远程账号激活

        /// <summary>开始·远程账号-激活</summary>
        /// <param name="myConfig">启动配置</param>
        public bool BeginRemoteAccountActivate(MStartCache myConfig)
        {
            bool result = false;
            // Example: a null cache, or AccountName "" with IsAutoLogin true, opens the dialog;
            // AccountName "" with IsAutoLogin false, or any non-empty name, uses the cached
            // account silently.
            if (myConfig == null || (string.IsNullOrEmpty(myConfig.AccountName) && myConfig.IsAutoLogin))
            {
                //打开远程验证对话框
                result = ActivateByRemoteAccountForm();
                // The module list is rebuilt after the dialog whatever result it returned.
                UserPersonalize.ModuleCollection = LoginManager.SwitchModuleList(InitMonitoring.ModuleList);
            }
            else
                result = ActivateByRemoteDefaultAccount(myConfig);  //缓存账户登录

            return result;
        }
                       
        /// <summary>通过缓存的远程账户激活软件</summary>
        /// <param name="myConfig">启动缓存对象</param>
        private bool ActivateByRemoteDefaultAccount(MStartCache myConfig)
        {
            // Guards direct callers; BeginRemoteAccountActivate already routes a null cache to the
            // dialog.
            if (myConfig == null)
                throw new CysaRelException(ExceptionType.Plantform, "传入的缓存登录对象为空，无法继续执行！");

            // On success the callback fills RegisterInfo from InitMonitoring only when no admin
            // account is known yet, and copies the server id when server info exists.
            bool result = LoginManager.UserSilentLogin(myConfig, delegate(MLorraRenAccount model, bool isServerActivate)
            {
                if (string.IsNullOrEmpty(RegisterInfo.AdminAccount))
                    UpdateAccountInfo(InitMonitoring.RegisterInfo);
                                
                if (InitMonitoring.ServerInfo != null)
                    FrameRunConfig.SoftwareDefine.ServerId = InitMonitoring.ServerInfo.ServerId;
            });

            return result;
        }

        /// <summary>同步-激活账号:对话框</summary>
        private bool ActivateByRemoteAccountForm()
        {
            bool myResult = false;

            AccountFactory myManager = new AccountFactory();
            MLoginParams myParams = LoginManager.CreateLoginParam();
            //如定义数据库登录，则数据库登录优先：如果相同的连接，则便用用户验证机制
            if (FlowParams.AccountType == LoginAccountTypes.SoftewareDB)
            {
                // For database accounts the login gets two hooks: a database-file existence check
                // and a per-account business database setup called with the account name, whose
                // separate-database flag is discarded.
                BSqliteDBDelayLoad mymDelayManager = new BSqliteDBDelayLoad();
                myParams.DatabaseFileExist = mymDelayManager.JudgeDatabaseFileExist; //用户登录后才找菜单
                myParams.InitUserBizDBConfig = delegate(string accountName)
                {
                    bool isAttachSeparateDB = false;
                    mymDelayManager.InitCurrentBizDBConfig(accountName, out isAttachSeparateDB);
                };

            }

            // ReadMainTheadControl must be assigned before this runs, since invoking a null
            // delegate throws.
            Control mainControl = ReadMainTheadControl();
            if (mainControl != null && mainControl.Created)
            {
                // Invoke runs the login synchronously on the control's UI thread, so myResult is
                // set before Invoke returns; without a created control the login runs on the
                // current thread.
                mainControl.Invoke((Action)delegate()
                {
                    myResult = myManager.UserLogin(myParams);
                });
            }
            else
            {
                myResult = myManager.UserLogin(myParams);
            }

            return myResult;
        }

        #region 账户本地验证

        /// <summary>开始稳证:本地验证证书</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        public bool BeginCertActivate(SoftwareActivateEventHandle myBizDealMethod)
        {
            bool myResult = false;
            // myResult is read right after the dispatcher returns, so if the delegate has not run
            // by then false is returned; InitNoneControl below runs whatever the outcome.
            myBizDealMethod(delegate()
                {
                    BLocalCertManage myCert = new BLocalCertManage();
                    myResult = myCert.LocalCertAuth();
                });

            //因为激活后没有注册成功账户信息，所以采用默认的回调
            InitNoneControl();

            return myResult;
        }

        /// <summary>激活成功后自定义设置注册登录信息</summary>
        public void InitNoneControl()
        {
            //初始化加载无管理控制的模块列表
            List<MModuleDefine> mdList = DataAccess.BizEntityHelper.GetList<MModuleDefine>(string.Empty, false, false);
            // A null query result becomes an empty list, so ModuleCollection is never set to null
            // here.
            if (mdList == null)
                mdList = new List<MModuleDefine>();

            UserPersonalize.ModuleCollection = mdList;

            //更新账户信息
            UpdateAccountInfo(InitMonitoring.RegisterInfo);
        }
        #endregion
        #endregion

        #region 软件激活：循环验证

        /// <summary>循环验证客户端:他主要用在业务客户端的监控和策略轮询</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        /// <param name="loopTimespan">循环间隔时间</param>
        public void BeginLoopValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited, int loopTimespan)
        {
            // A LicenseType outside these four values starts no loop at all.
            switch (ManageConfig.FlowParam.LicenseType)
            {
                case ClientLicenseTypes.LocalCert:
                    LoopLocalCertValidate(myBizDealMethod, endOneValadited, loopTimespan);
                    break;
                case ClientLicenseTypes.RemoteAccount:
                    LoopRemoteValidate(myBizDealMethod, endOneValadited, loopTimespan);
                    break;
                case ClientLicenseTypes.ActivateInit:
                case ClientLicenseTypes.None:
                    LoopTestConnectValidate(myBizDealMethod, endOneValadited, loopTimespan);
                    break;
            }
        }

        /// <summary>循环：远程验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        /// <param name="loopTimespan">循环间隔时间</param>
        private void LoopRemoteValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited, int loopTimespan)
        {
            ControlFactory myManager = new ControlFactory();
            // For each result the UI reaction is dispatched first, then the module list is
            // refreshed when IsUpdateModule is set, and only then is the caller told through
            // endOneValadited.
            myManager.SoftwareLoopValidate((model) =>
            {
                myBizDealMethod(delegate()
                 {
                     SoftwareLocalControl(model);
                 });
                 if (model.IsUpdateModule)
                     UserPersonalize.ModuleCollection = LoginManager.SwitchModuleList(InitMonitoring.ModuleList);

                 endOneValadited(model);
             });
        }

        /// <summary>循环：证书验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        /// <param name="loopTimespan">循环间隔时间</param>
        private void LoopLocalCertValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited, int loopTimespan)
        {
            // Minutes to milliseconds: 5 gives 5*60*1000 = 300000. The int product overflows above
            // 35791 minutes, and a value of 0 or less makes the Timer constructor throw
            // ArgumentException.
            int timespan = loopTimespan * 60 * 1000;    //分钟换成时间戳
            m_IsEndValidate = true;
            // System.Timers.Timer repeats by default and raises Elapsed on a thread-pool thread,
            // which is why UI work inside LocalCertValidate goes through the dispatcher.
            System.Timers.Timer myTimer = new System.Timers.Timer(timespan);
            myTimer.Elapsed += (sender, e) =>
            {
                // A tick that arrives while an earlier certificate check is still running is
                // dropped, not queued.
                if (!m_IsEndValidate)
                    return;

                LocalCertValidate(myBizDealMethod, endOneValadited);
            };
            myTimer.Start();
        }

        /// <summary>循环：连接验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        /// <param name="loopTimespan">循环间隔时间</param>
        private void LoopTestConnectValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited, int loopTimespan)
        {
            BConnectTest ctManager = new BConnectTest();
            // Connection results go straight to endOneValadited, with no dispatcher call and no
            // SoftwareLocalControl handling.
            ctManager.ConnectLoopTest(model =>
            {
                endOneValadited(model);
            }, loopTimespan);
        }
        #endregion

        #region 软件激活：验证一次

        /// <summary>软件激活：验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        public void BeginValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited)
        {
            // One-shot counterpart of BeginLoopValidate, chosen by the same LicenseType switch.
            switch (ManageConfig.FlowParam.LicenseType)
            {
                case ClientLicenseTypes.LocalCert:
                    LocalCertValidate(myBizDealMethod, endOneValadited);
                    break;
                case ClientLicenseTypes.RemoteAccount:
                    RemoteValidate(myBizDealMethod, endOneValadited);
                    break;
                case ClientLicenseTypes.ActivateInit:
                case ClientLicenseTypes.None:
                    TestConnectValidate(myBizDealMethod, endOneValadited);
                    break;
            }
        }

        /// <summary>验证：远程验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        private void RemoteValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited)
        {
            ControlFactory myManager = new ControlFactory();
            // Same handling as LoopRemoteValidate, but for a single validation.
            myManager.SoftwareValidate((model) =>
            {
                myBizDealMethod(delegate()
                 {
                     SoftwareLocalControl(model);
                 });
                 if (model.IsUpdateModule)
                     UserPersonalize.ModuleCollection = LoginManager.SwitchModuleList(InitMonitoring.ModuleList);

                 endOneValadited(model);
             });
        }

        /// <summary>验证：证书验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        private void LocalCertValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited)
        {
            try
            {
                // Cleared before the check so timer ticks arriving meanwhile skip, and restored
                // only after endOneValadited has been called.
                m_IsEndValidate = false;
                bool result = BeginCertActivate(myBizDealMethod);
                // The certificate path produces no result object, so an empty MValidateResult is
                // reported.
                endOneValadited(new MValidateResult());
                m_IsEndValidate = true;

                // A failed certificate check forces the application to exit after the caller has
                // been notified.
                if (!result)
                    FormManage.ForceExitApp();
            }
            catch (Exception ex)
            {
                // The error is shown through the dispatcher because this can run on a timer
                // thread.
                myBizDealMethod(delegate()
                {
                    UStyle.UMessageBox.Exception(ex);
                });
            }
        }

        /// <summary>验证：连接验证</summary>
        /// <param name="myBizDealMethod">互为代理模型的业务代理方法</param>
        /// <param name="endOneValadited">轮询一次验证对应业务方法</param>
        private void TestConnectValidate(SoftwareActivateEventHandle myBizDealMethod, ValidateEventHandle endOneValadited)
        {
            BConnectTest ctManager = new BConnectTest();
            // A single connection test whose result is passed straight to endOneValadited.
            ctManager.ConnectTest(model =>
            {
                endOneValadited(model);
            });
        }
        #endregion
    }
}
