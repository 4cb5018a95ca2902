using System;
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.DBUtility;

namespace ClientUpgradeExample
{
    /// <summary>
    /// The client program's side of the upgrade: the realizeComponent that configuration.xml names. The updater creates
    /// it in an AppDomain of its own, so it reads the upgrade server's Url and the business database from the process's
    /// environment (Program sets both).
    /// </summary>
    public class ExampleBizConfig : MarshalByRefObject, IBizConfig
    {
        public const string UPGRADE_URL_VARIABLE = "EXAMPLE_UPGRADE_URL";
        public const string BIZ_DB_VARIABLE = "EXAMPLE_BIZ_DB";

        /// <summary>The main client; an enterprise's other clients ask it for their upgrades.</summary>
        protected virtual bool IsMainClient => true;

        public string UpgradeUrl => Environment.GetEnvironmentVariable(UPGRADE_URL_VARIABLE);

        public DatabaseTypes BizDBType => DatabaseTypes.SQLite;

        public string BizDbConnection => "Data Source=" + Environment.GetEnvironmentVariable(BIZ_DB_VARIABLE);

        public List<string> UserDBConnections => null;

        public string StyleName => "Default";

        public string StyleDirecotry => "";

        public Icon FormIcon => null;

        public Color FormBackColor => Color.White;

        public MSoftware GetSoftwareInfo()
        {
            return new MSoftware { SoftwareId = Program.SOFTWARE_ID, AreaCode = "500000", OrgCode = "500100" };
        }

        public MRunConfig GetRunConfig()
        {
            return new MRunConfig { IsMainClient = IsMainClient, MachineCode = IsMainClient ? "MAIN" : "BRANCH" };
        }

        public MUpgradeProxy GetNetProxy()
        {
            return null;
        }

        public List<MToolDefine> GetToolIds()
        {
            return null;
        }
    }

    /// <summary>Another client of the same enterprise (not the main client).</summary>
    public class BranchBizConfig : ExampleBizConfig
    {
        protected override bool IsMainClient => false;
    }
}
