/*
 * Gathers connection settings for every local database and passes them to the ClientUpdate
 * UpdateFactory to upgrade. The list holds the local config database first, then the business
 * databases from LocalDBConfig, then those declared by installed plugins. SilentStart does this on
 * the calling thread and reports each database through a callback. Start runs SilentStart inside a
 * waiting box that shows the current database name, keeps any exception, and after bw.Start
 * returns rethrows it wrapped in CysaRelException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.ClientUpdate.LocalDB;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 客户端本地数据库更新器
    /// </summary>
    public sealed class BLocalDBUpgrade
    {
        /// <summary>
        /// 本地数据库配置信息集
        /// </summary>
        public List<MLocalDBConfig> LocalDBConfig { get; set; }

        /// <summary>
        /// 创建全部数据库连接配置
        /// </summary>
        private List<MConnectConfig> CreateAllConnectionConfig()
        {
            // The config database is always the first entry; either of the other two groups
            // returns null when empty and is then skipped.
            MConnectConfig myItem = this.CreateLocalConfigDBConnection();
            List<MConnectConfig> bizConfigs = this.CreateBizLocalDBConnection();
            List<MConnectConfig> toolConfigs = this.CreateToolLocalDBConnection();
            List<MConnectConfig> result = new List<MConnectConfig>();
            result.Add(myItem);
            if (bizConfigs != null)
            {
                result.AddRange(bizConfigs);
            }
            if (toolConfigs != null)
            {
                result.AddRange(toolConfigs);
            }
            return result;
        }

        /// <summary>
        /// 创建一个连接到配置文件数据库的连接字符串
        /// </summary>
        private MConnectConfig CreateLocalConfigDBConnection()
        {
            // The two directories are joined with no separator, e.g. "C:\App\" and "Assist" give
            // "C:\App\Assist\DB.db", so RunDirectory has to end with a backslash.
            string defaultFile = string.Format("{0}{1}\\DB.db", FrameRunConfig.SoftwareDefine.RunDirectory, FrameRunConfig.SoftwareDefine.AssistDirectroy);
            string localConnectString = string.Format("Data Source={0}", defaultFile);
            MConnectConfig result = new MConnectConfig("LocalConfigDB.db", DatabaseTypes.SQLite, localConnectString);
            result.Title = Resources.H_389;
            return result;
        }

        /// <summary>
        /// 创建一组数据库连接
        /// </summary>
        private List<MConnectConfig> CreateBizLocalDBConnection()
        {
            // Null rather than an empty list here means nothing is added in
            // CreateAllConnectionConfig.
            if (LocalDBConfig == null || LocalDBConfig.Count == 0)
            {
                return null;
            }

            List<MConnectConfig> result = new List<MConnectConfig>();
            foreach (var myItem in LocalDBConfig)
            {
                MConnectConfig temp = this.CreateConnectionConfig(myItem, FrameRunConfig.SoftwareDefine.RunDirectory);
                temp.Title = myItem.Title;
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// 创建一个连接配置
        /// </summary>
        private MConnectConfig CreateConnectionConfig(MLocalDBConfig myItem, string baseDirectory)
        {
            string connectionString = string.Empty;
            // Only SQLite databases are files on disk; the other types reuse the main connection
            // string.
            if (myItem.DbType == DatabaseTypes.SQLite)
            {
                // Ensures exactly one backslash before the relative path, e.g. "C:\App" and
                // "Data\a.db" give "C:\App\Data\a.db".
                if (!baseDirectory.EndsWith("\\"))
                {
                    baseDirectory = baseDirectory + "\\";
                }
                string localFileName = baseDirectory + myItem.DBRelationPath;
                connectionString = string.Format("Data Source={0}", localFileName);
                // The Password part is added only when a password is set, so unencrypted files get
                // a bare "Data Source=..." string.
                if (!string.IsNullOrEmpty(myItem.Password))
                {
                    connectionString = connectionString + string.Format(";Password={0}", myItem.Password);
                }
            }
            else
            {
                // Replace swaps every occurrence of DBName, e.g. "Server=s;Database=Main" with
                // DBName "Main" and DatabaseName "Biz" gives "Server=s;Database=Biz".
                connectionString = DataAccess.BizEntityHelper.DbHelper.ConnectionString.Replace(FrameRunConfig.SoftwareDefine.DBName, myItem.DatabaseName);
            }

            // DatabaseId names the connection; callers set Title afterwards.
            MConnectConfig result = new MConnectConfig(myItem.DatabaseId, myItem.DbType, connectionString);
            return result;
        }

        /// <summary>
        /// 创建已安装插件的一组数据库连接
        /// </summary>
        private List<MConnectConfig> CreateToolLocalDBConnection()
        {
            if (PluginConfig.InstalledPlugins == null || PluginConfig.InstalledPlugins.Count == 0)
            {
                return null;
            }

            List<MConnectConfig> result = new List<MConnectConfig>();
            foreach (MPluginEntity dirItem in PluginConfig.InstalledPlugins)
            {
                // A plugin's database list is only known after its reflect config is loaded, so it
                // is loaded here when missing.
                if (dirItem.ReflectConfig == null)
                {
                    PluginConfig.InitPlugin(dirItem);
                }
                if (dirItem.ReflectConfig == null || dirItem.ReflectConfig.LocalDBConfig == null || dirItem.ReflectConfig.LocalDBConfig.Count == 0)
                {
                    continue;
                }

                foreach (var myItem in dirItem.ReflectConfig.LocalDBConfig)
                {
                    // Plugin SQLite files are resolved against the plugin's own directory, not the
                    // program directory.
                    MConnectConfig temp = this.CreateConnectionConfig(myItem, dirItem.Directory);
                    temp.Title = myItem.Title;
                    result.Add(temp);
                }
            }
            return result;
        }

        /// <summary>
        /// 静默启动数据库更新
        /// </summary>
        /// <param name="beforeUpdate">在更新前发生的事件</param>
        public void SilentStart(BRIRITOR.ClientUpdate.LocalDB.UpdateEventHandle beforeUpdate)
        {
            // AppType is set before InitConfig.
            BRIRITOR.ClientUpdate.LocalDB.RunConfig.AppType = FrameRunConfig.SoftwareDefine.AppType;
            BRIRITOR.ClientUpdate.LocalDB.RunConfig.InitConfig();
            List<MConnectConfig> configs = this.CreateAllConnectionConfig();

            //升级本地数据库
            UpdateFactory factory = new UpdateFactory();
            // beforeUpdate is passed through unchanged; Start uses it to show progress.
            factory.Run(configs, beforeUpdate);
        }

        /// <summary>
        /// 启动数据库更新
        /// </summary>
        public void Start()
        {
            Exception myException = null;
            // The waiting box is owned by the main form, and SupportForceStop lets the user stop
            // the wait.
            UThreadWatingBox bw = new UThreadWatingBox(FormFactory.MainForm);
            bw.SupportForceStop = true;
            bw.Start(sender =>
            {
                try
                {
                    this.SilentStart(delegate(UpdateEventArgs e)
                    {
                        // Falls back to DatabaseId when the database has no title, so the message
                        // always names something.
                        string dbName = string.IsNullOrEmpty(e.LocalUpdateConfig.Title)
                            ? e.LocalUpdateConfig.DatabaseId
                            : e.LocalUpdateConfig.Title;
                        string showInfo = string.Format(Properties.Resources.H_388, dbName);
                        sender.ShowInfo(showInfo);
                    });
                }
                catch (Exception ex)
                {
                    // The failure is kept rather than thrown inside the box's delegate and is
                    // checked after bw.Start returns.
                    myException = ex;
                }

                return null;
            });
            if (myException != null)
            {
                // The original exception stays as the inner exception under a business-layer
                // message.
                throw new CysaRelException(ExceptionType.BusinessLayerException, Resources.H_390, myException);
            }
        }
    }
}
