/*
 * Runs a callback over the current module's sub-plug-ins of type T, in CurrentPlugins order. It
 * skips entries not in the Noraml state, entries marked stopped, and entries whose sub-plug-in for
 * ModuleId and PluginType is not a T. When CurrentPlugins is null, it returns without calling
 * anything.
 */
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    internal abstract partial class BManageAbstract
    {
        /// <summary>
        /// 依次交给当前模块中每个正常运行的子插件执行，某个子插件返回false时不再往下执行
        /// </summary>
        protected void BeginExecutePlugin<T>(ExecutePlugin<T> myMethod) where T : BRIRITOR.CysaRel.PlugIn.BizBaseAbstrace
        {
            if (CurrentPlugins == null) return;
            foreach (MPluginEntity item in CurrentPlugins.Items)
            {
                if (item.State != PluginStates.Noraml || item.IsStop) continue;
                T myPlugin = item.GetSubPlugin(ModuleId, PluginType) as T;
                if (myPlugin == null) continue;
                if (!myMethod(myPlugin)) break;
            }
        }
    }
}
