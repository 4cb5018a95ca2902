/*
 * Declares the tool status values and the callback signature raised when a plugin is installed or
 * its status changes, carrying the plugin info, the new status and the plugin entity.
 */
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;

namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    /// <summary>
    /// 工具（插件）的状态
    /// </summary>
    public enum ToolStatus
    {
        /// <summary>
        /// Default takes value 0, so an unset status field reads as Default.
        /// </summary>
        Default,
        Install,
        InstallFail,
        Open,
        Purchase,
        Renewal
    }

    /// <summary>
    /// 工具安装或状态变更
    /// </summary>
    internal delegate void PluginInstanllEventHandle(UecPluginInfo sender, ToolStatus myState, MPluginEntity model);
}
