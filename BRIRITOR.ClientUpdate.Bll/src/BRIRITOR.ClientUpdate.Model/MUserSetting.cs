/*
 * User-level settings: the auto-upgrade flag, log keeping mode and delete date, and the
 * per-application entries; AppSetting starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 用户设置(Common/UpgradeConfig.xml)
    /// </summary>
    [Serializable]
    public class MUserSetting
    {
        public bool AutoUpgrade { get; set; }

        public LogSaveModes LogSaveMode { get; set; }

        public DateTime LogDeleteDate { get; set; }

        public List<MAppSetting> AppSetting { get; set; } = new List<MAppSetting>();

        /// <summary>
        /// 获取应用程序设为"不再提示"的版本,没有时为空串
        /// </summary>
        public string GetNoUpgradeVersion(string appType)
        {
            // The first matching entry wins when several match. AppType is compared with ordinal,
            // case-sensitive ==, so "Main" does not match "main".
            MAppSetting mySetting = AppSetting.Find(myItem => myItem.AppType == appType && myItem.NoUpgradeMode == NoUpgradeModes.Version);
            // No match gives an empty string; a match returns its Version as stored, even when
            // that is null.
            if (mySetting == null) return string.Empty;
            return mySetting.Version;
        }
    }
}
