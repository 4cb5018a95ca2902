using System;

namespace BRIRITOR.CysaRel.Forms.BizPlugin
{
    /// <summary>
    /// 插件状态
    /// </summary>
    public enum PluginStates
    {
        /// <summary>
        /// 正常
        /// </summary>
        Noraml = 1,
        /// <summary>
        /// 过期
        /// </summary>
        Overdue = 2,
        /// <summary>
        /// 停用
        /// </summary>
        Stop = 3,
        /// <summary>
        /// 禁用
        /// </summary>
        Disabled = 4,
        /// <summary>
        /// 异常当前插件不可用
        /// </summary>
        Exception = 5
    }
}
