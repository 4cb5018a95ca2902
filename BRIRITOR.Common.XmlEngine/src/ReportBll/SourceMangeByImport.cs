/*
 * Serves report data from a dictionary that maps table names to either DataTables or plain
 * objects. GetReportTableDataByImport returns a table's DefaultView, filtered to the parent row's
 * relation values when the node has a parent table node. GetReportObjectData instead turns the
 * stored object into a dictionary of its public property values. Both read through
 * ReportTableSource, which throws whenever the dictionary given at construction was null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 报表数据管理类(通过导入的报表数据加载数据)
    /// </summary>
    internal class SourceMangeByImport
    {
        private Dictionary<string, object> m_ReportTableSource;
        public SourceMangeByImport(Dictionary<string, object> reportSource)
        {
            m_ReportTableSource = reportSource;
        }
        private Dictionary<string, object> ReportTableSource
        {
            get
            {
                // Throwing here gives every lookup one clear error instead of a null-reference
                // failure.
                if (m_ReportTableSource == null)
                    throw new ReportEngineException("导入的数据源为空，请检查报表数据源的初始化是否正确!", ExceptionType.Error);
                return m_ReportTableSource;
            }
        }

        /// <summary>
        /// 获取对象的特性值 
        /// </summary>
        /// <param name="mySource">数据对象</param>
        /// <returns></returns>
        private Dictionary<string, object> GetObjectAttributeValue(object mySource)
        {
            Dictionary<string, object> attrDics = new Dictionary<string, object>();
            // A null stored object gives an empty dictionary, not null.
            if (mySource == null)
                return attrDics;
            //获取对象的特性
            PropertyInfo[] pis = mySource.GetType().GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                //获取特性的值
                object valueObj = pi.GetValue(mySource, null);
                // Keys are lowercased, so two properties whose names differ only in case make Add
                // throw.
                attrDics.Add(pi.Name.ToLower(), valueObj);
            }
            return attrDics;
        }

        /// <summary>
        /// 获取绑定到指定表单的数据源
        /// </summary>
        /// <param name="tableTemplet">报表控件模板节点</param>
        /// <param name="parentSource">父行数据</param>
        /// <returns></returns>
        public DataView GetReportTableDataByImport(TempletNode tableTemplet, DataRow parentSource)
        {
            //如果未关联数据表，返回空
            if (string.IsNullOrEmpty(tableTemplet.DataTableName)) return null;
            //如果导入的Dictionary中不存在节点对应的表名，返回空
            if (!ReportTableSource.ContainsKey(tableTemplet.DataTableName))
                return null;

            // A value that is not a DataTable, such as an object meant for GetReportObjectData,
            // becomes null through the as cast and gives null.
            DataTable dt = ReportTableSource[tableTemplet.DataTableName] as DataTable;
            if (dt == null) return null;
            //子表按父行过滤
            TempletNode parentNode = tableTemplet.GetParentTableNode();
            if (parentNode != null)
            {
                //获取父表字段的键值对
                Dictionary<string, string> parentRelationValues = XmlCommon.GetParentRelationValues(parentSource, tableTemplet, SourceFromTypes.Dictionary);
                //父子相关节点的子节点对应的数据表字段<=父节点相应的值,如果有多个字段，通过AND连接
                string filter = XmlCommon.GetFilterString(tableTemplet.RelationItems, parentRelationValues, SourceFromTypes.Dictionary);
                // Setting RowFilter on the shared DefaultView replaces any earlier filter on that
                // table, including one set for a different parent row.
                dt.DefaultView.RowFilter = filter;
            }
            return dt.DefaultView;
        }

        /// <summary>
        /// 获取模板指定表对应的对数据对象（单根记录）
        /// </summary>
        /// <param name="tableTemplet">表节点</param>
        /// <returns></returns>
        public Dictionary<string, object> GetReportObjectData(TempletNode tableTemplet)
        {
            if (string.IsNullOrEmpty(tableTemplet.DataTableName))
                return null;
            // Unlike the table lookup, a missing key here throws a Warning-level exception instead
            // of returning null.
            if (!ReportTableSource.ContainsKey(tableTemplet.DataTableName))
            {
                string strMsg = string.Format(Resources.ERR012, tableTemplet.NodeName, tableTemplet.DataTableName);
                throw new ReportEngineException(strMsg, ExceptionType.Warning);
            }
            object mySource = ReportTableSource[tableTemplet.DataTableName];
            Dictionary<string, object> attrDics = GetObjectAttributeValue(mySource);
            return attrDics;
        }
    }
}
