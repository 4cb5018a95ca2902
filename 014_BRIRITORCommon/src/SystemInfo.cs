using System;

namespace BRIRITOR.Common
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// 是否为64位操作系统
        /// </summary>
        public static bool Is64BitAddress
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }
}
