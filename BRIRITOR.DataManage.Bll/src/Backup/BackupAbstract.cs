/*
 * Runs a backup in one pass over a list of business configs. For each config, Start recreates its
 * temp directory and calls ReadBackupConfiTables, which builds a fresh BackupRecord and picks the
 * table list and time window. It then passes every table to the subclass's ExportBizData and, if
 * anything was exported, calls EndBackup to write the alias mapping and the record. If any config
 * exported data, the package is built and compressed into DataFilePath. LogManager and
 * BackupConfig must be set before Start, and after Start BackupRecord holds the record of the last
 * config that reached table reading.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.CysaRel;
using BRIRITOR.Common;
using System.IO;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 数据备份管理
    /// </summary>
    internal abstract class BackupAbstract
    {
        private BizTableManage m_TableManager;
        private ConfigFileManage m_ConfigManager;

        public BackupAbstract()
        {
            m_TableManager = new BizTableManage();
            m_ConfigManager = new ConfigFileManage();
        }

        /// <summary>
        /// 备份记录
        /// </summary>
        public MBackupRecord BackupRecord { get; private set; }

        /// <summary>
        /// 获取或设置日志管理
        /// </summary>
        public BackupLogManage LogManager { get; set; }

        /// <summary>
        /// 获取或设置备份配置
        /// </summary>
        public MBackupConfig BackupConfig { get; set; }

        /// <summary>
        /// 获取备份数据的压缩文件全路径
        /// </summary>
        public string DataFilePath { get; private set; }

        /// <summary>
        /// 读取备份配置表
        /// </summary>
        /// <returns></returns>
        private List<MBizTable> ReadBackupConfiTables(MBizConfig myConfig, BackupTypes myBackupType,DateTime startTime )
        {
            List<MBizTable> tableCollection = null;
            // The record is replaced here for every config, including one that then turns out to
            // have no tables.
            BackupRecord = CreateBackupRecord(myConfig, myBackupType);
            // There are three cases. A restricted date range uses the configured window and the
            // increment table list whatever the backup type is. An increment backup over all dates
            // runs from startTime to CreateDate. Anything else runs from DateTime.MinValue to
            // CreateDate over every table.
            if (BackupConfig.DateRange != DateRanges.All)
            {
                BackupRecord.StartTime = BackupConfig.StartTime;
                BackupRecord.EndTime = BackupConfig.EndTime;
                tableCollection = m_TableManager.GetIncrementTableList(myConfig);
            }
            else if (myBackupType == BackupTypes.IncrementBackup)
            {
                BackupRecord.StartTime = startTime;
                BackupRecord.EndTime = BackupRecord.CreateDate;
                // With the increment cache enabled, the table list is narrowed by startTime;
                // without it, the full increment list is used.
                if (RunConfig.MainAppConfig.SupportIncrementCache)
                    tableCollection = m_TableManager.GetIncrementCacheTableList(myConfig, startTime);
                else
                    tableCollection = m_TableManager.GetIncrementTableList(myConfig);
            }
            else
            {
                BackupRecord.StartTime = DateTime.MinValue;
                BackupRecord.EndTime = BackupRecord.CreateDate;
                tableCollection = m_TableManager.GetAllTableList(myConfig,false);
            }

            // A null list returns null and leaves TableCount unset; Start treats null and empty
            // lists the same way.
            if (tableCollection == null) return null;
            BackupRecord.TableCount = tableCollection.Count;
            return tableCollection;
        }

        /// <summary>
        /// 结束备份
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myBackupType"></param>
        /// <param name="myManager"></param>
        private void EndBackup(MBizConfig myConfig, 
            BackupTypes myBackupType,  AliasManage myManager)
        {
             // The mapping is written from the aliases collected during export, and End is called
             // on the record before CreateBackupConfig writes it out.
             m_ConfigManager.CreateBackupMapping(myConfig, myManager.AliasCollection);
             BackupRecord.End();
             m_ConfigManager.CreateBackupConfig(myConfig, BackupRecord);
        }

        private int ExportAllBizTableData(MBizConfig myConfig, List<MBizTable> myTableCollection, AliasManage myManager)
        {
            int exportCount = 0;
            // The returned count is the number of tables that exported at least one row, not the
            // number of rows.
            foreach (MBizTable table in myTableCollection)
            {
                DateTime startTime = DateTime.Now;
                string valueText = string.Format(Properties.Resources.L_017, table.TableCName);
                LogManager.AddProccessLogContent(valueText, BizLogTypes.BizInfo);
                int value =this.ExportBizData(myConfig, table, myManager);
                if (value > 0) exportCount++;
                // Only the Minutes, Seconds and Milliseconds parts are logged, so a table taking 1
                // h 2 min 3 s is logged as 2 minutes and 3 seconds.
                TimeSpan myspan = (DateTime.Now - startTime);

                valueText = string.Format(Properties.Resources.L_018,
                    value, myspan.Minutes, myspan.Seconds, myspan.Milliseconds);

                LogManager.AddProccessLogContent(valueText, BizLogTypes.Data);
            }

            return exportCount;
        }
      
        /// <summary>
        /// 生成备份记录
        /// </summary>
        /// <param name="myConfig">业务配置</param>
        /// <param name="myBackupType"></param>
        /// <returns></returns>
        private MBackupRecord CreateBackupRecord(MBizConfig myConfig, BackupTypes myBackupType)
        {
            // CreateDate also becomes EndTime for all-date backups, and every call gets a new UUID
            // as RecordId.
            MBackupRecord record = new MBackupRecord();
            record.BackupType = myBackupType;
            record.AssemblyVersion = RunConfig.AssemblyVersion;
            record.ConfigVersion = myConfig.ConfigDBVersion;
            record.ClientVersionNo = myConfig.ClientVersionNo;
            record.SoftwareAccount = myConfig.SoftwareAccount;
            record.CreateDate = DateTime.Now;
            record.DBVersionNo = myConfig.DBVersionNo;
            record.RecordId = LocalCodeManage.CreateUUID();
            record.ServerId = myConfig.ServerId;
            record.SoftwareId = myConfig.SoftwareId;
            record.CodeVersionNo = myConfig.CodeVersionNo;
            return record;
        }

        /// <summary>
        /// 开始执行备份
        /// </summary>
        /// <param name="myBackupType"></param>
        /// <param name="startTime"></param>
        /// <param name="myCollect"></param>
        public int Start(BackupTypes myBackupType, DateTime startTime, List<MBizConfig> myCollect)
        {
            // The total adds, for each config, its deletion-report count plus the number of tables
            // that had data.
            int exportCount = 0;
            foreach (MBizConfig myConfig in myCollect)
            {
                LogManager.AddProccessLogContent(Properties.Resources.L_011, BizLogTypes.BizInfo);
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_033,myConfig.AppTitle), BizLogTypes.BizInfo);
                // Deleting and recreating the temp directory keeps files from an earlier run out
                // of this config's export.
                if (Directory.Exists(myConfig.BackupTempDirectory))
                    Directory.Delete(myConfig.BackupTempDirectory, true);
                Directory.CreateDirectory(myConfig.BackupTempDirectory);

                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_013, myConfig.AppTitle), BizLogTypes.BizInfo);
                List<MBizTable> tableCollection = ReadBackupConfiTables(myConfig,myBackupType,startTime);
                // A config skipped here gets no EndBackup call, so no mapping or record config is
                // written for it.
                if (tableCollection == null || tableCollection.Count == 0)
                {
                    LogManager.AddProccessLogContent(string.Format(Properties.Resources.H_008, myConfig.AppTitle), BizLogTypes.BizInfo);
                    continue;
                }

                int localExportCount = 0;
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_014, myConfig.AppTitle), BizLogTypes.BizInfo);
                // For increment backups the deletion report count seeds the local count, so a
                // config that has only deletions still reaches EndBackup.
                if (myBackupType == BackupTypes.IncrementBackup)
                    localExportCount = myConfig.DeleteManager.CreateDeleteReport();

                AliasManage myManager = new AliasManage();
                localExportCount += this.ExportAllBizTableData(myConfig, tableCollection, myManager);
                // Zero means nothing was written for this config, so it is not finished or
                // counted.
                if (localExportCount == 0)
                {
                    continue;
                }
                exportCount += localExportCount;
                EndBackup(myConfig, myBackupType, myManager);
            }
            // The package is built and compressed only when at least one config exported
            // something; otherwise DataFilePath keeps its earlier value, which is null on a new
            // instance.
            if (exportCount != 0)
            {
                LogManager.AddProccessLogContent(Properties.Resources.L_015, BizLogTypes.BizInfo);
                m_ConfigManager.CreateBackupPackage(BackupConfig, myCollect);
                DataFilePath = FileManage.Instance.CompressBackupData(myBackupType,BackupConfig.LocalBackupPath);
            }
            // This runs on every call, after compression, whether or not any data was exported.
            Directory.Delete(RunConfig.BackupTempDirectory, true);
            return exportCount;
        }

        /// <summary>
        /// 清除删除数据
        /// </summary>
        /// <param name="myBackupType"></param>
        /// <param name="myCollect"></param>
        public void ClearDeleteData(BackupTypes myBackupType, List<MBizConfig> myCollect)
        {
            // Only increment backups clear deletion data; other types return here without touching
            // any config.
            if (myBackupType != BackupTypes.IncrementBackup) return;
            foreach (MBizConfig config in myCollect)
                config.DeleteManager.DeleteUploadData();
        }

        /// <summary>
        /// 导出业务数据
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myBizTable"></param>
        /// <param name="myManager">数据库别名</param>
        /// <returns></returns>
        protected abstract int ExportBizData(MBizConfig myConfig, MBizTable myBizTable, AliasManage myManager);
    }
}
