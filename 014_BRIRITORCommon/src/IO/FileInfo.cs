using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 文件信息
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 获取文件内容的MD5(小写十六进制)
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static string GetFileMd5(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(stream);
                System.Text.StringBuilder result = new System.Text.StringBuilder(32);
                foreach (byte item in hash) result.Append(item.ToString("x2"));
                return result.ToString();
            }
        }

        /// <summary>
        /// 获取锁定(打开)指定文件的进程;文件不存在时为空集合
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static List<Process> GetLockingProcess(string filePath)
        {
            List<Process> result = new List<Process>();
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return result;
            string fullPath = Path.GetFullPath(filePath);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                foreach (int pid in GetLockingProcessIdsOfWindows(fullPath))
                    AddProcess(result, pid);
            }
            else
            {
                // Every open file of a process is a link under /proc/<pid>/fd.
                foreach (string procDir in Directory.GetDirectories("/proc"))
                {
                    int pid;
                    if (!int.TryParse(Path.GetFileName(procDir), out pid)) continue;
                    try
                    {
                        foreach (string fd in Directory.GetFiles(Path.Combine(procDir, "fd")))
                        {
                            if (ReadLink(fd) == fullPath)
                            {
                                AddProcess(result, pid);
                                break;
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
            return result;
        }

        private static void AddProcess(List<Process> result, int pid)
        {
            try { result.Add(Process.GetProcessById(pid)); }
            catch (ArgumentException) { }
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        private static string ReadLink(string path)
        {
            byte[] buffer = new byte[4096];
            int length = readlink(path, buffer, buffer.Length);
            if (length <= 0) return null;
            return System.Text.Encoding.UTF8.GetString(buffer, 0, length);
        }

        #region Restart Manager
        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)] public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames,
            uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo,
            [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        private static List<int> GetLockingProcessIdsOfWindows(string fullPath)
        {
            List<int> result = new List<int>();
            uint handle;
            if (RmStartSession(out handle, 0, Guid.NewGuid().ToString()) != 0) return result;
            try
            {
                if (RmRegisterResources(handle, 1, new string[] { fullPath }, 0, null, 0, null) != 0) return result;
                uint needed, count = 0, reasons = 0;
                RM_PROCESS_INFO[] infos = null;
                int ret = RmGetList(handle, out needed, ref count, null, ref reasons);
                if (ret == 234) // ERROR_MORE_DATA
                {
                    infos = new RM_PROCESS_INFO[needed];
                    count = needed;
                    ret = RmGetList(handle, out needed, ref count, infos, ref reasons);
                }
                if (ret == 0 && infos != null)
                    for (int i = 0; i < count; i++) result.Add(infos[i].Process.dwProcessId);
            }
            finally
            {
                RmEndSession(handle);
            }
            return result;
        }
        #endregion
    }
}
