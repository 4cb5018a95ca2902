/*
 * Keeps only one copy of the program running by finding another process with the same process name
 * and bringing that process's main window forward through two user32 calls. ShowCurrentInstance
 * depends on GetSameProcessInstance. If no other process is found, or that process has no main
 * window handle, it does nothing.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BRIRITOR.DataManage
{
    /// <summary>
    /// 程序的单实例运行
    /// </summary>
    internal static class StartProcess
    {
        /// <summary>
        /// 9 is the ShowWindow command that restores a minimized window to its normal size and
        /// position.
        /// </summary>
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 获取已在运行的同一程序的另一个进程，没有时返回 null
        /// </summary>
        internal static Process GetSameProcessInstance()
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process item in Process.GetProcessesByName(current.ProcessName))
            {
                // Matching uses the process name only, so the first other process with that name
                // is returned.
                if (item.Id != current.Id) return item;
            }
            return null;
        }

        /// <summary>
        /// 把已在运行的实例的主窗口显示到前台
        /// </summary>
        internal static void ShowCurrentInstance()
        {
            Process running = GetSameProcessInstance();
            // A zero handle means no main window is available, so there is nothing to restore or
            // focus.
            if (running == null || running.MainWindowHandle == IntPtr.Zero) return;
            // The window is restored before it is brought to the foreground, so a minimized window
            // comes back first.
            ShowWindowAsync(running.MainWindowHandle, SW_RESTORE);
            SetForegroundWindow(running.MainWindowHandle);
        }
    }
}
