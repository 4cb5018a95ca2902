/*
 * Top-level code upgrade description: the code, script and assembly versions (AssemblyVesion
 * spelled as it stands), area and org codes, base and mapping URLs, and the MCodeTable list in
 * Items, which is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码表集合(代码升级信息)
    /// </summary>
    [Serializable]
    public class MCodeTableCollection
    {
        public string CodeVersion { get; set; }

        public string ScriptVersion { get; set; }

        public string AssemblyVesion { get; set; }

        public string AreaCode { get; set; }

        public string OrgCode { get; set; }

        public string BaseUrl { get; set; }

        public string CodeMappingUrl { get; set; }

        public List<MCodeTable> Items { get; set; }
    }
}
