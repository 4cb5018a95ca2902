using System;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.DataManage.Model;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The automatic backup of a start by the business product (FrmMain.IsShowMainForm -> SlientBackup ->
    /// BackupFlowManage.AutoBackup -> BackupTypeManage.GetBackupType), as far as it runs before the last
    /// backup log is read: GetLastedBackupLog's condition is a hidden string, so the cycle choice from the
    /// log cannot be reached here.
    /// </summary>
    public class BackupAutoTests
    {
        [Fact]
        public void StartModeThatProgramSets_ReachesItsBackupType()
        {
            using (BizDatabase db = new BizDatabase())
            {
                StartModes before = RunConfig.StartMode;
                RunConfig.MainAppConfig = db.Config;
                // Without backup cycles a full backup is due at once, with no log read.
                db.Config.SupportBackupCycle = false;
                try
                {
                    DateTime startTime;
                    // What Program.SetStartConfig sets for OutterCVDLMode.
                    RunConfig.StartMode = StartModes.VisitCloud;
                    Assert.Equal(BackupTypes.FullBackup, new BackupTypeManage().GetBackupType(out startTime));

                    // A normal start makes no automatic backup.
                    RunConfig.StartMode = StartModes.Normal;
                    Assert.Equal(BackupTypes.None, new BackupTypeManage().GetBackupType(out startTime));
                }
                finally
                {
                    RunConfig.StartMode = before;
                }
            }
        }
    }
}
