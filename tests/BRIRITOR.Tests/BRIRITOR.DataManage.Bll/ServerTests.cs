/*
 * Runs one server backup through its whole life against the stub center that the shared "center"
 * fixture starts. A local backup of the test database is uploaded and found again in the server
 * list by file name, then downloaded and compared byte for byte. It is then unpacked and restored
 * into an emptied table, and finally deleted and checked gone. Each step uses the MBackupFile the
 * list returned or the file the download wrote, so the order matters.
 */
using System;
using System.IO;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.DataManage.Bll.Recovery;
using BRIRITOR.DataManage.Model;
using BRIRITOR.Tests.P006;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The server steps of 005 against the replacement center (stubs/CenterServer, started by 006's
    /// fixture): the upload of a backup, the list of stored backups, the download and the delete.
    /// </summary>
    [Collection("center")]
    public class ServerTests
    {
        private readonly CenterServerFixture m_Center;

        public ServerTests(CenterServerFixture center)
        {
            m_Center = center;
        }

        [Fact]
        public void ServerBackup_IsListedDownloadedRestoredAndDeleted()
        {
            using (BizDatabase db = new BizDatabase())
            {
                // Sets the account settings on the test database's configuration and on RunConfig,
                // which the server calls below run with.
                ServerJobsTests.UseCenter(db, m_Center.BaseUrl);
                string zip = BackupRecoveryTests.BackupWithValidAlias(db);
                MBackupConfig backup = new MBackupConfig();
                backup.IsAllApp = true;

                new DataUploadManage().BackupUpload(backup, zip);
                // Only the entry named like the uploaded zip is taken, so other backups held by
                // the stub center do not disturb the test.
                MBackupFile stored = new DownloadManage().GetBackupFileList(0, true).Items
                    .Find(item => item.FileName == Path.GetFileName(zip));
                Assert.NotNull(stored);

                new DownloadManage().DownloadBackupFile(stored);
                // Equal bytes show the download wrote exactly the uploaded zip to stored.FilePath,
                // which the restore below reads.
                Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(stored.FilePath));

                // The orders table is emptied first, so the 3 rows the cover run reports can only
                // come back from the downloaded backup.
                db.Exec("DELETE FROM orders");
                FileManage.Instance.UnCompressBackupFile(stored.FilePath);
                MAliasMapping mapping = new ConfigFileManage().ReadAliasCollection(db.Config).Find(m => m.TableName == "orders");
                Assert.Equal(3, new BackupRecoveryTests.CoverRun().Run(db.Config, db.Table, mapping));

                new SpaceManage().DeleteBackupFile(stored);
                // A fresh list query must no longer contain the deleted entry's PhysicsId.
                Assert.DoesNotContain(new DownloadManage().GetBackupFileList(0, true).Items, item => item.PhysicsId == stored.PhysicsId);
            }
        }
    }
}
