using System;
using System.IO;
using BRIRITOR.Tests.P006;
using ClientUpgradeExample;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// The replacement upgrade server (stubs/CenterServer with --editions) over the example's published edition
    /// (examples/ClientUpgrade), with the installed version 1.0.0.0 and a tool published beside it. Each test installs
    /// its clients as the example does, in a work folder of its own with an empty business database.
    /// </summary>
    public sealed class UpgradeServerFixture : IDisposable
    {
        public const string TOOL_ID = "EXAMPLE.TOOL";

        readonly string m_Root;
        readonly string m_OldConfigHome;
        readonly CenterServerFixture m_Server;

        public string Editions { get; private set; }
        public string UpgradeUrl { get; private set; }

        public UpgradeServerFixture()
        {
            m_Root = Path.Combine(Path.GetTempPath(), "briritor008-online-" + Guid.NewGuid().ToString("N"));
            Editions = Path.Combine(m_Root, "editions");
            Edition.Publish(Editions);
            string software = Path.Combine(Editions, Program.SOFTWARE_ID);
            Edition.WriteProgram(Path.Combine(software, "Client", "1.0.0.0", Program.CLIENT_MAIN_NAME), "1.0.0.0");
            Edition.WriteProgram(Path.Combine(software, "Tools", TOOL_ID, "1.1.0.0", "Tool.exe"), "1.1.0.0");
            m_Server = new CenterServerFixture("--editions \"" + Editions + "\"");
            UpgradeUrl = m_Server.BaseUrl.Replace("/center", "/ClientUpgrade");
            // The updater keeps its work folders under ApplicationData, which follows XDG_CONFIG_HOME.
            m_OldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_Root, "config"));
        }

        /// <summary>A work folder with its business database, which the clients installed next reach at upgradeUrl.</summary>
        public string NewWork(string upgradeUrl = null)
        {
            string work = Path.Combine(m_Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string database = Path.Combine(work, "Business.db");
            Program.CreateBusinessDatabase(database);
            Environment.SetEnvironmentVariable(ExampleBizConfig.UPGRADE_URL_VARIABLE, upgradeUrl ?? UpgradeUrl);
            Environment.SetEnvironmentVariable(ExampleBizConfig.BIZ_DB_VARIABLE, database);
            return work;
        }

        /// <summary>Installs a client of version 1.0.0.0 in work/name, its updater being the example's build.</summary>
        public string Install(string work, string name, Type realizeType)
        {
            string client = Path.Combine(work, name);
            string example = Path.Combine(Path.GetDirectoryName(typeof(UpgradeSession).Assembly.Location), "..", "ClientUpgradeExample");
            Program.InstallClient(client, example, realizeType);
            return client;
        }

        public void Dispose()
        {
            m_Server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_OldConfigHome);
            Environment.SetEnvironmentVariable(ExampleBizConfig.UPGRADE_URL_VARIABLE, null);
            Environment.SetEnvironmentVariable(ExampleBizConfig.BIZ_DB_VARIABLE, null);
            try { Directory.Delete(m_Root, true); } catch { }
        }
    }
}
