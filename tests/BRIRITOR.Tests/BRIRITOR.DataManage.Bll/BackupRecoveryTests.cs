using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.DataManage.Bll.Recovery;
using BRIRITOR.DataManage.Model;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The backup and recovery steps of 005 below the flow classes. BackupFlowManage.Start and
    /// RecoveryFlowManage.Start cannot run here: their first step formats a resource text whose name is a
    /// hidden string (Properties/Resources.Designer.cs asks the ResourceManager for
    /// ProtectedStrings.StringDecryptor.Decrypt(n)), so the tests take the steps those flows call, in order.
    /// </summary>
    public class BackupRecoveryTests
    {
        /// <summary>
        /// Writes a backup of the orders table as BackupOfFull.ExportBizData does (rows, aliases, one XML
        /// file per table), then the mapping, and zips the backup root; returns the zip path. The table
        /// alias comes from a hidden format string (AliasManage: "#146" for every table, which is no valid
        /// XML name), so the alias is set to "T1" here for the recovery rules to be reached.
        /// </summary>
        internal static string BackupWithValidAlias(BizDatabase db)
        {
            Directory.CreateDirectory(db.Config.BackupTempDirectory);
            AliasManage aliases = new AliasManage();
            DataSet set = new DataSet();
            set.Tables.Add(db.Config.DbHelper.GetDataTable("select * from orders"));
            MBizTable table = db.Table;
            aliases.FormatTableAlias(set, ref table);
            table.TableAliasName = aliases.AliasCollection[0].TableAlias = "T1";
            FileManage.Instance.WriteExportRecord(set, db.Config, table);
            new ConfigFileManage().CreateBackupMapping(db.Config, aliases.AliasCollection);
            return FileManage.Instance.CompressBackupData(BackupTypes.FullBackup, Path.Combine(db.Folder, "backup.zip"));
        }

        /// <summary>Unzips the backup as the recovery does and reads the mapping of orders back.</summary>
        private static MAliasMapping Unpack(BizDatabase db, string zip)
        {
            FileManage.Instance.UnCompressBackupFile(zip);
            return new ConfigFileManage().ReadAliasCollection(db.Config).Find(m => m.TableName == "orders");
        }

        /// <summary>The first column (alias "A", the key) of the rows in the data files of a folder.</summary>
        private static List<string> ExportedIds(string folder)
        {
            List<string> ids = new List<string>();
            foreach (string file in Directory.GetFiles(folder, "*_01.xml"))
            {
                DataSet set = new DataSet();
                set.ReadXml(file);
                foreach (DataRow row in set.Tables[0].Rows) ids.Add(row["A"].ToString());
            }
            ids.Sort();
            return ids;
        }

        [Fact]
        public void BackupByDateRange_ExportsOnlyRowsAfterStartUpToEnd()
        {
            using (BizDatabase db = new BizDatabase())
            {
                Directory.CreateDirectory(db.Config.BackupTempDirectory);
                BackupOfIncrementOne export = new BackupOfIncrementOne(db.Table,
                    new DateTime(2024, 1, 10, 8, 0, 0), new DateTime(2024, 2, 10, 8, 0, 0));
                export.AliasManager = new AliasManage();

                int count = export.BeginExport(db.Config);

                // O1 lies on the start (left out), O2 on the end (taken), O3 after it.
                Assert.Equal(1, count);
                Assert.Equal(new List<string> { "O2" }, ExportedIds(db.Config.BackupTempDirectory));
            }
        }

        [Fact]
        public void IncrementBackup_TakesADatetimeRowLaterInTheSecondOfTheStart()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.Exec("DROP TABLE orders");
                db.Exec("CREATE TABLE orders (order_id TEXT NOT NULL PRIMARY KEY, title TEXT, biz_date DATETIME)");
                db.Exec("INSERT INTO orders VALUES ('O1', 'before', '2024-01-10 08:00:00.200')");
                db.Exec("INSERT INTO orders VALUES ('O2', 'after', '2024-01-10 08:00:00.700')");
                Directory.CreateDirectory(db.Config.BackupTempDirectory);
                // The start is the previous backup's time, half a second into that second.
                BackupOfIncrementOne export = new BackupOfIncrementOne(db.Table, new DateTime(2024, 1, 10, 8, 0, 0, 500));
                export.AliasManager = new AliasManage();

                Assert.Equal(1, export.BeginExport(db.Config));
                Assert.Equal(new List<string> { "O2" }, ExportedIds(db.Config.BackupTempDirectory));
            }
        }

        [Fact]
        public void FullBackup_ZipHoldsEveryRowOfTheTable()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.Config.BackupNameFormat = NameFormats.Account;
                db.Config.SoftwareAccount = "acc";
                RunConfig.MainAppConfig = db.Config;
                RunConfig.SaveDirectory = db.Folder + Path.DirectorySeparatorChar;
                // The file name as FrmDataBackup makes it for a local backup.
                string localPath = FileManage.Instance.CreateBackupFileName(BackupTypes.Sql);
                Directory.CreateDirectory(db.Config.BackupTempDirectory);
                int count = new FullRun().Run(db.Config, db.Table, new AliasManage());
                string zip = FileManage.Instance.CompressBackupData(BackupTypes.FullBackup, localPath);
                Directory.Delete(db.Config.BackupTempDirectory, true);
                FileManage.Instance.UnCompressBackupFile(zip);

                Assert.Matches(@"^acc_\d{14}_01\.zip$", Path.GetFileName(zip));
                Assert.True(File.Exists(zip));
                Assert.Equal(3, count);
                Assert.Equal(new List<string> { "O1", "O2", "O3" }, ExportedIds(db.Config.RecoveryTempDirectory));
            }
        }

        [Fact]
        public void CoverRecovery_WipesTheTableAndRestoresTheBackedUpRows()
        {
            using (BizDatabase db = new BizDatabase())
            {
                string before = db.Rows();
                string zip = BackupWithValidAlias(db);
                db.Exec("DELETE FROM orders WHERE order_id <> 'O1'");
                db.Exec("INSERT INTO orders VALUES ('O9', 'added', '2024-04-01 08:00:00')");
                MAliasMapping mapping = Unpack(db, zip);

                int count = new CoverRun().Run(db.Config, db.Table, mapping);

                Assert.Equal(3, count);
                Assert.Equal(before, db.Rows());
            }
        }

        /// <summary>
        /// A second restore in the same run reads its backup with that backup's own columns: a column
        /// added to the table since the first backup is restored, not dropped.
        /// </summary>
        [Fact]
        public void CoverRecovery_OfANewerBackupKeepsTheColumnAddedSince()
        {
            using (BizDatabase db = new BizDatabase())
            {
                new CoverRun().Run(db.Config, db.Table, Unpack(db, BackupWithValidAlias(db)));
                // The flows clear their temp folders when they end.
                Directory.Delete(db.Config.BackupTempDirectory, true);
                Directory.Delete(db.Config.RecoveryTempDirectory, true);
                db.Exec("ALTER TABLE orders ADD COLUMN note TEXT");
                db.Exec("UPDATE orders SET note = 'kept'");
                MAliasMapping mapping = Unpack(db, BackupWithValidAlias(db));

                new CoverRun().Run(db.Config, db.Table, mapping);

                Assert.Equal("kept", db.Config.DbHelper.GetDataTable("SELECT note FROM orders WHERE order_id = 'O1'").Rows[0][0]);
            }
        }

        [Fact]
        public void IntelligentRecovery_MergesByPrimaryKeyAndBusinessDate()
        {
            using (BizDatabase db = new BizDatabase())
            {
                string zip = BackupWithValidAlias(db);
                db.Exec("UPDATE orders SET title = 'newer', biz_date = '2024-05-01 08:00:00' WHERE order_id = 'O1'");
                db.Exec("DELETE FROM orders WHERE order_id = 'O2'");
                db.Exec("UPDATE orders SET title = 'older', biz_date = '2024-01-01 08:00:00' WHERE order_id = 'O3'");
                db.Exec("INSERT INTO orders VALUES ('O4', 'added', '2024-04-01 08:00:00')");
                MAliasMapping mapping = Unpack(db, zip);
                MRecoveryConfig recovery = new MRecoveryConfig();
                recovery.DateRange = DateRanges.All;
                JudgeRecoveryByFull merge = new JudgeRecoveryByFull();
                merge.RecoveryConfig = recovery;
                merge.AliasManager = new AliasManage();
                merge.AliasCollection = new List<MAliasMapping> { mapping };
                merge.BackupRecord = new MBackupRecord();

                merge.RecoveryTableData(db.Config, db.Table, mapping);

                // O1 is newer locally and stays; O2 comes back; O3 is older locally and is replaced;
                // O4, added since, stays.
                Assert.Equal("O1:newer:2024-05-01 08:00:00;O2:second:2024-02-10 08:00:00;"
                    + "O3:third:2024-03-10 08:00:00;O4:added:2024-04-01 08:00:00;", db.Rows());
            }
        }

        /// <summary>
        /// A server increment reports the deletions not yet uploaded (BackupAbstract.Start) and, once the
        /// package is uploaded, clears them from the business database (BackupFlowManage.UploadBackupFile).
        /// </summary>
        [Fact]
        public void IncrementDeletions_AreReportedThenClearedOnceUploaded()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.Exec("CREATE TABLE delete_temp (temp_id TEXT NOT NULL PRIMARY KEY, data_table TEXT, data_id TEXT, "
                    + "delete_date DATETIME, is_upload INT)");
                db.Exec("INSERT INTO delete_temp VALUES ('D1', 'orders', 'O7', '2024-03-01 08:00:00', 0)");
                db.Exec("INSERT INTO delete_temp VALUES ('D2', 'orders', 'O8', '2024-03-02 08:00:00', 1)");

                Assert.Equal(1, db.Config.DeleteManager.CreateDeleteReport());
                new FullRun().ClearDeleteData(BackupTypes.IncrementBackup, new List<MBizConfig> { db.Config });

                Assert.Equal("D2", db.Config.DbHelper.GetObject("SELECT group_concat(temp_id) FROM delete_temp"));
            }
        }

        /// <summary>Runs BackupOfFull's export of one table, as BackupAbstract.Start does for each.</summary>
        internal class FullRun : BackupOfFull
        {
            public int Run(MBizConfig config, MBizTable table, AliasManage aliases)
            {
                return ExportBizData(config, table, aliases);
            }
        }

        /// <summary>Runs CoverRecovery's restore of one table, as RecoveryAbstract.Start does for each.</summary>
        internal class CoverRun : CoverRecovery
        {
            public int Run(MBizConfig config, MBizTable table, MAliasMapping mapping)
            {
                return RecoveryTableData(config, table, mapping, new MBackupRecord());
            }
        }
    }
}
