/*
 * Builds SQL Server query text around the configured DataSource and passes it to the config's
 * OnGetDataTable or OnGetNumber delegate, which runs it; nothing here opens a connection. The only
 * state is the PaginationGridConfig given to the constructor, which every method reads at call
 * time. Each method first checks that the delegate it needs is set and throws UStyleException if
 * it is not. DataSource is treated as a complete SELECT. For top, paging, statistics and count
 * queries it is nested as a derived table; GetAllRecord uses it as it stands.
 */
using System.Linq;
using System.Text;
using System.Data;

namespace BRIRITOR.UStyle.PaginationEx.DataAccess
{
    /// <summary>
    /// 数据获取类
    /// </summary>
    internal class SDataCollectorOfSqlServer : IDataCollector
    {
        /// <summary>
        /// 记录当前环境的配置信息
        /// </summary>
        private PaginationGridConfig m_CurrentConfig;
        /// <summary>
        /// 新建一个数据获取类
        /// </summary>
        /// <param name="pageConfig"></param>
        public SDataCollectorOfSqlServer(PaginationGridConfig pageConfig)
        {
            // DataSource, DataSourceOrder and both delegates are read from this object on every
            // call, so later changes to it affect the next query.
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
            //SQLserver通用语句
            //SELECT TOP 10 * FROM TABLELE ORDER BY TABLELE.ENUMID DESC
            StringBuilder sb = new StringBuilder();
            // With topCount 10 and DataSource "select * from T", this yields "select TOP 10 * from
            // (select * from T) as TableX". Any order by is appended to that outer query, so TOP
            // takes the first rows in that order.
            sb.AppendFormat("select TOP {0} * from ({1}) as TableX ", topCount, m_CurrentConfig.DataSource);
            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.Append(" order by " + m_CurrentConfig.DataSourceOrder);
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
            // Here DataSource is not wrapped, so the order by clause goes straight onto the end of
            // its text.
            sb.Append(m_CurrentConfig.DataSource);
            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.AppendFormat(" order by {0}", m_CurrentConfig.DataSourceOrder);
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

            // ROW_NUMBER() needs an ORDER BY, so paging refuses a null DataSourceOrder. Only null
            // is rejected here.
            if (m_CurrentConfig.DataSourceOrder == null)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_031, BRIRITOR.Common.ExceptionType.OtherError);

            //计算出现在实际上是第几条，WHERE子句参数是从1开始的。
            int startIndex = pageIndex * pageMaxCount + 1;
            // With pageIndex 2 and pageMaxCount 10, startIndex is 21 and endIndex is 30, so the
            // query returns row numbers 21 to 30. That is the third page.
            int endIndex = (pageIndex + 1) * pageMaxCount;

            //SQLserver通用语句（分页语句）------带子表连接的方法
            //WITH aa AS(
            //SELECT  ROW_NUMBER() OVER(ORDER BY UQ_LECTURER.ENUMID DESC) AS rownumber,
            //UQ_LECTURER.* FROM
            //UQ_LECTURER,UQ_LECTURERRESUME WHERE (UQ_LECTURER.ENUMID=UQ_LECTURERRESUME.ELECTURER)
            //AND
            //( UQ_LECTURER.LDELETEFLAG=0 )
            //)
            //SELECT * FROM aa WHERE rownumber>0 AND rownumber <= 7--从1开始的

            StringBuilder sb = new StringBuilder();
            // The ORDER BY inside OVER is resolved against the derived table TX. Only column names
            // visible in TX, not table prefixes from inside DataSource, can be used in
            // DataSourceOrder.
            sb.AppendFormat("WITH XPageTemp AS(SELECT  ROW_NUMBER() OVER(order by {0} ) AS rownumber, TX.* ",
                 m_CurrentConfig.DataSourceOrder);
            sb.AppendFormat(" FROM ({0}) as TX ", m_CurrentConfig.DataSource);
            // The filter is inclusive at both ends. Because of SELECT *, the returned table also
            // carries the extra rownumber column.
            sb.AppendFormat(")SELECT * FROM XPageTemp WHERE rownumber>={0} AND rownumber <= {1}", startIndex, endIndex);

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
            // sqlText becomes the select list over the whole DataSource, for example "sum(Price)",
            // and is not restricted to any page.
            string fullStr = string.Format("select {0} from ({1}) as TempTable", sqlText, m_CurrentConfig.DataSource);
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
            // The count covers every row DataSource returns. The number itself comes from whatever
            // OnGetNumber does with this text.
            string sqlText = string.Format("select count(*) from ({0}) as TempTable", m_CurrentConfig.DataSource);
            return m_CurrentConfig.OnGetNumber(sqlText.ToString());
        }


    }
}
