using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.ClientUpdate.LocalDB
{
    /// <summary>
    /// 一个待更新的本地数据库的连接配置
    /// </summary>
    public sealed class MConnectConfig
    {
        /// <summary>
        /// 创建连接配置
        /// </summary>
        /// <param name="databaseId">数据库编号</param>
        /// <param name="dbType">数据库类型</param>
        /// <param name="connectString">连接字符串</param>
        public MConnectConfig(string databaseId, DatabaseTypes dbType, string connectString)
        {
            DatabaseId = databaseId;
            DbType = dbType;
            ConnectString = connectString;
        }

        /// <summary>
        /// 数据库编号
        /// </summary>
        public string DatabaseId { get; private set; }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseTypes DbType { get; private set; }

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectString { get; private set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Title { get; set; }
    }
}
