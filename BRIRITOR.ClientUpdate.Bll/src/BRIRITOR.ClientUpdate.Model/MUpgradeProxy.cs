/*
 * Proxy settings from IBizConfig.GetNetProxy: proxy kind, host and port, domain, user id and
 * password, and the ProxyValidate flag.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级代理设置
    /// </summary>
    [Serializable]
    public class MUpgradeProxy
    {
        public BRIRITOR.NetLibrary.ProxyTypes ProxyType { get; set; }

        public string HostName { get; set; }

        public int HostPort { get; set; }

        public string Domain { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public bool ProxyValidate { get; set; }
    }
}
