/*
 * Manages local user accounts, roles, departments and the data-authority choices stored through
 * BizEntityHelper, plus the offline login cache in LocalConfigHelper. Listed users have their
 * stored passwords decrypted and are given display names for their data authority and roles.
 * Saving a user encrypts the password again when it is new or has changed. Password changes update
 * the user record first and then the offline login cache. Local users linked to a cloud account
 * are moved between the Unyoked and Authorized states according to a supplied list of cloud
 * accounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.Monitoring.Model.Account;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// Holds no state of its own apart from a lazily created login manager, which supplies password
    /// encryption and decryption.
    /// </summary>
    public class BUserManage
    {
        /// <summary>
        /// Stays null until the LoginMnaager property is first read; every password call goes
        /// through that property.
        /// </summary>
        private BLoginManage m_LoginMnaager = null;
        internal BLoginManage LoginMnaager
        {
            get
            {
                if (m_LoginMnaager == null) m_LoginMnaager = new BLoginManage();
                return m_LoginMnaager;
            }
        }
        #region User Manage

        /// <summary>
        /// Changes each user in place and returns the same collection, so callers see the formatted
        /// items through their existing reference.
        /// </summary>
        private BindingList<MUserDefine> FormatUserList(BindingList<MUserDefine> myCollection)
        {
            if (myCollection.Count == 0) return myCollection;
            //格式化数据
            List<MRoleDefine> aRoles = GetRoles();
            foreach (MUserDefine aTmpModel in myCollection)
            {
                // After this line the model holds the decrypted password, which UpdateUser later
                // compares against the original stored value.
                aTmpModel.UserPassword = LoginMnaager.UserPasswordDecrypt(aTmpModel.UserPassword);
                // A DataAuthority value other than the three listed leaves DataAuthorityName
                // unchanged.
                switch (aTmpModel.DataAuthority)
                {
                    case DataAuthoritys.Personal:
                        aTmpModel.DataAuthorityName = Resources.H_229;
                        break;
                    case DataAuthoritys.Department:
                        aTmpModel.DataAuthorityName = Resources.H_230;
                        break;
                    case DataAuthoritys.All:
                        aTmpModel.DataAuthorityName = Resources.H_228;
                        break;
                }
                // The roles are loaded once above and reused for every user, rather than being
                // queried again per user.
                aTmpModel.RoleNameList = GetRoleNameList(aTmpModel, aRoles);
            }
            return myCollection;
        }

        /// <summary>
        /// Builds a display string of role names by matching each of the user's role links to a
        /// loaded role by RoleId. A link with no matching role is skipped. A null RoleList yields
        /// an empty string.
        /// </summary>
        private string GetRoleNameList(MUserDefine myUser, List<MRoleDefine> myRoleCollection)
        {
            string strName = string.Empty;
            if (myUser.RoleList == null) return strName;
            foreach (MUserRole tmpUserRole in myUser.RoleList)
            {
                MRoleDefine aRoleModel = myRoleCollection.Find(myItem => myItem.RoleId == tmpUserRole.RoleId);
                if (aRoleModel == null) continue;
                strName = strName + aRoleModel.RoleName + Constants.C_Split;
            }
            // Only trailing commas are trimmed. For example, roles A and B give "A" + separator +
            // "B" + separator before trimming.
            strName = strName.TrimEnd(',');
            return strName;
        }

        /// <summary>
        /// 获取本地用户，含有下级
        /// </summary>
        public BindingList<MUserDefine> GetUsersWithSub()
        {
            // Excludes users whose state is Delete and then formats the result, so every returned
            // user has a decrypted password and filled display names.
            string strWhereCondition = "UserState <> " + (int)UserStates.Delete + "";

            //获取数据
            BindingList<MUserDefine> myCollect = BizEntityHelper.GetBindingList<MUserDefine>(strWhereCondition, true, true);

            //如果数据为空，创建空的结果集
            if (myCollect == null) myCollect = new BindingList<MUserDefine>();

            //格式化数据
            myCollect = FormatUserList(myCollect);
            return myCollect;
        }

        /// <summary>
        /// 获取未授权的用户
        /// </summary>
        public BindingList<MUserDefine> GetUnauthorizedUsers()
        {
            // Unlike GetUsersWithSub, these users are returned as loaded and are not passed
            // through FormatUserList.
            string strWhereCondition = "UserState = " + (int)UserStates.Unauthorized + "";
            //获取数据
            BindingList<MUserDefine> myCollect = BizEntityHelper.GetBindingList<MUserDefine>(strWhereCondition, false, false);
            //如果数据为空，创建空的结果集
            if (myCollect == null) myCollect = new BindingList<MUserDefine>();
            return myCollect;
        }

        /// <summary>
        /// 更新用户基本信息
        /// </summary>
        public void UpdateUsers(BindingList<MUserDefine> myCollect)
        {
            if (myCollect == null) throw new CysaRelException(ExceptionType.Info, "用户更新实体为空，更新失败！");
            // All users are saved in one transaction, and each one is routed through UpdateUser so
            // its password is encrypted when needed.
            BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
            {
                foreach (MUserDefine item in myCollect)
                {
                    UpdateUser(item, myHelper);
                }
            });
            // IsImport is cleared only after ExecuteInTransaction returns normally; if it throws,
            // the flags keep their values.
            foreach (MUserDefine item in myCollect)
            {
                item.IsImport = false;
            }
        }

        public void DeleteUser(MUserDefine myModel)
        {
            if (myModel == null) throw new CysaRelException(ExceptionType.Info, "用户更新实体为空，更新失败！");
            BizEntityHelper.DeleteModel(myModel);
        }

        /// <summary>
        /// 更新用户基本信息
        /// </summary>
        public void UpdateUser(MUserDefine model, EntityExecute myHelper = null)
        {
            if (model == null) throw new CysaRelException(ExceptionType.Info, "用户更新实体为空，更新失败！");

            // A new record always has its password encrypted. An existing record is encrypted
            // again only when its current password differs from the value originally loaded, so an
            // unchanged encrypted value is not encrypted twice.
            if (model.ModelInstance.State == RecordStates.Insert)
            {
                model.UserPassword = LoginMnaager.UserPasswordEncrypt(model.UserPassword);
            }
            else
            {
                //检查密码是否更改，新密码加密
                var oldValue = model.ModelInstance.GetOriginalAttributeValue("UserPassword") as string;
                if (model.UserPassword != oldValue)
                {
                    model.UserPassword = LoginMnaager.UserPasswordEncrypt(model.UserPassword);
                }
            }
            // Passing a helper lets a caller run this update inside its own transaction, as
            // UpdateUsers does. Without one, the default BizEntityHelper is used.
            if (myHelper == null) myHelper = BizEntityHelper;
            myHelper.UpdateModel(model);
        }

        /// <summary>
        /// 更新用户姓名
        /// </summary>
        public void UpdateUserName(MUserDefine model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.Info, "用户更新实体为空，更新失败！");

            // Only the UserName field is written, so any other changes made to the model are not
            // saved by this call.
            BizEntityHelper.ModifyModel(model, "UserName");
        }
        #endregion

        #region Login Manage

        /// <summary>
        /// 获取用户名 ( 不包含离线登录的人 )
        /// </summary>
        public List<string> GetLocalAuthPersonAccount()
        {
            List<string> myCollection = new List<string>();
            // Gets the CloudAccount of every user whose UserState is not 4.
            string sql = @"SELECT CloudAccount FROM T_SD_USERS WHERE UserState != 4 ";
            BizEntityHelper.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
             {
                 // Setting isContinue to true makes the reader go on to the next row.
                 isContinue = true;
                 Object myValue = myReader.GetValue(0);
                 if (myValue == null) return;
                 string strQQ = myValue.ToString();
                 // A DBNull value becomes an empty string through ToString, so rows without an
                 // account are skipped here.
                 if (!string.IsNullOrEmpty(strQQ)) myCollection.Add(strQQ);
             }, sql);
            return myCollection;
        }
        #endregion

        #region VerifyUserGUI
        /// <summary>
        /// 更新本地缓存密码
        /// </summary>
        public void UpdateLoginCachePassword(string password)
        {
            // Stores the encrypted form of the password in the offline login table. SqlText
            // doubles any single quotes in the values.
            var acode = LoginMnaager.UserPasswordEncrypt(password);
            StringBuilder sql = new StringBuilder();
            // Also sets STATE to 0 for the current user's row.
            sql.AppendFormat(@"UPDATE T_SD_OFF_LOGGER SET STATE = 0,UserPassword = '{0}' WHERE ", SqlText(acode));
            sql.AppendFormat(@"UserId = '{0}' ", SqlText(UserPersonalize.UserInfo.UserId));
            LocalConfigHelper.DbHelper.ExecuteCommand(sql.ToString());
        }

        /// <summary>
        /// 修改本地用户密码
        /// </summary>
        public bool ModifyLocalUserPassword(string oldPassword, string newPassword)
        {
            // Encrypts the supplied old password and compares it with the password stored in the
            // current user's cached info. A mismatch returns false and nothing is written.
            var oldNew = LoginMnaager.UserPasswordEncrypt(oldPassword);
            if (oldNew != UserPersonalize.UserInfo.UserPassword) return false;
            // The plain new password is assigned here. UpdateUser encrypts it because it differs
            // from the original stored value.
            UserPersonalize.UserInfo.UserPassword = newPassword;
            UpdateUser(UserPersonalize.UserInfo);
            // Called after the user record is saved, with the plain password, because
            // UpdateLoginCachePassword encrypts it itself.
            UpdateLoginCachePassword(newPassword);
            return true;
        }
        #endregion

        #region ModifySign
        /// <summary>
        /// 更新签名
        /// </summary>
        public void UpdateModifySign(MUserDefine model)
        {
            if (model == null) throw new CysaRelException(ExceptionType.Info, "用户更新实体为空，更新失败！");

            // Writes only the ModifySign column of the row matching UserId.
            string sql = string.Format(@"UPDATE T_SD_USERS SET ModifySign= '{0}' WHERE UserId = '{1}' ", SqlText(model.ModifySign), SqlText(model.UserId));
            BizEntityHelper.DbHelper.ExecuteCommand(sql);
        }
        #endregion

        #region Department Manage
        internal List<MDepartment> GetDepartment()
        {
            // Only departments whose DELETED flag is 0 are returned. The result may be null,
            // because this method does not replace a null list.
            string strWhereCondition = "DELETED=0 ";
            //获取全部的部门
            List<MDepartment> myDepartment = BizEntityHelper.GetList<MDepartment>(strWhereCondition, false, false);
            return myDepartment;
        }
        #endregion

        #region RoleManage
        /// <summary>
        /// 获取角色，无下级
        /// </summary>
        public List<MRoleDefine> GetRoles()
        {
            //获取数据
            List<MRoleDefine> myCollect = BizEntityHelper.GetList<MRoleDefine>("", false, false);
            //如果数据为空，创建空的结果集
            if (myCollect == null) myCollect = new List<MRoleDefine>();
            return myCollect;
        }

        /// <summary>
        /// 更新角色，基本信息且删除角色下级
        /// </summary>
        public void UpdateRole(MRoleDefine myModel)
        {
            if (myModel == null) throw new CysaRelException(ExceptionType.Info, "用户角色实体为空，更新失败！");
            BizEntityHelper.UpdateModel(myModel);
        }

        /// <summary>
        /// 判断角色是否被绑定
        /// </summary>
        public bool IsRoleUsing(string roleId)
        {
            var wherecondition = string.Format(@"RoleID = '{0}' ", SqlText(roleId));
            // A role counts as in use when at least one MUserRole row carries its RoleID.
            int iCount = BizEntityHelper.GetCount<MUserRole>(wherecondition);
            if (iCount == 0) return false;
            return true;
        }
        /// <summary>
        /// 删除角色，同时删除角色下级.
        /// </summary>
        public void DeleteRole(MRoleDefine myModel, bool deleteUserRole)
        {
            if (myModel == null) throw new CysaRelException(ExceptionType.Info, "用户角色实体为空，更新失败！");
            // When deleteUserRole is true, rows in T_SD_RIGHT for this role are removed with a
            // direct SQL statement before the role model is deleted.
            if (deleteUserRole)
            {
                string sql = string.Format(@"DELETE FROM T_SD_RIGHT WHERE RoleID = '{0}' ", SqlText(myModel.RoleId));
                BizEntityHelper.DbHelper.ExecuteCommand(sql);
            }
            BizEntityHelper.DeleteModel(myModel);
        }
        #endregion

        #region auth
        /// <summary>
        /// 获取角色，含有下级
        /// </summary>
        public BindingList<MRoleDefine> GetRolesWithSub()
        {
            // Unlike GetRoles, a null result is passed back to the caller unchanged.
            BindingList<MRoleDefine> myCollect = BizEntityHelper.GetBindingList<MRoleDefine>(null, true, true);
            return myCollect;
        }

        /// <summary>
        /// 获取角色名称
        /// </summary>
        /// <param name="model">用户实体</param>
        public string GetRoleNames(MUserDefine model)
        {
            // Unlike GetRoleNameList, this joins the RoleName of each item in RoleList directly,
            // without looking up other roles. A null RoleList gives an empty string.
            if (model == null) throw new CysaRelException(ExceptionType.Info, "用户角色实体为空。");
            string roleNames = string.Empty;
            if (model.RoleList != null)
            {
                foreach (MRoleDefine roleModel in model.RoleList)
                {
                    roleNames = roleNames + roleModel.RoleName + Constants.C_Split;
                }
                roleNames = roleNames.TrimEnd(',');
            }
            return roleNames;
        }
        #endregion

        #region UserDataPopedom
        /// <summary>
        /// Each entry has the enum member name as its key and the resource text as its value, in
        /// the order All, Personal, Department.
        /// </summary>
        public List<DictionaryEntry> GetDataPopedom()
        {
            List<DictionaryEntry> myCollect = new List<DictionaryEntry>();
            myCollect.Add(new DictionaryEntry(DataAuthoritys.All.ToString(), Resources.H_228));
            myCollect.Add(new DictionaryEntry(DataAuthoritys.Personal.ToString(), Resources.H_229));
            myCollect.Add(new DictionaryEntry(DataAuthoritys.Department.ToString(), Resources.H_230));
            return myCollect;
        }

        /// <summary>
        /// Returns the same texts that FormatUserList assigns. Any other value gives an empty
        /// string.
        /// </summary>
        public string GetDataPopedomName(DataAuthoritys myType)
        {
            string strReturn = string.Empty;
            switch (myType)
            {
                case DataAuthoritys.All:
                    strReturn = Resources.H_228;
                    break;
                case DataAuthoritys.Personal:
                    strReturn = Resources.H_229;
                    break;
                case DataAuthoritys.Department:
                    strReturn = Resources.H_230;
                    break;
            }
            return strReturn;
        }
        #endregion

        #region GetInfo
        /// <summary>
        /// 清理本地未更新web库存在的用户账号
        /// </summary>
        public void ClearCloudUser(string myCloud)
        {
            // Removes every local user row with this cloud account, not just one.
            string sql = string.Format(@"DELETE FROM T_SD_USERS WHERE CLOUDACCOUNT = '{0}' ", SqlText(myCloud));
            BizEntityHelper.DbHelper.ExecuteCommand(sql);
        }
        #endregion

        #region Privilege
        /// <summary>
        /// 修改本地用户账号
        /// </summary>
        public void RefreshLocalUserAccount(List<MAccountInfo> myPersonAccounts)
        {
            // If no local users are loaded, the method returns without changing anything.
            List<MUserDefine> myLocalUsers = BizEntityHelper.GetList<MUserDefine>("", false, false);
            if (myLocalUsers == null) return;
            // A null account list is treated as empty, which marks every user that has a cloud
            // account as Unyoked.
            if (myPersonAccounts == null) myPersonAccounts = new List<MAccountInfo>();
            // Only the users whose state changed are collected, and they are then saved together
            // in one transaction.
            List<MUserDefine> myUpdateUsers = GetModifyUsers(myLocalUsers, myPersonAccounts);

            //更新本地账户
            BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
            {
                foreach (MUserDefine item in myUpdateUsers)
                {
                    myHelper.UpdateModel(item);
                }
            });
        }

        /// <summary>
        /// 获取修改后的用户
        /// </summary>
        private List<MUserDefine> GetModifyUsers(List<MUserDefine> myLocalUsers, List<MAccountInfo> myPersonAccounts)
        {
            List<MUserDefine> myModifyUsers = new List<MUserDefine>();
            //循环，验证一下是否存在
            foreach (MUserDefine myModel in myLocalUsers)
            {
                //本地用户，且
                if (string.IsNullOrEmpty(myModel.CloudAccount)) continue;
                var aResult = myPersonAccounts.Exists(myItem => myItem.CloudAccount == myModel.CloudAccount);
                if (!aResult)
                {
                    //已经不在网库中
                    myModel.ModelInstance.EndInit();
                    myModel.State = UserStates.Unyoked;
                    myModifyUsers.Add(myModel);
                }
                else
                {
                    //检查原始离开状态
                    if (myModel.State == UserStates.Unyoked)
                    {
                        myModel.ModelInstance.EndInit();
                        myModel.State = UserStates.Authorized;
                        myModifyUsers.Add(myModel);
                    }
                }
            }
            return myModifyUsers;
        }
        #endregion

        /// <summary>
        /// Turns the value into a string with Convert.ToString and doubles every single quote so it
        /// can be placed inside a quoted SQL literal. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
