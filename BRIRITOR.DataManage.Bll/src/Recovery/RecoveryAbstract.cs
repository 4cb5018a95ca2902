/*
 * Drives a restore from one backup file. Start logs progress, unpacks the backup and reads the
 * business configurations it contains. For each configuration it asks the subclass which tables to
 * restore, reads the backup record, validates that record against the running system, and then
 * restores each table through the subclass. LogManager and RecoveryConfig must be set before
 * Start, and AliasCollection is replaced for each configuration before its tables are processed. A
 * configuration with no tables or a failed validation is skipped, while an empty configuration
 * list stops the run with an exception.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.DataManage.Model;
using BRIRITOR.CysaRel;
using System;
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Bll.Recovery
{
    abstract class RecoveryAbstract
    {
        /// <summary>
        /// Reads the recovery configurations, the backup record and the alias collection, and one
        /// instance serves the whole run.
        /// </summary>
        ConfigFileManage m_ConfigFileManager;
        /// <summary>
        /// Only the two managers are created here. LogManager and RecoveryConfig are dereferenced
        /// in Start, so the caller must assign them first.
        /// </summary>
        public RecoveryAbstract()
        {
            m_ConfigFileManager = new ConfigFileManage();
            this.AliasManager = new AliasManage();
        }
        #region -- public BackupLogManage LogManager { get; set; } --
        /// <summary>
        /// 日志管理对象
        /// </summary>
        public BackupLogManage LogManager { get; set; }
        #endregion

        #region -- public MRecoveryConfig RecoveryConfig { get; set; } --
        /// <summary>
        /// 恢复配置对象
        /// </summary>
        public MRecoveryConfig RecoveryConfig { get; set; }
        #endregion

        #region -- public List<MAliasMapping> AliasCollection { get; set; } --
        /// <summary>
        /// 别名集合
        /// </summary>
        public List<MAliasMapping> AliasCollection { get; set; }
        #endregion

        #region -- protected AliasManage AliasManager   --
        /// <summary>
        /// 别名管理类
        /// </summary>
        protected AliasManage AliasManager { get; set; }
        #endregion

        #region -- Start() --
        /// <summary>
        /// 开始恢复
        /// </summary>
        public void Start()
        {
            //写入日志文件
            string fileName = FileInfo.GetFileName(RecoveryConfig.BackupFilePath);
            string fileMessage = string.Format(Properties.Resources.L_201, fileName);
            LogManager.AddProccessLogContent(fileMessage, BizLogTypes.BizInfo);
            LogManager.AddProccessLogContent(Properties.Resources.L_202, BizLogTypes.BizInfo);

            //解压恢复文件到临时目录
            string tempDirectory = FileManage.Instance.UnCompressBackupFile(RecoveryConfig.BackupFilePath);
            List<MBizConfig> myConfigs = m_ConfigFileManager.ReadRecoveryBizConfig(RecoveryConfig);
            // Having no configuration at all is an error, unlike a configuration with no tables,
            // which is only logged and skipped.
            if (myConfigs == null || myConfigs.Count == 0) throw new DataManageException(Properties.Resources.L_221, ExceptionType.MissingObject);
            foreach (MBizConfig item in myConfigs)
            {
                LogManager.AddProccessLogContent(Properties.Resources.L_011, BizLogTypes.BizInfo);
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_223, item.AppTitle), BizLogTypes.BizInfo);

                //检索当前编码表格列表
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_206, item.AppTitle), BizLogTypes.BizInfo);
                List<MBizTable> myTableList = GetRecoveryTables(RecoveryConfig, item);
                if (myTableList == null || myTableList.Count == 0)
                {
                    LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_222, item.AppTitle), BizLogTypes.BizInfo);
                    // This skips only this configuration; later configurations are still processed.
                    continue;
                }

                //从临时文件缓存根目录下读取备份配置文件
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_203, item.AppTitle), BizLogTypes.BizInfo);
                MBackupRecord myBackupRecord = m_ConfigFileManager.ReadBackupFile(item);

                //检查数据冲突及版本控制
                LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_204, item.AppTitle), BizLogTypes.BizInfo);
                // A rejected configuration has already logged its reason inside RecoveryValidate
                // and is skipped without restoring anything.
                bool validated = RecoveryValidate(myBackupRecord, item);
                if (!validated) continue;

                //开始恢复数据
                BeginRecoveryBackupData(item, myTableList, myBackupRecord);
                // Success is set after each configuration that passes validation and finishes
                // restoring, so one such configuration is enough for the completion message.
                RecoveryConfig.ExecuteResult = ExecuteResults.Success;
            }
           
            // The completion message depends on ExecuteResult, which the loop above only sets to
            // Success; any other starting value comes from the caller.
            if (RecoveryConfig.ExecuteResult == ExecuteResults.Success) LogManager.AddProccessLogContent(string.Format(Properties.Resources.L_205, fileName), BizLogTypes.BizInfo);
            
        }
        #endregion

        #region -- RecoveryValidate(MBackupRecord myBackupRecord, MBizConfig myConfig) --
        /// <summary>
        /// 执行冲突检查并判定是否会执行接下来的操作
        /// </summary>
        private bool RecoveryValidate(MBackupRecord myBackupRecord, MBizConfig myConfig)
        {
            // The Version constructor throws on a malformed string, so both version strings must
            // be dotted numbers. A backup made by a newer assembly, such as 2.1 against a running
            // 2.0, is rejected.
            Version bv = new Version(myBackupRecord.AssemblyVersion);
            Version av = new Version(RunConfig.AssemblyVersion);
            //判定版本号
            if (bv > av)
            {
                LogManager.AddRecoveryExceptionLog(RecoveryConfig, Properties.Resources.H_018);
                return false;
            }
            else if (myBackupRecord.ConfigVersion > myConfig.ConfigDBVersion)
            {
                // Validation stops at the first failing check: assembly version, then
                // configuration version, then database version, then server, then date range.
                LogManager.AddRecoveryExceptionLog(RecoveryConfig, Properties.Resources.H_017);
                return false;
            }
            else if (myBackupRecord.DBVersionNo > myConfig.DBVersionNo)
            {
                string message = string.Format(Properties.Resources.H_015, myConfig.DBVersionNo, myBackupRecord.DBVersionNo);
                LogManager.AddRecoveryExceptionLog(RecoveryConfig, message);
                return false;
            }
            // Server ownership is checked only when account validation is on and the current user
            // is not the system administrator; otherwise backups from any server pass this step.
            if (RunConfig.MainAppConfig.AccountValidate && !FrameRunConfig.SysAdm)
            {
                if (myBackupRecord.ServerId != FrameRunConfig.SoftwareDefine.ServerId)
                {
                    LogManager.AddRecoveryExceptionLog(RecoveryConfig, Properties.Resources.H_019);
                    return false;
                }
            }

            // The date-overlap test applies only to partial recoveries that use a chosen range.
            if (!RecoveryConfig.IsFullRecovery && RecoveryConfig.DateRange != DateRanges.All)
            {
                // Because && binds tighter than ||, this rejects a range lying wholly before the
                // backup's start (a test skipped when that start is MinValue) or wholly after its
                // end. With the backup spanning day 10 to day 20, requests for days 1 to 5 or days
                // 25 to 30 are rejected, while days 5 to 12 pass.
                if ((myBackupRecord.StartTime != DateTime.MinValue && RecoveryConfig.StartTime < myBackupRecord.StartTime && RecoveryConfig.EndTime < myBackupRecord.StartTime)
                  || RecoveryConfig.StartTime > myBackupRecord.EndTime && RecoveryConfig.EndTime > myBackupRecord.EndTime)
                {
                    LogManager.AddRecoveryExceptionLog(RecoveryConfig, Properties.Resources.H_037);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region -- BeginRecoveryBackupData(MBizConfig myConfig, List<MBizTable> myTableList, MBackupRecord myBackupRecord) --
        /// <summary>
        /// 开始恢复数据
        /// </summary>
        /// <param name="myTableList">表集合</param>
        private void BeginRecoveryBackupData(MBizConfig myConfig, List<MBizTable> myTableList, MBackupRecord myBackupRecord)
        {
            //创建别名集合
            AliasCollection = m_ConfigFileManager.ReadAliasCollection(myConfig);
            // Tables are restored in the order GetRecoveryTables returned them.
            foreach (MBizTable item in myTableList)
            {
                MAliasMapping myModel = AliasCollection.Find(myAlias => myAlias.TableName == item.TableName);
                // A table with no alias mapping in the backup is skipped without a log entry and
                // adds nothing to the run.
                if (myModel == null) continue;
                //记录开始时间
                DateTime startTime = DateTime.Now;
                string tableMessage = string.Format(Properties.Resources.L_207, item.TableCName);
                LogManager.AddProccessLogContent(tableMessage, BizLogTypes.Detail);
                // The subclass does the per-table work and returns the row count that is logged.
                int count = RecoveryTableData(myConfig, item, myModel, myBackupRecord);
                //计算从开始恢复的时间
                TimeSpan myTimeSpan = DateTime.Now - startTime;
                // Only the minute, second and millisecond parts of the elapsed time are formatted,
                // so 75.2 seconds is logged as 1, 15 and 200.
                tableMessage = string.Format(Properties.Resources.L_208, count, myTimeSpan.Minutes, myTimeSpan.Seconds, myTimeSpan.Milliseconds);
                LogManager.AddProccessLogContent(tableMessage, BizLogTypes.Performance);
            }
        }

        #endregion

        //不同的恢复方式，需要实现不同的逻辑
        #region -- protected abstract int RecoveryTableData(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig, MBackupRecord myBackupRecord) --
        /// <summary>
        /// 约定一个抽象的接口,用于恢复数据
        /// </summary>
        /// <returns></returns>
        protected abstract int RecoveryTableData(MBizConfig myConfig, MBizTable myTableConfig, MAliasMapping myAliasConfig, MBackupRecord myBackupRecord);
        #endregion
        #region -- protected abstract List<MBizTable> GetRecoveryTables(MRecoveryConfig myConfig, MBizConfig myModel) --
        /// <summary>
        /// 获取当前需要恢复的表列表
        /// </summary>
        /// <returns></returns>
        protected abstract List<MBizTable> GetRecoveryTables(MRecoveryConfig myConfig, MBizConfig myModel);
        #endregion
    }
}
