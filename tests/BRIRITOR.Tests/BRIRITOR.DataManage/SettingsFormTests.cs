using System;
using System.IO;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Check;
using BRIRITOR.DataManage;
using BRIRITOR.DataManage.Bll;
using Xunit;
using static BRIRITOR.Tests.P010.FormSteps;

namespace BRIRITOR.Tests.P010
{
    /// <summary>
    /// FrmSetting (menu "系统设置") over a business database with its Sys_L_Params and a settings database, as
    /// BFlowManage sets them up: the settings shown, changed, saved with OK and shown again on reopening.
    /// </summary>
    public class SettingsFormTests
    {
        [Fact]
        public void Settings_AreSavedAndShownAgain_AndAdminOnlyIsWhatTheStartReads()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p010s_" + Guid.NewGuid().ToString("N"));
            string saveFolder = Path.Combine(folder, "save") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(saveFolder);
            try
            {
                string biz = "Data Source=" + Path.Combine(folder, "biz.db");
                DataHelperFactory.GetDataHelper(DatabaseTypes.SQLite, biz).ExecuteCommand(
                    "CREATE TABLE Sys_L_Params (Params_Id TEXT NOT NULL PRIMARY KEY, Params_Value TEXT, Lock_Time DATETIME)");
                MClientConnect connect = new MClientConnect();
                connect.DbType = DatabaseTypes.SQLite;
                connect.DbConnectString = biz;
                DataAccess.InitConfig(connect, null);
                MBizConfig config = new MBizConfig();
                config.AppType = "Demo";
                config.SupportBackupCycle = true;
                config.SupportRemoteBackup = true;
                config.ConfigDbEntityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite,
                    "Data Source=" + Path.Combine(folder, "BackupConfig.db"));
                // Makes the settings tables, then stops at the hidden id of the version row.
                Record.Exception(() => config.GetConfigVersion());
                // The save folder, stored under the name GetLocalSaveDirectory reads (a hidden string); without
                // one the default folder is made from the Windows system folder, which Mono on Linux has not.
                config.ConfigDbEntityHelper.DbHelper.ExecuteCommand(string.Format(
                    "INSERT INTO Sys_L_Params (Params_Id, Params_Value) VALUES ('{0}', '{1}')", DataResourceInfo.Text(2672), folder));
                RunConfig.MainAppConfig = config;
                RunConfig.IsAdminAccount = true;

                OnUiThread(() =>
                {
                    FrmSetting form = Open();
                    Assert.Equal(new object[] { 7m, 1m, 7m, 30m, true }, Values(form));
                    Set(form, "t_nud_Full", "Value", 10m);
                    Set(form, "t_nud_Increment", "Value", 3m);
                    Set(form, "t_nud_FileCount", "Value", 5m);
                    Set(form, "t_nud_LogDays", "Value", 60m);
                    Set(form, "t_ckb_Admin", "Checked", false);
                    Set(form, "t_txt_LocalDirectory", "Text", saveFolder);
                    Click(form, "t_btn_Enter_Click");
                    Assert.False(form.Visible);
                    Assert.False(new BLocalParamsManage().IsOnlyAdminUsing());

                    // Reopened by a user who is no administrator: the saved values, read-only.
                    RunConfig.IsAdminAccount = false;
                    form = Open();
                    Assert.Equal(new object[] { 10m, 3m, 5m, 60m, false }, Values(form));
                    Assert.Equal(saveFolder, Get(form, "t_txt_LocalDirectory", "Text"));
                    Assert.False((bool)Get(form, "t_ckb_Admin", "Enabled") || (bool)Get(form, "t_gb_AutoBackup", "Enabled"));
                    form.Close();

                    RunConfig.IsAdminAccount = true;
                    form = Open();
                    Set(form, "t_ckb_Admin", "Checked", true);
                    Click(form, "t_btn_Enter_Click");
                });

                // What BFlowManage.JudgeLoginUser reads to refuse a start by a user who is no administrator.
                Assert.True(new BLocalParamsManage().IsOnlyAdminUsing());
                Assert.Equal(saveFolder, RunConfig.SaveDirectory);
            }
            finally
            {
                RunConfig.IsAdminAccount = false;
                Directory.Delete(folder, true);
            }
        }

        private static FrmSetting Open()
        {
            FrmSetting form = new FrmSetting();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Full days, increment days, kept automatic backups, log days, admin only.</summary>
        private static object[] Values(FrmSetting form)
        {
            return new object[] { Get(form, "t_nud_Full", "Value"), Get(form, "t_nud_Increment", "Value"),
                Get(form, "t_nud_FileCount", "Value"), Get(form, "t_nud_LogDays", "Value"), Get(form, "t_ckb_Admin", "Checked") };
        }
    }
}
