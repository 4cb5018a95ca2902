/*
 * Drives the startup of a Windows Forms application. Start takes a start cache, or builds one from
 * a share name, and reads the flow definition. StartFlow then runs initialization (with or without
 * a welcome dialog), login, creation of the main form, the background queue and the message loop,
 * returning false at the first of these steps that fails. Initialization declares the software,
 * picks where database settings come from, sets up data access and then activates by licence type
 * through the BActivateManage built in InitStartParams, so InitStartParams must run before any
 * activation or login step. Login resolves the entered or activated account to a local user,
 * checking passwords, and hands both to the shared BLoginManage; subclasses supply the software
 * definition, flow definition and main form, and may hook extra steps.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.IO;
using BRIRITOR.Log;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.BizQueue;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.CysaRel.SysQueue;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 软件执行业务校验启动时的抽象类
    /// </summary>
    public abstract class StartFlowAbstract
    {
        #region Construct
        public StartFlowAbstract()
        {
            // The login manager is created here because CreateLoginInfo attaches it before
            // InitStartParams runs.
            LoginManager = new BLoginManage();
        }
        #endregion

        #region 自定义宿主输出
        /// <summary>
        /// Created in InitStartParams and null before it; SoftwareActivate and OpenUserLoginForm
        /// both depend on it.
        /// </summary>
        BActivateManage m_ActivateManager;
        /// <summary>
        /// Holds the welcome form while it is shown; stays null when the flow disables the welcome
        /// form.
        /// </summary>
        Control m_MainControl;

        /// <summary>
        /// Given to the activation manager as a delegate, so it reads the field at call time and
        /// sees the welcome form once StartWelcomeForm has stored it.
        /// </summary>
        Control ReadMainTheadControl()
        {
            return m_MainControl;
        }
        #endregion

        #region Property
        /// <summary>
        /// 登入信息
        /// </summary>
        public MStartCache LoginInfo { get; private set; }

        /// <summary>
        /// 软件流程定义
        /// </summary>
        protected MSoftwareDefine SoftwareDefine { get; private set; }

        /// <summary>
        /// 软件登入管理接口
        /// </summary>
        protected BLoginManage LoginManager { get; private set; }

        /// <summary>
        /// 软件流程参数
        /// </summary>
        protected MFlowDefine FlowParams { get; private set; }
        #endregion

        #region abstract method
        /// <summary>
        /// 声明软件定义
        /// </summary>
        protected abstract MSoftwareDefine DeclareSoftware();

        /// <summary>
        /// 创建业务主窗体
        /// </summary>
        protected abstract Form CreateMainForm();

        /// <summary>
        /// 读取软件流程参数
        /// </summary>
        protected abstract MFlowDefine ReadFlowDefine();
        #endregion

        #region virtual method
        /// <summary>
        /// 程序启动前进行的初始化操作
        /// </summary>
        protected virtual void PreInitializing()
        {
        }

        /// <summary>
        /// 软件启动后执行业务的初始化操作
        /// </summary>
        protected virtual bool AfterInitialize()
        {
            // Default success lets StartWelcomeForm go on to login.
            return true;
        }

        /// <summary>
        /// 设置是否使用免密登录
        /// </summary>
        /// <param name="sender"></param>
        protected virtual bool StartNoPasswordLogin(MStartCache sender)
        {
            // Default false makes ResetStartCache require the cached password to match the local
            // user.
            return false;
        }

        /// <summary>
        /// Builds one queue, fills it and starts it; StartFlow calls it after the main form is
        /// registered and before the message loop.
        /// </summary>
        void StartBuiltInQueue()
        {
            BizQueueManage queue = new BizQueueManage(false);
            // Failures of any queued task are reported to the form manager under that task's queue
            // name.
            queue.AfterQueueExcepton = (sender, ex) =>
            {
                FormManage.SetBizException(sender.QueueName, ex);
            };
            if (FrameRunConfig.SupportTool)
            {
                var myTaskOfTool = new TaskOfRefreshTools();
                // The tool task reports failures as text, so the text is wrapped in an Exception
                // for the same reporting path.
                myTaskOfTool.AfterException = myExceInfo =>
                {
                    FormManage.SetBizException(myTaskOfTool.QueueName, new Exception(myExceInfo));
                };
                queue.AddQueueMsg(myTaskOfTool);
            }
            if (FrameRunConfig.SupportActivity)
            {
                var myTaskOfActivity = new TaskOfActivityUpload();
                queue.AddQueueMsg(myTaskOfActivity);
            }
            // A null list from the subclass adds nothing.
            var myBizQueue = CreateBizQueueMessages();
            if (myBizQueue != null)
            {
                foreach (var item in myBizQueue)
                    queue.AddQueueMsg(item);
            }
            // Started only after every task has been added.
            queue.Start();
        }

        /// <summary>
        /// Override to append application tasks to the built-in queue; returning null adds none.
        /// </summary>
        protected virtual List<QueueMsgAbstract> CreateBizQueueMessages()
        {
            return null;
        }
        #endregion

        #region private method
        /// <summary>
        /// With the welcome form, the dialog receives SoftwareParamsInit and AfterInitialize as
        /// delegates and its OK result stands for both; without it they run here in order, and
        /// AfterInitialize is skipped when parameter initialization fails.
        /// </summary>
        bool StartWelcomeForm(MStartCache myConfig)
        {
            bool result = false;
            if (FlowParams.DisplayWelComeForm)
            {
                var frmWelCome = new FrmWelCome();
                frmWelCome.FlowParam = FlowParams;
                frmWelCome.DefineLogin = myConfig;
                frmWelCome.RunParamsInit = this.SoftwareParamsInit;
                frmWelCome.OnBizAddInInit = this.AfterInitialize;
                // Stored before ShowDialog so activation code running while the dialog is open can
                // reach the form.
                this.m_MainControl = frmWelCome;
                frmWelCome.ShowDialog();
                if (frmWelCome.DialogResult == DialogResult.OK)
                    result = true;
                else
                    result = false;
            }
            else
            {
                // A null form makes certificate callbacks run directly on this thread in
                // ExecByDelegate.
                result = SoftwareParamsInit(null, myConfig);
                if (result)
                    result = AfterInitialize();
            }
            return result;
        }

        /// <summary>
        /// 依据用户的选项,初始化系统参数.比如构建器连接
        /// 这里执行 SoftwareActivate();
        /// </summary>
        private bool SoftwareParamsInit(Form myFrm, MStartCache myConfig)
        {
            // The definition is declared again on every call and replaces the previous one.
            SoftwareDefine = DeclareSoftware();
            // A cache asking for database settings overrides the declared source; otherwise only a
            // declared DatabaseConfig installs the reader. The reader is a lambda capturing
            // myConfig and is evaluated only when called, so with a null cache it yields null.
            if (myConfig != null && myConfig.IsUseDBConfig)
            {
                SoftwareDefine.ConfigFrom = ConfigTypes.DatabaseConfig;
                FrameRunConfig.ReadDBConfig = () =>
                {
                    var myConnection = ReadClientConnectionConfig(myConfig);
                    return myConnection;
                };
            }
            else
            {
                if (SoftwareDefine.ConfigFrom == ConfigTypes.DatabaseConfig)
                {
                    FrameRunConfig.ReadDBConfig = () =>
                    {
                        var myConnection = ReadClientConnectionConfig(myConfig);
                        return myConnection;
                    };
                }
            }
            //初始化软件
            FrameRunConfig.InitSoftware(SoftwareDefine);
            // The exception log names its files after the software, so it is set up once the
            // software is declared, before activation and login.
            BExceptionLog expLog = new BExceptionLog();
            expLog.InitExceptionLog();

            bool result = false;
            // The SoftewareDB account type uses only the assist directory, with no connection
            // settings, and passes no start cache to activation, so ResetStartCache does nothing
            // on that path.
            if (FlowParams.AccountType == LoginAccountTypes.SoftewareDB)
            {
                //不需要SQL连接的运行方法
                result = AloneUserDBSoftwareParamsInit(myFrm);
            }
            else
            {
                result = NormalSoftwareParamsInit(myFrm, myConfig);
            }
            return result;
        }

        /// <summary>
        /// 初始化特殊方式运行下的配置
        /// </summary>
        /// <param name="myFrm"></param>
        private bool AloneUserDBSoftwareParamsInit(Form myFrm)
        {
            // No connection string is set here, only the assist directory from the declared
            // software.
            DataAccess.InitAssistDBConfig(SoftwareDefine.AssistDirectroy);
            bool result = SoftwareActivate(myFrm, null);
            return result;
        }

        /// <summary>
        /// 初始化标准的软件运行参数
        /// </summary>
        private bool NormalSoftwareParamsInit(Form myFrm, MStartCache myConfig)
        {
            // Uses the connection settings held by FrameRunConfig after InitSoftware; the
            // environment check runs only when the flow asks for it.
            DataAccess.InitConfig(FrameRunConfig.DBConnectionConfig, FrameRunConfig.SoftwareDefine.AssistDirectroy);
            if (FlowParams.IsCheckEnvironment)
                FrameRunConfig.CheckDBEnvironment();
            bool result = SoftwareActivate(myFrm, myConfig);
            // Runs whatever SoftwareActivate returned.
            ManageConfig.Init();
            return result;
        }

        /// <summary>
        /// 读取软件数据库的连接配置
        /// </summary>
        /// <param name="myConfig"></param>
        protected virtual MClientConnect ReadClientConnectionConfig(MStartCache myConfig)
        {
            // Without a start cache (an empty share name) there is no connection to read; null
            // makes InstallInfo report the missing connection.
            if (myConfig == null)
                return null;
            // Built fresh from the start cache on each call.
            MClientConnect connConfig = new MClientConnect();
            connConfig.IsServer = myConfig.IsServer;
            // The cache stores the database type as a number that is cast to the enum.
            connConfig.DbType = (DatabaseTypes)myConfig.DBType;
            //特定数据的处理
            if (connConfig.DbType == DatabaseTypes.SQLite)
            {
                //修改数据库位置到共享程序下
                string orignSqliteFile = string.Format(@"{0}\{1}", FrameRunConfig.SoftwareDefine.MainClientPath, SoftwareDefine.DBName);
                if (myConfig.IsCopyUserDB)
                {
                    string userNewSqliteFile = string.Format(@"{0}\{1}", FrameRunConfig.SoftwareDefine.MainClientPath, myConfig.AccountName);
                    if (!System.IO.File.Exists(userNewSqliteFile))
                        System.IO.File.Copy(orignSqliteFile, userNewSqliteFile);
                    orignSqliteFile = userNewSqliteFile;
                }
                else
                    orignSqliteFile = string.Format(@"{0}\{1}", FrameRunConfig.SoftwareDefine.MainClientPath, SoftwareDefine.DBName);

                connConfig.DbConnectString = string.Format("DATA SOURCE={0}", orignSqliteFile);
            }
            else
                connConfig.DbConnectString = string.Format(myConfig.DBConnection, SoftwareDefine.DBName);
            return connConfig;
        }
        #endregion

        #region

        /// <summary>
        /// 软件授权及认证
        /// </summary>
        private bool SoftwareActivate(Form myFrm, MStartCache myConfig)
        {
            //监控程序的初始化
            if (FlowParams.LicenseType != ClientLicenseTypes.None)
                m_ActivateManager.InitMonitoringParams();
            //在业务程序准备初始化前,执行预先初始化
            PreInitializing();
            //重置自动登录配置
            ResetStartCache(myConfig);
            // Starts as true, so licence types not listed, and RemoteAccount with SoftewareDB
            // accounts, succeed without further activation.
            bool result = true;
            //根据不同的License类型,执行不同的授权启动方式
            switch (FlowParams.LicenseType)
            {
                //本地证书的启动方式
                case ClientLicenseTypes.LocalCert:
                    // The certificate activation's work is passed through ExecByDelegate so it
                    // runs on the form's thread when a form is given.
                    result = m_ActivateManager.BeginCertActivate(bizDeal => ExecByDelegate(myFrm, bizDeal));
                    break;
                //账户授权的启动方式
                case ClientLicenseTypes.RemoteAccount:
                    // When server information is already known and the flow has no login account,
                    // remote activation is skipped and true is returned.
                    if (InitMonitoring.ServerInfo != null && FlowParams.AccountType == LoginAccountTypes.None)
                    {
                        m_ActivateManager.InitNoneControl();
                        return result;
                    }

                    if (FlowParams.AccountType != LoginAccountTypes.SoftewareDB)
                        result = m_ActivateManager.BeginRemoteAccountActivate(myConfig);
                    break;
                //免授权启动方式及未授权启动的方式
                case ClientLicenseTypes.None:
                case ClientLicenseTypes.ActivateInit:
                    // Both unlicensed types set up the manager without any activation check.
                    m_ActivateManager.InitNoneControl();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Runs the callback directly when there is no form. With a form, Invoke runs it on the
        /// form's UI thread and waits for it; if the form is not yet created, the callback is not
        /// run.
        /// </summary>
        void ExecByDelegate(Form myExecForm, AnonymityEventHandle myBizDeal)
        {
            if (myExecForm != null)
            {
                Action bizAction = () =>
                    {
                        myBizDeal();
                    };
                if (myExecForm.Created)
                    myExecForm.Invoke(bizAction);
            }
            else
            {
                myBizDeal();
            }
        }
        #endregion

        #region 登入流程

        /// <summary>
        /// 用户登录框
        /// 在本地授权返回为空，授权账号时可返回成功则返回Cache 若返回null 则关闭软件
        /// </summary>
        protected MLoginAccount BeginUserLogin()
        {
            // Registered as ManageConfig.OnUserLogin, so it serves logins after startup; null
            // means the user cancelled or remote activation failed.
            var loginAccount = OpenUserLoginForm();
            if (loginAccount == null)
                return null;
            //获取本地用户并执行验证
            var localUser = GetLocalUserByLogin(loginAccount);
            //登入
            LoginManager.PersonalUserLogin(localUser, loginAccount);
            // Reached only after GetLocalUserByLogin has accepted the account, since it throws
            // otherwise.
            return loginAccount;
        }

        /// <param name="myAccount"></param>
        private bool StartLoginForm(MLoginAccount myAccount)
        {
            // Receives the start cache as the account, which is null when Start was given an empty
            // share name.
            bool result = true;
            switch (FlowParams.AccountType)
            {
                //无登入方式
                case LoginAccountTypes.None:
                    // No login step: the manager records a default login for the given account.
                    LoginManager.SetDefaultAccountLogin(myAccount);
                    break;
                //本地登入
                case LoginAccountTypes.Local:
                    // Local login can fail only by cancellation here; a bad user or password
                    // throws.
                    result = OpenLocalUserLoginForm(myAccount);
                    break;
                //免密码登入
                default:
                    //账户登入
                    MUserDefine localUser = GetLoginUserInfo();
                    // Remote account types map the activated account to a local user and throw
                    // when none exists.
                    if (localUser == null)
                        throw new CysaRelException(Resources.H_385, ExceptionType.System);
                    // Without a start cache, the activated account is used so no credentials need
                    // to be typed.
                    if (myAccount == null)
                        myAccount = CreateActivateLoginCache();
                    LoginManager.PersonalUserLogin(localUser, myAccount);
                    break;
            }
            return result;
        }

        private MUserDefine GetLocalUserByLogin(MLoginAccount myAccount)
        {
            MUserDefine localUser = null;
            //如果是服务端用户，则切换登陆账号。
            if (myAccount.AccountName == InitMonitoring.ServerInfo?.SoftwareAccount)
            {
                // The server's software account logs in as the local non-cloud admin, with the
                // server account kept in CloudAccount.
                localUser = LoginManager.GetUserByAccount("admin", false);
                if (localUser != null)
                    //作为服务端处理，将CloudAccount设置为用户
                    localUser.CloudAccount = myAccount.AccountName;
            }
            else
                localUser = LoginManager.GetUserByAccount(myAccount.AccountName, myAccount.IsCloud);

            // An unknown account stops the login with a message naming it.
            if (localUser == null)
                throw new CysaRelException(String.Format(Resources.H_314, myAccount.AccountName), ExceptionType.Guide);

            //非服务端的免密码登录模式
            if (!myAccount.IsCloud)
            {
                // Stored passwords are encrypted, so the typed password is encrypted and the two
                // ciphertexts are compared; cloud accounts skip this check.
                string encrptPassword = LoginManager.UserPasswordEncrypt(myAccount.AccountPassword);
                if (encrptPassword != localUser.UserPassword)
                    throw new CysaRelException(Resources.H_212, ExceptionType.Guide);
            }
            return localUser;
        }

        protected virtual MLoginAccount OpenUserLoginForm()
        {
            MLoginAccount loginAccount = null;
            // Remote account licences get credentials from activation instead of a dialog.
            if (FlowParams.LicenseType == ClientLicenseTypes.RemoteAccount)
            {
                // A null cache means activation has no stored account to reuse.
                bool bSucess = m_ActivateManager.BeginRemoteAccountActivate(null);
                if (!bSucess)
                    return loginAccount;
                // Still null when activation left no account information.
                loginAccount = CreateActivateLoginCache();
            }
            else
            {
                var frmLogin = new FrmLocalUserLogin();
                frmLogin.ShowDialog();
                // Closing the dialog without OK cancels the login.
                if (frmLogin.DialogResult != DialogResult.OK)
                    return loginAccount;
                loginAccount = frmLogin.LoginAccount;
            }
            return loginAccount;
        }

        /// <param name="myAccount">用户登陆账号缓存对象</param>
        private bool OpenLocalUserLoginForm(MLoginAccount myAccount)
        {
            // A supplied account, such as the start cache, skips the dialog.
            if (myAccount == null)
                myAccount = OpenUserLoginForm();
            if (myAccount == null)
                return false;
            var localUser = GetLocalUserByLogin(myAccount);
            LoginManager.PersonalUserLogin(localUser, myAccount);
            return true;
        }
        #endregion

        #region cloud login
        /// <summary>
        /// 获取云端用户账户对应的本地用户
        /// </summary>
        private MUserDefine GetLoginUserInfo()
        {
            // Relies on activation having filled both the account information and the server
            // information.
            string credentAccount = InitMonitoring.AccountInfo.AccountName;
            bool isCloud = InitMonitoring.AccountInfo.IsCloudAccount;
            //特殊账户类型的处理,前端管理
            if (credentAccount == InitMonitoring.ServerInfo.SoftwareAccount)
            {
                // The server's software account is treated as the local non-cloud admin, matching
                // GetLocalUserByLogin.
                credentAccount = "admin";
                isCloud = false;
            }
            MUserDefine localUser = LoginManager.GetUserByAccount(credentAccount, isCloud);
            return localUser;
        }

        /// <summary>
        /// 创建激活时的登录账户，此账户只要是，登录时不需录入账号密码即可实现登录
        /// </summary>
        private MLoginAccount CreateActivateLoginCache()
        {
            // Without activation account information there is nothing to reuse.
            if (InitMonitoring.AccountInfo == null)
                return null;
            // Copies the activated account's credentials and flags.
            MLoginAccount loginCache = new MLoginAccount();
            loginCache.AccountName = InitMonitoring.AccountInfo.AccountName;
            loginCache.IsRemember = InitMonitoring.AccountInfo.IsRemember;
            loginCache.AccountPassword = InitMonitoring.AccountInfo.AccountPassword;
            loginCache.IsCloud = InitMonitoring.AccountInfo.IsCloudAccount;
            //标识为不要密码的激活账户登录
            loginCache.IsRemAccount = true;
            loginCache.IsAutoLogin = InitMonitoring.AccountInfo.IsAutoLogin;
            return loginCache;
        }
        #endregion

        #region 属性设置
        /// <summary>
        /// Must run before StartFlow, since it creates the activation manager and the flow
        /// definition that every later step reads.
        /// </summary>
        private void InitStartParams()
        {
            //初始化软件
            FlowParams = ReadFlowDefine();
            // A subclass returning no flow definition stops startup.
            if (FlowParams == null)
                throw new CysaRelException(ExceptionType.Argument, Resources.H_386);
            // EndInit runs before the definition is shared with ManageConfig or the activation
            // manager.
            FlowParams.EndInit();
            //初始化管理器
            ManageConfig.FlowParam = FlowParams;
            // Later login requests from the manager come back to BeginUserLogin.
            ManageConfig.OnUserLogin = new UserLoginEventHandle(BeginUserLogin);
            m_ActivateManager = new BActivateManage();
            m_ActivateManager.FlowParams = FlowParams;
            m_ActivateManager.ReadMainTheadControl = ReadMainTheadControl;
        }

        /// <summary>
        /// Any step returning false ends startup before the main form is shown.
        /// </summary>
        private bool StartFlow(MStartCache myConfig)
        {
            var startResult = StartWelcomeForm(myConfig);
            if (!startResult)
                return false;
            //用户登录
            startResult = StartLoginForm(myConfig);
            if (!startResult)
                return false;
            //创建业务窗体
            Form myFrm = CreateMainForm();
            if (myFrm == null)
                return false;
            // Registered before the queue starts, since queued tasks report through the form
            // manager.
            FormFactory.MainForm = myFrm;
            //启动内置队列
            StartBuiltInQueue();
            //运行窗口
            System.Windows.Forms.Application.Run(myFrm);
            // Reached only after the main form closes, and true at this point.
            return startResult;
        }

        private MStartCache CreateLoginInfo(string shareName)
        {
            MStartCache myResult = null;
            // An empty name gives a null LoginInfo. A name starting with "@" is read through
            // BProcessComm. Anything else is deserialized as text.
            if (string.IsNullOrEmpty(shareName))
            {
                myResult = null;
            }
            else if (shareName.StartsWith("@"))
            {
                BProcessComm procComm = new BProcessComm(shareName);
                myResult = procComm.GetLoginInfo();
            }
            else
            {
                myResult = Serializer.DeserializeObject(shareName) as MStartCache;
            }
            // Gives the cache the same login manager this class uses.
            if (myResult != null)
                myResult.LoginManager = LoginManager;
            return myResult;
        }

        /// <summary>
        /// 重置启动缓存
        /// </summary>
        /// <param name="sender"></param>
        private void ResetStartCache(MStartCache sender)
        {
            // Nothing is reset without a cache, an account name or a monitoring client.
            if (sender == null || String.IsNullOrEmpty(sender.AccountName))
                return;
            if (InitMonitoring.Client == null)
                return;
            // The lookup also checks the password of non-cloud accounts and throws on an unknown
            // user.
            if (sender.LocalUser == null)
                sender.LocalUser = GetLocalUserByLogin(sender);
            //是否存在免密登录的设置
            bool noPasswordLogin = StartNoPasswordLogin(sender);
            if (!noPasswordLogin)
            {
                //验证用户名和密码是否相同
                if (sender.IsCloud)
                    return;
                // Compares the cached plain password with the decrypted stored one. For example,
                // cache password abc against a stored value that decrypts to abd throws the same
                // message as a wrong login.
                string encrptPassword = LoginManager.UserPasswordDecrypt(sender.LocalUser.UserPassword);
                if (sender.AccountPassword != encrptPassword)
                    throw new CysaRelException(Resources.H_212, ExceptionType.Guide);
            }
            //自动登录账户的参数处理
            if (sender.IsCloud)
            {
                // Reached for cloud accounts only when no-password login is on; the cache is
                // turned into the matching local account.
                sender.AccountName = sender.LocalUser.UserAccount;
                sender.IsCloud = false;
            }
            // Leaves the cache holding the local account and its plain password for the login
            // steps that follow.
            sender.AccountPassword = LoginManager.UserPasswordDecrypt(sender.LocalUser.UserPassword);
        }

        /// <summary>
        /// 执行启动操作
        /// </summary>
        /// <param name="sender"></param>
        public bool Start(MStartCache sender)
        {
            // A null cache is rejected here; the share-name overload instead passes on a null
            // cache.
            if (sender == null)
                throw new CysaRelException(ExceptionType.Argument, Resources.H_387);
            LoginInfo = sender;
            InitStartParams();
            bool result = StartFlow(LoginInfo);
            return result;
        }

        /// <summary>
        /// 不建议使用此方式，建议先序列化对象，再使用程序内存交期交换信息。
        /// </summary>
        /// <param name="shareName"></param>
        public bool Start(string shareName)
        {
            // An empty share name gives a null LoginInfo, and the flow goes on without a start
            // cache.
            LoginInfo = CreateLoginInfo(shareName);
            InitStartParams();
            bool result = StartFlow(LoginInfo);
            return result;
        }

        /// <summary>
        /// 开始验证授权账号
        /// </summary>
        public void BeginValidate()
        {
            // Uses its own activation manager, separate from the one built in InitStartParams.
            BActivateManage myActive = new BActivateManage();
            // Only the result callback does work: it caches the validation result in ManageConfig.
            myActive.BeginValidate(obj =>
            {
            }, myResult =>
            {
                //授权信息校验结果缓存
                ManageConfig.RefreshSoftwareValidateResult(myResult);
            });
        }

        /// <summary>
        /// 模块列表更新
        /// </summary>
        public void RefreshModuleList()
        {
            // Rebuilds the personal module list from the modules the monitoring layer currently
            // holds.
            UserPersonalize.ModuleCollection = LoginManager.SwitchModuleList(InitMonitoring.ModuleList);
        }

        /// <summary>
        /// 获取本地用户存根文件
        /// </summary>
        protected void RefreshLocalAccount()
        {
            try
            {
                AccountFactory myFac = new AccountFactory();
                // Reads the account list with the activated account's credentials.
                var myResult = myFac.ReadAccountList(InitMonitoring.AccountInfo.AccountName, InitMonitoring.AccountInfo.AccountPassword);
                BUserManage userManage = new BUserManage();
                userManage.RefreshLocalUserAccount(myResult);
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and not rethrown, so callers continue.
                UMessageBox.Exception(ex);
            }
        }
        #endregion
    }
}
