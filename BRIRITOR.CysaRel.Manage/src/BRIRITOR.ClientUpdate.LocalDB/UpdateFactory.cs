/*
 * Applies pending SQL upgrade scripts to a list of local databases. For each config it looks in
 * that database's folder under RunConfig.ScriptDirectory, runs its .sql files in sorted order
 * through a data helper, and deletes each file after it runs. RunConfig.InitConfig must be called
 * before Run, because the folder path is built from the value it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.ClientUpdate.LocalDB
{
    /// <summary>
    /// 更新事件参数
    /// </summary>
    public sealed class UpdateEventArgs : EventArgs
    {
        internal UpdateEventArgs(MConnectConfig localUpdateConfig)
        {
            LocalUpdateConfig = localUpdateConfig;
        }

        /// <summary>
        /// 正在更新的数据库
        /// </summary>
        public MConnectConfig LocalUpdateConfig { get; private set; }
    }

    /// <summary>
    /// 数据库更新前
    /// </summary>
    public delegate void UpdateEventHandle(UpdateEventArgs e);

    /// <summary>
    /// 本地数据库更新器：对每个数据库按文件名顺序执行其目录下待执行的 .sql 脚本，执行后删除该脚本
    /// </summary>
    public sealed class UpdateFactory
    {
        /// <summary>
        /// 更新一组数据库
        /// </summary>
        /// <param name="configs">数据库连接配置</param>
        /// <param name="beforeUpdate">每个有脚本的数据库更新前发生</param>
        public void Run(List<MConnectConfig> configs, UpdateEventHandle beforeUpdate)
        {
            foreach (MConnectConfig config in configs)
            {
                string scriptDirectory = Path.Combine(RunConfig.ScriptDirectory, config.DatabaseId);
                // Databases with no folder or no scripts are skipped, with no callback and no
                // connection.
                if (!Directory.Exists(scriptDirectory))
                    continue;
                string[] scripts = Directory.GetFiles(scriptDirectory, "*.sql");
                if (scripts.Length == 0)
                    continue;
                // Ordinal, case-insensitive order means "002.sql" runs before "010.sql", but
                // "10.sql" sorts before "9.sql", so script names need equal-width numbers.
                Array.Sort(scripts, StringComparer.OrdinalIgnoreCase);

                if (beforeUpdate != null)
                    beforeUpdate(new UpdateEventArgs(config));
                IDataHelper helper = DataHelperFactory.GetDataHelper(config.DbType, config.ConnectString);
                try
                {
                    foreach (string script in scripts)
                    {
                        helper.ExecuteCommand(File.ReadAllText(script));
                        // Each script is deleted right after it succeeds. If one throws, it and
                        // the later scripts stay in place for the next run, and the remaining
                        // databases are not processed.
                        File.Delete(script);
                    }
                }
                finally
                {
                    helper.CloseConnect();
                }
            }
        }
    }
}
