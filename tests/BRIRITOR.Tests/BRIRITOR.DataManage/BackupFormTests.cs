/*
 * Opens the backup dialog on an STA thread through FormSteps and presses OK without changing
 * anything. It then checks the MBackupConfig the dialog builds: a local backup of all applications
 * over the last week, saved in the configured folder under a name in the account format. The test
 * owns a fresh temp folder and one RunConfig application entry, and removes both in the finally
 * block.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.BackupPanel;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using Xunit;
using static BRIRITOR.Tests.P010.FormSteps;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// The Backup button's dialog (FrmDataBackup), whose configuration UcExecuteProcess hands to FlowEntrance.
    /// </summary>
    public class BackupFormTests
    {
        [Fact]
        public void BackupDialog_DefaultIsALocalBackupOfTheLastWeekOfAllApplications()
        {
            // Ends in the separator so it can be compared with the directory of LocalBackupPath
            // below.
            string folder = Path.Combine(Path.GetTempPath(), "p010b_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            MBizConfig config = new MBizConfig();
            config.AppType = "P010";
            config.AppTitle = "P010";
            config.SoftwareAccount = "acc";
            // With the Account format, the expected name is the account, a 14-digit timestamp and
            // _01, as the pattern below checks.
            config.BackupNameFormat = NameFormats.Account;
            RunConfig.MainAppConfig = config;
            RunConfig.AppCollection[config.AppType] = config;
            RunConfig.SaveDirectory = folder;
            try
            {
                MBackupConfig backup = null;
                OnUiThread(() =>
                {
                    FrmDataBackup form = new FrmDataBackup();
                    form.Show();
                    Application.DoEvents();
                    // Invokes the private OK handler directly; a message box it showed would be
                    // closed and fail OnUiThread.
                    Click(form, "t_btn_Enter_Click");
                    backup = form.BackupConfig;
                });

                Assert.Equal(DateRanges.Week, backup.DateRange);
                // 6.99 to 7.01 days accepts a span of seven days within about 14 minutes either
                // way.
                Assert.InRange((backup.EndTime - backup.StartTime).TotalDays, 6.99, 7.01);
                Assert.True(backup.IsAllApp && !backup.IsRemoteBackup);
                Assert.Matches(@"^acc_\d{14}_01\.zip$", Path.GetFileName(backup.LocalBackupPath));
                Assert.Equal(folder, Path.GetDirectoryName(backup.LocalBackupPath) + Path.DirectorySeparatorChar);
            }
            finally
            {
                RunConfig.AppCollection.Remove(config.AppType);
                Directory.Delete(folder, true);
            }
        }
    }
}
