/*
 * Self-upgrade request: log id, silent flag (IsSlient), temporary directory, the file list, and
 * one MSelfUpgradeInfo result per application; both lists are null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 自升级信息
    /// </summary>
    [Serializable]
    public class MSelfUpgrade
    {
        public string LogId { get; set; }

        public bool IsSlient { get; set; }

        public string UpgradeTempDir { get; set; }

        public List<MAssembleFile> Items { get; set; }

        public List<MSelfUpgradeInfo> AppCollection { get; set; }
    }
}
