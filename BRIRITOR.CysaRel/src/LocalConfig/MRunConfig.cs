/*
 * Maps one row of the Sys_L_Config table, keyed by UUID, which BRunConfigManage reads and writes
 * to hold a single setting. ConfigValue carries the text produced by DataSecurity.GetEncryptValue
 * with ConfigId. UserSign holds either a user ID or "SYSTEM", so BRunConfigManage finds a setting
 * by the UserSign and ConfigId pair, not by the key.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.LocalConfig
{
    /// <summary>
    /// 本地系统运行配置；
    /// </summary>
    [DBTableAttribute("Sys_L_Config")]
    public class MRunConfig : MObjectAbstract
    {
        public MRunConfig()
        {
        }
        /// <summary>
        /// BRunConfigManage builds new rows with this constructor before saving them through
        /// UpdateModel; isSetAdd goes to the base class unchanged.
        /// </summary>
        public MRunConfig(bool isSetAdd)
            : base(isSetAdd)
        {
        }
        /// <summary>
        /// 配置ID；
        /// </summary>
        [DBFieldAttribute("UUID", DBFieldUsages.PrimaryKey)]
        public string UUID
        {
            get
            {
                return this._UUID;
            }
            set
            {
                this._UUID = value;
            }
        }
        /// <summary>
        /// 配置ID；
        /// </summary>
        [DBFieldAttribute("Config_Id")]
        public string ConfigId
        {
            get
            {
                return this._ConfigId;
            }
            set
            {
                this._ConfigId = value;
            }
        }
        /// <summary>
        /// 配置值；
        /// </summary>
        [DBFieldAttribute("Config_Value")]
        public string ConfigValue
        {
            get
            {
                return this._ConfigValue;
            }
            set
            {
                this._ConfigValue = value;
            }
        }
        /// <summary>
        /// 配置类型(1：系统配置；2:界面配置；3:上次功能配置)
        /// </summary>
        [DBFieldAttribute("Config_Type")]
        public int ConfigType
        {
            get
            {
                return this._ConfigType;
            }
            set
            {
                this._ConfigType = value;
            }
        }
        /// <summary>
        /// 用户标识；
        /// </summary>
        [DBFieldAttribute("User_Sign")]
        public string UserSign
        {
            get
            {
                return this._UserSign;
            }
            set
            {
                this._UserSign = value;
            }
        }
        #region 私有变量；
        private string _UUID;
        private string _ConfigId;
        private string _ConfigValue;
        /// <summary>
        /// BRunConfigManage writes ConfigType as 0 for system rows it creates and as the caller's
        /// value, 2 by default, for user rows.
        /// </summary>
        private int _ConfigType;
        private string _UserSign;
        #endregion
    }
}
