/*
 * Static file helpers: MD5 of contents, file name with or without extension, a lock test, the
 * Windows Open With dialog, and the list of processes holding a file. That list comes from the
 * Restart Manager API. It opens a session, registers the single file, queries a second time when
 * the first query reports more data, and ends the session in finally. The class shares its name
 * with System.IO.FileInfo, so code importing both namespaces must qualify it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using BRIRITOR.Common.Security;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 文件的辅助操作。
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 文件内容的MD5（同 Irreversible.GetMd5）。
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            // The whole file is read into memory before hashing, so memory use grows with file
            // size.
            return Irreversible.GetMd5(File.ReadAllBytes(filePath));
        }

        /// <summary>
        /// 获取文件名，可不含扩展名。
        /// </summary>
        public static string GetFileName(string filePath, bool isContainExtension = true)
        {
            return isContainExtension ? Path.GetFileName(filePath) : Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// 文件是否被其他程序打开（不存在的文件为否）。
        /// </summary>
        public static bool IsFileOpened(string filePath)
        {
            if (!File.Exists(filePath)) return false;
            try
            {
                // An exclusive read-write open throws IOException while another handle is open,
                // and any IOException reads as opened. UnauthorizedAccessException, such as for a
                // read-only file, is not caught.
                using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// 以“打开方式”对话框打开文件。
        /// </summary>
        public static void OpenFileWithOpenAs(string filePath)
        {
            // The path is appended after OpenAs_RunDLL in a single argument string, and the call
            // returns as soon as rundll32 starts.
            Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + filePath);
        }

        #region 占用文件的进程（Restart Manager）
        /// <summary>
        /// These layouts must match the native structures field for field, including the fixed
        /// string lengths, or RmGetList fills the array wrongly.
        /// </summary>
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
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        /// <summary>
        /// 获取占用文件的进程。
        /// </summary>
        public static List<Process> GetLockingProcess(string filePath)
        {
            List<Process> result = new List<Process>();
            uint handle;
            // A fresh GUID serves as the session key, so concurrent calls do not share a session.
            // Any nonzero return is an error code.
            if (RmStartSession(out handle, 0, Guid.NewGuid().ToString()) != 0)
                throw new IOException("RmStartSession");
            try
            {
                uint needed, count = 0, reasons = 0;
                if (RmRegisterResources(handle, 1, new[] { filePath }, 0, null, 0, null) != 0)
                    throw new IOException("RmRegisterResources");
                const int ERROR_MORE_DATA = 234;
                // The first call passes no array to learn the count. With no locking processes it
                // returns 0 and the list stays empty; otherwise it returns ERROR_MORE_DATA along
                // with the number needed.
                int code = RmGetList(handle, out needed, ref count, null, ref reasons);
                if (code == ERROR_MORE_DATA)
                {
                    RM_PROCESS_INFO[] infos = new RM_PROCESS_INFO[needed];
                    count = needed;
                    // If the list grows between the two calls, this second call also fails and the
                    // method throws.
                    code = RmGetList(handle, out needed, ref count, infos, ref reasons);
                    for (int i = 0; code == 0 && i < count; i++)
                    {
                        // A process that exited after the list was taken makes GetProcessById
                        // throw ArgumentException, and that process is skipped.
                        try { result.Add(Process.GetProcessById(infos[i].Process.dwProcessId)); }
                        catch (ArgumentException) { }
                    }
                }
                if (code != 0) throw new IOException("RmGetList");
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
