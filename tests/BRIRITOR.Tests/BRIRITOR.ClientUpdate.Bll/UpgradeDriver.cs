using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Model;
using ClientUpgradeExample;

namespace BRIRITOR.Tests.P008
{
    /// <summary>
    /// Plays the updater's front end inside its own AppDomain, whose base directory ends with a
    /// separator as the updater's run directory does (the test runner's own domain has none):
    /// configuration.xml in the run directory names the example's IBizConfig (examples/ClientUpgrade)
    /// as the client's realizeComponent, BConfigInfo.InitBizData reads it, and packages are imported with
    /// BUpgradeManage.BeginImprotPackage.
    /// </summary>
    public class UpgradeDriver : MarshalByRefObject
    {
        Thread m_Worker;
        ExecResultTypes m_Result;
        readonly ManualResetEventSlim m_Waiting = new ManualResetEventSlim();
        readonly List<MUpgradeHint> m_Hints = new List<MUpgradeHint>();

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(string bizDatabase, string configHome)
        {
            // The updater keeps its work folders under ApplicationData, which follows XDG_CONFIG_HOME;
            // the variables are read while the updater starts and are put back afterwards. No upgrade
            // server is asked: the Url names a port that nothing listens on.
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            Environment.SetEnvironmentVariable(ExampleBizConfig.BIZ_DB_VARIABLE, bizDatabase);
            Environment.SetEnvironmentVariable(ExampleBizConfig.UPGRADE_URL_VARIABLE, "http://127.0.0.1:1/ClientUpgrade");

            string runDir = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(runDir + "Common");
            // The client sits in the run directory; clientPath is relative to the run directory's parent.
            string clientPath = Path.GetFileName(runDir.TrimEnd('/')) + "/";
            string configFile = runDir + "configuration.xml";
            File.WriteAllText(configFile,
                "<configuration><appSettings>" +
                "<clientPath>" + clientPath + "</clientPath>" +
                "<clientTitle>TestClient</clientTitle>" +
                "<clientMainName>System.Resources.Extensions.dll</clientMainName>" +
                "<realizeComponent>ClientUpgradeExample.exe</realizeComponent>" +
                "<realizeNameSpace>" + typeof(ExampleBizConfig).FullName + "</realizeNameSpace>" +
                "</appSettings></configuration>");
            try
            {
                BConfigInfo.InitBizData("");
            }
            finally
            {
                File.Delete(configFile);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                Environment.SetEnvironmentVariable(ExampleBizConfig.BIZ_DB_VARIABLE, null);
                Environment.SetEnvironmentVariable(ExampleBizConfig.UPGRADE_URL_VARIABLE, null);
            }
        }

        MAppConfig AppConfig
        {
            get { return BConfigInfo.MainAppConfig; }
        }

        public int CodeVersion()
        {
            return AppConfig.GetCodeVersion();
        }

        public void SetCodeLock(DateTime lockTime)
        {
            MUpgradeParams row = AppConfig.GetCodeParams();
            row.LockTime = lockTime;
            AppConfig.UpdateUpgradeParams(row);
        }

        BUpgradeManage CreateManager()
        {
            var manager = new BUpgradeManage();
            manager.OnCreateLogText += msg => { if (msg == BRIRITOR.ClientUpdate.Bll.Properties.Resources.H_457) m_Waiting.Set(); };
            return manager;
        }

        ExecResultTypes Import(BUpgradeManage manager, string packagePath)
        {
            var package = new MImportPackage
            {
                AppConfig = AppConfig,
                PackageName = Path.GetFileName(packagePath),
                PackagePath = packagePath,
                IsCodePackage = true
            };
            // As the front end does, the code-upgrade hints are taken after a successful import.
            return manager.BeginImprotPackage(new List<MImportPackage> { package }, hints => m_Hints.AddRange(hints), null);
        }

        public ExecResultTypes Import(string packagePath)
        {
            return Import(CreateManager(), packagePath);
        }

        /// <summary>
        /// Starts an import on a worker thread; WaitForLock tells when it waits for the upgrade lock.
        /// </summary>
        public void BeginImport(string packagePath)
        {
            m_Waiting.Reset();
            BUpgradeManage manager = CreateManager();
            m_Worker = new Thread(() => m_Result = Import(manager, packagePath)) { IsBackground = true };
            m_Worker.Start();
        }

        public bool WaitForLock(TimeSpan timeout)
        {
            return m_Waiting.Wait(timeout);
        }

        /// <summary>
        /// Cuts a waiting import short and returns its result.
        /// </summary>
        public ExecResultTypes EndImport()
        {
            m_Worker.Interrupt();
            m_Worker.Join(TimeSpan.FromSeconds(60));
            return m_Result;
        }
    }
}
