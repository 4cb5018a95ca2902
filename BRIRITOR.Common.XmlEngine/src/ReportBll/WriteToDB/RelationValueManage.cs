/*
 * Fills relation columns on child tables of a DataSet built from nested template data. For each
 * table in the collection that lists relation items, it adds any missing relation columns. It then
 * follows each row's link column up through owner tables, passing through container levels, to the
 * nearest table-type ancestor row, and copies that row's fields into the new columns. The
 * collection is fixed at construction and read by every call, and SetChildTableRelationFieldValue
 * is the only public entry.
 */
using BRIRITOR.Common.XmlEngine.Model;
using System.Collections.Generic;

namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
    internal class RelationValueManage
    {
        /// <summary>
        /// 关联键列的后缀：DataSet读取嵌套XML时为表生成的关联列（节点名_Id）
        /// </summary>
        public static readonly string RelationKeyStringIgnoreSuffix = BRIRITOR.Common.TempQuery.Config.TempletConfigManage.SplitChar + DataPublicConfig.Field_RelationValue;

        /// <summary>
        /// 业务表主键列（系统自动生成的关联键列）
        /// </summary>
        public static readonly string BusinessTablePrimaryKey = RelationKeyStringIgnoreSuffix;

        /// <summary>
        /// Template nodes keyed by the name used to look tables up in the DataSet; set only by the
        /// constructor and read on every call.
        /// </summary>
        private Dictionary<string, TempletNode> m_TableCollect = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableCollect"></param>
        public RelationValueManage(Dictionary<string, TempletNode> tableCollect)
        {
            m_TableCollect = tableCollect;
        }

        /// <summary>
        /// 设置子表关联字段值
        /// </summary>
        /// <param name="myDataSet"></param>
        public void SetChildTableRelationFieldValue(System.Data.DataSet myDataSet)
        {
            foreach (string tableName in m_TableCollect.Keys)
            {
                // Tables without relation items, or absent from the DataSet, are skipped without
                // error, so only tables that have both get relation columns.
                List<TempletNode> currentItems = m_TableCollect[tableName].RelationItems;
                if (currentItems == null || currentItems.Count == 0) continue;
                if (!myDataSet.Tables.Contains(tableName)) continue;
                SubSetChildTableRelationFieldValue(myDataSet, tableName, m_TableCollect[tableName]);
            }
        }

        /// <summary>
        ///  设置子表关联字段值
        /// </summary>
        /// <param name="myDataSet"></param>
        /// <param name="tableName"></param>
        /// <param name="currentNode"></param>
        private void SubSetChildTableRelationFieldValue(System.Data.DataSet myDataSet, string tableName, TempletNode currentNode)
        {
            System.Data.DataTable currentTable = myDataSet.Tables[tableName];
            List<string> addRelationColumns = new List<string>();
            List<TempletNode> relationNodes = currentNode.RelationItems;
            // Raises an argument error when the node has no relation list; from
            // SetChildTableRelationFieldValue this cannot occur, because such tables are filtered
            // out first.
            if (relationNodes == null)
            {
                string strMessage = string.Format(Properties.Resources.ERR016, currentNode.NodeName);
                throw new ReportEngineException(strMessage, ExceptionType.Argument);
            }

            foreach (TempletNode addNode in relationNodes)
            {
                // Only columns created here are recorded, so SetRelationValue fills just these and
                // leaves values in a column that already existed untouched.
                if (currentTable.Columns.Contains(addNode.NodeName)) continue;
                System.Data.DataColumn addColumn = new System.Data.DataColumn(addNode.NodeName);
                currentTable.Columns.Add(addColumn);
                addRelationColumns.Add(addNode.NodeName);
            }

            // Link column of each row is the owner's node name joined with the separator and
            // relation suffix, the same column name GetParentRelationRow matches in the owner's
            // table.
            string relationName = GetRelationColumnName(currentNode);
            string preRelationValue = string.Empty;
            System.Data.DataRow businessRow = null;
            for (int i = 0; i < currentTable.Rows.Count; i++)
            {
                string relationValue = currentTable.Rows[i][relationName].ToString();
                // The parent lookup is a linear scan, so it is repeated only when the link value
                // differs from the previous row's: rows grouped by parent share one lookup, and a
                // value that returns later is looked up again. Because the cache starts empty,
                // leading rows with an empty link value get no lookup and stay unfilled.
                if (preRelationValue != relationValue)
                {
                    businessRow = GetBusinessParentRelationRow(currentNode, myDataSet, relationValue);
                    preRelationValue = relationValue;
                }
                SetRelationValue(currentNode.RelationItems, addRelationColumns, currentTable.Rows[i], businessRow);
            }
        }

        /// <summary>
        /// 设置关联值
        /// </summary>
        /// <param name="relationNodes"></param>
        /// <param name="addColumns"></param>
        /// <param name="currentRow"></param>
        /// <param name="parentRow"></param>
        private void SetRelationValue(List<TempletNode> relationNodes, List<string> addColumns, System.Data.DataRow currentRow, System.Data.DataRow parentRow)
        {
            // Without a parent row the newly added columns keep their default DBNull.
            if (parentRow == null) return;
            foreach (TempletNode parentNode in relationNodes)
            {
                if (!addColumns.Contains(parentNode.NodeName)) continue;
                // Each relation node names the parent field to copy through RelationFieldName and
                // the target column through NodeName.
                object relationValue = parentRow[parentNode.RelationFieldName];
                currentRow[parentNode.NodeName] = relationValue;
            }
        }

        /// <summary>
        /// 获取父级关联记录
        /// </summary>
        /// <param name="currentNode"></param>
        /// <param name="myDataSet"></param>
        /// <param name="relationValue"></param>
        /// <returns></returns>
        private System.Data.DataRow GetBusinessParentRelationRow(TempletNode currentNode, System.Data.DataSet myDataSet, string relationValue)
        {
            System.Data.DataRow resultRow = null;
            // Only Table and Container owners are handled; any other owner type yields null, which
            // leaves the row unfilled.
            switch (currentNode.Owner.NodeType)
            {
                case NodeSignType.Table:
                    resultRow = GetParentRelationRow(currentNode, myDataSet, relationValue);
                    break;
                // Example: with table A holding container C holding table B, a B row's value is
                // first matched in C. The matched C row's A link value is then read, and the call
                // repeats for C, whose Table owner A gives the final row. Nested containers add
                // one such step per level.
                case NodeSignType.Container:
                    resultRow = GetParentRelationRow(currentNode, myDataSet, relationValue);
                    if (resultRow != null)
                    {
                        string relationName = GetRelationColumnName(currentNode.Owner);
                        relationValue = resultRow[relationName].ToString();
                        resultRow = GetBusinessParentRelationRow(currentNode.Owner, myDataSet, relationValue);
                    }
                    break;
            }
            return resultRow;
        }

        /// <summary>
        /// 获取父级关联记录
        /// </summary>
        /// <param name="currentNode"></param>
        /// <param name="myDataSet"></param>
        /// <param name="relationValue"></param>
        /// <returns></returns>
        private System.Data.DataRow GetParentRelationRow(TempletNode currentNode, System.Data.DataSet myDataSet, string relationValue)
        {
            System.Data.DataTable dataTable = myDataSet.Tables[currentNode.Owner.NodeName];
            string columnName = GetRelationColumnName(currentNode);
            System.Data.DataRow resultRow = null;
            // Returns the first row whose link column, compared as text through ToString, equals
            // relationValue, or null when none matches.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                if (dataTable.Rows[i][columnName].ToString() == relationValue)
                {
                    resultRow = dataTable.Rows[i];
                    break;
                }
            }
            return resultRow;
        }

        /// <summary>
        /// 获取关联字段名称
        /// </summary>
        /// <param name="currentNode"></param>
        /// <returns></returns>
        private string GetRelationColumnName(TempletNode currentNode)
        {
            TempletNode sourceNode = currentNode.Owner;
            // A node with no owner has no link column, so an empty name is returned.
            if (sourceNode == null) return string.Empty;
            string fieldName = sourceNode.NodeName + BRIRITOR.Common.TempQuery.Config.TempletConfigManage.SplitChar + DataPublicConfig.Field_RelationValue;
            return fieldName;
        }
    }
}
