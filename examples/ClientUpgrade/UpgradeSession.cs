using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.Bll.Model;
using BRIRITOR.ClientUpdate.Bll.UnifiedUpgrade;
using BRIRITOR.ClientUpdate.Model;

namespace ClientUpgradeExample
{
    /// <summary>
    /// One run of the client program's updater: an AppDomain whose base directory is the updater's folder
    /// (&lt;client root&gt;/Upgrade/, where configuration.xml is), started with BConfigInfo.InitBizData. The updater
    /// keeps its settings in static members, so every run, and every client, gets a domain of its own.
    /// </summary>
    public class UpgradeSession : MarshalByRefObject
    {
        readonly List<string> m_Log = new List<string>();
        List<MUpgradeInfo> m_Infos;
        // One manager for the run: an upgrade writes on in the log that its request opened.
        BUpgradeManage m_Manager;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public static UpgradeSession Open(string clientRoot)
        {
            var setup = new AppDomainSetup { ApplicationBase = Path.Combine(clientRoot, "Upgrade") + "/" };
            AppDomain domain = AppDomain.CreateDomain("Upgrade " + clientRoot, null, setup);
            var session = (UpgradeSession)domain.CreateInstanceAndUnwrap(typeof(UpgradeSession).Assembly.FullName, typeof(UpgradeSession).FullName);
            session.Start();
            return session;
        }

        public void Start()
        {
            BConfigInfo.InitBizData("");
            m_Manager = new BUpgradeManage();
            m_Manager.OnCreateLogText += m_Log.Add;
        }

        /// <summary>The log texts the updater showed since the last call.</summary>
        public string[] TakeLog()
        {
            string[] log = m_Log.ToArray();
            m_Log.Clear();
            return log;
        }

        /// <summary>Asks the upgrade server (or, for an enterprise's other client, the main client).</summary>
        public RequestResult Request()
        {
            m_Infos = m_Manager.UpgradeRequest(StartModes.NormalStart);
            return m_Infos == null ? null : new RequestResult(m_Infos[0]);
        }

        /// <summary>Asks for one tool.</summary>
        public RequestResult ToolRequest(string toolId, out string execInfo)
        {
            MUpgradeInfo info = m_Manager.ToolUpgradeRequest(m_Infos[0].AppConfig, toolId, out execInfo);
            return info == null ? null : new RequestResult(info);
        }

        /// <summary>Asks for the program alone.</summary>
        public RequestResult SoftwareRequest(out string execInfo)
        {
            MUpgradeInfo info = m_Manager.SoftwareUpgradeRequest(m_Infos[0].AppConfig, out execInfo);
            m_Infos = info == null ? null : new List<MUpgradeInfo> { info };
            return info == null ? null : new RequestResult(info);
        }

        /// <summary>The editions of the last request that are not the latest, with the official program and tools chosen.</summary>
        List<MUpgradeEdition> Editions()
        {
            return m_Infos.FindAll(info => info.IsValidated && !info.IsLatestVersion).ConvertAll(info => new MUpgradeEdition
            {
                AppConfig = info.AppConfig,
                UpgradeInfo = info,
                SelectedMainClient = info.Official,
                SelectedTools = info.GetOfficialToolList()
            });
        }

        /// <summary>Upgrades to what the last request offered, asking before it closes a running client.</summary>
        public ExecResultTypes Upgrade()
        {
            return m_Manager.BeginNormalUpgrade(Editions(), () => true);
        }

        /// <summary>Upgrades in the background to what the last request offered.</summary>
        public ExecResultTypes SilentUpgrade()
        {
            return m_Manager.BeginSilentUpgrade(Editions(), hints => { }, editions => SelectedModes.Delay, (message, isShowDialog) => true);
        }

        /// <summary>Upgrades the program to what the last software request offered.</summary>
        public ExecResultTypes SoftwareUpgrade()
        {
            return m_Manager.BeginSoftwareUpgrade(Editions()[0]);
        }

        /// <summary>Imports an offline code package.</summary>
        public ExecResultTypes Import(string packagePath)
        {
            var package = new MImportPackage
            {
                AppConfig = m_Infos[0].AppConfig,
                PackageName = Path.GetFileName(packagePath),
                PackagePath = packagePath,
                IsCodePackage = true
            };
            return m_Manager.BeginImprotPackage(new List<MImportPackage> { package }, hints => { }, () => true);
        }

        /// <summary>
        /// The main client's part of the enterprise upgrade: it serves BUpgradeOfCenter over .NET remoting at the other
        /// clients' ControlIP and ControlPort settings, under the address they ask for (tcp://ControlIP:ControlPort).
        /// </summary>
        public void ServeEnterprise(string controlIP, int controlPort)
        {
            var channel = new Hashtable { { "name", "Upgrade" }, { "port", controlPort }, { "bindTo", controlIP } };
            ChannelServices.RegisterChannel(new TcpServerChannel(channel, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(BUpgradeOfCenter),
                string.Format("tcp://{0}:{1}", controlIP, controlPort), WellKnownObjectMode.Singleton);
        }

        /// <summary>An enterprise's other client: its settings point at the main client, then it connects.</summary>
        public void JoinEnterprise(string controlIP, int controlPort)
        {
            BConfigInfo.UnifiedSetting.EnterpriseEditon = true;
            BConfigInfo.UnifiedSetting.ControlIP = controlIP;
            BConfigInfo.UnifiedSetting.ControlPort = controlPort;
            BConfigInfo.UpdateUnifiedSetting();
            BConfigInfo.InitEnterpriseOfClient();
        }
    }

    /// <summary>What a request answered.</summary>
    [Serializable]
    public class RequestResult
    {
        public RequestResult(MUpgradeInfo info)
        {
            IsValidated = info.IsValidated;
            ResultDesc = info.ResultDesc;
            SoftwareName = info.SoftwareName;
            IsLatestVersion = info.IsLatestVersion;
            IsNeedUpgradeCode = info.IsNeedUpgradeCode;
            IsNeedUpgradeAssembly = info.IsNeedUpgradeAssembly;
            ProgramVersion = info.Official == null ? null : info.Official.AssemblyVersion;
            CodeVersion = info.CodeInfo == null ? null : info.CodeInfo.CodeVersion;
            Tools = info.Tools == null ? new List<string>() : info.Tools.ConvertAll(tool => tool.AssemblyId + " " + tool.AssemblyVersion);
        }

        public bool IsValidated { get; private set; }
        public string ResultDesc { get; private set; }
        public string SoftwareName { get; private set; }
        public bool IsLatestVersion { get; private set; }
        public bool IsNeedUpgradeCode { get; private set; }
        public bool IsNeedUpgradeAssembly { get; private set; }
        /// <summary>The newest official program the server offers.</summary>
        public string ProgramVersion { get; private set; }
        /// <summary>The code version of the code tables the server offers.</summary>
        public string CodeVersion { get; private set; }
        public List<string> Tools { get; private set; }

        public override string ToString()
        {
            if (!IsValidated) return "refused: " + ResultDesc;
            return string.Format("program {0}, code tables {1}, tools [{2}]; latest: {3} (code upgrade needed: {4}, program upgrade needed: {5})",
                ProgramVersion ?? "-", CodeVersion ?? "-", string.Join(", ", Tools), IsLatestVersion, IsNeedUpgradeCode, IsNeedUpgradeAssembly);
        }
    }
}
