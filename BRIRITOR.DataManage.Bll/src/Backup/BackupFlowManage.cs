/*
 * Coordinates manual and automatic backups. AutoBackup asks BackupTypeManage for the type and
 * start time, builds a config that covers every app, and hands it to Start. Start collects the
 * business configs and takes the remote or the local branch. Each branch picks a BackupAbstract
 * subclass, runs it, copies its BackupRecord and returns the compressed file path; the remote
 * branch also uploads the file and clears deletion data. Exceptions inside Start are caught,
 * stored in ExceInfo, logged and reported as Failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.DataManage.Model;
using BRIRITOR.Common;
using BRIRITOR.NetLibrary;
using BRIRITOR.DataManage.Bll.Properties;
using System.IO;
using BRIRITOR.CysaRel;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 备份流程管理
    /// </summary>
    internal class BackupFlowManage
    {
        private DataUploadManage m_UploadCommManager;
        private BackupTypeManage m_BackupTypeManager;
        private BackupLogManage m_LogManager;

        public BackupFlowManage()
        {
            m_UploadCommManager = new DataUploadManage();
            m_BackupTypeManager = new BackupTypeManage();
        }

        /// <summary>
        /// 日志管理
        /// </summary>
        public BackupLogManage LogManager
        {
            get { return m_LogManager; }
            // The setter forwards the log manager to the type manager, so it must be set before
            // AutoBackup or Start runs.
            set
            {
                 m_LogManager = value;
                 m_BackupTypeManager.LogManager = value;
            }
        }

        /// <summary>
        /// 备份记录
        /// </summary>
        public MBackupRecord BackupRecord { get; private set; }

        /// <summary>
        /// 异常信息
        /// </summary>
        public Exception ExceInfo{ get; private set ; }
       
         /// <summary>
         /// 开始手工备份
         /// </summary>
         /// <param name="myBackupType">备份类型</param>
         /// <param name="myConfig"></param>
         /// <param name="startTime">起始时间</param>
         /// <param name="backupFilePath">备份文件路径</param>
         /// <returns></returns>
        public ExecuteResults Start(BackupTypes myBackupType, DateTime startTime, MBackupConfig myConfig
            , ref string backupFilePath)
        {
            // Cleared first so that an exception from an earlier run is not reported for this one.
            ExceInfo = null;
            try
            {
                LogManager.StartBackup(myConfig.IsRemoteBackup);

                List<MBizConfig> myCollect = this.ReadBackupBizConfig(myConfig);
                // With no configs the result is Completed rather than Success, backupFilePath is
                // left unchanged and no completion log is written.
                if (myCollect == null || myCollect.Count == 0) return ExecuteResults.Completed;

                string filePath;
                if (myConfig.IsRemoteBackup)
                {
                    filePath = this.BeginRemoteBackup(myBackupType, myConfig, startTime, myCollect);
                }
                else
                {
                    filePath = this.BeginLocalFullBackup(myBackupType, myConfig, myCollect);
                }

                // The ref argument is assigned only on this successful path.
                backupFilePath = filePath;
                LogManager.AddBackupComplateLog(myBackupType, myConfig.IsRemoteBackup, BackupRecord, filePath);
                return ExecuteResults.Success;
            }
            catch (Exception err) {
                ExceInfo = err;
                // Both the short message and the full ToString text, including the stack trace, go
                // into the log entry.
                string exceMessage = string.Format(Resources.L_016,err.Message, err.ToString());
                LogManager.AddBackupExceptionLog(myBackupType, myConfig.IsRemoteBackup, exceMessage);
                return ExecuteResults.Failed;
            }
        }
        /// <summary>
        /// 自动备份
        /// </summary>
        /// <returns></returns>
        public ExecuteResults AutoBackup(out BackupTypes myBackupType)
        {
            ExceInfo = null;
            // This value is only a default; GetBackupType overwrites it through its out parameter.
            DateTime startTime = DateTime.Now;
            // Assigned before the try so that the out parameter has a value even when
            // GetBackupType throws.
            myBackupType = BackupTypes.None;
            try {
                myBackupType = m_BackupTypeManager.GetBackupType(out startTime);
            }
            catch(Exception err)
            {
                ExceInfo = err;
                string exceMessage = string.Format(Resources.L_029, err.ToString());
                LogManager.AddBackupExceptionLog(BackupTypes.None, RunConfig.MainAppConfig.SupportRemoteBackup, exceMessage);
                return ExecuteResults.Failed;
            }
            
            // None means no backup is due, so Completed is returned without calling Start.
            if (myBackupType == BackupTypes.None) return ExecuteResults.Completed;
            

            string backupFilePath = string.Empty;
            MBackupConfig myConfig = new MBackupConfig();
            // An automatic backup covers every registered app, and the main app config decides
            // whether it is remote.
            myConfig.IsAllApp = true;
            myConfig.IsRemoteBackup = RunConfig.MainAppConfig.SupportRemoteBackup;

            ExecuteResults result = this.Start(myBackupType,startTime, myConfig, ref backupFilePath);
            return result;
        }

        private string BeginLocalFullBackup(BackupTypes myBackupType, MBackupConfig myConfig
            , List<MBizConfig> myCollect)
        {
            LogManager.AddProccessLogContent(Resources.L_019, BizLogTypes.BizInfo);
            BackupAbstract myManager = null;
            // A full backup limited to a date range uses the incremental exporter, which passes
            // both StartTime and EndTime. Every other case, including an increment type on this
            // local path, uses BackupOfFull.
            if (myBackupType == BackupTypes.FullBackup && myConfig.DateRange != DateRanges.All)
                myManager = new BackupOfIncrement();
            else
                myManager = new BackupOfFull();
            myManager.LogManager = LogManager;
            myManager.BackupConfig = myConfig;

            // The local path always passes the current time as startTime; BackupAbstract reads it
            // only for increment backups over all dates.
            int exportCount = myManager.Start(myBackupType, DateTime.Now, myCollect);
            this.BackupRecord = myManager.BackupRecord; 
            if (exportCount > 0)
            {
                LogManager.AddProccessLogContent(Resources.L_020, BizLogTypes.BizInfo);
               
                this.BackupRecord.IsExportData = true;
            }
            else this.BackupRecord.IsExportData = false;

            return myManager.DataFilePath;
        }

        private string BeginRemoteBackup(BackupTypes myBackupType, MBackupConfig myConfig,DateTime startTime, List<MBizConfig> myCollect)
        {
            LogManager.AddProccessLogContent(Resources.L_021, BizLogTypes.BizInfo);
            // Full backups check upload availability before any export runs; the other uploaded
            // types are checked in UploadBackupFile, after export.
            if (myBackupType == BackupTypes.FullBackup)
            {
                bool isUpload = m_UploadCommManager.IsEnableUpload();
                if (!isUpload) throw new DataManageException(Resources.H_216, ExceptionType.RunException);
            }
            BackupAbstract myManager = null;
            // On the remote path the subclass is chosen by backup type alone, and the date range
            // is not considered.
            if (myBackupType == BackupTypes.IncrementBackup)
                myManager = new BackupOfIncrement();
            else
                myManager = new BackupOfFull();
            myManager.LogManager = LogManager;
            myManager.BackupConfig = myConfig;

            int exportCount = myManager.Start(myBackupType, startTime, myCollect);
            if (exportCount > 0)
            {
                if(myManager.BackupRecord!=null)
                   myManager.BackupRecord.IsExportData = true;

                //执行上传但数据备份文件的工作
                this.UploadBackupFile(myBackupType, myConfig, myManager, myCollect);
            }

            // The increment archive is removed locally once handled, so the returned path may name
            // a file that no longer exists.
            if (myBackupType == BackupTypes.IncrementBackup && File.Exists(myManager.DataFilePath))
                File.Delete(myManager.DataFilePath);
            this.BackupRecord = myManager.BackupRecord;
            return myManager.DataFilePath;
        }

        private void UploadBackupFile(BackupTypes myBackupType, MBackupConfig myConfig
            , BackupAbstract myManager, List<MBizConfig> myCollect)
        {
            LogManager.AddProccessLogContent(Resources.L_022, BizLogTypes.BizInfo);
            // Only these two types are checked here, because a full backup was already checked in
            // BeginRemoteBackup.
            if (myBackupType == BackupTypes.CompleteInformationBackup
                   || myBackupType == BackupTypes.IncrementBackup)
            {
                bool isUpload = m_UploadCommManager.IsEnableUpload();
                if (!isUpload) throw new DataManageException(Resources.H_216, ExceptionType.RunException);
            }

            m_UploadCommManager.BackupUpload(myConfig, myManager.DataFilePath);
            // Deletion data is cleared only after BackupUpload returns without throwing, so a
            // throwing upload leaves it in place.
            myManager.ClearDeleteData(myBackupType, myCollect);
            LogManager.AddProccessLogContent(Resources.L_032, BizLogTypes.BizInfo);
        }

        /// <summary>
        /// 读取备份业务配置
        /// </summary>
        /// <param name="myConfig"></param>
        private List<MBizConfig> ReadBackupBizConfig(MBackupConfig myConfig)
        {
            List<MBizConfig> list = new List<MBizConfig>();
            if (myConfig.IsAllApp)//备份所有的业务
            {
                //读取所有的业务配置
                foreach (MBizConfig config in RunConfig.AppCollection.Values)
                    list.Add(config);
            }
            else
            {//读取指定的业务配置
                // The loop runs over registered keys, so requested types that are not registered
                // are skipped and the list follows the collection's order.
                foreach(string appType in RunConfig.AppCollection.Keys)
                {
                    //检查用户配置的业务类型是否存在
                    if (myConfig.AppTypes.Contains(appType))
                    {
                        list.Add(RunConfig.AppCollection[appType]);
                    }
                }
            }
            return list;
        }
    }
}
