/*
 * Prepares an imported DataSet for writing back by setting row states and collecting DELETE
 * statements according to the import mode. The business root is the first entry of the table
 * collection, and its key fields build WHERE conditions. The record-count callback decides whether
 * a row already exists and should become Modified. The load-data callback is forwarded to a
 * SourceManage that supplies child rows whose deletes are queued. UpdateImportDataRowState is the
 * entry point; afterwards DeleteSqlCollect and BusinessTables hold the results.
 */
using System.Collections.Generic;
using BRIRITOR.Common.XmlEngine.Model;

namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
    /// <summary>
    /// 更改数据的状态
    /// </summary>
    internal class UpdateDataState
    {
        /// <summary>
        /// 记录删除语句的集合
        /// </summary>
        private List<string> m_DeleteSqlCollect;

        /// <summary>
        /// 表集合
        /// </summary>
        private Dictionary<string, TempletNode> m_TableCollect = null;

        /// <summary>
        /// 业务表的根
        /// </summary>
        private TempletNode m_BusinessRootNode = null;

        /// <summary>
        /// 模板配置
        /// </summary>
        private TempleteConfig m_RootNode;

        /// <summary>
        /// 获取记录数回调
        /// </summary>
        private RecordCountHandle m_OnGetRecordCount;

        /// <summary>
        /// 数据读取回调
        /// </summary>
        private LoadDataHandle m_OnLoadData;

        /// <summary>
        /// 数据源管理
        /// </summary>
        private SourceManage m_SourceManageInstance;

        /// <summary>
        /// 更改数据名称
        /// </summary>
        /// <param name="tableTemplet"></param>
        public UpdateDataState(TempleteConfig tableTemplet, Dictionary<string, TempletNode> tableCollect)
        {
            m_RootNode = tableTemplet;
            m_TableCollect = tableCollect;
            // Statements accumulate over every call on this instance; nothing here clears the
            // list.
            m_DeleteSqlCollect = new List<string>();
            // Built with an empty name and null arguments; its loader comes only from the
            // OnLoadData setter.
            m_SourceManageInstance = new SourceManage(string.Empty, null, null);
            // Takes the first key the dictionary enumerates as the business root, so the
            // collection must be non-empty and enumerate the root first; an empty collection
            // leaves the root null.
            foreach (string key in tableCollect.Keys)
            {
                m_BusinessRootNode = tableCollect[key];
                break;
            }
        }

        /// <summary>
        /// 删除记录的语句
        /// </summary>
        public List<string> DeleteSqlCollect
        {
            get { return m_DeleteSqlCollect; }
            private set { m_DeleteSqlCollect = value; }
        }

        /// <summary>
        /// 记录需要更改的数据表
        /// </summary>
        public List<System.Data.DataTable> BusinessTables {get;private set;}
        
        /// <summary>
        /// 获取数据读取器
        /// </summary>
        public LoadDataHandle OnLoadData
        {
            get
            {
                if (m_OnLoadData == null) throw new ReportEngineException("UpdateDataState", "数据读取为空");
                return m_OnLoadData;
            }
            set
            {
                m_OnLoadData = value;
                // Forwards by reading back through the getter, so assigning null throws instead of
                // clearing the delegate.
                m_SourceManageInstance.OnLoadData = OnLoadData;
            }
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        public RecordCountHandle OnGetRecordCount
        {
            get
            {
                // Modes IU, IUI and SI call this getter through JudgeAndSetRowState, so it must be
                // assigned before they run.
                if (m_OnGetRecordCount == null) throw new ReportEngineException("UpdateDataState", "获取记录数回调为空");
                return m_OnGetRecordCount;
            }
            set
            {
                m_OnGetRecordCount = value;
            }
        }

        /// <summary>
        /// 设置数据状态
        /// </summary>
        /// <param name="myTable"></param>
        private void SetRowModifyState(System.Data.DataTable myTable)
        {
            myTable.AcceptChanges();
            for (int index = 0; index < myTable.Rows.Count; index++)
            {
                myTable.Rows[index].SetModified();
            }
        }

        /// <summary>
        /// 获取查询条件的语句
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="myRow"></param>
        /// <returns></returns>
        private string GetQueryConditionSql(TempletNode myNode, System.Data.DataRow myRow)
        {
            string businessId = string.Empty;
            string result = GetQueryConditionSql(myNode, myRow, out businessId);
            return result;
        }

        /// <summary>
        /// 获取查询条件的语句
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="myRow"></param>
        /// <returns></returns>
        private string GetQueryConditionSql(TempletNode myNode, System.Data.DataRow myRow, out string businessId)
        {
            businessId = string.Empty;
            string queryConditon = string.Empty;
            List<TempletNode> primaryNodes = myNode.GetPrimaryNodes();
            // Example: with key properties CODE and PART holding A'B and 7, the result is CODE =
            // 'A''B' And PART = '7' and businessId is A'B. Values are quoted as text with single
            // quotes doubled, and only the first key's value is reported.
            for (int i = 0; i < primaryNodes.Count; i++)
            {
                string value = myRow[primaryNodes[i].DataProperty].ToString();
                if (i == 0)
                {
                    businessId = value;
                    queryConditon = string.Format("{0} = '{1}'", primaryNodes[i].DataProperty, value.Replace("'", "''"));
                }
                else
                    queryConditon += string.Format(" And {0} = '{1}'", primaryNodes[i].DataProperty, value.Replace("'", "''"));
            }
            return queryConditon;
        }

        /// <summary>
        /// 判断并且设置状态
        /// </summary>
        /// <param name="myRow"></param>
        /// <param name="myNode"></param>
        private void JudgeAndSetRowState(System.Data.DataRow myRow, TempletNode myNode)
        {
            // Counts records in the node's table matching every key field. When one exists,
            // AcceptChanges first makes the row Unchanged, because DataRow.SetModified accepts
            // only an Unchanged row, and SetModified then marks it Modified. With no match, the
            // row keeps its current state.
            string queryCondition = GetQueryConditionSql(myNode, myRow);
            string strSql = string.Format("SELECT COUNT(1) FROM {0} WHERE {1}", myNode.DataTableName, queryCondition);
            int count = OnGetRecordCount(strSql);
            if (count > 0)
            {
                myRow.AcceptChanges();
                myRow.SetModified();
            }
        }

        /// <summary>
        /// 设置删除业务子表的SQL
        /// </summary>
        /// <param name="parentRow"></param>
        private void SetDeleteChildTableSql(System.Data.DataRow parentRow)
        {
            // Without a cascade field, child rows are reached through the relation chain and
            // deleted one key at a time; with one, every non-root table is deleted by that field's
            // value. A null child list skips both.
            List<TempletNode> tableNodes = m_BusinessRootNode.GetChildBuesinessTableNode();
            if (tableNodes == null) return;
            if (string.IsNullOrEmpty(m_RootNode.CascadeFieldName))
                SetTableDeleteSql(tableNodes, parentRow);
            else
                SetDeleteDataByField(false, parentRow);
        }

        /// <summary>
        /// 根据从表设置删除语句
        /// </summary>
        /// <param name="parentRow"></param>
        private void SetDeleteDataByRelation(System.Data.DataRow parentRow)
        {
            // The root row's DELETE is placed before those of its children.
            string queryCondition = GetQueryConditionSql(m_BusinessRootNode, parentRow);
            string deleteSql = string.Format("DELETE FROM {0} WHERE {1} ", m_BusinessRootNode.DataTableName, queryCondition);
            m_DeleteSqlCollect.Add(deleteSql);
            List<TempletNode> tableNodes = m_BusinessRootNode.GetChildBuesinessTableNode();
            if (tableNodes == null) return;
            SetTableDeleteSql(tableNodes, parentRow);
        }

        /// <summary>
        /// 设置表的删除语句
        /// </summary>
        /// <param name="tableNodes"></param>
        /// <param name="parentRow"></param>
        private void SetTableDeleteSql(List<TempletNode> tableNodes, System.Data.DataRow parentRow)
        {
            // Depth-first: each child row's DELETE is followed by those of its own descendants
            // before the next row is handled. The source manager supplies the rows related to
            // parentRow, and a null view skips that table.
            if (tableNodes == null || tableNodes.Count == 0) return;
            if (parentRow == null) return;
            foreach (TempletNode myNode in tableNodes)
            {
                System.Data.DataView myResource = m_SourceManageInstance.GetReportSource(myNode, parentRow);
                if (myResource == null) continue;
                for (int i = 0; i < myResource.Count; i++)
                {
                    string queryCondition = GetQueryConditionSql(myNode, myResource[i].Row);
                    string deleteSql = string.Format("DELETE FROM {0} WHERE {1} ", myNode.DataTableName, queryCondition);
                    m_DeleteSqlCollect.Add(deleteSql);
                    List<TempletNode> childTableNodes = myNode.GetChildBuesinessTableNode();
                    SetTableDeleteSql(childTableNodes, myResource[i].Row);
                }
            }
        }

        /// <summary>
        /// 根据字段来进行数据删除
        /// </summary>
        private void SetDeleteDataByField(bool isDeleteRoot, System.Data.DataRow parentRow)
        {
            // Example: with cascade field X holding 5 on the row, each table in the collection
            // gets DELETE FROM its table WHERE X = '5', with single quotes in the value doubled;
            // the root table is included only when isDeleteRoot is true.
            string fieldValue = parentRow[m_RootNode.CascadeFieldName].ToString();
            foreach (string tableName in m_TableCollect.Keys)
            {
                if (!isDeleteRoot && m_TableCollect[tableName].IsBusinessRootTable) continue;
                string currentTableName = m_TableCollect[tableName].DataTableName;
                string deleteSql = string.Format("DELETE FROM {0} WHERE {1} = '{2}'", currentTableName, m_RootNode.CascadeFieldName, fieldValue.Replace("'", "''"));
                m_DeleteSqlCollect.Add(deleteSql);
            }
        }

        /// <summary>
        /// 修改D操作方式下的数据状态
        /// </summary>
        /// <param name="xmlSource"></param>
        private void UpdateRowStatusOfD(System.Data.DataSet xmlSource)
        {
            // Delete mode uses only the first root row and changes no row states; an absent or
            // empty root table queues nothing.
            System.Data.DataTable parentTable = xmlSource.Tables[m_BusinessRootNode.DataTableName];
            if (parentTable == null || parentTable.Rows.Count == 0) return;
            if (string.IsNullOrEmpty(m_RootNode.CascadeFieldName))
                SetDeleteDataByRelation(parentTable.Rows[0]);
            else
                SetDeleteDataByField(true, parentTable.Rows[0]);
        }

        /// <summary>
        /// 修改IU操作方式下的数据状态
        /// </summary>
        /// <param name="xmlSource"></param>
        private void UpdateRowStatusOfIU(System.Data.DataSet xmlSource)
        {
            System.Data.DataTable parentTable = xmlSource.Tables[m_BusinessRootNode.DataTableName];
            if (parentTable == null) return;
            // Every root row gets the existence check, and deletes are then queued for the child
            // rows reached from it.
            for (int i = 0; i < parentTable.Rows.Count; i++)
            {
                JudgeAndSetRowState(parentTable.Rows[i], m_BusinessRootNode);
                SetDeleteChildTableSql(parentTable.Rows[i]);
            }
        }

        /// <summary>
        /// 修改S操作方式下的数据状态
        /// </summary>
        /// <param name="xmlSource"></param>
        private void UpdateRowStatusOfS(System.Data.DataSet xmlSource)
        {
            System.Data.DataTable parentTable = xmlSource.Tables[m_BusinessRootNode.DataTableName];
            if (parentTable == null || parentTable.Rows.Count == 0) return;
            // Marks all root rows Unchanged while child tables keep their states; only the first
            // root row's children are queued for deletion.
            parentTable.AcceptChanges();
            SetDeleteChildTableSql(parentTable.Rows[0]);
        }

        /// <summary>
        /// 修改IUI操作方式下的数据状态
        /// </summary>
        /// <param name="xmlSource"></param>
        private void UpdateRowStatusOfIUI(System.Data.DataSet xmlSource)
        {
            foreach (string key in m_TableCollect.Keys)
            {
                System.Data.DataTable table = xmlSource.Tables[m_TableCollect[key].DataTableName];
                if (table == null) continue;
                // Only the first root row gets the existence check. Among other entries only
                // Table-type nodes are checked row by row, so object tables keep their states, and
                // this mode queues no deletes.
                if (m_TableCollect[key].IsBusinessRootTable)
                {
                    if (table.Rows.Count > 0) JudgeAndSetRowState(table.Rows[0], m_BusinessRootNode);
                }
                else
                {
                    if (m_TableCollect[key].NodeType == NodeSignType.Table)
                    {
                        for (int i = 0; i < table.Rows.Count; i++)
                            JudgeAndSetRowState(table.Rows[i], m_TableCollect[key]);
                    }
                }
            }
        }

        /// <summary>
        /// 修改SI操作方式下的数据状态
        /// </summary>
        /// <param name="xmlSource"></param>
        private void UpdateRowStatusOfSI(System.Data.DataSet xmlSource)
        {
            foreach (string key in m_TableCollect.Keys)
            {
                System.Data.DataTable table = xmlSource.Tables[m_TableCollect[key].DataTableName];
                if (table == null) continue;
                if (m_TableCollect[key].IsBusinessRootTable)
                {
                    // SI leaves the root rows Unchanged, while child Table rows get the same
                    // existence check as in IUI.
                    table.AcceptChanges();
                }
                else
                {
                    if (m_TableCollect[key].NodeType == NodeSignType.Table)
                    {
                        for (int i = 0; i < table.Rows.Count; i++)
                            JudgeAndSetRowState(table.Rows[i], m_TableCollect[key]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取后续需要更新的表集合
        /// </summary>
        /// <param name="myDataSet"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private List<System.Data.DataTable> GetUpdateTables(System.Data.DataSet myDataSet, ReportUpdateType mode)
        {
            List<System.Data.DataTable> myTables = new List<System.Data.DataTable>();
            // Delete mode returns an empty list. Other modes return the DataSet tables matching
            // the collection's table names, in its enumeration order, skipping any that are
            // absent.
            if (mode != ReportUpdateType.D) myTables = SubGetUpdateTables(myDataSet);
            return myTables;
        }

        /// <summary>
        /// 获取后续需要更新的表集合
        /// </summary>
        /// <param name="myDataSet"></param>
        /// <returns></returns>
        private List<System.Data.DataTable> SubGetUpdateTables(System.Data.DataSet myDataSet)
        {
            List<System.Data.DataTable> myTables = new List<System.Data.DataTable>();
            foreach (string key in m_TableCollect.Keys)
            {
                string tableName = m_TableCollect[key].DataTableName;
                System.Data.DataTable currentTable = myDataSet.Tables[tableName];
                if (currentTable == null) continue;
                myTables.Add(currentTable);
            }
            return myTables;
        }

        /// <summary>
        /// 根据导入方式更新数据状态
        /// </summary>
        /// <param name="myDataSet"></param>
        /// <param name="mode"></param>
        public void UpdateImportDataRowState(System.Data.DataSet myDataSet, ReportUpdateType mode)
        {
            switch (mode)
            {
                // Insert mode changes no states, and modes not listed fall through the same way;
                // BusinessTables is still refreshed below.
                case ReportUpdateType.I:
                    break;
                case ReportUpdateType.D:
                    UpdateRowStatusOfD(myDataSet);
                    break;
                case ReportUpdateType.IU:
                    UpdateRowStatusOfIU(myDataSet);
                    break;
                case ReportUpdateType.S:
                    UpdateRowStatusOfS(myDataSet);
                    break;
                case ReportUpdateType.IUI:
                    UpdateRowStatusOfIUI(myDataSet);
                    break;
                case ReportUpdateType.SI:
                    UpdateRowStatusOfSI(myDataSet);
                    break;
            }
            BusinessTables = GetUpdateTables(myDataSet, mode);
        }

        /// <summary>
        /// 获取根表的查询条件
        /// </summary>
        /// <param name="xmlSource"></param>
        /// <param name="businessId"></param>
        /// <returns></returns>
        public string GetRootTableCondition(System.Data.DataSet xmlSource, out string businessId)
        {
            businessId = string.Empty;
            // Builds the key condition from the first root row only, returning an empty condition
            // and businessId when the root table is absent or has no rows.
            System.Data.DataTable parentTable = xmlSource.Tables[m_BusinessRootNode.DataTableName];
            if (parentTable == null || parentTable.Rows.Count == 0) return string.Empty;
            string result = GetQueryConditionSql(m_BusinessRootNode, parentTable.Rows[0], out businessId);
            return result;
        }
    }
}
