/*
 * Holds the settings a tree control reads when it builds nodes: which node configuration children
 * get, how deep the tree first expands, default table and key names, and per-parent overrides.
 * Setting NodeCreateType fixes IsStateRootNode, and GetChildConfig reads that flag after checking
 * the per-parent overrides. The module lookups read ModuleConfig and return null or empty when the
 * configuration or a match is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.CysaRel;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// MTree的绑定源，可影响MTree的节点类型及节点内涵
    /// </summary>
    public sealed class MTreeSource
    {
        private NodeCreateTypes m_NodeCreateType;
        private string m_DefaultTableName;
        private string m_DefaultPrmaryName;

        /// <summary>
        /// 节点显示的基本配置
        /// </summary>
        internal NodeDisplayModes  NodeDisplayMode { get; set; }

        /// <summary>   
        /// 节点创建类型：固定的，模块集合,状态集合 
        /// </summary>
        internal NodeCreateTypes NodeCreateType
        {
            get
            {
                return m_NodeCreateType;
            }
            set
            {
                m_NodeCreateType = value; 
                // Only Standard makes states the first level; every other type clears the flag.
                if (m_NodeCreateType == NodeCreateTypes.Standard)
                    IsStateRootNode = true;
                else
                    IsStateRootNode = false; 
            }
        }


        /// <summary>
        /// 第一层级是状态
        /// </summary>
        internal bool IsStateRootNode { get; private set; }

        /// <summary>
        /// 状态节点配置(编辑，显示)
        /// </summary>
        public MStateNode StateConfig { get; set; }

        /// <summary>
        /// 模块节点配置(编辑，显示)
        /// </summary>
        public MModuleNode ModuleConfig { get; set; }

        /// <summary>
        /// 对父节点的特殊子节点中的配置,key:ParentSortID，额外机型节点的独特配置(比如显示不同的图片，显示不同的字段)
        /// </summary>
        public Dictionary<string, NodeAbstract> SpecialChildNodeConfig { get; set; }

        /// <summary>
        /// 根指针开始展开到第几代
        /// Int32.MaxValue-展开所有
        /// 0-展开root
        /// 1-子生代
        /// </summary>
        public int InitExpandIndex { get; set; }

        /// <summary>
        /// 默认表名
        /// </summary>
        public string DefaultTableName
        {
            get
            {
                // Reading the value while it is null or empty throws instead of returning it,
                // while the setter accepts any value.
                if (string.IsNullOrEmpty(m_DefaultTableName))
                    throw new CysaRelException(ExceptionType.SystemOccur,"在创建固定节点的树时，默认表名必须传入");
                return m_DefaultTableName;
            }
            set
            {
                m_DefaultTableName = value;
            }
        }

        /// <summary>
        /// 默认主键名
        /// </summary>
        public string DefaultPrmaryName
        {
            get
            {
                // As with the table name, reading an unset key name throws.
                if (string.IsNullOrEmpty(m_DefaultPrmaryName))
                    throw new CysaRelException(ExceptionType.SystemOccur, "在创建固定节点的树时，默认表名必须传入");
                return m_DefaultPrmaryName;
            }
            set
            {
                m_DefaultPrmaryName = value;
            }
        }


        /// <summary>
        /// 单据仅显示添加有单据的模块
        /// </summary>
        public bool SupportOnlyShowExist { get; set; }


        /// <summary>
        /// 默认节点构造器
        /// </summary>
        public MTreeSource()
        {
            // By default the first level is states, only the root is expanded, and only modules
            // that have bills are shown.
            IsStateRootNode = true;
            InitExpandIndex = 0;
            SupportOnlyShowExist = true;
        }


        /// <summary>
        /// 获得子节点配置信息
        /// </summary>
        internal NodeAbstract GetChildConfig(string parentSortId)
        {
            // A per-parent override wins over the root type; for example, a key "A1" applies to
            // the parent whose sort id is "A1". A null dictionary skips this step, but with a
            // dictionary set, a null id makes ContainsKey throw.
            if (SpecialChildNodeConfig != null && SpecialChildNodeConfig.ContainsKey(parentSortId))
                return SpecialChildNodeConfig[parentSortId];
            // A state-rooted tree puts modules under states; otherwise states sit under modules.
            if (this.IsStateRootNode)
                return this.ModuleConfig;
            else
                return StateConfig;
        }

        /// <summary>
        /// Throws on an empty id; otherwise it scans ModuleList values by their ModuleId, not by
        /// dictionary key, and the first match wins.
        /// </summary>
        public string GetPrimaryFieldName(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.InvalidParameter, "传入交换区域的值[ModuleId]不能为空!");
            if (ModuleConfig == null)
                return null;
            var module = ModuleConfig.ModuleList.Values.FirstOrDefault(myItem => myItem.ModuleId == moduleId);
            if (module == null)
                return null;
            return module.PrimaryFieldName;
        }

        /// <summary>
        /// Unlike GetPrimaryFieldName, an empty id returns an empty string instead of throwing, as
        /// do a missing mapping table or an unknown id.
        /// </summary>
        public string GetModuleTitle(string moduelId)
        {
            if (string.IsNullOrEmpty(moduelId) || ModuleConfig == null || ModuleConfig.MappingNames == null)
                return string.Empty;
            if (!ModuleConfig.MappingNames.ContainsKey(moduelId))
                return string.Empty;
            return ModuleConfig.MappingNames[moduelId];
        }

    }


  
}
