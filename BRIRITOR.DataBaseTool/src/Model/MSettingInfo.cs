/*
 * Plain settings holder. It pairs a database type and database name with the ISettingControl that
 * shows or edits that configuration. There is no logic, and BindConfig stays null until a caller
 * assigns it.
 */
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.DataBaseTool.Model
{
    /// <summary>
    /// 配置信息
    /// </summary>
    internal class MSettingInfo
    {
        #region 构造方法

        public MSettingInfo()
        { }
        #endregion

        #region 属性

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseTypes DbType
        {
            get;
            set;
        }
        /// <summary>
        /// 数据库名字
        /// </summary>
        public string DbName
        {
            get;
            set;
        }
        /// <summary>
        /// 关联配置
        /// </summary>
        public ISettingControl BindConfig
        {
            get;
            set;
        }
        #endregion
    }
}
