using BRIRITOR.DataManage.Bll;
using BRIRITOR.DataManage.Model;
using Xunit;

namespace BRIRITOR.Tests.P005
{
    /// <summary>
    /// The settings of FrmSetting, kept in Sys_L_Params of the business database through BLocalParamsManage.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// What FrmSetting shows, writes on OK (IsOnlyAdmin as SR.YesString / SR.NoString) and shows again,
        /// and what the start reads of IsOnlyAdmin to refuse a non-admin user.
        /// </summary>
        [Fact]
        public void Settings_AreSavedAndReadBack()
        {
            using (BizDatabase db = new BizDatabase())
            {
                db.UseAsBusinessConnection();
                BLocalParamsManage manage = new BLocalParamsManage();
                // The defaults a first opening shows.
                MConfigInfo config = manage.GetConfigInfo();
                Assert.Equal(new[] { 7, 1, 7, 30 }, new[] { config.FullDays.GetIntValue(),
                    config.IncrementDays.GetIntValue(), manage.GetAutoBackupCount(), manage.GetMaxLogDays() });
                Assert.True(manage.IsOnlyAdminUsing());

                config.FullDays.ParamsValue = "10";
                config.IncrementDays.ParamsValue = "3";
                config.IsOnlyAdmin.ParamsValue = SR.NoString;
                manage.UpdateConfigInfo(config);
                manage.UpdateAutoBackupCount(5);
                manage.UpdateMaxLogDays(60);

                BLocalParamsManage reopened = new BLocalParamsManage();
                MConfigInfo again = reopened.GetConfigInfo();
                Assert.Equal(new[] { 10, 3, 5, 60 }, new[] { again.FullDays.GetIntValue(),
                    again.IncrementDays.GetIntValue(), reopened.GetAutoBackupCount(), reopened.GetMaxLogDays() });
                Assert.Equal(SR.NoString, again.IsOnlyAdmin.ParamsValue);
                Assert.False(reopened.IsOnlyAdminUsing());

                again.IsOnlyAdmin.ParamsValue = SR.YesString;
                reopened.UpdateConfigInfo(again);
                Assert.True(new BLocalParamsManage().IsOnlyAdminUsing());
            }
        }
    }
}
