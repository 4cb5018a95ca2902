/*
 * Two tests of BUserSettingManage, each in its own temp run folder that holds a Common folder and
 * is deleted in finally. The first saves settings and reads them back field by field. The second
 * plants a cut-off settings file and expects defaults on reading and a rewritten, complete file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BRIRITOR.ClientUpdate.Bll;
using BRIRITOR.ClientUpdate.Model;
using Xunit;

namespace BRIRITOR.Tests.P008
{
    public class UserSettingTests
    {
        [Fact]
        public void SettingsSavedAreReadBack()
        {
            // A GUID keeps parallel or repeated runs from sharing a folder.
            string runDir = Path.Combine(Path.GetTempPath(), "briritor008-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(runDir, "Common"));
            try
            {
                var setting = new MUserSetting
                {
                    AutoUpgrade = true,
                    LogSaveMode = LogSaveModes.Quarter,
                    LogDeleteDate = new DateTime(2024, 5, 6, 7, 8, 9),
                    AppSetting = new List<MAppSetting>
                    {
                        new MAppSetting { AppType = "TestClient", NoUpgradeMode = NoUpgradeModes.Version, Version = "2.1.0.0" }
                    }
                };
                // Separate manager instances write and read, so the values come back through the
                // file rather than through state held by one instance.
                new BUserSettingManage(runDir).UpdateUserSetting(setting);

                MUserSetting read = new BUserSettingManage(runDir).ReadUserSetting();

                // The file location is part of what is tested: Common/UpgradeConfig.xml under the
                // run folder.
                Assert.True(File.Exists(Path.Combine(runDir, "Common", "UpgradeConfig.xml")));
                Assert.True(read.AutoUpgrade);
                Assert.Equal(LogSaveModes.Quarter, read.LogSaveMode);
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), read.LogDeleteDate);
                // Assert.Single checks there is exactly one app setting and returns it for the
                // field checks.
                MAppSetting app = Assert.Single(read.AppSetting);
                Assert.Equal("TestClient", app.AppType);
                Assert.Equal(NoUpgradeModes.Version, app.NoUpgradeMode);
                Assert.Equal("2.1.0.0", app.Version);
            }
            finally
            {
                // Runs even when an assert fails, so no temp folders are left.
                Directory.Delete(runDir, true);
            }
        }

        [Fact]
        public void MalformedSettingsFileGivesTheDefaultsAndIsRewritten()
        {
            string runDir = Path.Combine(Path.GetTempPath(), "briritor008-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(runDir, "Common"));
            try
            {
                // A file cut off while written.
                File.WriteAllText(Path.Combine(runDir, "Common", "UpgradeConfig.xml"), "<配置列表><自动升级>1</自动升级>");

                // The broken file sets the flag to 1, yet false comes back, so the partial content
                // is discarded for defaults rather than half-parsed.
                Assert.False(new BUserSettingManage(runDir).ReadUserSetting().AutoUpgrade);

                // The closing root tag shows the read replaced the broken file with a complete
                // document.
                Assert.Contains("</配置列表>", File.ReadAllText(Path.Combine(runDir, "Common", "UpgradeConfig.xml")));
            }
            finally
            {
                Directory.Delete(runDir, true);
            }
        }
    }
}
