using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Recovery;
using BRIRITOR.DataManage.Model;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The recovery jobs of FrmDataRecovery: the recovery lock as FlowEntrance.BeginRecovery meets it
    /// (UcExecuteProcess starts every recovery there), and the intelligent recovery of an increment
    /// package, through IntelligentRecovery as RecoveryAbstract.Start hands it each table.
    /// </summary>
    public class RecoveryJobsTests
    {
        /// <summary>Starts a recovery as UcExecuteProcess does and waits for its completion event.</summary>
        private static MRecoveryResult BeginRecovery(MRecoveryConfig config)
        {
            FlowEntrance flow = new FlowEntrance();
            MRecoveryResult result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            flow.AfterRecoveryComplated += delegate(MRecoveryResult r) { result = r; done.Set(); };
            flow.BeginRecovery(config, null);
            Assert.True(done.WaitOne(10000));
            return result;
        }

        /// <summary>
        /// A recovery marked running less than an hour ago refuses a second one (H_023, a business
        /// error); a mark older than an hour, or one ended by EndRecovery (Ctrl+Alt+U), no longer
        /// does. Past the lock, Start stops at the hidden log text L_028 (see the README).
        /// </summary>
        [Fact]
        public void Recovery_IsRefusedWhileLockedWithinTheHour()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.UseAsBusinessConnection();
                RunConfig.MainAppConfig = db.Config;
                BLocalParamsManage manage = new BLocalParamsManage();
                MRecoveryConfig config = new MRecoveryConfig { DataType = BackupDataTypes.Local, BackupFilePath = Path.Combine(db.Folder, "backup.zip") };
                manage.BeginRecovery(manage.GetRecoveryParams());

                DataManageException refused = Assert.IsType<DataManageException>(BeginRecovery(config).ExceInfo);
                Assert.Equal(BRIRITOR.Common.ExceptionType.Business, refused.ExceptionType);
                Assert.Equal(ExecuteResults.Failed, config.ExecuteResult);

                MRunParam stale = manage.GetRecoveryParams();
                stale.LockTime = DateTime.Now.AddMinutes(-61);
                new BParamsManage().UpdateBizParam(stale, true);
                Assert.IsNotType<DataManageException>(BeginRecovery(config).ExceInfo);

                manage.BeginRecovery(manage.GetRecoveryParams());
                manage.EndRecovery(null);
                Assert.IsNotType<DataManageException>(BeginRecovery(config).ExceInfo);
            }
        }

        /// <summary>
        /// An increment package (BackupType IncrementBackup in its summary) is merged by key and
        /// business date: a row lost since comes back, a row older locally is replaced, a row newer
        /// locally stays, and rows the increment does not hold, or added since, stay.
        /// </summary>
        [Fact]
        public void IntelligentRecovery_MergesAnIncrementPackageByKeyAndDate()
        {
            using (BizDatabase db = new BizDatabase())
            {
                RunConfig.MainAppConfig = db.Config;
                // The increment since 2024-02-01 holds O2 and O3, exported as BackupOfIncrementOne
                // does, with a valid alias (the alias format is hidden, see BackupRecoveryTests).
                Directory.CreateDirectory(db.Config.BackupTempDirectory);
                AliasManage aliases = new AliasManage();
                DataSet set = new DataSet();
                set.Tables.Add(db.Config.DbHelper.GetDataTable("select * from orders where biz_date > '2024-02-01 00:00:00'"));
                MBizTable table = db.Table;
                aliases.FormatTableAlias(set, ref table);
                table.TableAliasName = aliases.AliasCollection[0].TableAlias = "T1";
                FileManage.Instance.WriteExportRecord(set, db.Config, table);
                ConfigFileManage files = new ConfigFileManage();
                files.CreateBackupMapping(db.Config, aliases.AliasCollection);
                files.CreateBackupConfig(db.Config, new MBackupRecord { BackupType = BackupTypes.IncrementBackup, AssemblyVersion = RunConfig.AssemblyVersion,
                    StartTime = new DateTime(2024, 2, 1), EndTime = new DateTime(2024, 3, 31), CreateDate = new DateTime(2024, 3, 31) });
                string zip = FileManage.Instance.CompressBackupData(BackupTypes.IncrementBackup, Path.Combine(db.Folder, "increment.inc_zip"));

                db.Exec("DELETE FROM orders WHERE order_id = 'O2'");
                db.Exec("UPDATE orders SET title = 'older', biz_date = '2024-01-20 08:00:00' WHERE order_id = 'O3'");
                db.Exec("UPDATE orders SET title = 'newer', biz_date = '2024-05-01 08:00:00' WHERE order_id = 'O1'");
                db.Exec("INSERT INTO orders VALUES ('O4', 'added', '2024-04-01 08:00:00')");
                FileManage.Instance.UnCompressBackupFile(zip);
                MBackupRecord record = files.ReadBackupFile(db.Config);
                IntelligentRun merge = new IntelligentRun();
                merge.RecoveryConfig = new MRecoveryConfig { DateRange = DateRanges.All };
                merge.AliasCollection = files.ReadAliasCollection(db.Config);

                int count = merge.Run(db.Config, db.Table, merge.AliasCollection.Find(m => m.TableName == "orders"), record);

                Assert.Equal(2, count);
                Assert.Equal("O1:newer:2024-05-01 08:00:00;O2:second:2024-02-10 08:00:00;"
                    + "O3:third:2024-03-10 08:00:00;O4:added:2024-04-01 08:00:00;", db.Rows());
            }
        }

        /// <summary>
        /// The version check RecoveryAbstract.Start makes for each application of a package: a
        /// backup made by a newer program version is refused (logged as a failed recovery, H_018,
        /// from the server for a chosen server file) and the application is skipped; one of this
        /// version passes. (A newer database version is
        /// refused by formatting H_015, a hidden text, so that refusal throws; see the README.)
        /// </summary>
        [Fact]
        public void VersionCheck_RefusesABackupOfANewerVersion()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.Exec("CREATE TABLE Sys_Backup_Execute_Log (Record_Id TEXT NOT NULL PRIMARY KEY, Log_Type INT, Backup_Type INT, "
                    + "Assembly_Version TEXT, Client_Id TEXT, Client_Version TEXT, Cloud_Account TEXT, Create_Date DATETIME, DB_Version INT, "
                    + "Is_Remote BOOLEAN, Is_Hand BOOLEAN, Is_Exception BOOLEAN, Table_Count INT, Total_Time TEXT, Detail TEXT, Extend_Params TEXT)");
                db.Config.DbEntityHelper = new EntityExecute(db.Config.DbHelper);
                RunConfig.MainAppConfig = db.Config;
                CoverRecovery recovery = new CoverRecovery();
                recovery.LogManager = new BackupLogManage();
                recovery.RecoveryConfig = new MRecoveryConfig { DataType = BackupDataTypes.Setting, IsFullRecovery = true };
                MethodInfo validate = typeof(RecoveryAbstract).GetMethod("RecoveryValidate", BindingFlags.NonPublic | BindingFlags.Instance);
                Version current = new Version(RunConfig.AssemblyVersion);
                MBackupRecord newer = new MBackupRecord { AssemblyVersion = new Version(current.Major + 1, 0).ToString(), DBVersionNo = db.Config.DBVersionNo };
                MBackupRecord same = new MBackupRecord { AssemblyVersion = RunConfig.AssemblyVersion, DBVersionNo = db.Config.DBVersionNo };

                Assert.False((bool)validate.Invoke(recovery, new object[] { newer, db.Config }));
                Assert.Equal(1, db.Config.DbHelper.GetDataTable("SELECT * FROM Sys_Backup_Execute_Log WHERE Is_Exception = 1 AND Log_Type = 2 AND Is_Remote = 1").Rows.Count);
                Assert.True((bool)validate.Invoke(recovery, new object[] { same, db.Config }));
            }
        }

        /// <summary>Runs IntelligentRecovery's restore of one table, as RecoveryAbstract.Start does for each.</summary>
        private class IntelligentRun : IntelligentRecovery
        {
            public int Run(MBizConfig config, MBizTable table, MAliasMapping mapping, MBackupRecord record)
            {
                return RecoveryTableData(config, table, mapping, record);
            }
        }
    }
}
