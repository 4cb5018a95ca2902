/*
 * Implements the increment and intelligent restore strategies. IntelligentRecovery restores
 * configuration-type tables by the inherited overwrite path and drops exclusion-type tables from
 * the restore list. It hands every other table to a judge manager picked by backup type, after
 * copying the alias settings and backup record onto it. IntelligentRecoveryByIncrement first
 * deletes local rows in the backup's date range and captures two lists of remaining primary keys.
 * It then classifies each row of every partition file against those lists before writing it, and
 * restores sub-tables afterwards from the full data; one cache object collects the classified keys
 * across all partitions of a table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    //智能恢复（增量）
    internal class IntelligentRecoveryByIncrement : IntelligentRecoveryByFull
    {
        //按主键字段判断记录是否存在恢复
        public override int RecoveryTableData(MBizConfig myConfig, 
            Model.MBizTable myTableConfig,
            Model.MAliasMapping myAliasConfig)
        {
            // A date field is required because both the range delete and the key query are built
            // from it; without one a business exception names the table.
            if (string.IsNullOrEmpty(myTableConfig.BizDateField))
            {
                string msg = string.Format(
                    Resources.H_036,
                    myTableConfig.TableName,
                    "");
                throw new DataManageException(msg, ExceptionType.Business);
            }
            // The main table is restored before its sub-tables are filled.
            int recoverNum= RecoveryMainTableFromIncrement(myConfig, myTableConfig, myAliasConfig);
            //给 子表赋值
            RecoverySubTableFromFull(myConfig, myTableConfig);

            return recoverNum;
        }

        //根据智能策略进行恢复
        private int RecoveryMainTableFromIncrement(MBizConfig myConfig,
           Model.MBizTable myTableConfig,
           Model.MAliasMapping myAliasConfig)
        {
            //删除补录范围内本地数据
            DeleteRegionRecord(myConfig, myTableConfig);
            // The cache is built after the range delete, so its key lists come from rows left in
            // the table; it is added to m_PrimaryCache and passed by ref to every partition, so
            // keys accumulate across files.
            Model.MRecoveryCache myCache = CreateRegionRecoveryCache(myConfig, myTableConfig);
            m_PrimaryCache.Add(myCache);

            int recoverNum = 0;
            int partitionIndex = 1;
            string filePath;
            // Partition files are read from index 1 until the first missing file, as in the
            // overwrite path.
            while (true)
            {
                filePath = string.Format(
                    strings.F_006,
                    myConfig.RecoveryTempDirectory,
                    myAliasConfig.TableAlias,
                    partitionIndex);
                if (!File.Exists(filePath))
                {
                    break;
                }
                recoverNum += RecoveryFromIncrementFile(myConfig, filePath, myAliasConfig, myTableConfig, ref myCache);
                partitionIndex++;
            }
            return recoverNum;
        }

        private int RecoveryFromIncrementFile(MBizConfig myConfig, String filePath,
            Model.MAliasMapping myMapping,
            Model.MBizTable myTableConfig,
            ref Model.MRecoveryCache myCache)
        {
            DataSet myDataset = new DataSet();
            myDataset.ReadXml(filePath);

            var myTable = myDataset.Tables[myMapping.TableAlias];
            if (myTable == null)
                return 0;

            myTable = AliasManager.RecoveryFromAlias(myTable, myMapping);

            myTable.AcceptChanges();
            // Rows are walked backwards so that RemoveAt does not shift rows still waiting to be
            // visited.
            for (int index = myTable.Rows.Count - 1; index >= 0; index--)
            {
                string primaryVal = myTable.Rows[index][myTableConfig.PrimaryKey].ToString();
                // A key found in BeforeIds is re-inserted and recorded in DeleteIds as well as
                // BackupIds, and the later DeleteOverdueRecord call receives both through the
                // cache.
                if (myCache.BeforeIds.Contains(primaryVal))
                {
                    myTable.Rows[index].SetAdded();
                    myCache.DeleteIds.Add(primaryVal);
                    myCache.BackupIds.Add(primaryVal);
                }
                //如果补录时间大于当前表的最大时间，说明此条数据还在，无需恢复
                else if (myCache.AfterIds.Contains(primaryVal))
                {
                    // Such rows are dropped from the table and only their key is kept in
                    // FilterIds, so they do not count toward the returned total.
                    myTable.Rows.RemoveAt(index);
                    myCache.FilterIds.Add(primaryVal);
                }
                else
                {
                    // Keys found in neither list are inserted as new rows.
                    myTable.Rows[index].SetAdded();
                    myCache.BackupIds.Add(primaryVal);
                }
            }
            // DeleteOverdueRecord runs before the update, with the cache holding keys from this
            // file and from all earlier partitions.
            DeleteOverdueRecord(myConfig, myCache, myTableConfig);
            ExecuteTableUpdate(myConfig, myTable);
            // The count is taken after removals: a file of 10 rows with 3 keys in AfterIds returns
            // 7.
            return myTable.Rows.Count;
        }

        //获得生成快照之后所有的记录
        private Model.MRecoveryCache CreateRegionRecoveryCache(MBizConfig myConfig, Model.MBizTable myTableConfig)
        {
            Model.MRecoveryCache model = new Model.MRecoveryCache();
            model.TableName = myTableConfig.TableName;
            model.AfterIds = GetAfterExistRecordIds(myConfig, myTableConfig);

            model.BeforeIds = GetBeforeExistRecordIds(myConfig, myTableConfig);
            return model;
        }

        //删除补录范围内的本地数据
        private void DeleteRegionRecord(MBizConfig myConfig, Model.MBizTable myTableConfig)
        {
            // The delete is built from the table name, its date field and the backup record's
            // StartTime and EndTime, and DeleteSubRecord is called afterwards.
            string cmdText = string.Format(
                strings.S_026,
                myTableConfig.TableName,
                myTableConfig.BizDateField,
                BackupRecord.StartTime,
                BackupRecord.EndTime
            );
            myConfig.DbHelper.ExecuteCommand(cmdText);
            DeleteSubRecord(myConfig, myTableConfig);
        }
        //获取快照之前备份的所有主键值列表
        private List<string> GetBeforeExistRecordIds(MBizConfig myConfig,
            Model.MBizTable myTableConfig)
        {
            // The query is built from the primary key, table name, date field and the backup
            // StartTime.
            string cmdText = string.Format(
                strings.S_027,
                myTableConfig.PrimaryKey,
                myTableConfig.TableName,
               myTableConfig.BizDateField,
                BackupRecord.StartTime
            );
            List<string> targetIds = new List<string>();
            myConfig.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
            {
                // isContinue is set true on every row so reading goes on to the end; the first
                // column of each row becomes a string key.
                isContinue = true;
                string id = myReader[0].ToString();
                targetIds.Add(id);
            }, cmdText);
            return targetIds;
        }
    }

    //智能恢复方式
    internal class IntelligentRecovery : CoverRecovery
    {
        //按主键字段判断记录是否存在恢复
        protected override int RecoveryTableData(MBizConfig myConfig,
            Model.MBizTable myTableConfig,
            Model.MAliasMapping myAliasConfig,
            Model.MBackupRecord myBackupRecord)
        {
            // Configuration-type tables skip the key comparison and are emptied and reloaded by
            // the overwrite logic.
            if (myTableConfig.TableType == Model.BizTableType.ConfigureType)
                return base.RecoveryTableData(myConfig, myTableConfig, myAliasConfig, myBackupRecord);

            // A new manager is created for each table, and the alias collection, alias manager and
            // backup record are set on it before RecoveryTableData is called.
            IntelligentRecoveryByFull collectionManage
                = CreateJudgeRecoveryManager(myBackupRecord);
            collectionManage.AliasCollection = AliasCollection;
            collectionManage.AliasManager = AliasManager;
            collectionManage.BackupRecord = myBackupRecord;

            int recoverNum = collectionManage.RecoveryTableData(myConfig, myTableConfig, myAliasConfig);

            return recoverNum;
        }

        //获取要还原的表
        protected override List<Model.MBizTable> GetRecoveryTables(Model.MRecoveryConfig myConfig, MBizConfig myModel)
        {
            // Exclusion-type tables are removed after the base class has applied its system
            // filter.
            List<Model.MBizTable> baseTables = base.GetRecoveryTables(myConfig, myModel);
            List<Model.MBizTable> myTables = null;
            var result = from myItem in baseTables
                         where myItem.TableType != Model.BizTableType.ExclusionType
                         select myItem;
            if (result != null)
                myTables = result.ToList();
            else
                myTables = new List<Model.MBizTable>();

            return myTables;
        }

        //创建回收管理对象
        private IntelligentRecoveryByFull CreateExclusionRecoveryManager(Model.MBackupRecord myBackupRecord)
        {
            IntelligentRecoveryByFull myCollection = null;
            if (myBackupRecord.BackupType == Model.BackupTypes.IncrementBackup)
            {
                myCollection = new IntelligentRecoveryByIncrement();
            }
            else
            {
                myCollection = new IntelligentRecoveryByFull();
            }
            myCollection.RecoveryConfig = RecoveryConfig;
            return myCollection;
        }

        //创建回收管理对象
        private IntelligentRecoveryByFull CreateJudgeRecoveryManager(Model.MBackupRecord myBackupRecord)
        {
            IntelligentRecoveryByFull myCollection = null;
            // Increment backups get JudgeRecoveryByIncrement and all others get
            // JudgeRecoveryByFull; the current RecoveryConfig is passed on to whichever is
            // created.
            if (myBackupRecord.BackupType == Model.BackupTypes.IncrementBackup)
            {
                myCollection = new JudgeRecoveryByIncrement();
            }
            else
            {
                myCollection = new JudgeRecoveryByFull();
            }
            myCollection.RecoveryConfig = RecoveryConfig;
            return myCollection;
        }
    }
}
