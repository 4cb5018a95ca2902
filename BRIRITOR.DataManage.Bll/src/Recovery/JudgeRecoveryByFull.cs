/*
 * Restores one table from the numbered partition files of a backup. A restored row is kept only
 * when it falls inside the requested date range and its key is either absent from the target table
 * or present there with an earlier business date. RecoveryTableData checks that a business date
 * field exists, restores the main table, then restores the subordinate tables. The main-table pass
 * first loads every key and date of the target table into m_RecordCaches. It then reads each
 * partition file through BSchemaManage, converts it back from aliases and filters it row by row
 * against that cache.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;

using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll;
using BRIRITOR.Common;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    class JudgeRecoveryByFull : IntelligentRecoveryByFull
    {
        /// <summary>
        /// Maps the primary key of every row now in the target table to its business date, with a
        /// null date stored as DateTime.MinValue. It is rebuilt at the start of each main-table
        /// pass and is not updated while files are restored.
        /// </summary>
        private Dictionary<string, DateTime> m_RecordCaches;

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
            // Both the range filter and the comparison with existing rows need a business date, so
            // a table configured without one is rejected before any file is read.
            if (string.IsNullOrEmpty(myTableConfig.BizDateField))
            {
                string message = string.Format(Resources.H_036, myTableConfig.TableName, "JudgeRecoveryByFull.RecoveryTableData(MBizConfig, MBizTable, MAliasMapping)");
                throw new DataManageException(message, ExceptionType.MissingObject);
            }
            count = RecoveryMainTableFromFull(myConfig, myTableConfig, myAliasConfig);
            // Subordinate tables are handled after the main-table pass returns, and only
            // main-table rows make up the returned count.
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
            m_RecordCaches = CreateFullRecoveryCache(myConfig, myTableConfig); //创建当前目标数据库缓存
            MRecoveryCache myCache = new MRecoveryCache();
            myCache.TableName = myTableConfig.TableName;
            // The cache entry is registered before any file is read, so it is listed even when no
            // partition file exists. The same object collects BackupIds and DeleteIds from every
            // file.
            m_PrimaryCache.Add(myCache);

            int count = 0;
            int fileCount = 1;

            // All partition files of the table share one schema path, which lets BSchemaManage
            // reuse its generated schema body when that file is absent.
            string schemaFilePath = string.Format(RecoveryTableFileSchemaPath, myConfig.RecoveryTempDirectory, myAliasConfig.TableAlias); //获取架构文件不存在时，内部自动创建架构

            while (true)
            {
                string tableFilePath = string.Format(RecoveryTableFilePath, myConfig.RecoveryTempDirectory, myAliasConfig.TableAlias, fileCount);
                // Files are numbered from 1 and reading stops at the first missing number: if
                // files 1, 2 and 4 exist, only 1 and 2 are restored.
                if (!File.Exists(tableFilePath)) break;
                DataSet dataSet = BSchemaManage.CreateDataSet(schemaFilePath, tableFilePath, myAliasConfig);
                DataTable myTable = dataSet.Tables[myAliasConfig.TableAlias];
                // A file whose DataSet has no table under the alias, or only an empty one, is
                // skipped but still advances the file number.
                if (myTable != null && myTable.Rows.Count > 0)
                {
                    // The table returned by the alias conversion is the one filtered next, where
                    // columns are looked up by BizDateField and PrimaryKey.
                    myTable = AliasManager.RecoveryFromAlias(myTable, myAliasConfig);
                    count += RecoveryFromFile(myConfig, myTable, myTableConfig, ref myCache);
                }
                fileCount++;  //文件编号加1
            }
            return count;
        }
        #endregion

        #region -- RecoveryFromFile(DataTable myTable, MBizTable myTableConfig, ref MRecoveryCache myCache) --
        /// <summary>
        /// 从文件获取查询出的数据源
        /// </summary>
        /// <param name="myTable">表对象</param>
        /// <param name="myTableConfig">表配置对象</param>
        /// <param name="myCache">恢复数据缓存对象</param>
        /// <returns></returns>
        private int RecoveryFromFile(MBizConfig myConfig,DataTable myTable, MBizTable myTableConfig, ref MRecoveryCache myCache)
        {
            // AcceptChanges leaves every loaded row Unchanged, which SetAdded requires. The rows
            // that survive the filter are then submitted as inserts.
            myTable.AcceptChanges();
            // The loop runs backwards so that RemoveAt does not shift rows still to be visited.
            for (int i = myTable.Rows.Count - 1; i >= 0; i--)
            {
                DateTime bizDate;
                bool parsed = DateTime.TryParse(myTable.Rows[i][myTableConfig.BizDateField].ToString(), out bizDate);
                // Only a parsed date is range-checked. With StartTime at day 10 and EndTime at day
                // 20, a row dated exactly day 10 is removed and a row dated day 20 is kept. A row
                // whose date cannot be parsed passes this filter.
                if (parsed && RecoveryConfig.DateRange != DateRanges.All)
                {
                    if (bizDate <= RecoveryConfig.StartTime || bizDate > RecoveryConfig.EndTime)
                    {
                        myTable.Rows.RemoveAt(i); continue;
                    }
                }

                string primaryId = myTable.Rows[i][myTableConfig.PrimaryKey].ToString();
                // A key missing from the target table is always inserted and recorded in
                // BackupIds.
                if (!m_RecordCaches.ContainsKey(primaryId))
                {
                    myTable.Rows[i].SetAdded();
                    myCache.BackupIds.Add(primaryId);
                }
                else
                {
                    DateTime myDate = m_RecordCaches[primaryId];
                    // For an existing key, the backup row wins only when its date parses and is
                    // later. If the target holds day 5 and the backup day 7, the row is deleted
                    // and reinserted; a backup date of day 5, or one that does not parse, drops
                    // the row. A null target date is cached as MinValue, so any parsed backup date
                    // wins.
                    if (!parsed || bizDate <= myDate) myTable.Rows.RemoveAt(i);
                    else
                    {
                        myCache.BackupIds.Add(primaryId);
                        myCache.DeleteIds.Add(primaryId);
                        myTable.Rows[i].SetAdded();  //将当前行设置为Added用于提交
                    }
                }
            }
            // DeleteOverdueRecord receives the cache holding the DeleteIds gathered so far before
            // ExecuteTableUpdate submits the Added rows.
            DeleteOverdueRecord(myConfig, myCache, myTableConfig);
            ExecuteTableUpdate(myConfig, myTable);
            return myTable.Rows.Count;
        }
        #endregion

        #region -- CreateFullRecoveryCache(MBizConfig myConfig, MBizTable myTableConfig) --
        /// <summary>
        /// 创建当前目标数据库的缓存集合
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myTableConfig"></param>
        /// <returns></returns>
        private Dictionary<string, DateTime> CreateFullRecoveryCache(MBizConfig myConfig, MBizTable myTableConfig)
        {
            var myCollection = new Dictionary<string, DateTime>();
            // One query reads only the key and business date of every target row to build the
            // comparison cache.
            string sql = string.Format("SELECT {0}, {1} FROM {2}", myTableConfig.PrimaryKey, myTableConfig.BizDateField, myTableConfig.TableName);
            ReadDataReaderEventHandle readHandle = delegate(IDataReader myReader, ref bool isContinue)
            {
                // GetString expects the key column to come back as a string, and Dictionary.Add
                // throws if the same key is returned twice.
                string primaryId = myReader.GetString(0);
                object bizDate = myReader[1];
                if (bizDate == null || bizDate == DBNull.Value) myCollection.Add(primaryId, DateTime.MinValue);
                else
                {
                    DateTime myDate = DateTime.Parse(bizDate.ToString());
                    myCollection.Add(primaryId, myDate);
                }
                isContinue = true;
            };
            myConfig.DbHelper.ExecuteDataReader(readHandle, sql);
            return myCollection;
        }
        #endregion
    }
}
