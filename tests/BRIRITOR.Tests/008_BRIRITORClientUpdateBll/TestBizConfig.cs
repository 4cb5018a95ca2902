using System;
using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.ClientUpdate.IBLL;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// The client program's side of the upgrade: the realizeComponent named in configuration.xml.
    /// It is created in the updater's own AppDomain, so it reaches the test's business database
    /// through an environment variable and is handed back by reference.
    /// </summary>
    public class TestBizConfig : MarshalByRefObject, IBizConfig
    {
        public const string BIZ_DB_VARIABLE = "BRIRITOR_TEST_008_BIZDB";

        public string UpgradeUrl => "http://127.0.0.1:1/ClientUpgrade";

        public DatabaseTypes BizDBType => DatabaseTypes.SQLite;

        public string BizDbConnection => Environment.GetEnvironmentVariable(BIZ_DB_VARIABLE);

        public List<string> UserDBConnections => null;

        public string StyleName => "Default";

        public string StyleDirecotry => "";

        public Icon FormIcon => null;

        public Color FormBackColor => Color.White;

        public MSoftware GetSoftwareInfo()
        {
            return new MSoftware { SoftwareId = "TEST", AreaCode = "500000", OrgCode = "500100" };
        }

        public MRunConfig GetRunConfig()
        {
            return new MRunConfig { IsMainClient = true, MachineCode = "TESTMACHINE" };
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
}
