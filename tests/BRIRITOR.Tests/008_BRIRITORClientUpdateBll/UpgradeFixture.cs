using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Model;
using Mono.Data.Sqlite;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// Starts the updater once for the process, as its front end does: configuration.xml in the run
    /// directory names this test assembly as the client's realizeComponent, and
    /// BConfigInfo.InitBizData reads it. The business database is a SQLite file in a temp folder.
    /// </summary>
    public class UpgradeFixture : IDisposable
    {
        public string TempRoot { get; private set; }
        public string BizDbPath { get; private set; }
        public string RunDirectory { get; private set; }
        bool m_CreatedCommon;

        public UpgradeFixture()
        {
            TempRoot = Path.Combine(Path.GetTempPath(), "briritor008-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempRoot);
            // The updater keeps its work folders under ApplicationData, which follows XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(TempRoot, "config"));

            BizDbPath = Path.Combine(TempRoot, "Business.db");
            Execute("CREATE TABLE CMPT_UPGRADE_PARAMS (PARAMS_ID VARCHAR(100) PRIMARY KEY, PARAMS_VALUE VARCHAR(200), MODIFY_TIME DATETIME, LOCK_TIME DATETIME)");
            Environment.SetEnvironmentVariable(TestBizConfig.BIZ_DB_VARIABLE, "Data Source=" + BizDbPath);

            RunDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string commonDir = Path.Combine(RunDirectory, "Common");
            m_CreatedCommon = !Directory.Exists(commonDir);
            Directory.CreateDirectory(commonDir);

            // The client sits in the run directory here; its path is written the way the updater
            // splits paths, with a backslash before the last folder.
            string runDir = RunDirectory.TrimEnd('/');
            string clientPath = runDir.Substring(0, runDir.LastIndexOf('/')) + "\\" + Path.GetFileName(runDir) + "/";
            string configFile = Path.Combine(RunDirectory, "configuration.xml");
            File.WriteAllText(configFile,
                "<configuration><appSettings>" +
                "<clientPath>" + clientPath + "</clientPath>" +
                "<clientTitle>TestClient</clientTitle>" +
                "<clientMainName>System.Resources.Extensions.dll</clientMainName>" +
                "<realizeComponent>BRIRITOR.Tests.dll</realizeComponent>" +
                "<realizeNameSpace>" + typeof(TestBizConfig).FullName + "</realizeNameSpace>" +
                "</appSettings></configuration>");
            try
            {
                BConfigInfo.InitBizData("");
            }
            finally
            {
                File.Delete(configFile);
            }
        }

        public MAppConfig AppConfig
        {
            get { return BConfigInfo.MainAppConfig; }
        }

        public void Execute(string sql)
        {
            using (var conn = new SqliteConnection("Data Source=" + BizDbPath))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public List<string> Column(string sql)
        {
            var result = new List<string>();
            using (var conn = new SqliteConnection("Data Source=" + BizDbPath))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read()) result.Add(Convert.ToString(reader.GetValue(0)));
                }
            }
            return result;
        }

        public bool TableExists(string name)
        {
            return Column("SELECT name FROM sqlite_master WHERE type = 'table' AND name = '" + name + "'").Count == 1;
        }

        public void Dispose()
        {
            try { Directory.Delete(TempRoot, true); } catch { }
            try { File.Delete(Path.Combine(RunDirectory, BRIRITOR.ClientUpdate.Bll.Properties.Resources.N_12004)); } catch { }
            if (m_CreatedCommon)
                try { Directory.Delete(Path.Combine(RunDirectory, "Common"), true); } catch { }
        }
    }
}
