using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.DataManage;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Bll.Properties;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The settings in Sys_L_Params of the business database, through BLocalParamsManage.
    /// </summary>
    public class LocalParamsTests
    {
        /// <summary>
        /// The one-hour recovery lock that RecoveryFlowManage takes around a recovery and that Ctrl+Alt+U
        /// ends: the "Recovery" row.
        /// </summary>
        [Fact]
        public void RecoveryLock_IsTakenByBeginRecoveryAndReleasedByEndRecovery()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.UseAsBusinessConnection();
                BLocalParamsManage manage = new BLocalParamsManage();

                MRunParam lockParams = manage.GetRecoveryParams();
                Assert.Equal(Constraint.PARAMS_UNLOCK, lockParams.ParamsValue);

                manage.BeginRecovery(lockParams);
                MRunParam locked = manage.GetRecoveryParams();
                Assert.NotEqual(Constraint.PARAMS_UNLOCK, locked.ParamsValue);
                Assert.True((DateTime.Now - locked.LockTime).TotalHours < 1);

                manage.EndRecovery(null);
                Assert.Equal(Constraint.PARAMS_UNLOCK, manage.GetRecoveryParams().ParamsValue);
            }
        }

        /// <summary>
        /// Start-up housekeeping (FileManage.ClearFile from BFlowManage.AfterInitialize): only the newest
        /// automatic backups, as many as the AutoBakFolderMaxCount setting says, stay in the save folder.
        /// </summary>
        [Fact]
        public void ClearFile_KeepsTheNewestAutomaticBackupsUpToTheSetCount()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.UseAsBusinessConnection();
                new BLocalParamsManage().UpdateAutoBackupCount(2);
                RunConfig.MainAppConfig = db.Config;
                RunConfig.SaveDirectory = db.Folder + Path.DirectorySeparatorChar;
                foreach (string stamp in new[] { "20240101080000", "20240301080000", "20240201080000", "20240401080000" })
                    File.WriteAllText(Path.Combine(db.Folder, BizDatabase.AppType + "_" + stamp + "_01.zip"), "");
                File.WriteAllText(Path.Combine(db.Folder, "Other_20240101080000_01.zip"), "");

                FileManage.Instance.ClearFile();

                List<string> left = new List<string>(Directory.GetFiles(db.Folder, "*.zip"));
                left = left.ConvertAll(Path.GetFileName);
                left.Sort();
                Assert.Equal(new List<string> { "Demo_20240301080000_01.zip", "Demo_20240401080000_01.zip", "Other_20240101080000_01.zip" }, left);
            }
        }
    }
}
