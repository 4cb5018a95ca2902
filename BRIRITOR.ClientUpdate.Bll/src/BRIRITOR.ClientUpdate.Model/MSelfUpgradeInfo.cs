/*
 * Per-application self-upgrade result: app type, assembly and code versions, three flags telling
 * whether the assembly, code and script were upgraded, and the MUpgradeHint to show, which may be
 * null.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 自升级时每个应用程序的升级结果
    /// </summary>
    [Serializable]
    public class MSelfUpgradeInfo
    {
        public string AppType { get; set; }

        public string AssemblyVersion { get; set; }

        public string CodeVersion { get; set; }

        public bool IsUpgradeAssembly { get; set; }

        public bool IsUpgradeCode { get; set; }

        public bool IsUpgradeScript { get; set; }

        public MUpgradeHint UpgradeHint { get; set; }
    }
}
