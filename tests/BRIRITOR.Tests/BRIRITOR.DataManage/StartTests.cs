using System;
using System.IO;
using BRIRITOR.DataManage;
using Xunit;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// A copy of the built program folder and the business module's folder beside it (bin/Release/BRIRITOR.DataManage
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
            Copy(Path.Combine(built, "BRIRITOR.DataManage"), Path.Combine(Root, "BRIRITOR.DataManage"));
            Copy(Path.Combine(built, "BRIRITOR.DataManage.Biz"), Path.Combine(Root, "BRIRITOR.DataManage.Biz"));
            Program = Path.Combine(Root, "BRIRITOR.DataManage") + Path.DirectorySeparatorChar;

            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Program;
            setup.ConfigurationFile = Program + "BRIRITOR.DataManage.exe.config";
            AppDomain domain = AppDomain.CreateDomain("p010", null, setup);
            Driver = (ProgramDriver)domain.CreateInstanceFromAndUnwrap(typeof(ProgramDriver).Assembly.Location, typeof(ProgramDriver).FullName);
        }

        public string Root { get; private set; }

        public string Program { get; private set; }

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
