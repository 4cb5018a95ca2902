/*
 * Request for a unified upgrade: app type, StartModes start mode, assembly id, root and relative
 * paths, and the tool list, which is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 统一升级请求参数
    /// </summary>
    [Serializable]
    public class MUnifiedParams
    {
        public string AppType { get; set; }

        public StartModes StartMode { get; set; }

        public string AssemblyId { get; set; }

        public string AssemblyRootPath { get; set; }

        public string RelationPath { get; set; }

        public List<string> ToolCollection { get; set; }
    }
}
