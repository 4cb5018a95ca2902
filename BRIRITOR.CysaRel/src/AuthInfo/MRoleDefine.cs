/*
 * Describes a role together with its permission items. When a user's modules are resolved, the
 * role is loaded by RoleId. IsSystemRole then picks prefix or exact matching for each item's
 * ModuleId. A null or empty Items list makes the role grant nothing.
 */
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
namespace BRIRITOR.CysaRel.AuthInfo
{
    /// <summary>
    /// 职务角色定义。
    /// </summary>
    public class MRoleDefine : MObjectAbstract
    {
        #region 构造初始化

        /// <summary>
        /// 系统角色定义构造
        /// </summary>
        public MRoleDefine() { }
        /// <summary>
        /// 系统角色定义构造(带值)
        /// </summary>
        public MRoleDefine(bool isSetAdd): base(isSetAdd) 
        {
        }
        #endregion
        /// <summary>
        /// 超级角色的编号
        /// </summary>
        public const string SuperRoleID = "SuperRole";
        #region 公共域属性
        
        
        /// <summary>
        /// The user permission logic compares each user role id with the literal "SuperRole", which
        /// equals SuperRoleID, to grant every module.
        /// </summary>
        private string roleId;
        /// <summary>
        /// 角色ID
        /// </summary>
        public string RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
        private string roleName;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }
        /// <summary>
        /// When true, each permission item grants every module whose id begins with the item's
        /// ModuleId; when false, it grants only the module with exactly that id.
        /// </summary>
        private bool isSystemRole;
        /// <summary>
        /// 是否系统的角色
        /// </summary>
        public bool IsSystemRole
        {
            get { return isSystemRole; }
            set { isSystemRole = value; }
        }
        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        private List<MPopedomDefine> items;
        /// <summary>
        /// 职责权限明细
        /// </summary>
        [DBRelation(true,true)]
        public List<MPopedomDefine> Items
        {
            get { return items; }
            set { items = value; }
        }
         
        #endregion
    }
}
