/*
 * Chooses the data collector for a paging grid from the grid's configured database type.
 */
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.UStyle.PaginationEx.DataAccess
{
    /// <summary>
    /// 数据采集工厂：按数据库类型创建数据获取类
    /// </summary>
    internal class CollectorFactory
    {
        /// <summary>
        /// 按配置的数据库类型创建数据获取类；SQLite 有高级配置（主表与子表条件）时用 SDataCollectorOfSqlite2
        /// </summary>
        public IDataCollector CreateCollector(PaginationGridConfig pageConfig)
        {
            // Within SQLite, the presence of AdvancedConfig alone decides between the two SQLite
            // collectors.
            if (pageConfig.DatabaseType == DatabaseTypes.SQLite)
            {
                if (pageConfig.AdvancedConfig != null) return new SDataCollectorOfSqlite2(pageConfig);
                return new SDataCollectorOfSqlite(pageConfig);
            }
            // Any database type other than SQLite, not only SQL Server, gets the SQL Server
            // collector.
            return new SDataCollectorOfSqlServer(pageConfig);
        }
    }
}
