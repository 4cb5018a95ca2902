/*
 * Entry point for the database tool: stores the command-line values in ParamsConfig, then runs
 * MainForm on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace BRIRITOR.DataBaseTool
{
    internal static class Program
    {
        /// <summary>
        /// 参数:配置库文件路径 标记文件名 [启动模式] [启动参数]
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // BaseDirectory normally ends with a separator, as AppPath expects.
            ParamsConfig.AppPath = AppDomain.CurrentDomain.BaseDirectory;
            // The first two arguments are required; fewer than two throws IndexOutOfRangeException
            // before any window appears.
            ParamsConfig.ConfigFilePath = args[0];
            ParamsConfig.FlagFileName = args[1];
            // A non-numeric third argument makes Convert.ToInt32 throw FormatException.
            ParamsConfig.StartMode = args.Length > 2 ? Convert.ToInt32(args[2]) : 0;
            ParamsConfig.StartParams = args.Length > 3 ? args[3] : string.Empty;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
