/*
 * Restores tables by full overwrite. Each table, and through recursion each of its sub-tables, is
 * first emptied with a delete command chosen by database type. Then every numbered partition file
 * for the table's alias in the recovery temp directory is loaded against one shared schema file
 * and inserted. Table selection starts from the complete table list; when only some systems are
 * chosen, it keeps the tables whose SystemId matches an id taken from the chosen system ids. The
 * row counts from all partitions are added up and returned as the table's recovered count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.Properties;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    //全覆盖恢复
    internal class CoverRecovery : RecoveryAbstract
    {
        protected override int RecoveryTableData(MBizConfig myConfig,
            Model.MBizTable myTableConfig,
            Model.MAliasMapping myAliasConfig,
            Model.MBackupRecord myBackupRecord)
        {
            // Clearing happens before any file is read, so the table ends up holding only backup
            // rows; if no partition file exists, the table is left empty and 0 is returned.
            DeleteTableData(myConfig, myTableConfig);

            int recoverNum = 0;
            int partitionIndex = 1;
            string schemaFilePath = string.Format(
                    strings.F_007,
                    myConfig.RecoveryTempDirectory,
                    myAliasConfig.TableAlias);
            string filePath;

            // Partitions are numbered from 1 and read until the first missing file; with files 1,
            // 2 and 3 present the loop runs three times, while a missing file 2 stops it before
            // file 3 is read.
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
                recoverNum += RecoveryFromFile(myConfig, schemaFilePath, filePath, myAliasConfig);
                partitionIndex++;
            }

            return recoverNum;
        }

        //获取要还原的表
        protected override List<Model.MBizTable> GetRecoveryTables(Model.MRecoveryConfig myConfig, MBizConfig myModel)
        {
            BizTableManage manage = new BizTableManage();
            List<Model.MBizTable> backupTables = manage.GetAllTableList(myModel, true);
            //如果只有部门数据
            if (!myConfig.IsAllSystem && myConfig.BizSystemIds != null)
            {
                //取得还原部门的id列表
                List<string> mySystems = new List<string>();

                foreach (var systemId in myConfig.BizSystemIds)
                {
                    // Ids lacking either the system prefix or the application type are skipped;
                    // the rest have the application type followed by the prefix removed, leaving a
                    // bare system id that is compared with each table's SystemId.
                    if (!systemId.Contains(Properties.Constraint.SYSTEM_ID_PREFIX) ||
                       !systemId.Contains(myModel.AppType))
                        continue;

                    mySystems.Add(systemId.Replace(myModel.AppType + Properties.Constraint.SYSTEM_ID_PREFIX, ""));
                }

                //取得部门的表Id组
                var result = from myItem in backupTables
                             where mySystems.Contains(myItem.SystemId)
                             select myItem;
                if (result != null)
                    backupTables = result.ToList();
                else
                    backupTables = new List<Model.MBizTable>();
            }

            return backupTables;
        }



        private int RecoveryFromFile(MBizConfig myConfig, String schemaFilePath, String filePath,
            Model.MAliasMapping myMapping)
        {
            DataSet myDataset = BSchemaManage.CreateDataSet(schemaFilePath, filePath, myMapping);
            DataTable myTable = myDataset.Tables[myMapping.TableAlias];
            if (myTable == null)
                return 0;
            myTable = AliasManager.RecoveryFromAlias(myTable, myMapping);
            // AcceptChanges puts every row in the Unchanged state, which SetAdded requires, so
            // each row is then handed to AddObject as a new insert.
            myTable.AcceptChanges();
            for (int index = 0; index < myTable.Rows.Count; index++)
                myTable.Rows[index].SetAdded();
            // Each partition file is written in its own ExecuteInTransaction call rather than in
            // one call for the whole table.
            myConfig.DbHelper.ExecuteInTransaction(delegate(IDataHelper myHelper)
            {
                myHelper.AddObject(myTable);
            });
            return myTable.Rows.Count;
        }

        private void DeleteTableData(MBizConfig myConfig, Model.MBizTable myTableConfig)
        {
            // The parent table is deleted before its sub-tables, recursing through SubTables to
            // any depth.
            ExcuteDeleteCmd(myConfig, myTableConfig.TableName);
            if (myTableConfig.SubTables != null)
            {
                foreach (Model.MBizTable mySubModel in myTableConfig.SubTables)
                    DeleteTableData(myConfig, mySubModel);
            }
        }

        private void ExcuteDeleteCmd(MBizConfig myConfig, string tableName)
        {
            string cmdText = string.Empty;
            // Oracle gets its own command text; every other database type uses the shared format.
            if (myConfig.DbHelper.DatabaseType == DatabaseTypes.Oracle)
                cmdText = string.Format(strings.S_028_Oracle, tableName);
            else
                cmdText = string.Format(strings.S_028, tableName);

            myConfig.DbHelper.ExecuteCommand(cmdText);
        }
    }
}
