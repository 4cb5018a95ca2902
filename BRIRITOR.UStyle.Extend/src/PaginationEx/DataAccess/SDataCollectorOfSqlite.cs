/*
 * Builds SQLite query text from the configured DataSource and passes it to the config's
 * OnGetDataTable or OnGetNumber delegate for execution. Each method checks that its delegate is
 * set and throws UStyleException otherwise. Unlike the SQL Server variant, top and page queries do
 * not wrap DataSource. They append order by and limit clauses to the end of its text, so
 * DataSource must be a statement those clauses can follow. Statistics and count queries nest it as
 * an unnamed subquery.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace BRIRITOR.UStyle.PaginationEx.DataAccess
{
    /// <summary>
    /// 数据获取类
    /// </summary>
    internal class SDataCollectorOfSqlite : IDataCollector
    {
        /// <summary>
        /// 记录当前环境的配置信息
        /// </summary>
        private PaginationGridConfig m_CurrentConfig;
        /// <summary>
        /// 新建一个数据获取类
        /// </summary>
        /// <param name="pageConfig"></param>
        public SDataCollectorOfSqlite(PaginationGridConfig pageConfig)
        {
            // Every query method reads DataSource, DataSourceOrder and the delegates from this
            // object at call time.
            m_CurrentConfig = pageConfig;
        }
        /// <summary>
        /// 获取头部n条记录
        /// </summary>
        /// <param name="topCount"></param>
        /// <returns></returns>
        public DataTable GetTopRecord(int topCount)
        {
            if (m_CurrentConfig.OnGetDataTable == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "获取数据表事件未定义");
            //sqlite通用语句
            //SELECT * FROM TABLELE ORDER BY TABLELE.ENUMID LIMIT N
            StringBuilder sb = new StringBuilder();
            // DataSource is appended unwrapped, so the order by and limit below are added directly
            // to its end.
            sb.Append(m_CurrentConfig.DataSource);
            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.Append(" order by " + m_CurrentConfig.DataSourceOrder);
            // SQLite's "limit N" caps the result at topCount rows after ordering.
            sb.AppendFormat(" limit {0}", topCount);

            DataTable table = m_CurrentConfig.OnGetDataTable(sb.ToString());
            return table;
        }
        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllRecord()
        {
            if (m_CurrentConfig.OnGetDataTable == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "获取数据表事件未定义");
            StringBuilder sb = new StringBuilder();
            sb.Append(m_CurrentConfig.DataSource);
            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.Append(" order by " + m_CurrentConfig.DataSourceOrder);
            DataTable table = m_CurrentConfig.OnGetDataTable(sb.ToString());
            return table;
        }
        /// <summary>
        /// 分页获取数据
        /// </summary>
        /// <param name="pageIndex">页索引从0开始</param>
        /// <param name="pageMaxCount">页最大数量</param>
        /// <returns></returns>
        public DataTable GetRecordByPage(int pageIndex, int pageMaxCount)
        {
            if (m_CurrentConfig.OnGetDataTable == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "获取数据表事件未定义");

            // A null order is rejected, but an empty string passes. In that case no order by is
            // added and pages come back in whatever order SQLite returns rows.
            if (m_CurrentConfig.DataSourceOrder == null)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_031, BRIRITOR.Common.ExceptionType.OtherError);
            //计算出现在实际上是第几条，LIMIT参数是从0开始。
            int startIndex = pageIndex * pageMaxCount;

            //sqlite通用语句
            StringBuilder sb = new StringBuilder();
            sb.Append(m_CurrentConfig.DataSource);
            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.Append(" order by " + m_CurrentConfig.DataSourceOrder);
            // SQLite's "limit offset, count" form is used. With pageIndex 2 and pageMaxCount 10,
            // startIndex is 20, giving "limit 20, 10", which skips 20 rows and returns up to the
            // next 10.
            sb.AppendFormat(" limit {0}, {1}", startIndex, pageMaxCount);

            DataTable table = m_CurrentConfig.OnGetDataTable(sb.ToString());
            return table;
        }
        /// <summary>
        /// 获取所有的符合条件的数据用于统计
        /// </summary>
        /// <param name="sqlText">执行统计的sql语句</param>
        /// <returns></returns>
        public DataTable StatisticsAllPage(string sqlText)
        {
            if (m_CurrentConfig.OnGetDataTable == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "获取数据表事件未定义");

            // SQLite accepts a subquery in FROM without an alias, so none is given here.
            string fullStr = string.Format("select {0} from ({1})", sqlText, m_CurrentConfig.DataSource);
            DataTable table = m_CurrentConfig.OnGetDataTable(fullStr);
            return table;
        }
        /// <summary>
        /// 获取符合条件的记录数量
        /// </summary>
        /// <returns></returns>
        public int GetRecordNum()
        {
            if (m_CurrentConfig.OnGetNumber == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.OtherError, "获取行数量事件未定义");
            // The count is taken over all rows of DataSource and returned through OnGetNumber.
            string sqlText = string.Format("select count(*) from ({0})", m_CurrentConfig.DataSource);
            return m_CurrentConfig.OnGetNumber(sqlText);
        }


    }
}
