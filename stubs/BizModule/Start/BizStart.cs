// STAND-IN for the business product's start of the backup program (see README, "stubs/", and ../BizBackupConfig.cs).
// The business product starts BRIRITOR.DataManage.exe with a start mode and the login of its software account, the
// arguments made by the program's own Program.GetBackupRunParam: in the normal mode (InnerSystemMode) the serialized login
// (account, password, cloud flag), in the other modes (automatic backup) the MD5 of the software account. This small
// program does the same with the software account in the module's settings (BRIRITOR.DataManage.Biz.dll.config beside it)
// and waits for the backup program to end.
//   mono BizStart.exe [InnerSystemMode | OutterCVDLMode | OutterTVDLMode | OutterSVDLMode]
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BRIRITOR.DataManage.Biz
{
    public static class BizStart
    {
        public static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string program = Path.GetFullPath(Path.Combine(folder, "..", "BRIRITOR.DataManage", "BRIRITOR.DataManage.exe"));
            var settings = ConfigurationManager.OpenExeConfiguration(Path.Combine(folder, "BRIRITOR.DataManage.Biz.dll")).AppSettings.Settings;
            string mode = args.Length > 0 ? args[0] : "InnerSystemMode";
            // The program's assemblies are found in its own folder.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(Path.GetDirectoryName(program), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };

            MethodInfo getParam = Assembly.LoadFile(program).GetType("BRIRITOR.DataManage.Program")
                .GetMethod("GetBackupRunParam", BindingFlags.Public | BindingFlags.Static);
            string[] runParam = (string[])getParam.Invoke(null, new object[] {
                mode, settings["SoftwareAccount"].Value, settings["SoftwarePassword"].Value, true });

            ProcessStartInfo start = new ProcessStartInfo();
            bool onMono = Type.GetType("Mono.Runtime") != null;
            start.FileName = onMono ? "mono" : program;
            start.Arguments = (onMono ? "\"" + program + "\" " : string.Empty) + string.Join(" ", runParam);
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
