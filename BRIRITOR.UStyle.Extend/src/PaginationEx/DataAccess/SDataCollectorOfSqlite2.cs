/*
 * Produces SQLite queries for a grid whose filters live in AdvancedConfig rather than in
 * DataSource. Each child-table condition becomes an IN subquery on the primary key field. The
 * child conditions and MainConditions are combined by DataHelperFactory.JoinWhereString, and the
 * result is appended after DataSource. Data reads all go through ReadPagingData, which adds ORDER
 * BY and an optional "limit offset, count". Counts instead query MainTableName directly, with a
 * variant of the condition whose primary field has no alias prefix. When MainTableName is empty,
 * reads return an empty table and counts return 0 without calling the delegates.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using BRIRITOR.Common.DBUtility;
#endregion

namespace BRIRITOR.UStyle.PaginationEx.DataAccess
{
    /// <summary>
    /// 数据获取类
    /// </summary>
    internal class SDataCollectorOfSqlite2 : IDataCollector
    {
        /// <summary>
        /// 记录当前环境的配置信息
        /// </summary>
        private PaginationGridConfig m_CurrentConfig;
        /// <summary>
        /// 新建一个数据获取类
        /// </summary>
        /// <param name="pageConfig"></param>
        public SDataCollectorOfSqlite2(PaginationGridConfig pageConfig)
        {
            // All private condition builders and public queries read AdvancedConfig, DataSource
            // and the delegates from this object at call time.
            m_CurrentConfig = pageConfig;
        }
        /// <summary>
        /// 生成记录行的Where子句
        /// </summary>
        /// <returns></returns>
        private string CreateRecordCondition()
        {
            // This builds the condition for queries based on DataSource, where the main table is
            // reached through its alias.
            List<string> chList = new List<string>();
            //添加子表的条件
            foreach (var item in m_CurrentConfig.AdvancedConfig.ChildConditions)
            {
                //格式  a.name='值'
                string conStr = item.Condition.Replace(item.TableAlias + ".", "");
                // The alias prefix is stripped from the child condition, so "a.name='v'" becomes
                // "name='v'". That text is placed directly after "where 1=1" inside a subquery
                // selecting the primary field from the child table. The outer side is qualified as
                // alias.PrimaryFieldName.
                string sqlStr = string.Format(@"{0}.{1} IN (select {1} from {2} where 1=1 {3})"
                        , item.TableAlias, m_CurrentConfig.AdvancedConfig.PrimaryFieldName, item.TableName, conStr);
                chList.Add(sqlStr);
            }
            //主表Where条件
            string whereStr = m_CurrentConfig.AdvancedConfig.MainConditions;

            // MainConditions is added after all child subqueries, even when it is null or empty.
            // Handling those values is left to JoinWhereString.
            chList.Add(whereStr);
            // The joined string is appended straight after the DataSource text by its callers,
            // with nothing inserted in between.
            string all = DataHelperFactory.JoinWhereString(chList.ToArray());
            return all;
        }
        /// <summary>
        /// 给一个起始索引和数量返回符合条件的数据
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private DataTable ReadPagingData(int startIndex, int count)
        {
            // Without a main table name, an empty DataTable with no columns is returned and
            // OnGetDataTable is never called.
            if (string.IsNullOrEmpty(m_CurrentConfig.AdvancedConfig.MainTableName))
                return new DataTable();
            StringBuilder sb = new StringBuilder();
            sb.Append(m_CurrentConfig.DataSource);
            string conditionStr = CreateRecordCondition();
            if (!string.IsNullOrEmpty(conditionStr))
                sb.Append(conditionStr);

            if (!string.IsNullOrEmpty(m_CurrentConfig.DataSourceOrder))
                sb.AppendFormat(" ORDER BY {0}", m_CurrentConfig.DataSourceOrder);
            //采用相对索引从0开始，即0,1,2,...
            if (startIndex != -1)
                sb.AppendFormat(" limit {0}, {1}", startIndex, count);
            DataTable table = m_CurrentConfig.OnGetDataTable(sb.ToString());
            return table;
        }
        /// <summary>
        /// 生成记录数量的Where子句
        /// </summary>
        /// <returns></returns>
        private string CreateCountCondition()
        {
            // This is the same as CreateRecordCondition except that the primary field is left
            // unqualified. It suits GetRecordNum, which queries MainTableName directly rather than
            // DataSource.
            List<string> chList = new List<string>();
            //添加子表的条件
            foreach (var item in m_CurrentConfig.AdvancedConfig.ChildConditions)
            {
                //格式  a.name='值'
                string conStr = item.Condition.Replace(item.TableAlias + ".", "");
                string sqlStr = string.Format(@"{0} IN (select {0} from {1} where 1=1 {2})"
                        , m_CurrentConfig.AdvancedConfig.PrimaryFieldName, item.TableName, conStr);
                chList.Add(sqlStr);
            }
            //主表Where条件
            string whereStr = m_CurrentConfig.AdvancedConfig.MainConditions;

            chList.Add(whereStr);
            string all = DataHelperFactory.JoinWhereString(chList.ToArray());
            return all;
        }
        /// <summary>
        /// 获取头部n条记录
        /// </summary>
        /// <param name="topCount"></param>
        /// <returns></returns>
        public DataTable GetTopRecord(int topCount)
        {
            // The top N rows are page 0 of size topCount. This gives "limit 0, topCount" after the
            // same conditions and ordering as paging.
            DataTable table = ReadPagingData(0, topCount);
            return table;
        }
        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllRecord()
        {
            // The -1 start index makes ReadPagingData omit the limit clause, so every matching row
            // is returned.
            DataTable table = this.ReadPagingData(-1, 0);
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

            // Only null is rejected. If DataSourceOrder is empty, ReadPagingData adds no ORDER BY.
            if (m_CurrentConfig.DataSourceOrder == null)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_031, BRIRITOR.Common.ExceptionType.OtherError);

            //计算出现在实际上是第几条，LIMIT参数是从0开始。
            int startIndex = (pageIndex) * pageMaxCount;
            // With pageIndex 3 and pageMaxCount 20, startIndex is 60, so ReadPagingData appends
            // "limit 60, 20".
            DataTable table = this.ReadPagingData(startIndex, pageMaxCount);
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

            //采用数据源方式
            string fullStr = m_CurrentConfig.DataSource;
            // The same record condition as paging is applied, so the statistics cover every
            // filtered row, not just the current page.
            string conditionStr = CreateRecordCondition();
            if (!string.IsNullOrEmpty(conditionStr))
                fullStr += conditionStr;
            // sqlText is the select list over the filtered rows, for example "count(*)", run
            // against an unnamed subquery.
            fullStr = string.Format("select {0} from ({1})", sqlText, fullStr);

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
            // Without a main table name, the count is 0 and OnGetNumber is not called.
            if (string.IsNullOrEmpty(m_CurrentConfig.AdvancedConfig.MainTableName))
                return 0;
            StringBuilder sb = new StringBuilder();
            // The count reads MainTableName under MainTableAlias rather than DataSource. For the
            // total to match the rows that paging returns, the two must select the same records
            // under the same conditions.
            sb.AppendFormat("select count(*) from {0} as {1}", m_CurrentConfig.AdvancedConfig.MainTableName,
                m_CurrentConfig.AdvancedConfig.MainTableAlias);
            string conditionStr = CreateCountCondition();
            if (!string.IsNullOrEmpty(conditionStr))
                sb.Append(conditionStr);

            return m_CurrentConfig.OnGetNumber(sb.ToString());
        }


    }
}
