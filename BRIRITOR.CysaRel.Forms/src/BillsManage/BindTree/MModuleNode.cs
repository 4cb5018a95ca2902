/*
 * Holds the modules a bill tree's module node can filter by. For each module id it stores the
 * module name in the inherited MappingNames, and a MModuleNodeMapping with the bill table and
 * primary key name in a second dictionary. The id-based AddModule looks the module up in
 * UserPersonalize.ModuleCollection and passes it to the definition-based overload. That overload
 * checks every argument before writing to either dictionary.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// 模块节点
    /// </summary>
    public sealed class MModuleNode : NodeAbstract
    {
        //用来验证重复的
        private Dictionary<string, MModuleNodeMapping> m_ModuleCollection; 

        /// <summary>
        /// 模块节点
        /// </summary>
        public MModuleNode()
        {
            // NodeAbstract leaves MappingNames unset, so each subclass constructor must create it
            // before any Add call.
            MappingNames = new Dictionary<string, string>();
            m_ModuleCollection = new Dictionary<string, MModuleNodeMapping>();
        }

        /// <summary>
        /// 模块的列表
        /// </summary>
        internal Dictionary<string, MModuleNodeMapping> ModuleList
        {
            // The setter replaces only the mapping dictionary and leaves MappingNames as it is, so
            // afterwards the two can hold different ids.
            get { return m_ModuleCollection; }
            set { m_ModuleCollection = value; }
        }

        /// <summary>
        /// 添加模块
        /// </summary>
        /// <param name="moduleId">模块编号</param>
        /// <param name="tableName">模块所需的单据的表名</param>
        /// <param name="primaryFieldName">模块所需的单据的主键名</param>
        /// <remarks>这里添加是根据用户权限来加载</remarks>
        public void AddModule(string moduleId, string tableName, string primaryFieldName)
        {
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty, "moduleId不能为空。");

            // If the lookup yields null, for example for an id missing from the current user's
            // module list, the overload below throws its "myModule" exception.
            MModuleDefine definde = UserPersonalize.ModuleCollection.Find(myItem => myItem.ModuleId == moduleId);
            AddModule(definde, tableName, primaryFieldName);
        }

        /// <summary>
        /// 添加模块
        /// </summary>
        /// <param name="myModule">我的模块</param>
        /// <param name="tableName">模块所需的单据的表名</param>
        /// <param name="primaryFieldName">模块所需的单据的主键名</param>
        /// <remarks>这里添加是根据用户权限来加载</remarks>
        public void AddModule(MModuleDefine myModule, string tableName, string primaryFieldName)
        {
            if (myModule == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty, "myModule不能为空。");

            if (string.IsNullOrEmpty(myModule.ModuleId) || string.IsNullOrEmpty(myModule.ModuleName))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty, "模块属性不完整。");

            if (string.IsNullOrEmpty(tableName))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty, "tableName不能为空。");

            if (string.IsNullOrEmpty(primaryFieldName))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentIsNullOrEmpty, "primaryFieldName不能为空。");

            // Dictionary.Add throws ArgumentException on a repeated key; while both dictionaries
            // hold the same ids, a duplicate fails here before either one changes.
            MappingNames.Add(myModule.ModuleId, myModule.ModuleName);
            MModuleNodeMapping newItem = new MModuleNodeMapping();
            newItem.ModuleId = myModule.ModuleId;
            newItem.TableName = tableName;
            newItem.PrimaryFieldName = primaryFieldName;
            m_ModuleCollection.Add(myModule.ModuleId, newItem);
        }
    }
}
