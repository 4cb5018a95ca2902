/*
 * Configuration a paginated grid reads: database type, data source name and ordering, statistics
 * item lists, and the callbacks that return data tables and numbers. The constructor defaults the
 * database to SQL Server and creates an empty user statistics list. StdStatistics and
 * AdvancedConfig stay null until they are assigned.
 */
using System.Collections.Generic;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 分页表格配置信息
    /// </summary>
    public sealed class PaginationGridConfig
    {
        /// <summary>
        /// Backing field, so the getter can reject a handler that was never set.
        /// </summary>
        PaginationGridGetDataTableHandler m_OnGetDataTable;

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseTypes DatabaseType { get; set; }

        /// <summary>
        /// 标准统计函数集合
        /// </summary>
        public List<UStatisticsItem> StdStatistics { get; set; }

        /// <summary>
        /// 用户统计函数集合
        /// </summary>
        public List<UStatisticsItem> UserStatistics { get; set; }

        /// <summary>
        /// 数据源表或视图名称,一般不要包含where条
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// 数据源排序
        /// </summary>
        public string DataSourceOrder { get; set; }

        /// <summary>
        /// 获取数据源事件
        /// </summary>
        public PaginationGridGetDataTableHandler OnGetDataTable
        {
            get
            {
                // Reading the handler before it is assigned throws a PropertyNull UStyleException
                // instead of returning null, so a missing data callback fails at first use.
                if (this.m_OnGetDataTable == null)
                    throw new UStyleException("未设置属性OnGetDataTable的值,该属性值是用于获取数据源的事件" + "请[ParameterName=\"datagridview1\"].DataConfig.OnGetDataTable赋值", ExceptionType.PropertyNull);
                return this.m_OnGetDataTable;
            }
            set { this.m_OnGetDataTable = value; }
        }

        public PaginationGridGetNumberHandler OnGetNumber { get; set; }

        /// <summary>
        /// 高级配置信息
        /// </summary>
        public MAdvancedConfig AdvancedConfig { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PaginationGridConfig()
        {
            // Only the user list is created here; StdStatistics stays null.
            this.UserStatistics = new List<UStatisticsItem>();
            this.DatabaseType = DatabaseTypes.SqlServer;
        }
    }
}
