using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using System;
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.AuthInfo
{
	/// <summary>
	/// 权限用户信息
	/// </summary>
	public class MUserDefine : MObjectAbstract
	{
        /// <summary>
        /// 唯一标识
        /// </summary>
        private string myUserId;
		/// <summary>
		/// 用户Id
		/// </summary>
        public string UserId
        {
            get { return myUserId; }
            set { myUserId = value; }
        }

        /// <summary>
        /// 系统初始用户
        /// </summary>
        private bool myIsSystemUser;
        /// <summary>
        /// 系统初始用户
        /// </summary>
        public bool IsSystemUser
        {
            get { return myIsSystemUser; }
            set { myIsSystemUser = value; }
        }

        /// <summary>
        /// 部门Id
        /// </summary>
        private string myDepartementId;
        /// <summary>
        /// 部门Id
        /// </summary>
        public string DepartmentId
        {
            get { return myDepartementId; }
            set { myDepartementId = value; }
        }

        /// <summary>
        /// 部门名称
        /// </summary>
        private string myDepartmentName;
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName
        {
            get { return myDepartmentName; }
            set { myDepartmentName = value; }
        }

        /// <summary>
        /// 部门层次编码
        /// </summary>
        private string myLevelCode;
        /// <summary>
        /// 部门层次编码
        /// </summary>
        public string LevelCode
        {
            get { return myLevelCode; }
            set { myLevelCode = value; }
        }


		/// <summary>
		/// 用户账户
		/// </summary>
        private string myUserAccount;
        /// <summary>
        /// 用户账户
        /// </summary>
        public string UserAccount
        {
            get { return myUserAccount; }
            set { myUserAccount = value; }
        }

        /// <summary>
        /// 用户姓名
        /// </summary>
        private string myUserName;
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName
        {
            get { return myUserName; }
            set { myUserName = value; }
        }

        /// <summary>
        /// 云账户(移动手机账户),快速登录
        /// </summary>
        private string myCloudAccount;
        /// <summary>
        /// 云账户(移动手机账户)
        /// </summary>
        public string CloudAccount
        {
            get { return myCloudAccount; }
            set { myCloudAccount = value; }
        }

        /// <summary>
        /// 用户密码
        /// </summary>
        private string myUserPassword;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPassword
        {
            get { return myUserPassword; }
            set { myUserPassword = value; }
        }

		/// <summary>
		/// 用户状态
		/// </summary>
        private UserStates myState;
        /// <summary>
        /// 用户状态
        /// </summary>
        public UserStates State
        {
            get { return myState; }
            set { myState = value; }
        }

		/// <summary>
		/// 数据权限
		/// </summary>
        private DataAuthoritys myDataAuthority;
        /// <summary>
        /// 数据权限
        /// </summary>
        public DataAuthoritys DataAuthority
        {
            get { return myDataAuthority; }
            set { myDataAuthority = value; }
        }

        /// <summary>
        /// 账户类型
        /// </summary>
        private AccountTypes myAccountType;
        /// <summary>
        /// 账户类型
        /// </summary>
        public AccountTypes AccountType
        {
            get { return myAccountType; }
            set { myAccountType = value; }
        }

		/// <summary>
		/// 备注
		/// </summary>
        private string myRemark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return myRemark; }
            set { myRemark = value; }
        }

        /// <summary>
        /// 用户角色集合
        /// </summary>
        private List<MUserRole> myRoleList;
        /// <summary>
        /// 用户角色集合
        /// </summary>
        [DBRelationAttribute(true, true)]
        public List<MUserRole> RoleList
        {
            // Marked with a relation attribute, unlike ModuleList, so the role pairs are handled
            // as related records; the list may be null until assigned.
            get { return myRoleList; }
            set { myRoleList = value; }
        }

        /// <summary>
        /// 用户权限模块集合
        /// </summary>
        private List<MModuleDefine> myModuleList;
        /// <summary>
        /// 用户权限模块集合
        /// </summary>
        public List<MModuleDefine> ModuleList
        {
            // Carries no relation attribute, so it is filled separately from RoleList;
            // IsIncluedModule and GetModule treat null here as "no modules".
            get { return myModuleList; }
            set { myModuleList = value; }
        }

        /// <summary>
        /// 用户头像
        /// </summary>
        private Bitmap myHeadPortrait;
        /// <summary>
        /// 用户头像
        /// </summary>
        public Bitmap HeadPortrait
        {
            // Bitmap is disposable; whoever replaces or drops the image decides when the old one
            // is disposed, since this setter does not.
            get { return myHeadPortrait; }
            set { myHeadPortrait = value; }
        }

        /// <summary>
        /// 是否导入标志
        /// </summary>
        private bool myIsImport;
        /// <summary>
        /// 是否导入标志
        /// </summary>
        internal bool IsImport
        {
            // Internal, so code outside this assembly can read the other user fields but not this
            // flag.
            get { return myIsImport; }
            set { myIsImport = value; }
        }

        /// <summary>
        /// 数据权限文本
        /// </summary>
        private string myDataAuthorityName;
        /// <summary>
        /// 数据权限文本
        /// </summary>
        public string DataAuthorityName
        {
            get { return myDataAuthorityName; }
            set { myDataAuthorityName = value; }
        }

        /// <summary>
        /// 生成时间
        /// </summary>
        private DateTime myCreateTime;
        /// <summary>
        /// 生成时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return myCreateTime; }
            set { myCreateTime = value; }
        }

        /// <summary>
        /// 角色名称集合
        /// </summary>
        private string myRoleNameList;
        /// <summary>
        /// 角色名称集合
        /// </summary>
        public string RoleNameList
        {
            // Held as one string apart from RoleList; it is not recomputed when RoleList changes,
            // so the two can disagree.
            get { return myRoleNameList; }
            set { myRoleNameList = value; }
        }

        /// <summary>
        /// 修改标志
        /// </summary>
        private string myModifySign;
        /// <summary>
        /// 修改标志
        /// </summary>
        public string ModifySign
        {
            get { return myModifySign; }
            set { myModifySign = value; }
        }

        /// <summary>
        /// 保存后是否有改变
        /// </summary>
        private bool myHasChanged = false;
        /// <summary>
        /// 保存后是否有改变
        /// </summary>
        internal bool HasChanged
        {
            // Starts false on every new instance; internal, so only this assembly can set or clear
            // it.
            get { return myHasChanged; }
            set { myHasChanged = value; }
        }

		/// <summary>
		/// 构造函数
		/// </summary>
        public MUserDefine()
			: base()
		{
		}

		/// <summary>
		/// 构造函数
		/// </summary>
        public MUserDefine(bool isSetAdd)
			: base(isSetAdd)
		{ 
		}

        #region 操作方法
        /// <summary>
        /// 判断是否包含该模块
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public bool IsIncluedModule(string moduleId)
        {
            // With no module list loaded the user is treated as having no modules, so callers get
            // false rather than an exception.
            if (this.ModuleList == null)
            {
                return false;
            }
            // Matching is by exact, case-sensitive string equality on ModuleId; a null moduleId
            // matches only modules whose ModuleId is also null.
            return this.ModuleList.Exists(delegate(MModuleDefine mySub)
            {
                return mySub.ModuleId == moduleId;
            });
        }

        /// <summary>
        /// 获取当前模块
        /// </summary>
        /// <param name="moduleId"></param>
        public MModuleDefine GetModule(string moduleId)
        {
            // Returns null both when no module list is loaded and when no module matches, so
            // callers cannot tell the two cases apart.
            if (this.ModuleList == null)
            {
                return null;
            }
            // Find returns the first match in list order, so if the same ModuleId appears twice
            // the later entries are never returned.
            return this.ModuleList.Find(delegate(MModuleDefine mySub)
            {
                return mySub.ModuleId == moduleId;
            });
        }
        #endregion
    }

    /// <summary>
    /// 用户角色对
    /// </summary>
    public class MUserRole : MRoleDefine
    {
        /// <summary>
        /// 用户角色ID
        /// </summary>
       private string myUserRoleId;
       /// <summary>
       /// 用户角色ID
       /// </summary>
       public string UserRoleId
       {
           // Key of the user-role pairing itself, separate from the role identity inherited from
           // MRoleDefine and from UserId.
           get { return myUserRoleId; }
           set { myUserRoleId = value; }
       }

        /// <summary>
        /// 用户ID
        /// </summary>
       private string myUserId;
       /// <summary>
       /// 用户ID
       /// </summary>
       public string UserId
       {
           // Links the pair back to MUserDefine.UserId; nothing here checks that the two values
           // agree.
           get { return myUserId; }
           set { myUserId = value; }
       }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MUserRole()
			: base()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MUserRole(bool isSetAdd)
			: base(isSetAdd)
        {
        }
    }
}
