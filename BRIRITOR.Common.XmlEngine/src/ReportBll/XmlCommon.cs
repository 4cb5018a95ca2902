/*
 * Shared helpers that build parent-child filter expressions for the condition, dictionary, object
 * and DataSet sources. GetParentRelationValues reads each relation field from the parent row into
 * a dictionary keyed by relation node name. GetFilterString turns those values into equality tests
 * joined with "and", which callers use either as a SQL WHERE clause or as a DataView RowFilter.
 * The two must be used with the same relation list, because GetFieldQuerySql looks up each node's
 * value by NodeName.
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
    /// 类型无关的通用方法
    /// </summary>
    internal static class XmlCommon
    {
        /// <summary>
        /// 组织多条件下的Sql过滤条件
        /// </summary>
        /// <param name="relationNodes">父子节点关联关系节点</param>
        /// <param name="parentValues">父表关系字段对应的值</param>
        /// <returns></returns>
        public static string GetFilterString(List<TempletNode> relationNodes, Dictionary<string, string> parentValues,SourceFromTypes mySourceType)
        {
            // A null relation list throws; an empty list gives an empty string.
            if (relationNodes == null)
                throw new ReportEngineException(ExceptionType.Error, "未进行父子关系配置!");

            string filter = string.Empty;
            // Example: relation A (String, property Name, value x'y) and relation B (Int, property
            // Code, value 3) give "Name='x''y' and Code=3".
            for (int idx = 0; idx < relationNodes.Count; idx++)
            {
                string fieldFilter = GetFieldQuerySql(relationNodes[idx], parentValues,mySourceType);
                if (idx == 0)
                    filter = fieldFilter;
                else
                    filter = filter + " and " + fieldFilter;
            }
            return filter;
        }

        public static Dictionary<string, string> GetParentRelationValues(DataRow parentSource, TempletNode tableNode,SourceFromTypes mySourceType)
        {
            // The parent row is required because every relation value is read from it.
            if (parentSource == null)
                throw new ReportEngineException(ExceptionType.Error, "子表未指定父行或父行为空!");
            Dictionary<string, string> parentRelationValues = new Dictionary<string, string>();
            //如果父子表关联字段在模板配置中未指定,则父子表关联方式不生效
            List<TempletNode> relations = tableNode.RelationItems;
            // Unlike the DataSet source's own version, a missing relation list and an absent
            // parent column both throw here.
            if (relations == null)
            {
                string strMsg = string.Format(Resources.ERR016, tableNode.NodeName);
                throw new ReportEngineException(strMsg, ExceptionType.Error);
            }
            foreach (var relation in relations)
            {
                string relationFldName = relation.RelationFieldName;
                //判断是否包含关联字段
                if (parentSource.Table.Columns.Contains(relationFldName))
                {
                    object relationValue = parentSource[relationFldName];
                    // DBNull converts to an empty string, so DBNull parent values throw as well.
                    if (relationValue == null || relationValue.ToString() == string.Empty)
                    {
                        string strMsg = string.Format(Resources.ERR017, tableNode.DataTableName, relationFldName);
                        throw new ReportEngineException(strMsg, ExceptionType.Error);
                    }
                    // Add throws if two relation nodes share a NodeName.
                    parentRelationValues.Add(relation.NodeName, relationValue.ToString());
                }
                else
                {
                    string strMsg = string.Format(Resources.ERR018, tableNode.DataTableName, relationFldName);
                    throw new ReportEngineException(strMsg, ExceptionType.Error);
                }
            }
            return parentRelationValues;
        }
        #region 为组织字段过滤使用的资源
        /// <summary>
        /// 在Sql环境下组织查询条件
        /// </summary>
        /// <param name="fieldNode">字段节点配置</param>
        /// <param name="myParentValues">父节点的字段对应的值的字典</param>
        /// <returns></returns>
        private static string GetFieldQuerySql(TempletNode fieldNode, Dictionary<string, string> myParentValues,SourceFromTypes mySourceType)
        {
            // The lookup throws KeyNotFoundException when the node's NodeName has no value. String
            // values are quoted with single quotes doubled, so it's becomes 'it''s'; Int values
            // are inserted bare; any other data type gives an empty piece.
            string filter = string.Empty;
            //取父表相应字段的值
            string parentFldValue = myParentValues[fieldNode.NodeName];
            //如果父表字段的类型为字符串
            if (fieldNode.DataType == DataPropertyType.String)
                filter = string.Format("{0}='{1}'", fieldNode.DataProperty, parentFldValue.Replace("'", "''"));
            //如果父表字段的类型为数值
            else if (fieldNode.DataType == DataPropertyType.Int)
                filter = string.Format("{0}={1}", fieldNode.DataProperty, parentFldValue);
            return filter;
        }
        #endregion
    }
}
