using System;
using Microsoft.Win32;

namespace BRIRITOR.Common
{
    /// <summary>
    /// Facts about the running operating system.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// Product name of the operating system ("Windows 7 Professional"); the version string where
        /// the system keeps no product name.
        /// </summary>
        public static string OSVersion
        {
            get
            {
                string name = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null) as string;
                return name ?? Environment.OSVersion.VersionString;
            }
        }

        /// <summary>
        /// True in a 64-bit operating system.
        /// </summary>
        public static bool Is64BitAddress
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
