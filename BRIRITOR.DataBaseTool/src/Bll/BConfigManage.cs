/*
 * Reads and writes the database connection settings in a configuration file under the application
 * path. Depending on a parameter, it also copies them under a registry root. Reading and file
 * saving both take the file name and the RC4 key from ParamsConfig, so a value saved with one key
 * reads back correctly only while that key stays the same. SaveConnectInfo writes the whole file
 * first: the four core entries, then every extra entry from ConfigEntityHelper after
 * InternalParamsDeal has processed it. Only after that does it decide whether to repeat the same
 * writes in the registry.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.Config;

namespace BRIRITOR.DataBaseTool.Bll
{
	using Common;
	using Model;
	using BRIRITOR.Common;
	using BRIRITOR.Common.DBUtility;
	using BRIRITOR.Common.Security;
	using static DataAccess;

    /// <summary>
    /// 配置文件管理类
    /// </summary>
    internal class BConfigManage
    {
        /// <summary>
        /// RC4
        /// </summary>
        private static RC4 m_Rc4Instance;

        /// <summary>
        /// RC4
        /// </summary>
        private static RC4 Rc4Instance
        {
            get
            {
                // The instance is static and created on first use, so every BConfigManage shares
                // one RC4 object for encrypting and decrypting.
                if (m_Rc4Instance == null)
                    m_Rc4Instance = new RC4();

                return m_Rc4Instance;
            }
        }

        /// <summary>
        /// 读取配置项
        /// </summary>
        /// <param name="myName">配置名称</param>
        public string ReadConfigValue(ConfigNames myName)
        {
            // The file is opened again on every call. The entry key is the enum member's name, so
            // renaming a ConfigNames member changes which entry is read.
            string strFileName = ParamsConfig.GetParameterValue(ParameterNames.ConnectConfigFileName);
            ConfigManage config = new ConfigManage(ParamsConfig.AppPath + strFileName);
            return config.GetConfiguration(myName.ToString());
        }

        /// <summary>
        /// 读取连接信息
        /// </summary>
        public MConnectInfo ReadConnectInfo()
        {
            string strFilePath = ParamsConfig.AppPath + ParamsConfig.GetParameterValue(ParameterNames.ConnectConfigFileName);
            string strPassword = ParamsConfig.GetParameterValue(ParameterNames.ConfigEncryptionKey);

            ConfigManage config = new ConfigManage(strFilePath);

            MConnectInfo myConnectInfo = new MConnectInfo();

            // A missing or empty entry leaves IsCustom at its default. Convert.ToBoolean throws
            // FormatException for any text other than true or false, in any letter case.
            string strValue = config.GetConfiguration(ConfigNames.IsCustom.ToString());            
            if (!string.IsNullOrEmpty(strValue))
                myConnectInfo.IsCustom = Convert.ToBoolean(strValue);

            strValue = config.GetConfiguration(ConfigNames.DbConnect.ToString());            
            // The value is decrypted with the current key parameter. Text saved under a different
            // key will not decrypt to the original connection string.
            if (!string.IsNullOrEmpty(strValue))
                myConnectInfo.ConnectString = Rc4Instance.Decrypt(strValue, strPassword);

            strValue = config.GetConfiguration(ConfigNames.DbType.ToString());
            // A missing DbType gives the enum's zero value. Otherwise the stored name, as written
            // by SaveConnectInfoByFile, is converted back by SwitchObject.
            if (string.IsNullOrEmpty(strValue))
                myConnectInfo.DbType = default(DatabaseTypes);
            else
                myConnectInfo.DbType = SwitchObject.SwitchToDataStorage(strValue);

            return myConnectInfo;
        }        

        /// <summary>
        /// 保存连接信息
        /// </summary>
        /// <param name="myConfig">连接信息</param>
        public void SaveConnectInfo(MConnectInfo myConfig)
        {
            // The null check runs before anything is written, so a null argument leaves both the
            // file and the registry untouched.
            if (myConfig == null)
                throw new DBToolException(ResourceStrings.StringTable.e8Z2cyNK3(3684), ExceptionType.ParameterError);

            this.SaveConnectInfoByFile(myConfig);

            // Mode 0 writes the file only. Mode 2 also writes the registry, but only for
            // SqlServer. Any other value, for example 1, writes the registry for every database
            // type.
            int intRegeditMode = ParamsConfig.GetParameterValueOfInt(ParameterNames.RegeditConfigMode);
            //跳过
            if (intRegeditMode == 0)
                return;

            //只保存SQL SERVER类型
            if ((intRegeditMode == 2) &&
                (myConfig.DbType != DatabaseTypes.SqlServer))
                return;

            this.SaveConnectInfoByRegedit(myConfig);
        }

        /// <summary>
        /// 保存连接信息-文件
        /// </summary>
        private void SaveConnectInfoByFile(MConnectInfo myConfig)
        {
            string strFilePath = ParamsConfig.AppPath + ParamsConfig.GetParameterValue(ParameterNames.ConnectConfigFileName);
            string strPassword = ParamsConfig.GetParameterValue(ParameterNames.ConfigEncryptionKey);

            ConfigManage config = new ConfigManage(strFilePath);
            // IsCustom is stored lowercased as true or false, which Convert.ToBoolean reads back
            // in ReadConnectInfo.
            config.SetConfiguration(ConfigNames.IsCustom.ToString(), myConfig.IsCustom.ToString().ToLower());

            string strConn = Rc4Instance.Encrypt(myConfig.ConnectString, strPassword);
            config.SetConfiguration(ConfigNames.DbConnect.ToString(), strConn);

            config.SetConfiguration(ConfigNames.DbType.ToString(), myConfig.DbType.ToString());
            // IsServer comes from ParamsConfig, not from the argument. BDataBaseDetach reads it
            // back through ReadConfigValue.
            config.SetConfiguration(ConfigNames.IsServer.ToString(), ParamsConfig.IsServer.ToString());

            // With no extra entries, the file keeps only the four core entries written above.
            List<MExtendConfig> localList = ConfigEntityHelper.GetList<MExtendConfig>(string.Empty,
                false, false);
            if ((localList == null) || (localList.Count == 0))
                return;

            foreach (MExtendConfig localConfig in localList)
            {
                // The result is also stored back into the loaded model, so after the loop each
                // model holds the substituted and possibly encrypted value.
                localConfig.ConfigValue = this.InternalParamsDeal(localConfig, strPassword);
                config.SetConfiguration(localConfig.ConfigName, localConfig.ConfigValue);
            }
        }

        /// <summary>
        /// 保存连接信息-注册表
        /// </summary>
        private void SaveConnectInfoByRegedit(MConnectInfo myConfig)
        {
            string strRootName = ParamsConfig.GetParameterValue(ParameterNames.ConnectConfigRootName);
            string strPassword = ParamsConfig.GetParameterValue(ParameterNames.ConfigEncryptionKey);
            RegisterManage config = new RegisterManage(strRootName);
            
            // The registry copy uses the same names and encodings as the file, including the RC4
            // key.
            config.SetKeyValue(ConfigNames.IsCustom.ToString(), myConfig.IsCustom.ToString().ToLower());

            string strConn = Rc4Instance.Encrypt(myConfig.ConnectString, strPassword);
            config.SetKeyValue(ConfigNames.DbConnect.ToString(), strConn);

            config.SetKeyValue(ConfigNames.DbType.ToString(), myConfig.DbType.ToString());            
            config.SetKeyValue(ConfigNames.IsServer.ToString(), ParamsConfig.IsServer.ToString());

            List<MExtendConfig> localList = ConfigEntityHelper.GetList<MExtendConfig>(string.Empty,
                false, false);
            if ((localList == null) || (localList.Count == 0))
                return;

            foreach (MExtendConfig localConfig in localList)
            {
                localConfig.ConfigValue = this.InternalParamsDeal(localConfig, strPassword);
                // Each extra entry is processed again here, so a date placeholder gets a fresh
                // value that can differ from the one written to the file.
                config.SetKeyValue(localConfig.ConfigName, localConfig.ConfigValue);
            }
        }

        /// <summary>
        /// 处理内部参数
        /// </summary>
        /// <param name="myModel">配置</param>
        private string InternalParamsDeal(MExtendConfig myModel, string myPassword)
        {
            // Only the two exact, case-sensitive placeholders are replaced; any other value passes
            // through unchanged. For example, the eight-character form gives year, month and day
            // digits with no separators.
            string strValue = myModel.ConfigValue;

            //时间类型，需要动态 获得
            switch (strValue)
            {
                case "<--DateTimeNow-->":
                    // DateTime.ToString() without a format uses the current culture, so the text
                    // depends on the machine's regional settings.
                    strValue = DateTime.Now.ToString();
                    break;

                case "<--DateTimeNow8-->":
                    strValue = DateTime.Now.ToString("yyyyMMdd");
                    break;
            }

            // Encryption happens after substitution, so the resolved date is encrypted rather than
            // the placeholder.
            if (myModel.IsEncryption)
                strValue = Rc4Instance.Encrypt(strValue, myPassword);

            return strValue;
        }
    }
}
