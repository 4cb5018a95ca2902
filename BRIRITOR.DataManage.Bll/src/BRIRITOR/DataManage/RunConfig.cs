/*
 * Holds process-wide settings for data management as static state: the running assembly version, a
 * UTF-8 encoding, the main and keyed application configurations, the save directory and three
 * working directories. The static constructor derives the download, backup and recovery working
 * paths from the cache root. Building those paths resolves the cache root and creates its
 * directory on first use of the class.
 */
namespace BRIRITOR.DataManage
{
    using BRIRITOR.DataManage.Bll;
    using BRIRITOR.DataManage.Model;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;

    public static class RunConfig
    {
        internal const string ROOT_NODE_NAME = "RJ_DECLARE";
        private static string s_CacheRootDirecory;

        static RunConfig()
        {
            ObfuscatorRuntime.RuntimeStartup.Initialize();
            // false turns off the byte order mark, so encoded text starts directly with content.
            MyEncoding = new UTF8Encoding(false);
            AppCollection = new Dictionary<string, MBizConfig>();
            AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Each working path is the cache root with a fixed suffix appended, and only the cache
            // root directory itself is created.
            DownloadDirecotry = CacheRootDirecory + ObfuscatorStrings.StringTable.Get(0);
            BackupTempDirectory = CacheRootDirecory + ObfuscatorStrings.StringTable.Get(22);
            RecoveryTempDirectory = CacheRootDirecory + ObfuscatorStrings.StringTable.Get(48);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ResetSaveDirectory()
        {
            // MainAppConfig must be assigned before this is called, since the directory comes from
            // it.
            SaveDirectory = MainAppConfig.GetLocalSaveDirectory();
        }

        public static StartModes StartMode { get; set; }

        public static string AssemblyVersion { get; private set; }

        public static string DownloadDirecotry { get; private set; }

        public static string BackupTempDirectory { get; private set; }

        public static string RecoveryTempDirectory { get; private set; }

        public static string SaveDirectory { get; set; }

        internal static bool IsAdminAccount { get; set; }

        /// <summary>
        /// 恢复范围中应用类型与业务系统编号之间的分隔符
        /// </summary>
        internal static string AppSplitChar
        {
            get { return DataManageConst.P_BIZSYSTEM_SEPERATOR; }
        }

        internal static string CacheRootDirecory
        {
            get
            {
                // The path is computed once and cached. A null or empty value triggers the lookup,
                // and the directory is created if it is missing.
                if (string.IsNullOrEmpty(s_CacheRootDirecory))
                {
                    s_CacheRootDirecory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    s_CacheRootDirecory = s_CacheRootDirecory + ObfuscatorStrings.StringTable.Get(0x4e);
                    if (!Directory.Exists(s_CacheRootDirecory))
                    {
                        Directory.CreateDirectory(s_CacheRootDirecory);
                    }
                }
                return s_CacheRootDirecory;
            }
        }

        internal static UTF8Encoding MyEncoding { get; private set; }

        internal static MBizConfig MainAppConfig { get; set; }

        internal static Dictionary<string, MBizConfig> AppCollection { get; set; }
    }
}
