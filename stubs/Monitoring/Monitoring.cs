// Stand-in for BRIRITOR.Monitoring, the client of the licence and account servers (an outside assembly
// and servers that are not here). It reads only what is local (the machine code); every purchase,
// licence, activation or account request is refused, as a server that says no would.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Monitoring.Model;

namespace BRIRITOR.Monitoring
{
    /// <summary>What the client knows of this machine and of the servers' answers.</summary>
    public static class InitMonitoring
    {
        private static string s_MachineCode;

        /// <summary>This machine's code (read from the machine, not from a server).</summary>
        public static string MachineCode
        {
            get
            {
                // The code is computed once and cached until InitInfo is called with isReload set.
                // This stub hashes only the upper-cased machine name with MD5 and does not consult
                // ParamsConfig.ActivateDevice. BitConverter gives pairs such as "0A-FF…", and
                // removing the dashes leaves 32 upper-case hex characters, for example "0AFF…".
                if (s_MachineCode == null)
                {
                    using (MD5 md5 = MD5.Create())
                    {
                        byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                        s_MachineCode = BitConverter.ToString(hash).Replace("-", string.Empty);
                    }
                }
                return s_MachineCode;
            }
        }

        /// <summary>Reads the local information (the machine code).</summary>
        public static void InitInfo(bool isReload)
        {
            // Clearing the cache forces the next read of MachineCode to hash the machine name
            // again. The result in code is not used afterwards; the read only refills the cache.
            if (isReload) s_MachineCode = null;
            string code = MachineCode;
            CurrentDate = DateTime.Now;
        }

        /// <summary>Raised when the machine code cannot be read from its device.</summary>
        public static event MachineCodeExceptionEventHandle AfterReadMachineCodeException;

        /// <summary>The licence server's record of this installation: none is granted.</summary>
        public static MServerInfo ServerInfo { get; private set; }

        /// <summary>The registration the licence server holds: none.</summary>
        public static Model.FlowControl.MLorraRenAccount RegisterInfo { get; private set; }

        /// <summary>The remote account in use: none (remote logins are refused).</summary>
        public static MAccountLogin AccountInfo { get; private set; }

        /// <summary>The modules the licence grants: none.</summary>
        public static List<MModuleInfo> ModuleList { get; private set; } = new List<MModuleInfo>();

        public static string ClientId { get; private set; }

        public static object Client { get; private set; }

        public static DateTime CurrentDate { get; private set; } = DateTime.Now;

        public static string DataBaseName { get; set; }

        /// <summary>This machine runs the database (the settings it is handed are local).</summary>
        public static bool IsServer { get { return true; } }

        /// <summary>
        /// Always the IPv4 loopback address here; no network interface is read.
        /// </summary>
        public static string LocalIP { get { return "127.0.0.1"; } }

        public static BRIRITOR.NetLibrary.MNetProxy Proxy { get; set; }

        /// <summary>The licence server's address: this machine (no licence server runs here).</summary>
        public static string ActivateAddress { get { return "http://127.0.0.1/"; } }

        /// <summary>Asks the licence server for the control settings: refused, nothing changes.</summary>
        public static void RefreshControlInfo()
        {
        }

        /// <summary>Asks the licence server for the modules: refused, the list stays empty.</summary>
        public static void RefreshModuleInfo()
        {
        }
    }

    /// <summary>The answers the client stand-in gives: a refusal.</summary>
    public static class ClientConstant
    {
        public const string CompleteCode = "0000";
        public const string RefusedCode = "9999";
        public const string RefusedDesc = "Refused: no licence or account server is available.";

        internal static Model.FlowControl.MCommResponse Refused()
        {
            // IsException is false, so a caller that checks it first treats this as an ordinary
            // server answer and goes on to read ResultCode "9999".
            return new Model.FlowControl.MCommResponse { IsException = false, ResultCode = RefusedCode, ResultDesc = RefusedDesc };
        }
    }

    public static class Login_Info_Codes
    {
        public const string LoginSuccess = "1000";
    }

    public delegate void MachineCodeExceptionEventHandle(ref bool reRead);

    public delegate void CommResponseEventHandle(Model.FlowControl.MCommResponse model);

    public delegate void ValidateEventHandle(Model.FlowControl.MValidateResult model);

    public delegate void ActivatedEventHandle(Model.FlowControl.MLorraRenAccount model, bool isServerActivate);

    public delegate void AccountListEventHandle(Model.FlowControl.MAccountResponse model);

    /// <summary>The settings the client is handed; kept locally.</summary>
    public static class ParamsConfig
    {
        public static LoginControlModes LoginControlMode { get; set; }
        public static MachineCode.DeviceType ActivateDevice { get; set; }
        public static bool UseCustomEncrypt { get; set; }
        public static string CustomEncryptValue { get; set; }
        public static string DbConnect { get; set; }
        public static DatabaseTypes DatabaseType { get; set; }
        public static string SoftwareId { get; set; }
        public static bool OnlySupportUSBDisk { get; set; }
        public static string CommSender { get; set; }
        public static string AppPath { get; set; }
        public static EntityExecute BizEntityHelper { get; private set; }

        public static void SetBizEntityHelper(EntityExecute entityHelper)
        {
            BizEntityHelper = entityHelper;
        }
    }

    /// <summary>Requests to the account server: every one is refused.</summary>
    public class AccountFactory
    {
        /// <summary>The account login dialog of the account server: refused, nobody is logged in.</summary>
        public bool UserLogin(Model.MLoginParams myParams)
        {
            return false;
        }

        public void AccountLogin(string accountName, string password, CommResponseEventHandle afterLogin)
        {
            // The callback runs synchronously on the caller's thread before this method returns.
            // It is not checked for null, so passing a null callback throws
            // NullReferenceException.
            afterLogin(ClientConstant.Refused());
        }

        public void AccountLogout(string accountName, CommResponseEventHandle afterLogout)
        {
            afterLogout(ClientConstant.Refused());
        }

        public void CancelAuthor(string accountName, CommResponseEventHandle afterCancel)
        {
            afterCancel(ClientConstant.Refused());
        }

        public void UpdateAccount(Model.Account.MAccountUpdate model, CommResponseEventHandle afterUpdate)
        {
            afterUpdate(ClientConstant.Refused());
        }

        public void AccountApply(Model.Account.MAccountApply model, CommResponseEventHandle afterApply)
        {
            afterApply(ClientConstant.Refused());
        }

        public void AccountAuthor(Model.Account.MAccountAuthor model, CommResponseEventHandle afterAuthor)
        {
            afterAuthor(ClientConstant.Refused());
        }

        public void AccountAuthorBatch(List<Model.Account.MAccountAuthor> models)
        {
            // Unlike the callback-style requests, this one and the list, info and silent-login
            // requests below throw UnauthorizedAccessException with RefusedDesc instead of
            // returning an answer.
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }

        public void ReadAccountListAsync(string accountName, string password, AccountListEventHandle afterRead)
        {
            // Items is left null, so a callback that walks the account list must check it before
            // using it.
            afterRead(new Model.FlowControl.MAccountResponse { ResultCode = ClientConstant.RefusedCode, ResultDesc = ClientConstant.RefusedDesc });
        }

        public List<Model.Account.MAccountInfo> ReadAccountList(string accountName, string password)
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }

        public Model.Account.MAccountInfo GetAccountInfo(string accountName, string password, string localUserId)
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }

        public void UserLoginSilent(string accountName, string password, Model.MLoginParams login, ActivatedEventHandle afterActivated)
        {
            throw new UnauthorizedAccessException(ClientConstant.RefusedDesc);
        }
    }

    /// <summary>Requests to the licence server: every one is refused.</summary>
    public class ControlFactory
    {
        public void DownloadToolBuyInfo(string toolId, CommResponseEventHandle afterDownload)
        {
            afterDownload(ClientConstant.Refused());
        }

        public void DownloadToolList(CommResponseEventHandle afterDownload)
        {
            afterDownload(ClientConstant.Refused());
        }

        public void CustomRequest(string requestName, object sendData, CommResponseEventHandle afterRequest)
        {
            afterRequest(ClientConstant.Refused());
        }

        /// <summary>The licence check: the software is not licensed.</summary>
        public void SoftwareValidate(ValidateEventHandle afterValidate)
        {
            // The result reports InvalidSoftware together with ConnectStatus.Success, so callers
            // see a server that answered with a refusal, not one that could not be reached. The
            // callback runs at once, not on a timer, and is not null-checked.
            afterValidate(Model.FlowControl.MValidateResult.Refused());
        }

        public void SoftwareLoopValidate(ValidateEventHandle afterValidate)
        {
            afterValidate(Model.FlowControl.MValidateResult.Refused());
        }

        public System.Windows.Forms.Control GetSoftwareLogoutControl(Action<LogoutEventArgs> beforeLogout, Action<LogoutResultEventArgs> afterLogout)
        {
            // Only a label with the refusal text comes back here; neither beforeLogout nor
            // afterLogout is ever invoked.
            return new System.Windows.Forms.Label { Text = ClientConstant.RefusedDesc, AutoSize = true };
        }
    }

    public class LogoutEventArgs : EventArgs
    {
        public bool MainClient { get; set; }
        public string LocalIp { get; set; }
    }

    public class LogoutResultEventArgs : EventArgs
    {
        public Model.LogoutResults LogoutResult { get; set; }
        public bool MainClient { get; set; }
        public string LocalIp { get; set; }
    }

    /// <summary>The purchase records of the licence server: it grants none.</summary>
    public class BizDataManage
    {
        /// <summary>The purchase of one plug-in: refused (none).</summary>
        public MToolBuy GetBuyTool(string toolId)
        {
            // This stub returns null rather than an empty record, so callers must null-check the
            // result before reading ExpirationDate or ControlMode.
            return null;
        }

        /// <summary>The plug-ins bought: refused (none).</summary>
        public List<MToolBuy> GetBuyToolList()
        {
            return new List<MToolBuy>();
        }

        /// <summary>A setting of the licence platform: none.</summary>
        public string GetPlatformParamsValue(string paramName)
        {
            return string.Empty;
        }

        /// <summary>An address the licence platform publishes: none.</summary>
        public MAddressInfo GetAddressConfig(string addressName)
        {
            return null;
        }

        /// <summary>Whether the licence grants a module: no.</summary>
        public bool IsModuleEnable(string moduleId)
        {
            return false;
        }

        /// <summary>The modules the licence grants: none.</summary>
        public List<MModuleInfo> GetModuleList()
        {
            return new List<MModuleInfo>();
        }
    }
}

namespace BRIRITOR.Monitoring.Model
{
    /// <summary>How a bought plug-in is limited.</summary>
    public enum LoginControlModes
    {
        All,
        Local,
        Remote,
        Softeware,
        DBDirect,
        AdminSpecific
    }

    public enum ConnectStatus
    {
        Beginning,
        Connecting,
        Success,
        Failed
    }

    public enum ChargeModes
    {
        ByTime,
        ByVerion,
        ByPermanent
    }

    /// <summary>The kind of the registered account.</summary>
    public enum AccountTypes
    {
        SoftwareUserAccount,
        RegisterUserAccount
    }

    /// <summary>How a tool (plug-in) is started.</summary>
    public enum RunTypes
    {
        None,
        Web
    }

    public enum LogoutResults
    {
        LogOff,
        Exit,
        MainProgram
    }

    public enum AuthorTypes
    {
        OrdinaryUser,
        Mutual
    }

    public enum UpdateTypes
    {
        UserUpdate,
        UserName,
        LoginPassword,
        Password_LoginPassword,
        设置头像
    }

    /// <summary>A module the licence grants.</summary>
    public class MModuleInfo
    {
        public string ModuleId { get; set; }
        public string ModuleName { get; set; }
        public string ShortName { get; set; }
        public int ModuleType { get; set; }
        public int ModuleSort { get; set; }
        public int SeqNo { get; set; }
        public string Hint { get; set; }
    }

    /// <summary>An address the licence platform publishes.</summary>
    public class MAddressInfo
    {
        public string Address { get; set; }

        public string GetDecryptAddress()
        {
            // Returns Address unchanged in this stub; no decryption is applied.
            return Address;
        }
    }

    /// <summary>The licence server's record of this installation.</summary>
    public class MServerInfo
    {
        public string ServerId { get; set; }
        public string SoftwareId { get; set; }
        public string SoftwareAccount { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime ActivationDate { get; set; }
        public DateTime RegisterDate { get; set; }
        public string RegisterEditionName { get; set; }
        public ChargeModes ChargeMode { get; set; }
        public string OrgCode { get; set; }
        public string AreaCode { get; set; }
        public string Address { get; set; }
        public string Linkman { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    /// <summary>The remote account in use.</summary>
    public class MAccountLogin
    {
        public string AccountName { get; set; }
        public string AccountPassword { get; set; }
        public bool IsCloudAccount { get; set; }
        public bool AutoChangeAdmin { get; set; }
        public bool IsAutoLogin { get; set; }
        public bool IsRemember { get; set; }
        public string ModifySign { get; set; }
    }

    /// <summary>How a silent login reads the local users.</summary>
    public class MLoginParams
    {
        public Func<string, Account.MLocalValidate> OnGetLocalUserId { get; set; }
        public Func<List<Account.MLoginUser>> OnGetLoginUserList { get; set; }
        public Func<string, Account.MLoginUser> OnGetLoginUserCache { get; set; }
        public Func<string, bool> JudgeLocalUser { get; set; }
        public Func<string, Account.MLoginUser> ReadLocalUserDefine { get; set; }
        public Func<string, bool> DatabaseFileExist { get; set; }
        public Action<string> InitUserBizDBConfig { get; set; }
    }

    public enum ToolControlModes
    {
        None = 0,
        /// <summary>Limited by an expiry date.</summary>
        Method1 = 1,
        DateTime = Method1
    }

    /// <summary>A plug-in's definition.</summary>
    [DBTable("Sys_L_Tool_Info")]
    public class MToolInfo : IModelOperate
    {
        private ModelManage m_ModelManage;

        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelManage == null)
                {
                    m_ModelManage = new ModelManage();
                    m_ModelManage.SetObject(this);
                }
                return m_ModelManage;
            }
        }

        [DBField("Tool_Id", DBFieldUsages.PrimaryKey)]
        public string ToolId { get; set; }

        [DBField("Tool_Name")]
        public string ToolName { get; set; }

        [DBField("Tool_Type")]
        public int ToolType { get; set; }

        [DBField("Module_Id")]
        public string ModuelId { get; set; }

        [DBField("Tool_Entrance")]
        public string ToolEntrance { get; set; }

        [DBField("Run_Type", IsEnum = true)]
        public RunTypes RunType { get; set; }

        [DBField("Run_Params")]
        public string RunParams { get; set; }

        [DBField("Image_Name")]
        public string ImageName { get; set; }

        [DBField("Describle")]
        public string Describle { get; set; }
    }

    /// <summary>The purchase of a plug-in.</summary>
    [DBTable("Sys_L_Tool_Buy")]
    public class MToolBuy : IModelOperate
    {
        private ModelManage m_ModelManage;

        public ModelManage ModelInstance
        {
            get
            {
                if (m_ModelManage == null)
                {
                    m_ModelManage = new ModelManage();
                    m_ModelManage.SetObject(this);
                }
                return m_ModelManage;
            }
        }

        [DBField("Tool_Id", DBFieldUsages.PrimaryKey)]
        public string ToolId { get; set; }

        [DBField("Control_Mode", IsEnum = true)]
        public ToolControlModes ControlMode { get; set; }

        [DBField("Expiration_Date")]
        public DateTime ExpirationDate { get; set; }
    }
}

namespace BRIRITOR.Monitoring.MachineCode
{
    /// <summary>The device the machine code is read from.</summary>
    public enum DeviceType
    {
        NetCard,
        ComputerMAC,
        ComputerHardDisk
    }
}

namespace BRIRITOR.Monitoring.Model.Account
{
    public class MAccountApply
    {
        public string SoftwareId { get; set; }
        public string AccountName { get; set; }
        public string AccountPassword { get; set; }
        public string LocalUserId { get; set; }
        public string UserName { get; set; }
        public string Remark { get; set; }
    }

    public class MAccountAuthor
    {
        public string AccountName { get; set; }
        public string AccountPassword { get; set; }
        public string LocalUserId { get; set; }
        public AuthorTypes AuthorType { get; set; }
    }

    public class MAccountUpdate
    {
        public string AccountName { get; set; }
        public string AccountPassword { get; set; }
        public string NewPassword { get; set; }
        public string LocalUserId { get; set; }
        public string UserName { get; set; }
        public string ModifySign { get; set; }
        public byte[] HeadPortrait { get; set; }
        public UpdateTypes UpdateType { get; set; }
    }

    /// <summary>An account the account server holds.</summary>
    public class MAccountInfo
    {
        public string AccountName { get; set; }
        public string CloudAccount { get; set; }
        public string UserName { get; set; }
        public string LocalUserId { get; set; }
        public byte[] HeadPortrait { get; set; }
        public bool IsCloud { get; set; }
        public string ModifySign { get; set; }
        public DateTime RegisterDate { get; set; }
        public string Remark { get; set; }
    }

    public class MLoginUser
    {
        public string CloudAccount { get; set; }
        public string CloudPassword { get; set; }
        public string RecordId { get; set; }
        public bool IsRemember { get; set; }
        public bool IsAutoLogin { get; set; }
    }

    public class MLocalValidate
    {
        public string LocalUserId { get; set; }
    }
}

namespace BRIRITOR.Monitoring.Model.FlowControl
{
    public enum SoftwareStates
    {
        正常,
        ExpireWarning1,
        ExpireWarning2,
        Freeze,
        InvalidSoftware,
        InvalidClear,
        Softwaresafe,
        SoftwaresafeClear
    }

    /// <summary>The answer of the account or licence server.</summary>
    public class MCommResponse
    {
        public bool IsException { get; set; }
        public Exception ExceptionInfo { get; set; }
        public string ResultCode { get; set; }
        public string ResultDesc { get; set; }
    }

    public class MAccountResponse : MCommResponse
    {
        public List<Account.MAccountInfo> Items { get; set; }
    }

    /// <summary>The result of a licence validation.</summary>
    public class MValidateResult
    {
        public SoftwareStates SoftwareState { get; set; }
        public ConnectStatus ConnectStatus { get; set; }
        public string ExceInfo { get; set; }
        public bool IsUpdateModule { get; set; }
        public bool IsUpdateBuyTool { get; set; }
        public string HitText { get; set; }

        internal static MValidateResult Refused()
        {
            return new MValidateResult { SoftwareState = SoftwareStates.InvalidSoftware, ConnectStatus = ConnectStatus.Success, ExceInfo = ClientConstant.RefusedDesc };
        }
    }

    /// <summary>The registration details the licence server returns on an activation.</summary>
    public class MLorraRenAccount
    {
        public Model.AccountTypes AccountType { get; set; }
        public string SoftwareAccount { get; set; }
        public string CustomerCode { get; set; }
        public string RegisterCName { get; set; }
        public string RegisterEName { get; set; }
        public DateTime RegisterDate { get; set; }
        public string OrgCode { get; set; }
        public string Address { get; set; }
        public string Linkman { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public int IsLeaseMain { get; set; }
        public string TechRegCode { get; set; }
        public string Remark { get; set; }
    }
}
