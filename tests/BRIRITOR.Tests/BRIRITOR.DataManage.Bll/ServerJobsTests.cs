using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary;
using BRIRITOR.Tests.P006;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The server jobs as FrmRemoteFile and FrmSpaceManage call them through FlowEntrance, against
    /// the replacement center (stubs/CenterServer, started by 006's fixture) and with no center.
    /// </summary>
    [Collection("center")]
    public class ServerJobsTests
    {
        private readonly CenterServerFixture m_Center;

        public ServerJobsTests(CenterServerFixture center)
        {
            m_Center = center;
        }

        /// <summary>The account settings of a server backup, as BFlowManage takes them from the business product.</summary>
        internal static void UseCenter(BizDatabase db, string url)
        {
            typeof(FrameRunConfig).GetProperty("SoftwareDefine").SetValue(null, new MSoftwareDefine { AppType = BizDatabase.AppType });
            db.Config.Url = url;
            db.Config.AuthUserName = "tester";
            db.Config.AuthUserPw = "secret";
            db.Config.CAAppType = "Backup";
            db.Config.AuthBizId = "E1";
            db.Config.SoftwareAccount = "acc";
            RunConfig.MainAppConfig = db.Config;
            RunConfig.AppCollection[BizDatabase.AppType] = db.Config;
        }

        /// <summary>
        /// An uploaded full backup is listed by FrmRemoteFile's query as a full package with its
        /// size and application, so the server recovery takes it (it refuses a chain that does not
        /// end in a full package, H_022) and FrmSpaceManage's list (manual backups only) shows it.
        /// </summary>
        [Fact]
        public void UploadedBackup_IsListedAsAFullPackageOfItsApplication()
        {
            using (BizDatabase db = new BizDatabase())
            {
                UseCenter(db, m_Center.BaseUrl);
                string zip = BackupRecoveryTests.BackupWithValidAlias(db);
                new DataUploadManage().BackupUpload(new MBackupConfig { IsAllApp = true }, zip);
                FlowEntrance flow = new FlowEntrance();

                MBackupFile listed = flow.GetBackupFileList(0).Items.Find(item => item.FileName == Path.GetFileName(zip));
                Assert.NotNull(listed);
                Assert.True(listed.IsFullPackage);
                Assert.False(listed.IsAutoBackup);
                Assert.Equal(new FileInfo(zip).Length, listed.FileSize);
                Assert.StartsWith(BizDatabase.AppType, listed.AppTitles);
                Assert.Contains(flow.GetHandBackFiles(0, false).Items, item => item.PhysicsId == listed.PhysicsId);

                flow.DeleteBackupFiles(new List<MBackupFile> { listed });
            }
        }
    }

    /// <summary>With the center stopped, the server jobs fail at once with the communication error.</summary>
    public class ServerStoppedTests
    {
        /// <summary>
        /// The list (FrmRemoteFile, FrmSpaceManage), the delete and the download of a server recovery
        /// each throw a CommException of type Comm (a CenterException for the download) without
        /// waiting, which the forms show; the space text reports the failure instead of throwing.
        /// </summary>
        [Fact]
        public void StoppedCenter_IsReportedAsAConnectionFailure()
        {
            using (BizDatabase db = new BizDatabase())
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                ServerJobsTests.UseCenter(db, "http://127.0.0.1:" + port + "/center");
                FlowEntrance flow = new FlowEntrance();
                MBackupFile file = new MBackupFile { PhysicsId = "P1", FileName = "acc_20240101080000_01.zip" };
                DateTime start = DateTime.Now;

                foreach (Action call in new Action[] {
                    () => flow.GetBackupFileList(0),
                    () => flow.GetHandBackFiles(0, false),
                    () => flow.DeleteBackupFiles(new List<MBackupFile> { file }),
                    () => new BRIRITOR.DataManage.Bll.Recovery.DownloadManage().DownloadBackupFile(file) })
                {
                    CommException failed = Assert.IsAssignableFrom<CommException>(Record.Exception(call));
                    Assert.Equal(ExceptionTypes.Comm, failed.ExceptionType);
                }
                Assert.NotNull(new SpaceManage().GetAccountSpaceInfo());
                Assert.True((DateTime.Now - start).TotalSeconds < 10);
            }
        }
    }
}
