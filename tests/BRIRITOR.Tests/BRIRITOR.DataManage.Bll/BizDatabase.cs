using System;
using System.Data;
using System.IO;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// A small SQLite business database (one table of orders with a business date), a BackupConfig.db
    /// naming that table, and the MBizConfig that BFlowManage would build for them: the data helpers and
    /// the per-application temp folders under RunConfig's backup and recovery roots.
    /// </summary>
    internal sealed class BizDatabase : IDisposable
    {
        public const string AppType = "Demo";

        public BizDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "p005_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Config = new MBizConfig();
            Config.AppType = AppType;
            Config.AppTitle = AppType;
            Config.DbHelper = DataHelperFactory.GetDataHelper(DatabaseTypes.SQLite, "Data Source=" + Path.Combine(Folder, "biz.db"));
            Config.BackupTempDirectory = string.Format("{0}\\{1}\\", RunConfig.BackupTempDirectory, AppType);
            Config.RecoveryTempDirectory = string.Format("{0}\\{1}\\", RunConfig.RecoveryTempDirectory, AppType);
            Exec("CREATE TABLE orders (order_id TEXT NOT NULL PRIMARY KEY, title TEXT, biz_date TEXT)");
            Exec("INSERT INTO orders VALUES ('O1', 'first', '2024-01-10 08:00:00')");
            Exec("INSERT INTO orders VALUES ('O2', 'second', '2024-02-10 08:00:00')");
            Exec("INSERT INTO orders VALUES ('O3', 'third', '2024-03-10 08:00:00')");
            // The settings database: MBizConfig.GetConfigVersion creates its tables, then fails, because
            // the id of the version row it reads is a hidden string (DataResourceInfo.Text(2640)).
            Config.ConfigDbEntityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, "Data Source=" + Path.Combine(Folder, "BackupConfig.db"));
            Assert.IsType<DataManageException>(Record.Exception(() => Config.GetConfigVersion()));
            Config.ConfigDbEntityHelper.DbHelper.ExecuteCommand("INSERT INTO Sys_Backup_Table (Table_Name, Table_CName, Table_Type, "
                + "Primary_Key, Biz_Date_Field, Max_Count) VALUES ('orders', 'Orders', 0, 'order_id', 'biz_date', 0)");
            Table = new BizTableManage().GetAllTableList(Config, true)[0];
        }

        public string Folder { get; private set; }

        public MBizConfig Config { get; private set; }

        public MBizTable Table { get; private set; }

        /// <summary>
        /// Makes this the business connection of 012's DataAccess, with the Sys_L_Params table in which
        /// BLocalParamsManage keeps the recovery lock and the settings.
        /// </summary>
        public void UseAsBusinessConnection()
        {
            Exec("CREATE TABLE Sys_L_Params (Params_Id TEXT NOT NULL PRIMARY KEY, Params_Value TEXT, Lock_Time DATETIME)");
            MClientConnect connect = new MClientConnect();
            connect.DbType = DatabaseTypes.SQLite;
            connect.DbConnectString = "Data Source=" + Path.Combine(Folder, "biz.db");
            DataAccess.InitConfig(connect, null);
        }

        public void Exec(string sql)
        {
            Config.DbHelper.ExecuteCommand(sql);
        }

        /// <summary>order_id -> title|biz_date of every row</summary>
        public string Rows()
        {
            DataTable table = Config.DbHelper.GetDataTable("SELECT order_id, title, biz_date FROM orders ORDER BY order_id");
            string result = string.Empty;
            foreach (DataRow row in table.Rows)
                result += string.Format("{0}:{1}:{2};", row[0], row[1], row[2]);
            return result;
        }

        public void Dispose()
        {
            Config.DbHelper.CloseConnect();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            // RunConfig's folders are the cache root with suffixes joined to it (hidden strings give
            // "#22", "#48", ...), so they stand beside it: every folder whose name starts with it goes.
            string root = RunConfig.CacheRootDirecory;
            foreach (string dir in Directory.GetDirectories(Path.GetDirectoryName(root), Path.GetFileName(root) + "*"))
                Directory.Delete(dir, true);
        }
    }
}
