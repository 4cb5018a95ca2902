/*
 * Entity for one name/value row of the system configuration table. The class and its properties
 * carry mapping attributes that the shared entity layer reads, so the column names in those
 * attributes must match the table.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.DataBaseTool.Model
{
    /// <summary>
    /// 系统扩展配置信息
    /// </summary>
    [DBTable("T_System_Config")]
    internal class MExtendConfig : MObjectAbstract
    {
        #region 构造方法

        public MExtendConfig()
        { }
		//***************************************
        public MExtendConfig(bool isSetAdd)
            : base(isSetAdd)
        { }
        #endregion

        #region 属性

        /// <summary>
        /// Only this column is flagged for both select and where usage. The other two columns use
        /// the attribute's default usage.
        /// </summary>
        [DBField("Config_Name", DBFieldUsages.SelectUsage | DBFieldUsages.WhereUsage)]
        public string ConfigName
        {
            get;
            set;
        }
        //***************************************
        [DBField("Config_Value")]
        public string ConfigValue
        {
            get;
            set;
        }
        //***************************************
        [DBField("Encryption")]
        public bool IsEncryption
        {
            get;
            set;
        }
        #endregion
    }
}
