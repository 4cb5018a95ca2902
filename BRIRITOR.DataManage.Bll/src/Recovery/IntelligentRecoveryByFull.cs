/*
 * Restores business tables from a full backup package unpacked into a temp directory, without
 * overwriting local rows newer than the backup. For a main table, it deletes local rows dated at
 * or before the backup's EndTime and records the ids of the newer rows that remain. It then reads
 * numbered data files until one is missing and inserts only backup rows whose ids are not among
 * those newer ones. The ids it inserts are kept per table in m_PrimaryCache, and child tables are
 * then restored recursively, accepting only rows whose foreign key matches an id inserted for the
 * parent. BackupRecord, AliasManager and AliasCollection must be set before RecoveryTableData is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll.Properties;
using BRIRITOR.Common.DBUtility;
using System.IO;
using System.Data;
using BRIRITOR.Common;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    class IntelligentRecoveryByFull
    {
        protected const string READ_BEFORE_ID = @"SELECT {0} FROM {1} WHERE {2} <= '{3:yyyy-MM-dd HH:mm:ss}'";

        /// <summary>
        /// 备份数据文件与表结构文件的路径格式，与备份时 FileManage 写入的文件相同
        /// </summary>
        protected const string RecoveryTableFilePath = FileManage.FILE_PATH;
        protected const string RecoveryTableFileSchemaPath = FileManage.SCHEMA_FILE_PATH;

        /// <summary>
        /// Holds one cache entry per restored table, in the order restored. Lookups by TableName
        /// use List.Find, so they return the first matching entry.
        /// </summary>
        protected List<MRecoveryCache> m_PrimaryCache;

        /// <summary>
        /// 恢复配置
        /// </summary>
        public MRecoveryConfig RecoveryConfig { get; set; }

        /// <summary>
        /// 备份记录
        /// </summary>
        public MBackupRecord BackupRecord { get; set; }

        /// <summary>
        /// 别名管理器
        /// </summary>
        public AliasManage AliasManager { get; set; }

        /// <summary>
        /// 别名集合
        /// </summary>
        public List<MAliasMapping> AliasCollection { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IntelligentRecoveryByFull()
        {
            this.m_PrimaryCache = new List<MRecoveryCache>();
        }

        /// <summary>
        /// 恢复数据表
        /// </summary>
        public virtual int RecoveryTableData(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig)
        {
            int result;
            // The business date field is required because both the delete and the newer-row query
            // compare it against the backup's EndTime.
            if (string.IsNullOrEmpty(myTableConfig.BizDateField))
            {
                string hint = string.Format(Resources.H_036, myTableConfig.TableName, Resources.H_122);
                throw new DataManageException(hint, ExceptionType.Program);
            }
            // Main rows must be restored first, because subtable restore reads the parent's
            // BackupIds from the cache filled here.
            result = this.RecoveryMainTableFromFull(myConfig, myTableConfig, myAliasConfig);
            this.RecoverySubTableFromFull(myConfig, myTableConfig);
            return result;
        }

        /// <summary>
        /// 通过全量包恢复主表数据
        /// </summary>
         
        private int RecoveryMainTableFromFull(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig)
        {
            // The delete uses "<=" and the keep-newer query uses ">" on EndTime, so a local row
            // dated exactly at EndTime is deleted and replaced from the backup.
            this.DeleteBeforeRecord(myConfig, myTableConfig);
            // Built after the delete, so AfterIds holds only the local rows that survived it, i.e.
            // those dated after EndTime.
            var cache = this.CreateFullRecoveryCache(myConfig, myTableConfig);
            this.m_PrimaryCache.Add(cache);
            int result = 0;
            int fileIndex = 1;
            // With directory C:\tmp and alias T1, this reads C:\tmp\Schema_T1.xml and then
            // C:\tmp\T1_1.dat, T1_2.dat and so on. The loop stops at the first missing index, so a
            // gap at 2 means file 3 is never read.
            string schemaFile = string.Format(@"{0}\Schema_{1}.xml", myConfig.RecoveryTempDirectory, myAliasConfig.TableAlias);
            while (true)
            {
                string sourceFile = string.Format(@"{0}\{1}_{2}.dat", myConfig.RecoveryTempDirectory,
                    myAliasConfig.TableAlias, fileIndex);
                if (!File.Exists(sourceFile))
                    break;
                result += this.RecoveryFromFile(myConfig, schemaFile, sourceFile, myAliasConfig,
                    myTableConfig.PrimaryKey, ref cache);
                fileIndex++;
            }
            return result;
        }

        /// <summary>
        /// 创建全量恢复缓存
        /// </summary>
         
        private MRecoveryCache CreateFullRecoveryCache(MBizConfig myConfig, MBizTable myTableConfig)
        {
            MRecoveryCache result = new MRecoveryCache();
            result.TableName = myTableConfig.TableName;
            result.AfterIds = this.GetAfterExistRecordIds(myConfig, myTableConfig);
            return result;
        }

        /// <summary>
        /// 删除覆盖时间之前的所有本地记录
        /// </summary>
        private void DeleteBeforeRecord(MBizConfig myConfig, MBizTable myTableConfig)
        {
            string deleteSql = string.Format(@"DELETE FROM {0} WHERE {1} <= '{2:yyyy-MM-dd HH:mm:ss}'",
                myTableConfig.TableName, myTableConfig.BizDateField, this.BackupRecord.EndTime);
            myConfig.DbHelper.ExecuteCommand(deleteSql);
            // Removes child rows whose parents were just deleted.
            this.DeleteSubRecord(myConfig, myTableConfig);
        }

        /// <summary>
        /// 根据物理文件恢复数据
        /// </summary>
         
        private int RecoveryFromFile(MBizConfig myConfig, string schemaFilePath, string filePath,
            MAliasMapping myMapping, string primaryName, ref MRecoveryCache myCache)
        {
            DataSet dataSet = BSchemaManage.CreateDataSet(schemaFilePath, filePath, myMapping);
            DataTable table = dataSet.Tables[myMapping.TableAlias];
            // If the data set has no table under the alias, the file contributes zero rows.
            if (table == null)
                return 0;
            table = this.AliasManager.RecoveryFromAlias(table, myMapping);
            // AcceptChanges puts every row in the Unchanged state, which DataRow.SetAdded requires
            // before it can mark kept rows for insertion.
            table.AcceptChanges();
            // The loop walks backwards so that RemoveAt does not shift rows that are still
            // unvisited.
            for (int rowNum = table.Rows.Count - 1; rowNum >= 0; rowNum--)
            {
                string primaryValue = table.Rows[rowNum][primaryName].ToString();
                // A newer local row wins. With AfterIds {"7"} and backup rows 5 and 7, row 5 is
                // inserted and 7 is dropped and logged in FilterIds.
                if (myCache.AfterIds.Contains(primaryValue))
                {
                    table.Rows.RemoveAt(rowNum);
                    myCache.FilterIds.Add(primaryValue);
                    continue;
                }
                table.Rows[rowNum].SetAdded();
                myCache.BackupIds.Add(primaryValue);
            }
            this.ExecuteTableUpdate(myConfig, table);
            // Counted after removals, so this is the number of rows sent for insertion.
            return table.Rows.Count;
        }

        /// <summary>
        /// 执行数据表更新
        /// </summary>
         
        protected void ExecuteTableUpdate(MBizConfig myConfig, DataTable myTable)
        {
            // The whole filtered table is handed to the helper in a single transaction call.
            myConfig.DbHelper.ExecuteInTransaction(delegate(IDataHelper myHelper)
            {
                myHelper.AddObject(myTable);
            });
        }

        /// <summary>
        /// 获取备份时间之后的主键集合
        /// </summary>
         
        protected List<string> GetAfterExistRecordIds(MBizConfig myConfig, MBizTable myTableConfig)
        {
            // Keys are collected as strings via ToString, matching how backup row keys are
            // compared against them.
            string readSql = string.Format(@"SELECT {0} FROM {1} WHERE {2} > '{3:yyyy-MM-dd HH:mm:ss}'",
                myTableConfig.PrimaryKey, myTableConfig.TableName, myTableConfig.BizDateField, this.BackupRecord.EndTime);
            List<string> targetIds = new List<string>();
            myConfig.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
            {
                // Setting isContinue to true on every row keeps the reader going through all
                // results.
                isContinue = true;
                string value = myReader[0].ToString();
                targetIds.Add(value);
            }, readSql);
            return targetIds;
        }

        /// <summary>
        /// 通过全量包恢复子表
        /// </summary>
        protected void RecoverySubTableFromFull(MBizConfig myConfig, MBizTable myParentConfig)
        {
            // Recursion is depth-first. Each subtable uses its parent's BackupIds, and its own
            // children then use the cache entry added for it.
            if (myParentConfig.SubTables == null || myParentConfig.SubTables.Count == 0)
                return;
            MRecoveryCache cache = this.m_PrimaryCache.Find(delegate(MRecoveryCache myItem)
            {
                return myItem.TableName == myParentConfig.TableName;
            }
                );
            if (cache == null)
                return;
            foreach (MBizTable subConfig in myParentConfig.SubTables)
            {
                this.RecoveryOneSubTableFromFull(myConfig, subConfig, cache.BackupIds);
                this.RecoverySubTableFromFull(myConfig, subConfig);
            }
        }

        /// <summary>
        /// 恢复单个子表
        /// </summary>
         
        private void RecoveryOneSubTableFromFull(MBizConfig myConfig, MBizTable myTableConfig, List<string> foreignIds)
        {
            // A subtable with no alias mapping is skipped and gets no cache entry, so its own
            // children are skipped by the lookup below.
            MAliasMapping subMapping = this.AliasCollection.Find(delegate(MAliasMapping myAlias)
            {
                return myAlias.TableName == myTableConfig.TableName;
            }
                );
            if (subMapping == null)
                return;
            MRecoveryCache cache = new MRecoveryCache();
            cache.TableName = myTableConfig.TableName;
            this.m_PrimaryCache.Add(cache);
            int result = 0;
            int fileIndex = 1;
            string schemaFile = string.Format(RecoveryTableFileSchemaPath, myConfig.RecoveryTempDirectory, subMapping.TableAlias);
            while (true)
            {
                string sourceFile = string.Format(RecoveryTableFilePath, myConfig.RecoveryTempDirectory,
                    subMapping.TableAlias, fileIndex);
                if (!File.Exists(sourceFile))
                    return;
                result += this.RecoverySubFromFile(myConfig, schemaFile, sourceFile, subMapping,
                    myTableConfig, foreignIds, ref cache);
                fileIndex++;
            }
        }

        /// <summary>
        /// 根据物理文件恢复子表数据
        /// </summary>
         
        private int RecoverySubFromFile(MBizConfig myConfig, string schemaFilePath, string filePath,
            MAliasMapping myMapping, MBizTable myTabletConfig, List<string> myParentIds, ref MRecoveryCache myCache)
        {
            DataSet dataSet = BSchemaManage.CreateDataSet(schemaFilePath, filePath, myMapping);
            DataTable table = dataSet.Tables[myMapping.TableAlias];
            if (table == null)
                return 0;
            table = this.AliasManager.RecoveryFromAlias(table, myMapping);
            table.AcceptChanges();
            for (int rowNum = table.Rows.Count - 1; rowNum >= 0; rowNum--)
            {
                string foreignValue = table.Rows[rowNum][myTabletConfig.ForeignKey].ToString();
                string primaryValue = table.Rows[rowNum][myTabletConfig.PrimaryKey].ToString();
                // A child row is kept only if its foreign key is among the parent ids inserted
                // from this backup. With parent ids {"5"}, a child pointing at "7" is dropped and
                // logged in FilterIds.
                if (!myParentIds.Contains(foreignValue))
                {
                    table.Rows.RemoveAt(rowNum);
                    myCache.FilterIds.Add(primaryValue);
                    continue;
                }
                table.Rows[rowNum].SetAdded();
                myCache.BackupIds.Add(primaryValue);
            }
            this.ExecuteTableUpdate(myConfig, table);
            return table.Rows.Count;
        }

        /// <summary>
        /// 删除过时的数据
        /// </summary>
         
        protected void DeleteOverdueRecord(MBizConfig myConfig, MRecoveryCache myCache, MBizTable myTableConfig)
        {
            // A null or empty DeleteIds list leaves the database untouched.
            if (myCache.DeleteIds == null || myCache.DeleteIds.Count == 0)
                return;
            try
            {
                myConfig.DbHelper.BeginUpdate();
                for (int index = 0; index < myCache.DeleteIds.Count; index++)
                {
                    // Single quotes are doubled so the id stays inside the SQL string literal.
                    string deleteId = myCache.DeleteIds[index] == null ? null : myCache.DeleteIds[index].Replace("'", "''");
                    string deleteSql = string.Format(@"Delete from {0} where {1} = '{2}'", myTableConfig.TableName,
                        myTableConfig.PrimaryKey, deleteId);
                    myConfig.DbHelper.ExecuteCommand(deleteSql);
                }
                // Orphaned child rows are removed in the same update batch as the deletions.
                this.DeleteSubRecord(myConfig, myTableConfig);
                myConfig.DbHelper.EndUpdate();
            }
            catch (Exception ex)
            {
                // Any failure cancels the whole batch before the exception is rethrown.
                myConfig.DbHelper.CancelUpdate();
                throw ex;
            }
            // DeleteIds is cleared only after a successful batch, so a failed run keeps its list.
            myCache.DeleteIds = new List<string>();
        }
        
        /// <summary>
        /// 删除子表
        /// </summary>
         
        protected void DeleteSubRecord(MBizConfig myConfig, MBizTable myParnetConfig)
        {
            if (myParnetConfig.SubTables == null || myParnetConfig.SubTables.Count == 0)
                return;
            foreach (var subTableConfig in myParnetConfig.SubTables)
            {
                // Removes child rows whose foreign key matches no parent primary key, then repeats
                // for grandchildren. For example, if the parent keeps only ids 1 and 2, a child
                // with foreign key 3 is deleted.
                string sSql = string.Format(@"DELETE FROM {0} WHERE {1} NOT IN (SELECT {2} FROM {3})",
                    subTableConfig.TableName, subTableConfig.ForeignKey, myParnetConfig.PrimaryKey, myParnetConfig.TableName);
                myConfig.DbHelper.ExecuteCommand(sSql);
                this.DeleteSubRecord(myConfig, subTableConfig);
            }
        }
    }
}
