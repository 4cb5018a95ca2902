/*
 * One tool from IBizConfig.GetToolIds: its id, assembly version and executable name.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 工具定义
    /// </summary>
    [Serializable]
    public class MToolDefine
    {
        public string ToolId { get; set; }

        public string AssemblyVersion { get; set; }

        public string ExeName { get; set; }
    }
}
