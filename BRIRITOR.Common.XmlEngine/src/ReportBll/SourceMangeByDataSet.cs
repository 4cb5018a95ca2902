/*
 * Serves report tables straight out of a supplied DataSet, looked up by the template node's table
 * name. For a node that has a parent table node, the rows are narrowed by setting the table's
 * DefaultView.RowFilter to equality tests on the parent row's relation values. A root node gets
 * the view as it stands. The filter is set on the shared DefaultView, so each call replaces the
 * filter left by the previous call on the same table, and a returned view reflects whatever filter
 * was set last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 基于数据集的报表数据源管理
    /// </summary>
    internal class SourceMangeByDataSet
    {
        private DataSet m_DataSource;
        public SourceMangeByDataSet(DataSet dataSource)
        {
            m_DataSource = dataSource;
        }

        /// <summary>
        ///  获取绑定到指定表单的数据源
        /// </summary>
        /// <param name="myNode">报表控件模板节点</param>
        /// <param name="parentSource">父行数据</param>
        /// <returns></returns>
        public DataView GetReportTableDataByDataSet(TempletNode myNode, DataRow parentSource)
        {
            //未关联数据表时，返回空
            if (string.IsNullOrEmpty(myNode.DataTableName)) return null;

            // An unknown table name returns null rather than throwing.
            if (!m_DataSource.Tables.Contains(myNode.DataTableName))
                return null;

            DataTable dt = m_DataSource.Tables[myNode.DataTableName];
            if (dt == null) return null;

            //子表按父行过滤
            TempletNode parentNode = myNode.GetParentTableNode();
            if (parentNode != null)
            {
                //获取父表字段的键值对
                Dictionary<string, string> parentRelationValues = GetParentRelationValues(parentSource, myNode);
                // When no relation values are found (no relation items, or none of their fields in
                // the parent row), the view is returned without a new filter being set.
                if (parentRelationValues == null || parentRelationValues.Count == 0)
                    return dt.DefaultView;
                string filter = XmlCommon.GetFilterString(myNode.RelationItems, parentRelationValues, SourceFromTypes.Object);
                dt.DefaultView.RowFilter = filter;
            }
            return dt.DefaultView;
        }

        /// <summary>
        /// 获取父表关联字段对应的键值对
        /// 关联字段是子表字段名(如果父子表的键名相同,则配置相同,不相同则,则配置为节点名.字段名)
        /// </summary>
        /// <param name="parentSource"></param>
        /// <param name="tableNode"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetParentRelationValues(DataRow parentSource, TempletNode tableNode)
        {
            // A child table always needs a parent row to read relation values from.
            if (parentSource == null)
                throw new ReportEngineException(ExceptionType.Error, "子表未指定父行或父行为空!");
            Dictionary<string, string> parentRelationValues = new Dictionary<string, string>();
            //如果父子表关联字段在模板配置中未指定,则父子表关联方式不生效
            List<TempletNode> relations = tableNode.RelationItems;
            // Unlike XmlCommon.GetParentRelationValues, a missing relation list gives null here,
            // and a relation field absent from the parent row is skipped instead of throwing.
            if (relations == null) return null;
            foreach (var relation in relations)
            {
                //关联字段是子表字段名(如果父子表的键名相同,则配置相同,不相同则,则配置为节点名.字段名)
                string relationFldName = relation.RelationFieldName;
                //判断是否包含关联字段
                if (parentSource.Table.Columns.Contains(relationFldName))
                {
                    object relationValue = parentSource[relationFldName];
                    // DBNull converts to an empty string, so a DBNull parent value throws just
                    // like null or empty.
                    if (relationValue == null || relationValue.ToString() == string.Empty)
                    {
                        string strMsg = string.Format(Resources.ERR017, tableNode.DataTableName, relationFldName);
                        throw new ReportEngineException(strMsg, ExceptionType.Error);
                    }
                    // Keyed by the relation node's NodeName, which is the key GetFieldQuerySql
                    // later looks up.
                    parentRelationValues.Add(relation.NodeName, relationValue.ToString());
                }
                else
                {
                    continue;
                }
            }
            return parentRelationValues;
        }
    }
}
