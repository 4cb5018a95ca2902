/*
 * Serializable upgrade description of the main program or of a tool: its id, name and version, the
 * log, base and package URLs, the script version, relative directory and upgrade text, the normal
 * and silent edition kinds, the upgrade mode (UpdgradeMode), and the file list in Items, which
 * stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 程序集(主程序或工具)升级信息
    /// </summary>
    [Serializable]
    public class MAssembleInfo
    {
        public string AssemblyId { get; set; }

        public string AssemblyName { get; set; }

        public string AssemblyVersion { get; set; }

        public string AssemblyLogUrl { get; set; }

        public string BaseUrl { get; set; }

        public string UpdatePackageUrl { get; set; }

        public string ScriptVersion { get; set; }

        public string RelationDir { get; set; }

        public string UpgradeContent { get; set; }

        public EditionTypes Edition { get; set; }

        public EditionTypes SilentEdition { get; set; }

        public UpgradeModes UpdgradeMode { get; set; }

        public List<MAssembleFile> Items { get; set; }
    }
}
