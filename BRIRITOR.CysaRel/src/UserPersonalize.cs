/*
 * Keeps the process-wide login state: the current user, that user's login settings and the system
 * module list sorted by SeqNo. SetLoginUser is the entry point, and ModuleCollection must be
 * assigned before it runs, because it builds the user's module list from it. It then stores the
 * user and settings, saves or deletes the remembered login, refreshes the local run configuration,
 * raises AfterUserChanged only when the account name changed, and writes the login cache last. The
 * filter builders and IsModuleForbidden read UserInfo, so they depend on a completed SetLoginUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.UserLogin;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 提供用户管理与系统配置信息，可以切换用户
    /// </summary>
    public static class UserPersonalize
    {
        #region  登录用户信息  ------------------------------------
        /// <summary>
        /// 系统默认的超级管理员登录账户
        /// </summary>
        public const string ADMIN_ACCOUNT_NAME = "admin";
        /// <summary>
        /// 登陆账号包括：账户、口令等相关信息
        /// </summary>
        private static BLoginCache m_LoginUserManager;
        /// <summary>
        /// Null until the internal setter of ModuleCollection runs; while it is null the getter
        /// throws H_015.
        /// </summary>
        private static List<AuthInfo.MModuleDefine> m_ModuleCollection;
        #endregion

        #region  私有变量
        /// <summary>
        /// 登录用户变更时触发
        /// </summary>
        private static UserChangedEventHandle m_AfterUserChanged;
        #endregion
        
        #region   事件处理
        /// <summary>
        /// 登录用户发生变化后触发
        /// </summary>
        public static event UserChangedEventHandle AfterUserChanged
        {
            // Subscribes without a lock: it combines the handler with the delegate it read, and
            // CompareExchange stores the result only if the field still holds that delegate. If
            // another thread changed the field in between, the newer value is returned and the
            // loop retries with it.
            add
            {
                UserChangedEventHandle myHandle = m_AfterUserChanged;
                UserChangedEventHandle myPrevHandle;
                do
                {
                    myPrevHandle = myHandle;
                    UserChangedEventHandle mySubHandle = (UserChangedEventHandle)Delegate.Combine(myPrevHandle, value);
                    myHandle = Interlocked.CompareExchange(ref m_AfterUserChanged, mySubHandle, myPrevHandle);
                } while (myHandle != myPrevHandle);
            }
            // Uses the same retry loop with Delegate.Remove; removing a handler that was never
            // added leaves the list unchanged, and the loop ends after one pass.
            remove
            {
                UserChangedEventHandle myHandle = m_AfterUserChanged;
                UserChangedEventHandle myPrevHandle;
                do
                {
                    myPrevHandle = myHandle;
                    UserChangedEventHandle mySubHandle = (UserChangedEventHandle)Delegate.Remove(myPrevHandle, value);
                    myHandle = Interlocked.CompareExchange(ref m_AfterUserChanged, mySubHandle, myPrevHandle);
                } while (myHandle != myPrevHandle);
            }
        }
        #endregion

        #region  Public ---------------------------------------
        /// <summary>
        /// 当前登录用户基本信息
        /// </summary>
        public static AuthInfo.MUserDefine UserInfo { get; private set; }

        /// <summary>
        /// 登陆账号包括：账户、口令等相关信息
        /// </summary>
        public static MLoginCache UserConfig { get; private set; }

        /// <summary>
        /// 所有系统模块
        /// 异常：
        ///    CysaRelException (H_015)
        /// </summary>
        public static List<AuthInfo.MModuleDefine> ModuleCollection
        {
            get
            {
                // SetLoginUser reads this property, so a login attempt fails here if the module
                // list was never assigned.
                if (m_ModuleCollection == null)
                {
                    throw new CysaRelException("H_015", "[{元素码:F_015}]\r\n初始化系统菜单数据失败！");
                }
                return m_ModuleCollection;
            }
            internal set
            {
                m_ModuleCollection = value;
                if (m_ModuleCollection != null)
                {
                    // Stores a copy sorted by SeqNo; OrderBy is stable, so equal SeqNo values keep
                    // their input order. Assigning null clears the list, and the getter throws
                    // again.
                    m_ModuleCollection = m_ModuleCollection.OrderBy(myItem => myItem.SeqNo).ToList();
                }
            }
        }

        #endregion

        #region  登录用户管理

        /// <summary>
        /// 登陆账号包括：账户、口令等相关信息
        /// </summary>
        private static BLoginCache LoginUserManager
        {
            get
            {
                // Created on the first access and reused by every later call.
                if (m_LoginUserManager == null)
                {
                    m_LoginUserManager = new BLoginCache();
                }
                return m_LoginUserManager;
            }
        }

        /// <summary>
        /// 获取用户数据权限过滤条件（满足：Where + 返回值）
        /// </summary>
        private static string GetCurrentUserDataPermission(string userFieldName)
        {
            // An empty field name means no restriction.
            if (string.IsNullOrEmpty(userFieldName))
            {
                return String.Empty;
            }
            string filterString = string.Empty;
            // Only Department and Personal produce a condition, and any other authority leaves it
            // empty. Example with field "Creator": LevelCode "0102" gives "Creator Like '0102%'",
            // which matches every code with that prefix; UserId "u7" gives "Creator = 'u7'".
            switch (UserInfo.DataAuthority)
            {
                case AuthInfo.DataAuthoritys.Department:
                    {
                        filterString = String.Format("{0} Like '{1}%'", userFieldName, UserInfo.LevelCode);
                        break;
                    }
                case AuthInfo.DataAuthoritys.Personal:
                    {
                        filterString = String.Format("{0} = '{1}'", userFieldName, UserInfo.UserId);
                        break;
                    }
            }
            return filterString;
        }

        #endregion

        #region  非开放函数

        /// <summary>
        /// 设置当前登录用户回话信息
        /// </summary>
        internal static void SetLoginUser(AuthInfo.MUserDefine myUserInfo, MLoginCache myLoginInfo)
        {
            #region 1. 参数初始化及调试信息

            // myUserInfo is not checked here, and it is dereferenced below.
            if (myLoginInfo == null)
            {
                throw new CysaRelException(ExceptionType.NullReference, "登录信息为空！请查看是否调用过SetLoginUser()");
            }

            // Compared before UserConfig is replaced. On the first login UserConfig is null, so ?.
            // yields null, which differs from any non-null account name, and the event fires.
            bool isAfterUserChanged = UserConfig?.AccountName != myLoginInfo.AccountName;

            AuthInfo.BUserPopedom myUserPopedom = new AuthInfo.BUserPopedom();
            #endregion

            #region 2. 将更改后的用户和参数存入内存：以便其他方法调用
            UserInfo = myUserInfo;
            // Reading ModuleCollection throws H_015 if it was never set.
            UserInfo.ModuleList = myUserPopedom.GetModuleList(myUserInfo, ModuleCollection);
            UserConfig = myLoginInfo;
            #endregion

            #region 3. 是否记录当前用户信息
            // UserConfig is the same object as myLoginInfo, so clearing the password also clears
            // it on the caller's instance, and the update below stores the record without it.
            if (myLoginInfo.IsRemAccount)
            {
                if (!myLoginInfo.IsRemember)
                {
                    UserConfig.AccountPassword = String.Empty;
                }
                LoginUserManager.UpdateLoginUser(UserConfig);
            }
            else
            {
                // When the account is not to be remembered, its stored entry is removed.
                LoginUserManager.DeleteLoginUser(UserConfig);
            }
            #endregion

            #region 4. 更新本地数据文件
            LocalConfig.BRunConfigManage myConfig = new LocalConfig.BRunConfigManage();
            myConfig.InitUserConfig();
            #endregion

            #region 5. 如果切换过用户，则触发一次登陆用户更改事件
            // Raised after the new user and settings are stored, so handlers already see them; the
            // handlers run synchronously on this thread.
            if (m_AfterUserChanged != null && isAfterUserChanged)
            {
                m_AfterUserChanged();
            }
            #endregion

            // Runs after the event handlers, whichever remember option was chosen.
            LoginUserManager.SetLoginCache(UserConfig);
        }

        /// <summary>
        /// 登录成功后才使用！
        /// 获取当前用户的过滤条件（满足：Where + 返回值）
        /// </summary>
        /// <param name="userFieldName">数据库中记录用户ID的字段名</param>
        /// <param name="fixedFilter">追加过滤条件</param>
        public static string GetDataPopedomFilter(string userFieldName, string fixedFilter = "")
        {
            // The public entry rejects an empty field name, while the private helper treats it as
            // no restriction.
            if (string.IsNullOrEmpty(userFieldName))
            {
                throw new CysaRelException(ExceptionType.Argument, "获取数据权限过滤条件时，未指定权限字段！");
            }
            string myRetVal = GetCurrentUserDataPermission(userFieldName);
            // Example: "Creator = 'u7'" with fixedFilter "State = 1" gives "Creator = 'u7' and
            // State = 1". With no permission condition, fixedFilter is returned alone, and it may
            // be empty. The caller supplies the "Where".
            if (string.IsNullOrEmpty(myRetVal))
            {
                myRetVal = fixedFilter;
            }
            else if (!string.IsNullOrEmpty(fixedFilter))
            {
                myRetVal = myRetVal + @" and " + fixedFilter;
            }
            return myRetVal;
        }
        /// <summary>
        /// 模块是否被禁止
        /// </summary>
        public static bool IsModuleForbidden(string moduleId)
        {
            // A module missing from the user's list counts as forbidden. A listed module is
            // forbidden only when ExpireForbidden is on and the module has the Forbidden state.
            AuthInfo.MModuleDefine myModuleInfo = UserInfo.ModuleList.Find(myItem => myItem.ModuleId == moduleId);
            if (myModuleInfo == null)
            {
                return true;
            }
            return FrameRunConfig.ExpireForbidden && myModuleInfo.IncludeState(AuthInfo.ModuleStates.Forbidden);
        }
        /// <summary>
        /// 从缓存中读取登陆的客户端信息，不包含口令
        /// </summary>
        public static MLoginCache ReadLoginCache(string appType = "")
        {
            // A null or empty type falls back to the configured AppType; if SoftwareDefine is
            // null, null is passed on.
            if (string.IsNullOrEmpty(appType))
            {
                appType = FrameRunConfig.SoftwareDefine?.AppType;
            }
            return LoginUserManager.ReadLoginCache(appType);
        }
        #endregion
    }
}
