using System;
using System.Configuration;
using System.IO;
using BRIRITOR.Common.Security;
using BRIRITOR.DataManage;
using Xunit;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// A copy of the built program folder and the business module's folder beside it (bin/Release/010_BRIRITORDataManage
    /// and BRIRITOR.DataManage.Biz), under the temp folder, with an AppDomain whose base directory is the program folder,
    /// as a start of BRIRITOR.DataManage.exe has it. The domain is left loaded: WinForms under Mono keeps process-wide
    /// X11 callbacks into it.
    /// </summary>
    internal sealed class ProgramFolder : IDisposable
    {
        public ProgramFolder()
        {
            string built = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            Root = Path.Combine(Path.GetTempPath(), "p010_" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(built, "010_BRIRITORDataManage"), Path.Combine(Root, "010_BRIRITORDataManage"));
            Copy(Path.Combine(built, "BRIRITOR.DataManage.Biz"), Path.Combine(Root, "BRIRITOR.DataManage.Biz"));
            Program = Path.Combine(Root, "010_BRIRITORDataManage") + Path.DirectorySeparatorChar;

            var settings = ConfigurationManager.OpenExeConfiguration(
                Path.Combine(Root, "BRIRITOR.DataManage.Biz", "BRIRITOR.DataManage.Biz.dll")).AppSettings.Settings;
            SoftwareAccount = settings["SoftwareAccount"].Value;
            SoftwarePassword = settings["SoftwarePassword"].Value;

            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Program;
            setup.ConfigurationFile = Program + "BRIRITOR.DataManage.exe.config";
            AppDomain domain = AppDomain.CreateDomain("p010", null, setup);
            Driver = (ProgramDriver)domain.CreateInstanceFromAndUnwrap(typeof(ProgramDriver).Assembly.Location, typeof(ProgramDriver).FullName);
        }

        public string Root { get; private set; }

        public string Program { get; private set; }

        public string SoftwareAccount { get; private set; }

        public string SoftwarePassword { get; private set; }

        public ProgramDriver Driver { get; private set; }

        private static void Copy(string from, string to)
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to));
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    public class StartTests
    {
        // Both starts stop, before the operator check, at MBizConfig.GetConfigVersion: the id of the settings row it
        // reads is a hidden string (005 DataResourceInfo.Text(2640)), so it throws H_016 (see README). Past it, the
        // check of the software account's user and the clearing of expired logs stop on hidden SQL as well
        // (003 BLoginManage.GetUserByAccount's conditions, 005 BackupLogManage.ClearOverdueLog).
        private const string HiddenSettingsRow = "the start stops at the hidden settings row of MBizConfig.GetConfigVersion (README)";

        [Fact(Skip = HiddenSettingsRow)]
        public void StartOfTheBusinessProductOpensTheMainWindowWithItsPanels()
        {
            using (ProgramFolder folder = new ProgramFolder())
            {
                string[] args = folder.Driver.BackupRunParam(Constant.InnerSystemMode, folder.SoftwareAccount, folder.SoftwarePassword);

                string[] seen = folder.Driver.Run(args);

                Assert.Equal(new[] { "FrmMain:t_btn_Backup,t_btn_Recovery" }, seen);
            }
        }

        [Fact(Skip = HiddenSettingsRow)]
        public void StartWithAWrongLoginValidationCodeIsRefused()
        {
            using (ProgramFolder folder = new ProgramFolder())
            {
                string[] seen = folder.Driver.Run(new[] { Constant.OutterCVDLMode, Irreversible.GetMd5("not" + folder.SoftwareAccount) });

                Assert.Contains(seen, s => s.EndsWith(":H_261"));
                Assert.DoesNotContain(seen, s => s.StartsWith("FrmMain"));
            }
        }

        [Fact]
        public void StartWithFewerThanTwoArgumentsWarnsAndEnds()
        {
            using (ProgramFolder folder = new ProgramFolder())
            {
                string[] seen = folder.Driver.Run(new[] { Constant.InnerSystemMode });

                Assert.Equal(1, seen.Length);
                Assert.EndsWith(":H_261", seen[0]);
            }
        }
    }
}
