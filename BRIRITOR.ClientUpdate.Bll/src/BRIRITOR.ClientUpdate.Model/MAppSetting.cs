/*
 * One per-application entry; MUserSetting.GetNoUpgradeVersion returns Version from the first entry
 * whose AppType matches and whose mode is Version.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 不升级题名设置
    /// </summary>
    [Serializable]
    public class MAppSetting
    {
        public string AppType { get; set; }

        public NoUpgradeModes NoUpgradeMode { get; set; }

        public string Version { get; set; }
    }
}
