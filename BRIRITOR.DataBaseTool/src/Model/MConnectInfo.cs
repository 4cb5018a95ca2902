/*
 * Plain data holder that pairs a database type from the shared DB utility with a connection string
 * and a custom flag. It has no logic or validation. Callers set and read the three auto-properties
 * directly, and every property starts at its type's default.
 */
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.DataBaseTool.Model
{
    /// <summary>
    /// 连接数据库信息
    /// </summary>
    internal class MConnectInfo
    {
        #region 构造方法

        public MConnectInfo()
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
        /// 连接字符串
        /// </summary>
        public string ConnectString
        {
            get;
            set;
        }
        /// <summary>
        /// 自定义
        /// </summary>
        public bool IsCustom
        {
            get;
            set;
        }
        #endregion
    }
}
