/*
 * Hands out grid style configurations, one for each module, cached under a key built from the
 * module id so repeated requests get the same instance. All of them share the one BGridStyleHelper
 * created along with the manager.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.CysaRel.Forms.BillsManage.GridStyle
{
    class BStyleManage
    {
        /// <summary>
        /// Keyed by "BGridView_" plus the module id.
        /// </summary>
        private Dictionary<string, DataGridViewStyleConfig> m_StyleConfigMapping;
        private BGridStyleHelper m_ColumnStyleManage;
        /// <summary>
        /// 当前模块Id标识
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>构造函数</summary>
        public BStyleManage()
        {
            m_StyleConfigMapping = new Dictionary<string, DataGridViewStyleConfig>();
            m_ColumnStyleManage = new BGridStyleHelper();
        }

        /// <summary>
        /// 创建对当前单据网格的控件样式配置描述
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <returns></returns>
        public DataGridViewStyleConfig CreateGridStyleConfig(string myModuleId)
        {
            string myKey = "BGridView_";
            // An empty or null argument falls back to the ModuleId property; for example, "M01"
            // gives the key BGridView_M01.
            if (string.IsNullOrEmpty(myModuleId)) myKey += ModuleId;
            else myKey += myModuleId;
            if (m_StyleConfigMapping.ContainsKey(myKey))
            {
                return m_StyleConfigMapping[myKey];
            }
            else
            {
                // Sort and column menu are turned on and end-column auto-size is turned off only
                // at first creation; later calls return the cached object with any changes callers
                // have made to it.
                DataGridViewStyleConfig myConfig = new DataGridViewStyleConfig(m_ColumnStyleManage, myKey);
                myConfig.EnableSort = true;
                myConfig.ShowColumnMenu = true;
                myConfig.EndColumnAutoSize = false;
                m_StyleConfigMapping.Add(myKey, myConfig);
                return myConfig;
            }
        }
    }
}
