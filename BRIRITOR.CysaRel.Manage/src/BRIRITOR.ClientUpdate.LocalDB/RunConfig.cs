using System;
using System.IO;

namespace BRIRITOR.ClientUpdate.LocalDB
{
    /// <summary>
    /// 本地数据库更新的运行配置
    /// </summary>
    public static class RunConfig
    {
        /// <summary>
        /// 软件类型
        /// </summary>
        public static string AppType { get; set; }

        /// <summary>
        /// 升级脚本目录：程序目录下的 LocalDBUpdate\软件类型，每个数据库一个以其编号命名的子目录
        /// </summary>
        internal static string ScriptDirectory { get; private set; }

        /// <summary>
        /// 初始化配置
        /// </summary>
        public static void InitConfig()
        {
            ScriptDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalDBUpdate", AppType ?? string.Empty);
        }
    }
}
