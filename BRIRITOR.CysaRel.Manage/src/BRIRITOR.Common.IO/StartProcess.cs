/*
 * Starts an external program unless a process with the same name is already running, so at most
 * one copy is launched by this call.
 */
using System.Diagnostics;
using System.IO;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 启动外部程序，同一程序只运行一个实例
    /// </summary>
    internal sealed class StartProcess
    {
        /// <summary>
        /// 启动程序；该程序已在运行时不再启动
        /// </summary>
        /// <param name="fileName">程序文件</param>
        /// <param name="arguments">启动参数</param>
        public void StartSingleProcess(string fileName, string arguments)
        {
            string processName = Path.GetFileNameWithoutExtension(fileName);
            // Matching is by process name only, the file name without folder or extension, so a
            // same-named program from any folder counts as running.
            if (Process.GetProcessesByName(processName).Length > 0)
                return;
            // A null argument string is passed as empty.
            Process.Start(fileName, arguments ?? string.Empty);
        }
    }
}
