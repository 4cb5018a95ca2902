/*
 * Enterprise flag (EnterpriseEditon) plus the control host IP, port and polling time; unset
 * integers stay 0.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 统一设置(企业版、监控中心)
    /// </summary>
    [Serializable]
    public class MUnifiedSetting
    {
        public bool EnterpriseEditon { get; set; }

        public string ControlIP { get; set; }

        public int ControlPort { get; set; }

        public int PollingTime { get; set; }
    }
}
