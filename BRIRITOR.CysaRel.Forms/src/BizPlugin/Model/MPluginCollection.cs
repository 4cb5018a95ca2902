/*
 * Keeps a list of plugin entities and picks out those that need a warning: entries not stopped
 * whose state is Disabled or Overdue.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel.PlugIn;

namespace BRIRITOR.CysaRel.Forms.BizPlugin.Model
{
    /// <summary>
    /// 插件集合
    /// </summary>
    internal class MPluginCollection
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MPluginCollection() {
            Items = new List<MPluginEntity>();
        }

        /// <summary>
        /// 插件信息
        /// </summary>
        public List<MPluginEntity> Items { get; set; }

        /// <summary>
        /// 获取告警插件
        /// </summary>
        /// <returns></returns>
        public List<MPluginEntity> GetWarningPlugins()
        {
            // A null or empty list returns null, not an empty list, so callers must check for
            // null. A non-empty list with no matches returns an empty list.
            if (this.Items == null || this.Items.Count == 0)
            {
                return null;
            }

            List<MPluginEntity> result = new List<MPluginEntity>();
            foreach (MPluginEntity item in this.Items)
            {
                // Stopped plugins are skipped whatever their state.
                if (item.IsStop)
                {
                    continue;
                }

                if (item.State == PluginStates.Disabled || item.State == PluginStates.Overdue)
                {
                    result.Add(item);
                }
            }

            return result;
        }
    }
}
