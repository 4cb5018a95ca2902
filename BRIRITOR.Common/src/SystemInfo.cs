/*
 * Reports the Windows product name from the registry, or Environment.OSVersion text as a fallback,
 * and whether the operating system is 64-bit.
 */
using System;
using Microsoft.Win32;

namespace BRIRITOR.Common
{
    /// <summary>
    /// 操作系统信息。
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// 操作系统名称（如 "Windows 7 Professional"），读不到时为系统版本文本。
        /// </summary>
        public static string OSVersion
        {
            get
            {
                // GetValue gives null both when the key is missing and when the value is missing,
                // so both cases take the fallback.
                object productName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null);
                return productName == null ? Environment.OSVersion.VersionString : productName.ToString();
            }
        }

        /// <summary>
        /// 是否为64位操作系统。
        /// </summary>
        public static bool Is64BitAddress
        {
            // Reflects the operating system, not the process: a 32-bit process on 64-bit Windows
            // still gets true.
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
