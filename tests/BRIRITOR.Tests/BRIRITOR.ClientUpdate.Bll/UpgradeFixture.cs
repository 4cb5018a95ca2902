/*
 * Creates a SQLite business database in a fresh temp folder, then starts an UpgradeDriver over it
 * inside a separate AppDomain whose base is the test run directory, and lets tests query that
 * database. Dispose unloads the domain before removing the temp folder, the file named by
 * Resources.N_12004 and any Common or Config folder that did not exist before construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ClientUpgradeExample;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// The updater started once for the test class, in its own AppDomain, over a SQLite business
    /// database in a temp folder.
    /// </summary>
    public class UpgradeFixture : IDisposable
    {
        /// <summary>
        /// The domain hosting the driver; Driver is a proxy into it and only works while it is
        /// loaded.
        /// </summary>
        readonly AppDomain m_Domain;
        readonly string m_RunDirectory;
        readonly bool m_CreatedCommon;
        readonly bool m_CreatedConfig;

        public string TempRoot { get; private set; }
        public string BizDbPath { get; private set; }
        public UpgradeDriver Driver { get; private set; }

        public UpgradeFixture()
        {
            TempRoot = Path.Combine(Path.GetTempPath(), "briritor008-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempRoot);
            BizDbPath = Path.Combine(TempRoot, "Business.db");
            Program.CreateBusinessDatabase(BizDbPath);

            // TrimEnd then appending gives exactly one trailing '/', so the plain string joins
            // below form valid paths.
            m_RunDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            // Checked before the driver starts, so Dispose removes only folders that appeared
            // during this run.
            m_CreatedCommon = !Directory.Exists(m_RunDirectory + "Common");
            m_CreatedConfig = !Directory.Exists(m_RunDirectory + "Config");
            var setup = new AppDomainSetup { ApplicationBase = m_RunDirectory };
            m_Domain = AppDomain.CreateDomain("Upgrade", null, setup);
            // The assembly is loaded by full name from the run directory set as ApplicationBase.
            Driver = (UpgradeDriver)m_Domain.CreateInstanceAndUnwrap(typeof(UpgradeDriver).Assembly.FullName, typeof(UpgradeDriver).FullName);
            Driver.Start(BizDbPath, Path.Combine(TempRoot, "config"));
        }

        public List<string> Column(string sql)
        {
            return Program.Query(BizDbPath, sql);
        }

        public bool TableExists(string name)
        {
            // The name is bound as @p, and exactly one matching row in sqlite_master means the
            // table exists.
            return Program.Query(BizDbPath, "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @p", name).Count == 1;
        }

        public void Dispose()
        {
            // Each step has its own try so one failure does not skip the rest; unloading comes
            // first so the driver is stopped before its files go.
            try { AppDomain.Unload(m_Domain); } catch { }
            try { Directory.Delete(TempRoot, true); } catch { }
            // Deleted whether or not it existed before the fixture.
            try { File.Delete(m_RunDirectory + BRIRITOR.ClientUpdate.Bll.Properties.Resources.N_12004); } catch { }
            // The user settings go to Common, the log's debug settings to Config.
            if (m_CreatedCommon)
                try { Directory.Delete(m_RunDirectory + "Common", true); } catch { }
            if (m_CreatedConfig)
                try { Directory.Delete(m_RunDirectory + "Config", true); } catch { }
        }
    }
}
