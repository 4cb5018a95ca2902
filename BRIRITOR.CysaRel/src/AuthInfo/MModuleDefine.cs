/*
 * Holds one entry of the module list that the user permission logic filters: an id, names, a
 * description, a sort, a state and a position in the list. ModuleId is the key that the filtering
 * matches on, either exactly or as a prefix. ModuleState is a bit set tested through IncludeState.
 */
namespace BRIRITOR.CysaRel.AuthInfo
{
    /// <summary>
    /// 系统模块定义。
    /// </summary>
    public class MModuleDefine : MObjectAbstract
    {
        #region 构造初始化


        /// <summary>
        /// 系统模块定义构造
        /// </summary>
        public MModuleDefine() { }
        /// <summary>
        /// 系统模块定义构造(带值)
        /// </summary>
        public MModuleDefine(bool isSetAdd): base(isSetAdd) 
        {
        }
        #endregion 
        #region 公共属性
         
        /// <summary>
        /// Backing field for ModuleId, which is compared both for equality and with StartsWith when
        /// modules are chosen for a user.
        /// </summary>
        private string moduleId;
        /// <summary>
        /// 模块编号 
        /// </summary>
        public string ModuleId
        {
            get { return moduleId; }
            set { moduleId = value; }
        }
        private string moduleName;
        /// <summary>
        /// 模块名字
        /// </summary>
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }
        private string shortName;
        /// <summary>
        /// 模块简称
        /// </summary>
        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }
        private string hint;
        /// <summary>
        /// 模块描述
        /// </summary>
        public string Hint
        {
            get { return hint; }
            set { hint = value; }
        }
        private ModuleSorts moduleSort;
        /// <summary>
        /// 模块类型
        /// </summary>
        public ModuleSorts ModuleSort
        {
            get { return moduleSort; }
            set { moduleSort = value; }
        }
        private ModuleStates moduleState;
        /// <summary>
        /// 模块状态
        /// </summary>
        public ModuleStates ModuleState
        {
            get { return moduleState; }
            set { moduleState = value; }
        }
        /// <summary>
        /// 是否包含某状态
        /// </summary>
        /// <param name="myState"></param>
        /// <returns></returns>
        public bool IncludeState(ModuleStates  myState)
        {
            // True only when every bit of myState is also set in ModuleState. With underlying
            // values 5 and 4, 5 & 4 = 4, so the result is true. With 5 and 6, 5 & 6 = 4, which is
            // not 6, so the result is false. A zero myState always yields true.
            return (ModuleState & myState) == myState;
        }

        private int seqNo;
        /// <summary>
        /// 模块集合中的顺序
        /// </summary>
        public int SeqNo
        {
            get { return seqNo; }
            set { seqNo = value; }
        }

        #endregion
    }
}
