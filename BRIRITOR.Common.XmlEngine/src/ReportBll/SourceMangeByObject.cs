/*
 * Flattens an object graph into one DataTable per model type when constructed, then serves those
 * tables to the report by type name. SubFormatObjectSource walks each public property. Nullable
 * and plain values become columns of the current object's row, list and IModelOperate values are
 * walked recursively, and the property named baseSaveSource is skipped. Each visited object adds
 * one row to the table named after its runtime type, so a list of five line items yields five rows
 * in that type's table. GetReportTableDataByObject finds the table by the node's DataTableName and
 * filters a child table to the parent row through DefaultView.RowFilter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.XmlEngine.Model;
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine.ReportBll
{
    /// <summary>
    /// 基于对象的报表数据源管理
    /// </summary>
    internal class SourceMangeByObject
    {
        //报表数据对象
        private object m_ObjectSource;
        //数据表名与对象的映射关系
        private Dictionary<string, DataTable> m_SubTableMapping;
        public SourceMangeByObject(object objectSource)
        {
            m_ObjectSource = objectSource;

            m_SubTableMapping = new Dictionary<string, DataTable>();
            // The graph is walked once, here; a null objectSource throws because GetType is called
            // on it.
            SubFormatObjectSource(m_ObjectSource);
        }
        public DataView GetReportTableDataByObject(TempletNode myNode, DataRow parentSource)
        {
            //如果未关联数据表，返回空
            if (string.IsNullOrEmpty(myNode.DataTableName)) return null;
            //如果对象没有子实体中存储子表，说明对象中没有该数据
            if (!m_SubTableMapping.ContainsKey(myNode.DataTableName))
                return null;
            // Table names are runtime type names (Type.Name, without namespace), so the template's
            // DataTableName must match the class name.
            DataTable dt = m_SubTableMapping[myNode.DataTableName];
            if (dt == null) return null;

            //子表按父行过滤
            TempletNode parentNode = myNode.GetParentTableNode();
            // Only nodes with a parent table node are filtered; a root table's view is returned as
            // it stands.
            if (parentNode != null)
            {
                //获取父表字段的键值对
                Dictionary<string, string> parentRelationValues = XmlCommon.GetParentRelationValues(parentSource, myNode, SourceFromTypes.Object);
                //父子相关节点的子节点对应的数据表字段<=父节点相应的值,如果有多个字段，通过AND连接
                string filter = XmlCommon.GetFilterString(myNode.RelationItems, parentRelationValues, SourceFromTypes.Object);
                dt.DefaultView.RowFilter = filter;
            }
            return dt.DefaultView;
        }

        /// <summary>
        /// 分析对象中各个子表关系
        /// </summary>
        /// <param name="myObject"></param>
        private void SubFormatObjectSource(object myObject)
        {
            // The runtime type, not the declared property type, names the table, so a derived
            // instance goes into its own table.
            Type attrType = myObject.GetType();
            //取所有的属性（包括基类及扩展对象类中的属性）
            PropertyInfo[] allProperties = attrType.GetProperties();
            // Collects only the properties that become columns of this object's row; a model
            // property whose value is null is not an IModelOperate at run time, so it is collected
            // as a plain column too.
            Dictionary<PropertyInfo, object> tableAttributes = new Dictionary<PropertyInfo, object>();

            //循环取特性值
            foreach (PropertyInfo info in allProperties)
            {
                //baseSaveSource属性极为父表关系，由框架生成，故排除
                if (info.Name == "baseSaveSource")
                {
                    continue;
                }
                // The value is read before the type checks, so a getter that throws stops the
                // whole walk.
                object propertyValue = info.GetValue(myObject, null);
                //如果特性类型为泛型类型
                if (info.PropertyType.IsGenericType)
                {
                    //可空类型按值字段处理
                    if (info.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        tableAttributes.Add(info, propertyValue);
                    else
                    {
                        // A non-nullable generic property is walked only when its value is an
                        // IList; other generic values and null lists are skipped and get no
                        // column.
                        IList subObjects = propertyValue as IList;
                        if (subObjects == null)
                        {
                            continue;
                        }
                        foreach (object subInstance in subObjects)
                            SubFormatObjectSource(subInstance);
                    }
                }
                else
                {
                    //如果特性类型为子模型类，说明该子模型对应的字段存储在子类对应的表中，故采用递归分析
                    DBUtility.RJEntity.IModelOperate subModel = propertyValue as DBUtility.RJEntity.IModelOperate;
                    //值类型且不存储数据子类表中
                    if (subModel == null)
                        tableAttributes.Add(info, propertyValue);
                    else
                        //值类型且存储在数据子类表中，采用递归
                        SubFormatObjectSource(propertyValue);
                }
            }
            //存储信息
            AddTableRecord(attrType.Name, tableAttributes);
        }

        /// <summary>
        /// 将体的特性名称及及值存储到DataTable
        /// </summary>
        /// <param name="myModelName">子表名</param>
        /// <param name="myCollect">对象的字段名及值</param>
        private void AddTableRecord(string myModelName, Dictionary<PropertyInfo, object> myCollect)
        {
            // Columns are fixed by the first object of each type, and later objects of that type
            // reuse that schema.
            DataTable dt;
            //子类已经初始化，直接添加列中的值
            if (m_SubTableMapping.ContainsKey(myModelName))
            {
                dt = m_SubTableMapping[myModelName];
            }
            //如果模型对像首次被添加，需要初始化相应的表格，添加行，然后将表格存储到数据集中
            else
            {
                dt = new DataTable();
                dt.TableName = myModelName;
                //可空类型以其基础类型作为列类型
                foreach (PropertyInfo info in myCollect.Keys)
                {
                    // Nullable<T> properties become columns of type T, because DataColumn does not
                    // accept Nullable types; their null values become DBNull below.
                    if (info.PropertyType.Name == "Nullable`1")
                        dt.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType));
                    else dt.Columns.Add(info.Name, info.PropertyType);
                }
                m_SubTableMapping.Add(myModelName, dt);
            }
            DataRow row = dt.NewRow();
            foreach (PropertyInfo info in myCollect.Keys)
            {
                //该字段在首个对象中为子模型，表中无对应列
                if (!dt.Columns.Contains(info.Name))
                    continue;
                // DBNull.Value is how DataRow stores a missing value, so null properties are
                // written as DBNull.
                if (myCollect[info] == null)
                    row[info.Name] = DBNull.Value;
                else
                    row[info.Name] = myCollect[info];
            }
            // Each call appends exactly one row, so a table's row count equals the number of
            // objects of that type visited.
            dt.Rows.Add(row);
        }

    }
}
