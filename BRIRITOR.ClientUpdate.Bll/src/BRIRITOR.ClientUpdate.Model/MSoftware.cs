/*
 * Software identity returned by IBizConfig.GetSoftwareInfo: software, register and client ids,
 * area and org codes, and the client process names, which are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 软件信息
    /// </summary>
    [Serializable]
    public class MSoftware
    {
        public string SoftwareId { get; set; }

        public string RegisterId { get; set; }

        public string ClientId { get; set; }

        public string AreaCode { get; set; }

        public string OrgCode { get; set; }

        public List<string> ClientProcessNames { get; set; }
    }
}
