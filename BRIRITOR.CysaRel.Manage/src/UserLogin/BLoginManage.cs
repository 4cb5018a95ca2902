/*
 * Handles user login for the management client. It resolves local MUserDefine records by account
 * name, builds MLoginCache entries from the local config store, encrypts and decrypts stored
 * passwords, and converts the module list given by the account service. UserSilentLogin calls
 * AccountFactory.UserLoginSilent with an MLoginParams whose callbacks are the private lookups
 * below, so local data is reached during the remote login. The public overload then loads the
 * matching user, and PersonalUserLogin sets that user as logged in, attaches its cache and applies
 * its style. Query conditions come from fixed templates formatted with EscapeQueryValue results.
 * The auto-login flag is kept both as a local parameter and in ManageConfig.IsAutoLogin.
 */
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.UserLogin;
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom;
using BRIRITOR.UStyle;
using BRIRITOR.Common;
using System.Web;
using BRIRITOR.Monitoring;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.NetLibrary;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Log;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Monitoring.Model.Account;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Forms;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 用户登录业务
    /// </summary>
    public partial class BLoginManage
    {

        /// <summary>
        /// 获取用户历史登录服务器的账户
        /// </summary>
        /// <returns></returns>
        public List<MLoginCache> GetLocalUsers()
        {
            // GetLocalLoginCache uses the same fixed condition, so both list the same stored cache
            // entries.
            string condition = I8590668048E985E0B006CF9C54DE4B6;
            List<MLoginCache> querys = LocalConfigHelper.GetList<MLoginCache>(condition, false, false);
            return querys;
        }

        /// <summary>
        /// 根据用户账号获取用户信息
        /// </summary>
        /// <param name="myAccount"></param>
        /// <returns></returns>
        public MUserDefine GetUserByAccount(string myAccount, bool isCloud)
        {
            // For a cloud login, the server's software account is looked up with SC.REN in the _1
            // template, and any other account with the _2 template. A local login uses the _1
            // template with the escaped name. SC.REN itself is formatted without escaping.
            string condition = string.Empty;
            if (isCloud)
            {
                if (myAccount == InitMonitoring.ServerInfo?.SoftwareAccount)
                    condition = string.Format(I8590668048E985E0B006CF9C54DE4B6_1, SC.REN);
                else
                    condition = string.Format(I8590668048E985E0B006CF9C54DE4B6_2, EscapeQueryValue(myAccount));
            }
            else
                condition = string.Format(I8590668048E985E0B006CF9C54DE4B6_1, EscapeQueryValue(myAccount));

            MUserDefine model = BizEntityHelper.GetModelByCondition<MUserDefine>(condition);

            // When SC.REN is loaded for a local login, its CloudAccount is filled in memory from
            // the server's software account; this method does not save it.
            if (model != null && !isCloud && myAccount == SC.REN)
            {
                if (InitMonitoring.ServerInfo != null)
                    model.CloudAccount = InitMonitoring.ServerInfo.SoftwareAccount;
            }
            return model;
        }

        /// <summary>
        /// 个性化用户登录
        /// </summary>
        public void PersonalUserLogin(MUserDefine myUser, MLoginAccount myLoginConfig = null)
        {
            if (myUser == null)
                throw new CysaRelException(ExceptionType.DataError, I81A497A32F3458346309AC1C5CCED8C1);

            // The cache is built before SetLoginUser so the user and its cache are set together.
            // The cache's SubjectName then picks the style config.
            MLoginCache cache = GetLocalLoginCache(myUser, myLoginConfig);
            UserPersonalize.SetLoginUser(myUser, cache);

            //初始化样式配置                 
            StyleManage.InitStyleConfig(cache.SubjectName);

            // Only a login that comes with an MLoginAccount changes the stored auto-login setting.
            if (myLoginConfig != null)
                SetUserAutoLogin(myLoginConfig.IsAutoLogin);
        }


        /// <summary>
        /// 设置默认账户的登录
        /// </summary>
        /// <param name="myLoginConfig"></param>
        internal void SetDefaultAccountLogin(MLoginAccount myLoginConfig)
        {
            // Without a matching user, no login user is set and only the default style is applied.
            MUserDefine user = GetDefaultLoginUser(myLoginConfig);
            if (user != null)
            {
                // A new, empty MLoginCache is used here rather than GetLocalLoginCache, so no
                // stored cache entry is read.
                MLoginCache loginCache = new MLoginCache();
                UserPersonalize.SetLoginUser(user, loginCache);
            }

            StyleManage.InitDefaultStyleConfig();

        }


        /// <summary>
        /// 获取本地用户的缓存登录信息
        /// </summary>
        /// <param name="myUser"></param>
        /// <returns></returns>
        private MLoginCache GetLocalLoginCache(MUserDefine myUser, MLoginAccount myAccount)
        {
            // Type 0 marks a local login and 1 a cloud login. It selects the login id through
            // ManageConfig.GetUserLoginId and is stored in AccountType.
            int tempType = 0;
            if (myAccount != null && myAccount.IsCloud)
                tempType = 1;


            int type = tempType;
            string loginId = ManageConfig.GetUserLoginId(myUser.UserId, type);
            MLoginCache cache = LocalConfigHelper.GetModel<MLoginCache>(loginId);
            // A missing entry is created only in memory; this method never writes the cache back.
            if (cache == null)
            {
                cache = new MLoginCache(true);
                cache.LoginId = loginId;
                cache.UserId = myUser.UserId;
                cache.AccountName = myAccount != null ? myAccount.AccountName : myUser.UserAccount;
            }

            // Without an MLoginAccount, an existing cache is returned unchanged.
            if (myAccount != null)
            {
                if (!string.IsNullOrEmpty(myAccount.SubjectName))
                    cache.SubjectName = myAccount.SubjectName;

                cache.AccountType = type;

                cache.IsRemAccount = myAccount.IsRemAccount;
                // UserPasswordEncrypt throws on an empty password, so a login account without one
                // fails here.
                cache.AccountPassword = this.UserPasswordEncrypt(myAccount.AccountPassword);
                // AutoChangeAdmin logins never keep the remember flag, whatever the caller asked
                // for.
                if (InitMonitoring.AccountInfo != null && InitMonitoring.AccountInfo.AutoChangeAdmin)
                    cache.IsRemember = false;
                else
                    cache.IsRemember = myAccount.IsRemember;
            }

            return cache;
        }


        /// <summary>
        /// 用户密码加密
        /// </summary>
        /// <param name="myPw"></param>
        /// <returns></returns>
        public string UserPasswordEncrypt(string myPw)
        {
            if (string.IsNullOrEmpty(myPw))
                throw new CysaRelException(ExceptionType.DataError, I81A497A32F3458346309AC1C5CCED8C1_1);

            string encrypt = string.Empty;
            // The key is the custom value when UseCustomEncrypt is set, and the software id
            // otherwise. UserPasswordDecrypt must choose the same key, so changing either setting
            // leaves passwords saved earlier undecodable with the new key.
            if (ParamsConfig.UseCustomEncrypt)
                encrypt = DataSecurity.GetEncryptValue(myPw, ParamsConfig.CustomEncryptValue);
            else
                encrypt = DataSecurity.GetEncryptValue(myPw,
                     FrameRunConfig.SoftwareDefine.SoftwareId);
            return encrypt;
        }

        /// <summary>
        /// 解密用户密码
        /// </summary>
        /// <param name="myEncryptPw"></param>
        /// <returns></returns>
        public string UserPasswordDecrypt(string myEncryptPw)
        {
            if (string.IsNullOrEmpty(myEncryptPw))
                throw new CysaRelException(ExceptionType.DataError, I81A497A32F3458346309AC1C5CCED8C1_2);

            string encrypt = string.Empty;
            if (ParamsConfig.UseCustomEncrypt)
                encrypt = DataSecurity.GetDecryptValue(myEncryptPw, ParamsConfig.CustomEncryptValue);
            else
                encrypt = DataSecurity.GetDecryptValue(myEncryptPw,
                        FrameRunConfig.SoftwareDefine.SoftwareId);

            return encrypt;
        }
        /// <summary>
        /// 创建登录所需的参数
        /// </summary>
        /// <returns></returns>
        internal MLoginParams CreateLoginParam()
        {
            // These private lookups reach AccountFactory through UserLoginSilent. Changing their
            // behaviour changes how the silent login resolves local users.
            MLoginParams login = new MLoginParams();
            login.OnGetLocalUserId = this.GetLocalUserId;
            login.OnGetLoginUserList = this.GetLocalLoginCache;
            login.OnGetLoginUserCache = this.GetLocalLoginUserCache;
            login.JudgeLocalUser = this.IsLocalAccount;
            login.ReadLocalUserDefine = this.GetLocalUserDefine;
            return login;
        }

        /// <summary>
        /// 用户无界面登录
        /// </summary>
        /// <param name="myAccount"></param>
        /// <param name="afterActivated"></param>
        /// <returns></returns>
        internal bool UserSilentLogin(MLoginAccount myAccount,
           ActivatedEventHandle afterActivated = null)
        {
            if (string.IsNullOrEmpty(myAccount.AccountName))
                throw new CysaRelException(ExceptionType.DataError, I8B400B6BE0AC631D641B3DF981E3481A);

            MLoginParams login = this.CreateLoginParam();
            try
            {
                AccountFactory client = new AccountFactory();
                client.UserLoginSilent(myAccount.AccountName, myAccount.AccountPassword, login, afterActivated);
                // The module list is converted only after UserLoginSilent returns without
                // throwing, and InitMonitoring.ModuleList is read after that call.
                UserPersonalize.ModuleCollection = SwitchModuleList(InitMonitoring.ModuleList);
            }
            catch (CysaRelException ex)
            {
                // Only RemoteLogicError becomes a warning box and a false result. Other
                // CysaRelExceptions are rethrown, and exceptions of other types are not caught
                // here.
                if (ex.ExceptionType == ExceptionType.RemoteLogicError)
                {
                    UMessageBox.Waring(ex.Message);
                    return false;
                }
                throw ex;
            }

            return true;
        }


        /// <summary>
        /// 用户无界面登录
        /// </summary>
        /// <param name="accountName"></param>
        /// <param name="password"></param>
        /// <param name="afterActivated"></param>
        /// <returns></returns>
        public bool UserSilentLogin(string accountName, string password, ActivatedEventHandle afterActivated = null)
        {
            if (string.IsNullOrEmpty(accountName))
                throw new CysaRelException(ExceptionType.DataError, I8B400B6BE0AC631D641B3DF981E3481A);

            MLoginAccount account = new MLoginAccount();
            account.AccountName = accountName;
            account.AccountPassword = password;
            bool login = UserSilentLogin(account, afterActivated);
            if (!login)
                return false;

            // These flags are taken from InitMonitoring.AccountInfo after the login succeeds, not
            // from the caller; IsRemAccount is always true on this path.
            account.IsCloud = InitMonitoring.AccountInfo.IsCloudAccount;
            account.IsRemember = InitMonitoring.AccountInfo.IsRemember;
            account.IsRemAccount = true;
            // The user is looked up by the account name held in AccountInfo, not the name that was
            // passed in. A null result makes PersonalUserLogin throw.
            MUserDefine myUser = this.GetUserByAccount(InitMonitoring.AccountInfo.AccountName,
                InitMonitoring.AccountInfo.IsCloudAccount);

            PersonalUserLogin(myUser, account);
            return true;
        }


        /// <summary>
        /// 切换登录的模块列表
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        internal List<MModuleDefine> SwitchModuleList(List<MModuleInfo> sender)
        {
            // A null input gives an empty list, so callers always get a list.
            if (sender == null)
                return new List<MModuleDefine>();

            List<MModuleDefine> list = new List<MModuleDefine>();
            foreach (MModuleInfo item in sender)
            {
                MModuleDefine model = this.SwitchModuleObject(item);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 根据模块下载模块业务对象
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private MModuleDefine SwitchModuleObject(MModuleInfo sender)
        {
            MModuleDefine module = new MModuleDefine();

            module.Hint = sender.Hint;
            module.ModuleId = sender.ModuleId;
            module.ModuleName = sender.ModuleName;
            // The numbers are cast straight to the enums: a value with no named member is kept as
            // its number. ModuleState is taken from ModuleType.
            module.ModuleSort = (ModuleSorts)sender.ModuleSort;
            module.ModuleState = (ModuleStates)sender.ModuleType;
            module.SeqNo = sender.SeqNo;
            module.ShortName = sender.ShortName;

            return module;
        }




        /// <summary>
        /// 本地账户是否存在
        /// </summary>
        /// <param name="myAccountName"></param>
        /// <returns></returns>
        private bool IsLocalAccount(string myAccountName)
        {
            if (string.IsNullOrEmpty(myAccountName))
                return false;

            // SC.REN counts as local without a query. Any other name counts as local when the
            // count is above zero.
            if (myAccountName == SC.REN)
                return true;

            string query = string.Format(I5C267796295D9F56B4C9C59FF4846FA5, EscapeQueryValue(myAccountName));
            int count = BizEntityHelper.GetCount<MUserDefine>(query);

            if (count == 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// 通过账户，获取账户信息
        /// </summary>
        /// <param name="accountName"></param>
        /// <returns></returns>
        private MLoginUser GetLocalUserDefine(string accountName)
        {
            if (string.IsNullOrEmpty(accountName))
                throw new CysaRelException(ExceptionType.DataError, I8B400B6BE0AC631D641B3DF981E3481A);

            // The rules are: DataError on an empty name, RemoteLogicError H_383 when no user is
            // found, and H_206 when the state is not Normal. UserPasswordDecrypt also throws if
            // the stored password is empty.
            MUserDefine user = this.GetUserByAccount(accountName, false);
            if (user == null)
                throw new CysaRelException(Properties.Resources.H_383, ExceptionType.RemoteLogicError);

            if (user.State != UserStates.Normal)
                throw new CysaRelException(Properties.Resources.H_206, ExceptionType.RemoteLogicError);

            MLoginUser login = new MLoginUser();
            login.CloudAccount = user.UserAccount;
            login.CloudPassword = this.UserPasswordDecrypt(user.UserPassword);
            login.RecordId = user.UserId;
            return login;
        }


        /// <summary>
        /// 从本地获取缓存的用户登录配置
        /// </summary>
        /// <returns></returns>
        private MLoginUser GetLocalLoginUserCache(string accountName)
        {
            if (string.IsNullOrEmpty(accountName))
                return null;

            // The password is returned as stored (encrypted), unlike GetLocalLoginCache, which
            // decrypts it.
            string condition = string.Format(I8F11AC014AEAC57651947A94E7E008FD, EscapeQueryValue(accountName));
            MLoginCache cache = LocalConfigHelper.GetModelByCondition<MLoginCache>(condition);
            if (cache == null)
                return null;

            MLoginUser model = new MLoginUser();
            model.CloudAccount = cache.AccountName;
            model.CloudPassword = cache.AccountPassword;
            model.IsRemember = cache.IsRemember;
            // IsAutoLogin is copied whatever IsRemember holds, unlike the list version, which sets
            // it only for remembered entries.
            model.IsAutoLogin = ManageConfig.IsAutoLogin;
            return model;
        }

        /// <summary>
        /// 从本地获取缓存的用户登录配置
        /// </summary>
        /// <returns></returns>
        private List<MLoginUser> GetLocalLoginCache()
        {
            string condition = I8590668048E985E0B006CF9C54DE4B6;
            List<MLoginCache> sender = LocalConfigHelper.GetList<MLoginCache>(condition, false, false);
            // A null list from the store gives an empty list.
            if (sender == null)
                return new List<MLoginUser>();
            List<MLoginUser> user = new List<MLoginUser>();
            foreach (MLoginCache item in sender)
            {
                MLoginUser model = new MLoginUser();
                model.CloudAccount = item.AccountName;
                // Entries without a stored password are left without one, because
                // UserPasswordDecrypt would throw on an empty value.
                if (!string.IsNullOrEmpty(item.AccountPassword))
                    model.CloudPassword = this.UserPasswordDecrypt(item.AccountPassword);
                model.IsRemember = item.IsRemember;
                if (model.IsRemember)
                    model.IsAutoLogin = ManageConfig.IsAutoLogin;
                user.Add(model);
            }
            return user;
        }


        /// <summary>
        /// 从本地账户列表中获取用户ID
        /// </summary>
        /// <param name="accountName"></param>
        /// <returns></returns>
        private MLocalValidate GetLocalUserId(string accountName)
        {
            if (string.IsNullOrEmpty(accountName))
                throw new CysaRelException(ExceptionType.DataError, I8B400B6BE0AC631D641B3DF981E3481A);

            MLocalValidate login = new MLocalValidate();
            // The name is first looked up as a cloud account, and a found user must be in Normal
            // state or the login is refused.
            MUserDefine user = this.GetUserByAccount(accountName, true);
            if (user != null)
            {
                if (user.State != UserStates.Normal)
                    throw new CysaRelException(Properties.Resources.H_206, ExceptionType.RemoteLogicError);

                login.LocalUserId = user.UserId;
                return login;
            }

            string userId = string.Empty;
            // Only the server's software account gets a second lookup, as SC.REN on the local
            // side. The state check is not repeated there, and any other unknown name gives an
            // empty LocalUserId instead of an exception.
            if (InitMonitoring.ServerInfo != null && accountName == InitMonitoring.ServerInfo.SoftwareAccount)
                user = this.GetUserByAccount(SC.REN, false);
            if (user != null)
                userId = user.UserId;
            login.LocalUserId = userId;
            return login;
        }



        /// <summary>
        /// 获取用户缓存配置
        /// </summary>
        /// <param name="myLoginConfig"></param>
        /// <returns></returns>
        private MUserDefine GetDefaultLoginUser(MLoginAccount myLoginConfig)
        {
            // Returns null unless the config is a cloud login or an auto-login. An empty account
            // name falls back to SC.REN.
            if (myLoginConfig == null || (!myLoginConfig.IsCloud && !myLoginConfig.IsAutoLogin))
                return null;

            string account = myLoginConfig.AccountName;
            if (string.IsNullOrEmpty(myLoginConfig.AccountName))
                account = SC.REN;

            string condition = string.Format(I929B7695F8A605776BE2CF66EE190BBF, EscapeQueryValue(account));
            MUserDefine user = BizEntityHelper.GetModelByCondition<MUserDefine>(condition);

            if (user == null)
                return null;

            // A password is compared only when the config carries one: the stored password is
            // decrypted and compared as plain text, and a mismatch gives null. With no password in
            // the config, the user is returned without any comparison.
            if (!string.IsNullOrEmpty(myLoginConfig.AccountPassword))
            {
                string pw = this.UserPasswordDecrypt(user.UserPassword);
                if (pw != myLoginConfig.AccountPassword)
                    return null;
            }

            return user;
        }


        /// <summary>
        /// 设置启动界面用户是否自动登录
        /// </summary>
        /// <param name="isAutoLogin"></param>
        public void SetUserAutoLogin(bool isAutoLogin)
        {
            BParamsManage business = new BParamsManage();
            // The local parameter is written first and ManageConfig.IsAutoLogin second. If the
            // write throws, the in-memory flag keeps its old value.
            business.UpdateLocalParam(I1E2CBD55FB58DFBAE81473E7EF0A8FEA, isAutoLogin ? I8550D02823B2794C9AA0153B036FC725 : I9A02B76415F7466B606A5175E582BD43);
            ManageConfig.IsAutoLogin = isAutoLogin;
        }

        /// <summary>
        /// 判断用户是否配置过自动登录
        /// </summary>
        /// <returns></returns>
        public bool JudgeUserAutoLogin()
        {
            BParamsManage business = new BParamsManage();
            // A missing parameter reads as the value SetUserAutoLogin writes for false. Only an
            // exact match with the value it writes for true returns true.
            string value = business.GetLocalParam(I1E2CBD55FB58DFBAE81473E7EF0A8FEA, I9A02B76415F7466B606A5175E582BD43);

            if (value == I8550D02823B2794C9AA0153B036FC725)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 转义查询条件中的字符串值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeQueryValue(string value)
        {
            if (value == null)
                return null;
            // Doubles each single quote, so O'Neil becomes O''Neil, the usual way to write a quote
            // inside an SQL-style string literal. Null is returned unchanged and formats as an
            // empty string in string.Format.
            return value.Replace("'", "''");
        }
    }
}
