/*
 * Exports a table by reading it whole, or in pages of MaxCount rows, into a DataSet. The alias
 * manager renames the tables, FileManage writes the records, and the total row count across all
 * page tables is returned.
 */
using System.Linq;
using System.Data;
using BRIRITOR.CysaRel;
using BRIRITOR.DataManage.Model;
using BRIRITOR.Common;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 完全备份
    /// </summary>
    internal class BackupOfFull : BackupAbstract
    {
        #region BackupAbstract 成员

        protected override int ExportBizData(MBizConfig myConfig, MBizTable myBizTable, AliasManage myManager)
        {
            DataSet set = null;
            // A MaxCount of 0 means no paging, and the whole table is read in one query.
            if (myBizTable.MaxCount == 0) set = this.ReadAllRecord(myConfig, myBizTable);
            else set = this.ReadRecordByPage(myConfig, myBizTable);
            myManager.FormatTableAlias(set, ref myBizTable);
            FileManage.Instance.WriteExportRecord(set, myConfig, myBizTable);
            int count = 0;
            // With paging the rows are spread over several tables, so the count is summed over all
            // of them.
            foreach (System.Data.DataTable table in set.Tables)
                count += table.Rows.Count;
            return count;
        }
         
        private DataSet ReadAllRecord(MBizConfig myConfig, MBizTable myBizTable)
        {
            string selectSql = string.Format("select * from {0}", myBizTable.TableName);
            DataTable resultTable = myConfig.DbHelper.GetDataTable(selectSql);
            resultTable.TableName = myBizTable.TableName;

            DataSet result = new DataSet("DataSetName");
            result.Tables.Add(resultTable);
            return result;
        }

        private DataSet ReadRecordByPage(MBizConfig myConfig, MBizTable myBizTable)
        {
            string selectSql = string.Format("select * from {0}", myBizTable.TableName);
            DataSet result = new DataSet("DataSetName");
            DataTable resultTable = null;
            DataTable emptyTable = this.CreateEmptyTabble(myConfig, myBizTable.TableName);
            int tableIndex = 0;

            // The callback runs once per reader row, and a null resultTable starts a new page. For
            // example, MaxCount 1000 with 2500 rows gives tables named with suffixes 0, 1 and 2,
            // holding 1000, 1000 and 500 rows.
            myConfig.DbHelper.ExecuteDataReader((IDataReader myReader, ref bool isContinue) =>
                {
                    if (resultTable == null)
                    {
                        // Clone copies only the schema, so each page gets the columns from the
                        // empty query and no rows.
                        resultTable = emptyTable.Clone();
                        resultTable.TableName = myBizTable.TableName + tableIndex.ToString();
                        result.Tables.Add(resultTable);
                        tableIndex++;
                    }
                    DataRow row = resultTable.NewRow();
                    for (int index = 0; index < myReader.FieldCount; index++)
                        row[index] = myReader.GetValue(index);
                    resultTable.Rows.Add(row);
                    // Reaching MaxCount closes the page, so the next row opens a new table.
                    if (resultTable.Rows.Count == myBizTable.MaxCount) resultTable = null;
                    isContinue = true;
                },selectSql);
            // When the source has no rows, the empty schema table is added so the set still holds
            // one table.
            if(result.Tables.Count==0) result.Tables.Add(emptyTable);
            return result;
        }

        private DataTable CreateEmptyTabble(MBizConfig myConfig, string tableName)
        {
            // The condition is never true, so the query returns the column layout with no rows.
            string emptyTableSql = string.Format("select * from {0} where 1>1", tableName);
            DataTable result = myConfig.DbHelper.GetDataTable(emptyTableSql);
            return result;
        }

        #endregion
    }
}
