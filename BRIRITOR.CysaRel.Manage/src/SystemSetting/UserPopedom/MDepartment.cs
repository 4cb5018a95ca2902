namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 部门信息实体
    /// </summary>
    public class MDepartment:MObjectAbstract
    {
        #region 属性定义

        /// <summary>
        /// 部门ID
        /// </summary>
        public string DepartmentId
        {
            // All properties are plain auto-properties with no checks, so null and empty strings
            // are stored exactly as given.
            get;
            set;
        }

        /// <summary>
        /// 部门简码
        /// </summary>
        public string LevelCode
        {
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string DepartmentName
        {
            get;
            set;
        }

        /// <summary>
        /// 状态
        /// </summary>
        public DepartmentStates State
        {
            // Left unset, State holds the default value of DepartmentStates.
            get;
            set;
        }

        /// <summary>
        /// 是否系统预定义
        /// </summary>
        public bool IsSystem
        {
            // Defaults to false, so a department counts as not system-predefined unless this is
            // set.
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get;
            set;
        }
        #endregion 属性定义

        #region 构造函数
        /// <summary>
        /// 初始化“部门信息实体”实例
        /// </summary>
        public MDepartment() { }

        /// <summary>
        /// 初始化“部门信息实体”实例
        /// </summary>
        /// <param name="isSetAdd">是否设置为添加</param>
        public MDepartment(bool isSetAdd) :base(isSetAdd)
        {

        }
        #endregion
    }
}
