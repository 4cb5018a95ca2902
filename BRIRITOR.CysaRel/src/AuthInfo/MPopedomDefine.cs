/*
 * One permission item of a role: a module definition extended with its own id and the id of the
 * role it is listed under. When modules are chosen for a user, the inherited ModuleId selects
 * modules from the full list. The match is a prefix match for a system role and an exact match
 * otherwise.
 */
namespace BRIRITOR.CysaRel.AuthInfo
{
    /// <summary>
    /// 系统权限定义。
    /// </summary>
    public class MPopedomDefine : MModuleDefine
    {
        #region 构造初始化

        /// <summary>
        /// 系统权限定义构造
        /// </summary>
        public MPopedomDefine() { }
        /// <summary>
        /// 系统权限定义构造(带值)
        /// </summary>
        public MPopedomDefine(bool isSetAdd): base(isSetAdd) 
        {
        }
        #endregion
        #region 域属性


        private string popedomId;
        /// <summary>
        /// 权限编号
        /// </summary>
        public string PopedomId
        {
            get { return popedomId; }
            set { popedomId = value; }
        }
        private string roleId;
        /// <summary>
        /// 角色编号
        /// </summary>
        public string RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
        
        #endregion

    }
}
