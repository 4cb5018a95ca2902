/*
 * Entity for a cached login record, mapped by DBTableAttribute and DBFieldAttribute to a table row
 * keyed by LoginId. The two constructors set the same defaults; the second differs only in
 * forwarding isSetAdd to MObjectAbstract. LoginCount and LastedDate have internal setters, so only
 * this assembly writes them. IsRemAccount carries no DBFieldAttribute, unlike the other
 * properties.
 */
using System;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.UserLogin
{
    /// <summary>
    /// 登录账号的缓存实体类
    /// </summary>
    [DBTableAttribute("T_User_Login_Cache")]
    public class MLoginCache : MObjectAbstract
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MLoginCache()
        {
            // Both subject names default to the same constant and stay equal until a caller sets
            // one of them.
            this.ControlSubjectName = CysaRelSubjectNames.SURE_NET_SERVER_CONFIG;
            this.SubjectName = CysaRelSubjectNames.SURE_NET_SERVER_CONFIG;
            // IsRemAccount defaults to true in both constructors.
            this.IsRemAccount = true;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd">是否设置新增</param>
        public MLoginCache(bool isSetAdd)
            : base(isSetAdd)
        {
            // These are the same defaults as in the parameterless constructor. They are set after
            // the base constructor has run with isSetAdd.
            this.ControlSubjectName = CysaRelSubjectNames.SURE_NET_SERVER_CONFIG;
            this.SubjectName = CysaRelSubjectNames.SURE_NET_SERVER_CONFIG;
            this.IsRemAccount = true;
        }

        #region IRJEntityProperties 成员

        /// <summary>
        /// 登录ID
        /// </summary>
        [DBFieldAttribute("Login_Id", DBFieldUsages.PrimaryKey_Assign)]
        public string LoginId { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [DBFieldAttribute("User_Id")]
        public string UserId { get; set; }

        /// <summary>
        /// 账户名称
        /// </summary>
        [DBFieldAttribute("Account_Name")]
        public string AccountName { get; set; }

        /// <summary>
        /// 账户密码
        /// </summary>
        [DBFieldAttribute("Account_Password")]
        public string AccountPassword { get; set; }

        /// <summary>
        /// 账户类型
        /// </summary>
        [DBFieldAttribute("Account_Type")]
        public int AccountType { get; set; }

        /// <summary>
        /// 是否记住密码
        /// </summary>
        [DBFieldAttribute("Is_Remember")]
        public bool IsRemember { get; set; }

        /// <summary>
        /// 登录次数
        /// </summary>
        [DBFieldAttribute("Login_Count")]
        public int LoginCount { get; internal set; }

        /// <summary>
        /// 最近登录时间
        /// </summary>
        [DBFieldAttribute("Lasted_Date")]
        public DateTime LastedDate { get; internal set; }

        /// <summary>
        /// 用户访问的主题名称<para />用户能看到的菜单，权限
        /// </summary>
        [DBFieldAttribute("Subject_Name")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 控制中心主题名称
        /// </summary>
        [DBFieldAttribute("Control_Subject_Name")]
        public string ControlSubjectName { get; set; }

        #endregion

        /// <summary>
        /// 是否保存账号信息
        /// </summary>
        public bool IsRemAccount { get; set; }
    }
}
