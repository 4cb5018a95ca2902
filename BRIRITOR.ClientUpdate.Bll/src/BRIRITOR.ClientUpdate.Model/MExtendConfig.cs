/*
 * Upgrade settings of one extension application, as returned by
 * BizConfigEx.GetExtendUpgradeConfig: third-party flag, config path, software id, main program
 * name, title and file filter array.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 扩展的升级配置
    /// </summary>
    [Serializable]
    public class MExtendConfig
    {
        public bool IsThirdParty { get; set; }

        public string ConfigPath { get; set; }

        public string SoftwareId { get; set; }

        public string ClientMainName { get; set; }

        public string ClientTitle { get; set; }

        public string[] FileFilter { get; set; }
    }
}
