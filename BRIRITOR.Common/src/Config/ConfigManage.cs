/*
 * Reads and writes appSettings entries in two ways. The static methods act on the running
 * application's own config file. An instance opens a named config file once and keeps its
 * Configuration object and appSettings section in fields, which every later read and write uses.
 * Instance reads return an empty string for an absent key, and instance writes add the key when it
 * is missing and save the file at once.
 */
using BRIRITOR.Common.Properties;
using System;
using System.Configuration;

namespace BRIRITOR.Common.Config
{
    /// <summary>
    /// app.config配置文件管理操作类
    /// </summary>
    public class ConfigManage
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fileName"></param>
        public ConfigManage(string fileName)
        {

            if (string.IsNullOrEmpty(fileName))
                throw new ConfigException(ExceptionType.ArgumentNull, "fileName");
            // Setting ExeConfigFilename lets the given path be opened as if it were an exe config,
            // so the appSettings of any file can be edited; both fields set here are used by every
            // instance method.
            var configMap = new ExeConfigurationFileMap();
            configMap.ExeConfigFilename = fileName;
            m_ConfigObject = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
            if (m_ConfigObject == null)
                throw new Exception(string.Format(Resources.Config_001, fileName));
            m_AppSettingsSection = m_ConfigObject.Sections["appSettings"] as AppSettingsSection;
            if (m_AppSettingsSection == null)
                throw new Exception(Resources.Config_002);
        }

        /// <summary>
        /// 获取本地配置信息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetLocalConfiguration(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// 配置本地配置文件信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetLocalConfiguration(string key, string value)
        {
            // Opens the running exe's own config for writing; the key must already be present in
            // appSettings, because this method only changes existing entries and never adds one.
            var configObj = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            configObj.AppSettings.Settings[key].Value = value;
            configObj.Save(ConfigurationSaveMode.Modified);
            // Refreshing drops the cached section, so a later GetLocalConfiguration call reads the
            // saved value instead of the old one.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 读取key的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetConfiguration(string key)
        {
            // Checking first means a missing key yields string.Empty instead of indexing an entry
            // that is not there.
            var bExist = JudgeKeyExist(key);
            if (!bExist)
                return string.Empty;
            string value = this.m_AppSettingsSection.Settings[key].Value;
            return value;
        }

        /// <summary>
        /// 写入key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetConfiguration(string key, string value)
        {
            var bExist = JudgeKeyExist(key);
            if (bExist)
                this.m_AppSettingsSection.Settings[key].Value = value;
            else
                this.m_AppSettingsSection.Settings.Add(key, value);
            // Each call saves the file, so setting several keys writes the file once per key.
            this.m_ConfigObject.Save();
        }

        /// <summary>
        /// 判定一个key是否存在values
        /// </summary>
        /// <param name="key">要判断的key</param>
        /// <returns></returns>
        private bool JudgeKeyExist(string key)
        {
            // Linear scan using ordinal == comparison; an empty section gives false.
            string[] allKeys = this.m_AppSettingsSection.Settings.AllKeys;
            bool bExist = false;
            for (int i = 0; i < allKeys.Length; i++)
            {
                if (allKeys[i] == key)
                {
                    bExist = true;
                    break;
                }
            }
            return bExist;
        }

        private Configuration m_ConfigObject;
        private AppSettingsSection m_AppSettingsSection;
    }
}
