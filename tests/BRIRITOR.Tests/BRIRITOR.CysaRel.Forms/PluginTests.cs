/*
 * Tests plug-in loading end to end. A minimal plug-in is compiled from source into a fresh
 * temporary folder, and the loader is run on it once with a purchase that is still valid and once
 * with one that has expired. The constructor writes the folder and Dispose removes it.
 * CreateInstalledPlugin builds the entity that points at that folder. LoadGlobalPlugins registers
 * the entity as the only "Global" plug-in, runs BBizMainPlugin against an owner form and returns
 * what was loaded. Each fact wraps this in a BizDatabase that holds the plug-in management and
 * version tables.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.Monitoring.Model;
using Microsoft.CSharp;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    /// <summary>
    /// xUnit creates a new instance for each fact, so each test compiles its own copy of the
    /// plug-in into its own folder and deletes it afterwards.
    /// </summary>
    public class PluginTests : IDisposable
    {
        const string ManageTable = "CREATE TABLE SYS_PLUGIN_MANAGE (Record_Id TEXT PRIMARY KEY, Machine_Code TEXT, Tool_Id TEXT, Tool_Path TEXT, Is_Install INT, Install_Date DATETIME, Use_Num INT, State INT, Remark TEXT, AssignCode TEXT, Orders INT, HintInfo TEXT)";
        const string UpdateTable = "CREATE TABLE SYS_DB_UPDATE (ProductType TEXT, ProductId TEXT, VersionType TEXT, Version INT)";
        /// <summary>
        /// The version rows carry 3 and 5, the same numbers that the config's relyDatabaseVersion
        /// (V3) and relyCodeVersion (5) name.
        /// </summary>
        const string ScriptVersion = "INSERT INTO SYS_DB_UPDATE VALUES ('Script','1','1',3)";
        const string CodeVersion = "INSERT INTO SYS_DB_UPDATE VALUES ('BreezeTool','2002','1',5)";
        /// <summary>
        /// The plug-in's SystemId "p1" equals the ToolId given in CreateInstalledPlugin, and its
        /// Title "Tiny" is what the first test reads back.
        /// </summary>
        const string PluginSource = @"
namespace Tiny
{
    public class MainPlugin : BRIRITOR.CysaRel.PlugIn.BizMainAbstrace
    {
        public MainPlugin() { SystemId = ""p1""; Title = ""Tiny""; }
    }
}";
        /// <summary>
        /// AssemblyName matches the entity's ToolEntrance. SystemSettingClientName is the full type
        /// name that the first test expects the loaded object to have.
        /// </summary>
        const string PluginConfigXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<PlugInConfig>
  <AssemblyName>Tiny.dll</AssemblyName>
  <Title>Tiny</Title>
  <relyAssemblyVersion>1.0</relyAssemblyVersion>
  <relyDatabaseVersion>V3</relyDatabaseVersion>
  <relyCodeVersion>5</relyCodeVersion>
  <NameSpaceConfig><SystemSettingClientName>Tiny.MainPlugin</SystemSettingClientName></NameSpaceConfig>
</PlugInConfig>";

        /// <summary>
        /// Ends with "/" so that the plain string concatenations below form paths inside the
        /// folder.
        /// </summary>
        private readonly string m_PluginDir;

        public PluginTests()
        {
            // The plug-in's folder: PlugInConfig.xml beside main\Tiny.dll.
            m_PluginDir = Path.Combine(Path.GetTempPath(), "p011plugin_" + Guid.NewGuid().ToString("N")) + "/";
            // One call creates both the unique folder and its "main" subfolder, because
            // CreateDirectory also creates any missing parents.
            Directory.CreateDirectory(m_PluginDir + "main");
            File.WriteAllText(m_PluginDir + PluginConfig.PLUGIN_CONFIG_FILENAME, PluginConfigXml);
            CompilerParameters options = new CompilerParameters { OutputAssembly = m_PluginDir + "main/Tiny.dll" };
            // The plug-in derives from BizMainAbstrace, so the compiler must reference that type's
            // assembly. The WinForms assembly is added because the loaded plug-in carries a Form
            // owner.
            options.ReferencedAssemblies.Add(typeof(BizMainAbstrace).Assembly.Location);
            options.ReferencedAssemblies.Add(typeof(Form).Assembly.Location);
            options.ReferencedAssemblies.Add("System.dll");
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, PluginSource);
            // CompilerResults.Errors also holds warnings, so any diagnostic at all fails the test
            // before it runs.
            Assert.Empty(built.Errors);
        }

        public void Dispose()
        {
            // Cleanup failures are ignored so a test does not fail on them, for example when the
            // compiled DLL is still loaded and cannot be deleted.
            try { Directory.Delete(m_PluginDir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        /// <summary>An installed plug-in as BPluginInit builds it once its purchase is granted.</summary>
        private MPluginEntity CreateInstalledPlugin(DateTime expirationDate)
        {
            // ModuelId "Global" is the key that LoadGlobalPlugins registers the entity under, and
            // ToolEntrance names the DLL built in the constructor.
            MToolInfo tool = new MToolInfo { ToolId = "p1", ToolName = "Tiny", ToolType = 2, ModuelId = "Global", ToolEntrance = "Tiny.dll" };
            MToolManage install = new MToolManage { RecordId = "r1", ToolId = "p1", State = PluginStates.Noraml };
            // The entity starts in the install record's Noraml state. The tests then check whether
            // loading keeps that state or changes it to Overdue.
            MPluginEntity plugin = new MPluginEntity(install.State);
            plugin.PluginId = tool.ToolId;
            plugin.ModuleIds = tool.ModuelId;
            plugin.PluginDefine = tool;
            plugin.InstallInfo = install;
            plugin.Directory = m_PluginDir;
            // The expiration date is the only value that differs between the two tests.
            plugin.BuyInfo = new MToolBuy { ToolId = "p1", ControlMode = ToolControlModes.Method1, ExpirationDate = expirationDate };
            return plugin;
        }

        private List<BizMainAbstrace> LoadGlobalPlugins(MPluginEntity plugin, Form owner)
        {
            PluginConfig.InitPluginSystem();
            PluginConfig.InitPlugin(plugin);
            MPluginCollection global = new MPluginCollection();
            global.Items.Add(plugin);
            // ModulePlugins is static, so it is cleared first to keep registrations from another
            // test out of this load.
            PluginConfig.ModulePlugins.Clear();
            PluginConfig.ModulePlugins.Add("Global", global);
            BBizMainPlugin manager = new BBizMainPlugin();
            ExceptionBoxes.Run(() => manager.LoadBizMainPlugin(owner));
            // Only the plug-ins that the manager accepted are returned. An empty list means the
            // plug-in was refused.
            return manager.GetSubSystems();
        }

        [Fact]
        public void PluginInMain_IsFoundAndLoaded()
        {
            using (BizDatabase db = new BizDatabase(ManageTable, UpdateTable, ScriptVersion, CodeVersion))
            using (Form owner = new Form())
            {
                // The expiry is thirty days ahead, so the purchase is still valid.
                MPluginEntity plugin = CreateInstalledPlugin(DateTime.Now.AddDays(30));
                List<BizMainAbstrace> loaded = LoadGlobalPlugins(plugin, owner);
                Assert.Equal(PluginStates.Noraml, plugin.State);
                BizMainAbstrace tiny = Assert.Single(loaded);
                Assert.Equal("Tiny.MainPlugin", tiny.GetType().FullName);
                Assert.Equal("Tiny", tiny.Title);
                // The plug-in must be attached to the form that was passed to the loader.
                Assert.Same(owner, tiny.Owner);
            }
        }

        [Fact]
        public void ExpiredPlugin_IsRefused()
        {
            using (BizDatabase db = new BizDatabase(ManageTable, UpdateTable, ScriptVersion, CodeVersion))
            using (Form owner = new Form())
            {
                // The expiry was one day ago, so the purchase has already lapsed.
                MPluginEntity plugin = CreateInstalledPlugin(DateTime.Now.AddDays(-1));
                List<BizMainAbstrace> loaded = LoadGlobalPlugins(plugin, owner);
                Assert.Equal(PluginStates.Overdue, plugin.State);
                Assert.Empty(loaded);
                // When the plug-in is refused, the owner form gains a child control named
                // "RmindOverplant". ContainsKey matches controls by Name.
                Assert.True(owner.Controls.ContainsKey("RmindOverplant"));
            }
        }
    }
}
