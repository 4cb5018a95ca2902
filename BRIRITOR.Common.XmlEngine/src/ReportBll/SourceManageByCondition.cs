/*
 * Loads report tables by building SELECT statements and handing them to the host through the
 * OnLoadData callback, which returns a DataTable. A root business table is queried with the
 * condition given at construction. A child table is queried with equality tests built from the
 * parent row's relation fields through XmlCommon. After loading, the optional per-table entry in
 * m_TableFilter is set as the RowFilter of the table's DefaultView, and that view is what callers
 * receive.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIRITOR.Common.XmlEngine.Properties;
using BRIRITOR.Common.XmlEngine.Model;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 报表数据管理类(通过条件拼写SQL加载数据)
    /// </summary>
    internal class SourceManageByCondition
    {
        #region 成员变量
        //查询条件
        private string m_Condition;
        //表名与加载数据时条件的键值对(表名,条件)
        private Dictionary<string, string> m_TableFilter;
        //数据加载事件
        private LoadDataHandle m_OnLoadData;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="condition">条件SQL</param>
        /// <param name="tableFilter">筛选表及条件的键值对（表名，条件）</param>
        public SourceManageByCondition(string condition, Dictionary<string, string> tableFilter = null)
        {
            // The condition is used unchanged as the WHERE clause of the root table query only;
            // child queries build their own clause.
            m_Condition = condition;
            m_TableFilter = tableFilter;
        }

        /// <summary>
        /// 数据加载事件(加载Sql查询出的数据)
        /// </summary>
        public LoadDataHandle OnLoadData
        {
            get
            {
                // Throws when unassigned, so ReadMainTable and ReadChildTable fail with a report
                // error instead of calling a null delegate.
                if (m_OnLoadData == null)
                    throw new ReportEngineException("数据加载事件未分配!", ExceptionType.Error);
                return m_OnLoadData;
            }
            set
            {
                m_OnLoadData = value;
            }
        }

        /// <summary>
        /// 获取主表数据
        /// </summary>
        /// <param name="tableName">数据表名</param>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        private DataTable ReadMainTable(string tableName, string condition)
        {
            // Both the table name and the condition must be non-empty, since each is inserted
            // directly into the statement.
            if (string.IsNullOrEmpty(tableName))
                throw new ReportEngineException(ExceptionType.Error, "主表未配置表名!");
            if (string.IsNullOrEmpty(condition))
                throw new ReportEngineException(ExceptionType.Error, "加载数据时，未配置查询条件!");
            // Example: table Orders with condition Id=5 gives "select * from Orders where Id=5".
            string execSql = string.Format("select * from {0} where {1}", tableName, condition);
            //根据表名与条件加载数据
            DataTable dt = OnLoadData(execSql, tableName);
            return dt;
        }

        /// <summary>
        /// 获取子表数据
        /// </summary>
        /// <param name="myNode">子表节点</param>
        /// <param name="parentSource"></param>
        /// <returns></returns>
        private DataTable ReadChildTable(TempletNode myNode, DataRow parentSource)
        {
            // Child tables need configured relation items; without them no WHERE clause can be
            // built.
            if (myNode.RelationItems == null)
            {
                string strMsg = string.Format(Resources.ERR016, myNode.NodeName);
                throw new ReportEngineException(strMsg, ExceptionType.Error);
            }
            //根据节点的父子关系取父表中相应字段的值(子表字段1<父表字段1,子表字段2<父表字段2...)
            Dictionary<string, string> parentRelationValues =
                XmlCommon.GetParentRelationValues(parentSource, myNode, SourceFromTypes.Condition);
            List<TempletNode> relations = myNode.RelationItems;
            if (relations == null)
            {
                string strMsg = string.Format(Resources.ERR016, myNode.NodeName);
                throw new ReportEngineException(strMsg, ExceptionType.Error);
            }
            //父子相关节点的子节点对应的数据表字段<=父节点相应的值,如果有多个字段，通过AND连接
            string filter = XmlCommon.GetFilterString(relations,parentRelationValues, SourceFromTypes.Condition);
            //拼Sql查询字表数据
            string loadTblSql = string.Format(@"select * from {0} where {1} ", myNode.DataTableName, filter);

            // Example: a relation node with DataProperty CustId, type Int and parent value 7 gives
            // "select * from Orders where CustId=7 ".
            DataTable dt = OnLoadData(loadTblSql, myNode.DataTableName);
            return dt;
        }

        #region 获取数据源
        /// <summary>
        /// 获取报表数据源
        /// </summary>
        /// <param name="myNode">报表控件模板节点</param>
        /// <param name="parentSource">父行数据</param>
        /// <returns></returns>
        public DataView GetReportSourceByCondition(TempletNode myNode, DataRow parentSource)
        {
            // A null node gives null before any SQL is built.
            if (myNode == null) return null;

            DataTable dt = null;
            //通过节点的表名及条件加载数据
            //主表加载
            if (myNode.IsBusinessRootTable)
                dt = ReadMainTable(myNode.DataTableName, m_Condition);
            else
            {
                //子表加载
                dt = ReadChildTable(myNode, parentSource);
            }
            // A null table from the host gives null, and no row filter is applied.
            if (dt == null) return null;
            // The table filter is optional; tables without an entry are returned with their
            // DefaultView unchanged.
            if (m_TableFilter != null)
            {
                if (m_TableFilter.ContainsKey(myNode.DataTableName))
                {
                    // The RowFilter narrows the loaded rows in memory using DataView expression
                    // syntax, without another query.
                    dt.DefaultView.RowFilter = m_TableFilter[myNode.DataTableName];
                }
            }
            return dt.DefaultView;
        }
        #endregion
    }
}
