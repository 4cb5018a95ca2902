/*
 * Reads and writes per-user and system-wide settings kept as MRunConfig rows, each found by its
 * User_Sign and Config_Id pair. Values are stored through DataSecurity.GetEncryptValue with the
 * config ID and read back through GetDecryptValue with the same ID. System rows carry User_Sign
 * "SYSTEM", and user rows carry the current UserPersonalize.UserInfo.UserId. Reads insert a
 * missing row built from the caller's default, while updates skip a missing row and write nothing.
 * Bool settings are stored as the text "true" or "false", and InitUserConfig and the parameterless
 * UpdateUserConfig copy eight such flags between the table and UserLocalConfig.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.LocalConfig
{
	/// <summary>
	/// 运行配置管理程序；
	/// </summary>
	public class BRunConfigManage
	{
		#region 系统或用户配置读取和修改；
		
		#region 私有步骤；
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null passes through, and string.Format then writes it as an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds an unsaved row for the current user. The plain value is encrypted with the config
        /// ID, so that same ID must be passed to decrypt it. Saving is left to the caller.
        /// </summary>
        private MRunConfig CreateUserConfigObject(string configId, string myValue, int configType)
        {
            MRunConfig userConfig = new MRunConfig(true);
            userConfig.UUID = LocalCodeManage.CreateUUID();
            userConfig.ConfigId = configId;
            userConfig.ConfigType = configType;
            userConfig.ConfigValue = DataSecurity.GetEncryptValue(myValue, configId);
            userConfig.UserSign = UserPersonalize.UserInfo.UserId;
            return userConfig;
        }

        /// <summary>
        /// Looks up the current user's row for configId through myHelper, falling back to
        /// DataAccess.BizEntityHelper so that a caller inside a transaction can pass its own
        /// helper. When no row exists and autoCreated is true, it inserts a row holding
        /// myDefaultValue and configType and returns it; otherwise a missing row gives null.
        /// </summary>
        private MRunConfig ReadUserConfigObject(string configId, bool autoCreated, string myDefaultValue, int configType, EntityExecute myHelper = null)
        {
            // Both the user ID and the config ID are quote-escaped before they go into the
            // condition text.
            string condition = string.Format("User_Sign ='{0}' and Config_Id ='{1}' ", EscapeSqlValue(UserPersonalize.UserInfo.UserId), EscapeSqlValue(configId));
            if (myHelper == null)
            {
                myHelper = DataAccess.BizEntityHelper;
            }
            MRunConfig userConfig = myHelper.GetModelByCondition<MRunConfig>(condition, true, true);

            if (userConfig == null && autoCreated)
            {
                //自动创建配置记录；
                userConfig = CreateUserConfigObject(configId, myDefaultValue, configType);
                // The new row is written through the same helper used for the lookup, so inside a
                // transaction both steps run on it.
                myHelper.UpdateModel(userConfig); 
            }
            return userConfig;
        }

        /// <summary>
        /// 初始化用户配置；
        /// </summary>
        internal void InitUserConfig()
        {
            // Loads every row for the current user and sets the matching UserLocalConfig flag; a
            // flag whose row is missing keeps its current value.
            string condition = string.Format("User_Sign ='{0}' ", EscapeSqlValue(UserPersonalize.UserInfo.UserId));
            List<MRunConfig> configList = DataAccess.BizEntityHelper.GetList<MRunConfig>(condition, false, false);

            // A null list leaves all flags untouched.
            if (configList == null)
            {
                return;
            }
            foreach (MRunConfig runConfig in configList)
            {
                // Only the exact decrypted text "true" gives true; "True", "1" or an empty value
                // give false.
                bool runResult = DataSecurity.GetDecryptValue(runConfig.ConfigValue, runConfig.ConfigId) == "true" ? true : false;
                switch (runConfig.ConfigId)
                {
                    case "UsingLocalCode":
                        {
                            UserLocalConfig.UsingUserLocalCode = runResult;
                        }
                        break;
                    case "UsingUserEntering":
                        {
                            UserLocalConfig.UsingUserEntering = runResult;
                        }
                        break;
                    case "UsingUserSwitch":
                        {
                            UserLocalConfig.UsingUserSwitch = runResult;
                        }
                        break;
                    case "UsingUserMustInput":
                        {
                            UserLocalConfig.UsingUserMustInput = runResult;
                        }
                        break;
                    case "UsingUserRule":
                        {
                            UserLocalConfig.UsingUserRule = runResult;
                        }
                        break;
                    case "UsingUserBaseCode":
                        {
                            UserLocalConfig.UsingUserBaseCode = runResult;
                        }
                        break;
                    case "UsingUserBillTemplate":
                        {
                            UserLocalConfig.UsingUserBillTemplate = runResult;
                        }
                        break;
                    case "UsingUserPrint":
                        {
                            UserLocalConfig.UsingUserPrint = runResult;
                        }
                        break;
                    // Rows with any other config ID are ignored here.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 修改用户配置；
        /// </summary>
        internal void UpdateUserConfig()
        {
            // Writes all eight flags through one transactional helper so they are saved together.
            // Each call only modifies an existing row, and nothing here creates rows, so a flag
            // with no row yet is skipped. The IDs match those InitUserConfig reads, including
            // UsingLocalCode for UsingUserLocalCode, so a change to one list needs the same change
            // in the other.
            DataAccess.BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
                {
                    UpdateUserConfig("UsingLocalCode", UserLocalConfig.UsingUserLocalCode, myHelper);
                    UpdateUserConfig("UsingUserEntering", UserLocalConfig.UsingUserEntering, myHelper);
                    UpdateUserConfig("UsingUserSwitch", UserLocalConfig.UsingUserSwitch, myHelper);
                    UpdateUserConfig("UsingUserMustInput", UserLocalConfig.UsingUserMustInput, myHelper);
                    UpdateUserConfig("UsingUserRule", UserLocalConfig.UsingUserRule, myHelper);
                    UpdateUserConfig("UsingUserBaseCode", UserLocalConfig.UsingUserBaseCode, myHelper);
                    UpdateUserConfig("UsingUserBillTemplate", UserLocalConfig.UsingUserBillTemplate, myHelper);
                    UpdateUserConfig("UsingUserPrint", UserLocalConfig.UsingUserPrint, myHelper);
                });
        }
		#endregion
		/// <summary>
		/// 读取系统配置(NULL异常)；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="defValue">默认值</param>
		/// <returns></returns>
		public string ReadSystemConfig(string configId,string defValue)
		{
			// Both arguments must be non-empty; the default is required because a missing row is
			// created from it.
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			if (string.IsNullOrEmpty(defValue))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时DefaultValue为空" );
			} 
			// System rows are shared by all users and are found under the fixed User_Sign
			// "SYSTEM".
			string condition = string.Format("User_Sign ='{0}' and Config_Id ='{1}' " , "SYSTEM" , EscapeSqlValue(configId) );
			MRunConfig runConfig = DataAccess.BizEntityHelper.GetModelByCondition<MRunConfig>(condition , true , true );
			// The first read of an ID inserts a row with config type 0 holding the encrypted
			// default. Later reads return the stored value and ignore defValue.
			if (runConfig == null )
			{
				runConfig = new MRunConfig(true );
				runConfig.UUID = LocalCodeManage.CreateUUID();
				runConfig.ConfigId = configId ;
				runConfig.ConfigType = 0 ;
				runConfig.ConfigValue = DataSecurity.GetEncryptValue(defValue , configId );
                runConfig.UserSign = "SYSTEM";
				DataAccess.BizEntityHelper.UpdateModel(runConfig);
			}
			// Decrypts with the row's own ConfigId, the same ID the value was encrypted with on
			// insert or update.
			string result = DataSecurity.GetDecryptValue(runConfig.ConfigValue , runConfig.ConfigId );
			return result ;
		}
		/// <summary>
		/// 读取系统配置(bool型)；
		/// </summary>
		/// <param name="configId">配置值</param>
		/// <param name="defValue">默认值</param>
		/// <returns></returns>
		public bool ReadSystemConfig(string configId,bool defValue)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			// The default is stored as text. For example, defValue false on a missing row stores
			// "false", and any stored text other than exactly "true" reads back as false.
			string defValue_Temp = defValue==true?"true":"false" ;
			string result = this.ReadSystemConfig(configId , defValue_Temp );
			if (result == "true" )
			{
				return true ;
			}
			else
			{
				return false ;
			}
		}
		
		/// <summary>
		/// 读取用户配置(NULL异常)；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="defValue">默认值</param>
		/// <param name="configType">配置类型(1:系统配置；2:菜单配置；3:上次功能配置)</param>
		/// <returns></returns>
		public string ReadUserConfig(string configId,string defValue, int configType=2)
		{
            if (string.IsNullOrEmpty(configId))
            {
                throw new CysaRelException(ExceptionType.Warning, "读取系统设置时ConfigId为空");
            }
            if (string.IsNullOrEmpty(defValue))
            {
                throw new CysaRelException(ExceptionType.Warning, "读取系统设置时DefaultValue为空");
            }
            // Because autoCreated is true, runConfig is never null here: a missing row is inserted
            // from defValue with the given configType, which is 2 unless the caller passes another
            // value.
            MRunConfig runConfig = this.ReadUserConfigObject(configId, true, defValue, configType);
            string result = DataSecurity.GetDecryptValue(runConfig.ConfigValue, runConfig.ConfigId);
            return result;
		}
		/// <summary>
		/// 读取用户配置(bool型)；
		/// </summary>
		/// <param name="configId">配置值</param>
		/// <param name="defValue">默认值</param>
		/// <param name="configType">配置类型(1:系统配置；2:界面配置；3:上次功能配置)</param>
		/// <returns></returns>
		public bool ReadUserConfig(string configId,bool defValue, int configType=2)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			string defValue_Temp = defValue==true?"true":"false" ;
			// configType is passed on unchanged, so a row created from this bool default gets the
			// caller's type.
			string result = this.ReadUserConfig(configId , defValue_Temp , configType );
			if (result == "true" )
			{
				return true ;
			}
			else
			{
				return false ;
			}
		}
		
		/// <summary>
		/// 修改系统配置；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="configValue">新配置值</param>
		public void UpdateSystemConfig(string configId,string configValue)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			if (string.IsNullOrEmpty(configValue))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigValue为空" );
			}
			string condition = string.Format("User_Sign ='{0}' and Config_Id ='{1}' " , "SYSTEM" , EscapeSqlValue(configId) );
			MRunConfig runConfig = DataAccess.BizEntityHelper.GetModelByCondition<MRunConfig>(condition , true , true );
			// If the system row has never been read or created, the update returns without writing
			// anything.
			if (runConfig == null )
			{
				return;
			}
			// Only the ConfigValue column is written back, re-encrypted with the same config ID.
			runConfig.ConfigValue = DataSecurity.GetEncryptValue(configValue , configId );
			DataAccess.BizEntityHelper.ModifyModel(runConfig,"ConfigValue"  ); 
		}
		
		/// <summary>
		/// 修改系统配置；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="configValue">新配置值</param>
		public void UpdateSystemConfig(string configId,bool configValue)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			// Converts the flag to "true" or "false" so the bool read overloads see exactly the
			// text they compare against.
			string newConfigValue = configValue==true?"true":"false" ;
			this.UpdateSystemConfig(configId , newConfigValue );
		}
		
		/// <summary>
		/// 修改用户配置；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="configValue">新配置值</param>
		/// <param name="myHelper">执行体</param>
		public void UpdateUserConfig(string configId,string configValue,EntityExecute myHelper=null)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			if (string.IsNullOrEmpty(configValue))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigValue为空" );
			}
            // A helper passed in, such as the transactional one from the parameterless
            // UpdateUserConfig, is used for both the lookup and the write.
            if (myHelper == null)
            {
                myHelper = DataAccess.BizEntityHelper;
            }
            // autoCreated is false, so the configType 2 and configValue passed here never create a
            // row; a missing row yields null and the method returns.
            MRunConfig runConfig = this.ReadUserConfigObject(configId, false, configValue, 2, myHelper);
			if (runConfig == null )
			{
				return;
			}
			runConfig.ConfigValue = DataSecurity.GetEncryptValue(configValue , configId );
			myHelper.ModifyModel(runConfig,"ConfigValue"  ); 
		}
		
		/// <summary>
		/// 修改用户配置；
		/// </summary>
		/// <param name="configId">配置ID</param>
		/// <param name="configValue">新配置值</param>
		/// <param name="myHelper">执行体</param>
		public void UpdateUserConfig(string configId,bool configValue,EntityExecute myHelper=null)
		{
			if (string.IsNullOrEmpty(configId))
			{
				throw new CysaRelException(ExceptionType.Warning , "读取系统设置时ConfigId为空" );
			}
			string newConfigValue = configValue==true?"true":"false" ;
			this.UpdateUserConfig(configId , newConfigValue , myHelper);
		}
		#endregion
	}
}
