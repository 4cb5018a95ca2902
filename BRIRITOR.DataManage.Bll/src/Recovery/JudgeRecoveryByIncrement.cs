/*
 * Restores one table from the numbered partition files of a backup in the same way as the
 * full-backup variant, but without a preloaded cache: the key of each surviving row is looked up
 * in the target table with its own query. Rows outside the requested date range are dropped. Rows
 * whose key is not found are inserted, and rows whose key exists replace the stored row only when
 * their business date is later. Only main-table rows are counted, and subordinate tables follow
 * the main pass.
 */
using System;
using System.Data;
using System.IO;

using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    class JudgeRecoveryByIncrement : IntelligentRecoveryByFull
    {
        #region -- RecoveryTableData(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig) --
        /// <summary>
        /// 基于全备恢复数据
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myTableConfig"></param>
        /// <param name="myAliasConfig"></param>
        /// <returns></returns>
        public override int RecoveryTableData(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig)
        {
            int count;
            // Both the range filter and the comparison with the stored row depend on the business
            // date field, so a table without one stops before any file is read.
            if (string.IsNullOrEmpty(myTableConfig.BizDateField))
            {
                string message = string.Format(Resources.H_036, myTableConfig.TableName, "JudgeRecoveryByFull.RecoveryTableData(MBizConfig, MBizTable, MAliasMapping)");
                throw new DataManageException(message, ExceptionType.MissingObject );
            }
            count = RecoveryMainTableFromFull(myConfig, myTableConfig, myAliasConfig);
            RecoverySubTableFromFull(myConfig, myTableConfig);
            return count;
        }
        #endregion

        #region -- RecoveryMainTableFromFull(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig) --
        /// <summary>
        /// 根据全备文件恢复主表数据
        /// </summary>
        /// <returns></returns>
        private int RecoveryMainTableFromFull(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig)
        {
            MRecoveryCache myCache = new MRecoveryCache();
            myCache.TableName = myTableConfig.TableName;
            // This single entry is registered before the file loop and gathers BackupIds and
            // DeleteIds across all partition files.
            m_PrimaryCache.Add(myCache);

            int count = 0;
            int fileCount = 1;

            string schemaFilePath = string.Format(RecoveryTableFileSchemaPath, myConfig.RecoveryTempDirectory, myAliasConfig.TableAlias); //获取架构文件不存在时，内部自动创建架构

            while (true)
            {
                string tableFilePath = string.Format(RecoveryTableFilePath, myConfig.RecoveryTempDirectory, myAliasConfig.TableAlias, fileCount);
                // Numbering starts at 1 and stops at the first gap, so a missing file 3 hides
                // files 4 and above.
                if (!File.Exists(tableFilePath)) break;
                DataSet dataSet = BSchemaManage.CreateDataSet(schemaFilePath, tableFilePath, myAliasConfig);
                DataTable myTable = dataSet.Tables[myAliasConfig.TableAlias];
                if (myTable != null && myTable.Rows.Count > 0)
                {
                    myTable = AliasManager.RecoveryFromAlias(myTable, myAliasConfig);
                    count += RecoveryFromFile(myConfig, myTable, myTableConfig, ref myCache);
                }
                fileCount++;  //文件编号加1
            }
            return count;
        }
        #endregion

        #region -- RecoveryFromFile(MBizConfig myConfig,DataTable myTable, MBizTable myTableConfig, ref MRecoveryCache myCache) --
        /// <summary>
        /// 根据影响的数据恢复数据集
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myTable"></param>
        /// <param name="myTableConfig"></param>
        /// <param name="myCache"></param>
        /// <returns></returns>
        private int RecoveryFromFile(MBizConfig myConfig,DataTable myTable, MBizTable myTableConfig, ref MRecoveryCache myCache)
        {
            // SetAdded works only on Unchanged rows, so the states left by loading are accepted
            // first.
            myTable.AcceptChanges();
            // Iterating from the end keeps indexes valid while rows are removed.
            for (int i = myTable.Rows.Count - 1; i >= 0; i--)
            {
                DateTime bizDate;
                bool parsed = DateTime.TryParse(myTable.Rows[i][myTableConfig.BizDateField].ToString(), out bizDate);
                // Only parsed dates are range-checked. The window excludes StartTime and includes
                // EndTime, and a row with an unparsable date passes through.
                if (parsed && RecoveryConfig.DateRange != DateRanges.All)
                {
                    if (bizDate <= RecoveryConfig.StartTime || bizDate > RecoveryConfig.EndTime)
                    {
                        myTable.Rows.RemoveAt(i); continue;
                    }
                }

                string primaryId = myTable.Rows[i][myTableConfig.PrimaryKey].ToString();

                //根据主键读取备份表中是否已存在恢复的记录，如果获取到的时间等于MinValue,则说明未恢复过当前数据
                DateTime dateValue = ReadRecordOperateData(myConfig, myTableConfig, primaryId);
                // MinValue means no matching row was read. A matched row with a null date comes
                // back as MinValue plus one day, so it still takes the existing-key branch.
                if (dateValue == DateTime.MinValue)
                {
                    myTable.Rows[i].SetAdded();
                    myCache.BackupIds.Add(primaryId);
                }
                else
                {
                    // An existing row is replaced only by a later parsed date. If the stored date
                    // is day 5 and the backup has day 6, the row is deleted and reinserted; a
                    // backup date of day 5 drops it. Against a null stored date (MinValue plus one
                    // day), any ordinary parsed date wins.
                    if (!parsed || bizDate <= dateValue) myTable.Rows.RemoveAt(i);
                    else
                    {
                        // The key goes into both DeleteIds and BackupIds, and the row is
                        // resubmitted as Added.
                        myCache.DeleteIds.Add(primaryId);
                        myCache.BackupIds.Add(primaryId);
                        myTable.Rows[i].SetAdded();  //将当前行设置为Added用于提交
                    }
                }
            }
            // DeleteOverdueRecord gets the DeleteIds collected so far before the surviving rows
            // are submitted as inserts.
            DeleteOverdueRecord(myConfig, myCache, myTableConfig);
            ExecuteTableUpdate(myConfig,myTable);
            return myTable.Rows.Count;
        }
        #endregion

        #region -- private DateTime ReadRecordOperateData(MBizConfig myConfig, MBizTable myTableConfig, string primaryId) --
        /// <summary>
        /// 读取记录的操作记录，如果存在则返回其最后操作的时间，如果不存在则返回时间最小值MinValue
        /// </summary>
        /// <returns></returns>
        private DateTime ReadRecordOperateData(MBizConfig myConfig, MBizTable myTableConfig, string primaryId)
        {
            // Single quotes in the key are doubled so the value stays one SQL string literal. This
            // query runs once per backup row, so a file of 1,000 rows issues 1,000 queries.
            string sql = string.Format("SELECT {0}, {1} FROM {2} WHERE {0}='{3}'", myTableConfig.PrimaryKey, myTableConfig.BizDateField, myTableConfig.TableName, primaryId.Replace("'", "''"));
            DateTime myDate = DateTime.MinValue;
            ReadDataReaderEventHandle readHandle = delegate(IDataReader myReader, ref bool isContinue)
            {
                object bizDate = myReader[1];
                // The callback overwrites myDate for each row it receives, so the last row read
                // decides the result, and no row leaves MinValue.
                if (bizDate == null || bizDate == DBNull.Value) myDate = DateTime.MinValue.AddDays(1);
                else myDate = DateTime.Parse(bizDate.ToString());
            };
            myConfig.DbHelper.ExecuteDataReader(readHandle, sql);
            return myDate;
        }
        #endregion
    }
}
