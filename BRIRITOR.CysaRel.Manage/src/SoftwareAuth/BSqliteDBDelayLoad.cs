///文件名:BSqliteDBDelayLoad.cs
///修改日期:2016-11-30
///本地数据库延迟部署服务

using System;
using System.IO;

using Monitoring = BRIRITOR.Monitoring;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.Manage.UserLogin;
using FrameRunConfig = BRIRITOR.CysaRel.FrameRunConfig;


namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    /// <summary>
    /// 本地数据库延迟部署服务
    /// </summary>
    public class BSqliteDBDelayLoad
    {
        /// <summary>
        /// 判断用户数据库文件是否存在
        /// </summary>
        /// <param name="accountName">账号名称</param>
        /// <returns>true存在 false不存在</returns>
        public bool JudgeDatabaseFileExist(string accountName)
        {
            // Decides whether an account already has its own SQLite file in the client folder, and
            // for a new account copies the template database to create one. InitCurrentBizDBConfig
            // then points the shared configuration at that file. It sets the database type, the
            // connection string and the entity helper, and then reinitialises product info, the
            // framework connection and the management config, in that order. RefreshModule is a
            // separate call that rebuilds the user's module collection from the monitoring module
            // list.
            string databasePath = string.Format("{0}{1}.db",
                FrameRunConfig.SoftwareDefine.MainClientPath, accountName);

            //是否为新用户
            if (File.Exists(databasePath))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 初始化当前用户的业务数据库连接配置
        /// </summary>
        /// <param name="accountName">账号名称</param>
        /// <param name="isNewAccount">是否为新建账号</param>
        public void InitCurrentBizDBConfig(string accountName, out bool isNewAccount)
        {
            // The path is MainClientPath followed directly by the account name and .db, with no
            // separator added, so a folder such as C:\Client\ and account abc give
            // C:\Client\abc.db; JudgeDatabaseFileExist builds the same path.
            string databasePath = string.Format("{0}{1}.db",
                FrameRunConfig.SoftwareDefine.MainClientPath, accountName);

            //是否为新用户
            if (!File.Exists(databasePath))
            {
                //复制数据库空模材
                string source = string.Format("{0}{1}.db", FrameRunConfig.SoftwareDefine.MainClientPath, FrameRunConfig.SoftwareDefine.DBName);
                // The template is DBName.db in the same folder; if it is missing, File.Copy throws
                // and the method exits with isNewAccount unset.
                File.Copy(source, databasePath);
                isNewAccount = true;
            }
            else
                isNewAccount = false;


            //修改数据库连接配置
            string dbStr = string.Format(@"Data Source={0};Version=3;", databasePath);
            // The shared configuration is switched to this file before the refresh and init calls
            // below run.
            Monitoring.ParamsConfig.DatabaseType = DatabaseTypes.SQLite;
            Monitoring.ParamsConfig.DbConnect = dbStr;

            //创建数据访问对象
            EntityExecute entityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, dbStr);
            // The helper is built from the same connection string, so it and DbConnect point at
            // the same file.
            Monitoring.ParamsConfig.SetBizEntityHelper(entityHelper);

            //刷新产品信息
            Monitoring.InitMonitoring.InitInfo(true);

            //初始化框架层连接字符串
            FrameRunConfig.InitFrameSqliteConnection(dbStr);

            //初始化管理配置
            ManageConfig.Init();
        }

        /// <summary>
        /// 刷新模块
        /// </summary>
        public void RefreshModule()
        {
            BLoginManage infoService = new BLoginManage();
            // The previous ModuleCollection is replaced as a whole, not merged.
            UserPersonalize.ModuleCollection = infoService.SwitchModuleList(Monitoring.InitMonitoring.ModuleList);
        }
    }
}
