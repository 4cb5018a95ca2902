using System;
using System.IO;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.FlowManage;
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
                // The software definition as the start flow leaves it (FrameRunConfig.InitSoftware, which
                // also reads the installed program's version and connection).
                typeof(FrameRunConfig).GetProperty("SoftwareDefine").SetValue(null, new MSoftwareDefine { AppType = BizDatabase.AppType });
                db.Config.Url = m_Center.BaseUrl;
                db.Config.AuthUserName = "tester";
                db.Config.AuthUserPw = "secret";
                db.Config.CAAppType = "Backup";
                db.Config.AuthBizId = "E1";
                db.Config.SoftwareAccount = "acc";
                RunConfig.MainAppConfig = db.Config;
                RunConfig.AppCollection[BizDatabase.AppType] = db.Config;
                string zip = BackupRecoveryTests.BackupWithValidAlias(db);
                MBackupConfig backup = new MBackupConfig();
                backup.IsAllApp = true;

                new DataUploadManage().BackupUpload(backup, zip);
                MBackupFile stored = new DownloadManage().GetBackupFileList(0, true).Items
                    .Find(item => item.FileName == Path.GetFileName(zip));
                Assert.NotNull(stored);

                new DownloadManage().DownloadBackupFile(stored);
                Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(stored.FilePath));

                db.Exec("DELETE FROM orders");
                FileManage.Instance.UnCompressBackupFile(stored.FilePath);
                MAliasMapping mapping = new ConfigFileManage().ReadAliasCollection(db.Config).Find(m => m.TableName == "orders");
                Assert.Equal(3, new BackupRecoveryTests.CoverRun().Run(db.Config, db.Table, mapping));

                new SpaceManage().DeleteBackupFile(stored);
                Assert.DoesNotContain(new DownloadManage().GetBackupFileList(0, true).Items, item => item.PhysicsId == stored.PhysicsId);
            }
        }
    }
}
