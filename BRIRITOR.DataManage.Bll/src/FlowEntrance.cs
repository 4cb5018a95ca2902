/*
 * Acts as the single entry point for data backup, recovery and backup-file handling. The
 * constructor creates one log manager and forwards its log messages, formatted by log type, to
 * AfterCreateLog. The backup and recovery flow managers are created on first use and share that
 * log manager. The Begin methods run their flow on a worker through the delegate's BeginInvoke and
 * then raise a completion event built from the manager's result. File listing and deletion run
 * synchronously on the caller's thread.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll.Backup;
using BRIRITOR.DataManage.Bll.Recovery;
using BRIRITOR.DataManage.IBiz;
using BRIRITOR.Common;
namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 数据管理流程入口
    /// </summary>
    public sealed class FlowEntrance
    {
        /// <summary>
        /// 创建日志记录事件
        /// </summary>
        public event LogTextEventHandle AfterCreateLog;
        /// <summary>
        /// 备份完成 事件
        /// </summary>
        public event BackupEventHandle AfterBackupComplated;
        /// <summary>
        /// 恢复完成 事件
        /// </summary>
        public event RecoveryEventHandle AfterRecoveryComplated;

        /// <summary>
        /// Created in the constructor and handed to both flow managers, so all their log text
        /// reaches the single handler below.
        /// </summary>
        private BackupLogManage m_LogManager;
        private BackupFlowManage m_BackupManager;
        private RecoveryFlowManage m_RecoveryManager;

        /// <summary>
        /// 备份流程管理者
        /// </summary>
        private BackupFlowManage BackupManager
        {
            // Created on first access; LogManager is set before the instance is returned, so logs
            // from its very first run are already forwarded.
            get
            {
                if (m_BackupManager == null)
                {
                    m_BackupManager = new BackupFlowManage();
                    m_BackupManager.LogManager = m_LogManager;
                }
                return m_BackupManager;
            }
        }
        /// <summary>
        /// 恢复流程管理者
        /// </summary>
        private RecoveryFlowManage RecoveryManager
        {
            // Same lazy pattern as BackupManager, sharing the same log manager.
            get
            {
                if (m_RecoveryManager == null)
                {
                    m_RecoveryManager = new RecoveryFlowManage();
                    m_RecoveryManager.LogManager = m_LogManager;
                }
                return m_RecoveryManager;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public FlowEntrance()
        {
            // Must exist before either flow manager is first accessed, because their getters copy
            // this reference at creation time.
            m_LogManager = new BackupLogManage();
            m_LogManager.OnCreateLogText += new LogTextEventHandle(LogManager_OnCreateLogText);
        }

        /// <summary>
        /// LogManager 事件触发时的方法
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="myType"></param>
        private void LogManager_OnCreateLogText(string msg, BizLogTypes myType)
        {
            // Without subscribers no formatting is done; a log type missing from the switch still
            // raises the event, but with an empty string.
            if (AfterCreateLog == null) return;
            string myMs = string.Empty;
            switch (myType)
            {
                case BizLogTypes.BizWarning:
                    // Warnings and exceptions get the current time as the first format argument;
                    // alert and info wrap only the message; normal text passes unchanged.
                    myMs = string.Format(Properties.Resources.L_025, DateTime.Now, msg);
                    break;
                case BizLogTypes.BizException:
                    myMs = string.Format(Properties.Resources.L_026, DateTime.Now, msg);
                    break;
                case BizLogTypes.BizAlert:
                    myMs = string.Format(Properties.Resources.L_027, msg);
                    break;
                case BizLogTypes.BizNormal:
                    myMs = msg;
                    break;
                case BizLogTypes.BizInfo:
                    myMs = string.Format(Properties.Resources.L_024, msg);
                    break;
            }
            AfterCreateLog(myMs, myType);

        }

        /// <summary>
        /// 备份流程执行完成，执行的方法
        /// </summary>
        /// <param name="myResult"></param>
        private void BackupComplatedDeal(BackupTypes myBackupType, ExecuteResults myResult, string backupFile)
        {
            // Returns before touching BackupManager when nobody listens, so no result object is
            // built.
            if (AfterBackupComplated == null) return;

            MBackupResult myResultInfo = new MBackupResult();
            myResultInfo.Title = GetBackupLogTitle(myBackupType);
            // Detail and ExceInfo are read from the shared manager after the run, so they reflect
            // its most recent backup; ExceInfo is copied only when non-null.
            myResultInfo.Detail = BackupManager.BackupRecord;
            myResultInfo.Result = myResult;
            myResultInfo.LocalPath = backupFile;
            if (BackupManager.ExceInfo != null) myResultInfo.ExceInfo = BackupManager.ExceInfo;

            AfterBackupComplated(myResultInfo);
        }

        /// <summary>
        /// 获取备份日志显示时的title
        /// </summary>
        /// <param name="myBackupType"></param>
        /// <returns></returns>
        private string GetBackupLogTitle(BackupTypes myBackupType)
        {
            // Types not listed, such as None, give an empty title.
            string myReuslt = string.Empty;
            switch (myBackupType)
            {
                case BackupTypes.FullBackup:
                    myReuslt = Properties.Resources.L_003;
                    break;
                case BackupTypes.ManalBackup:
                    myReuslt = Properties.Resources.L_004;
                    break;
                case BackupTypes.AutoBackup:
                    myReuslt = Properties.Resources.L_005;
                    break;
            }
            return myReuslt;
        }

        /// <summary>
        /// 恢复流程执行完成所执行的方法
        /// </summary>
        /// <param name="myResult"></param>
        private void RecoveryComplatedDeal(MRecoveryConfig sender, ExecuteResults myResult)
        {
            if (AfterRecoveryComplated == null) return;

            string myLogTitle = string.Empty;
            // A recovery from the server (a chosen server file or the latest server chain) gets the
            // title StartRecovery logs for it. Every other data type gets the other one.
            if (sender.DataType == BackupDataTypes.Setting || sender.DataType == BackupDataTypes.Remote)
                myLogTitle = Properties.Resources.L_211;
            else
                myLogTitle = Properties.Resources.L_210;

            // The recovery config itself becomes Detail, so subscribers see exactly what was
            // requested.
            MRecoveryResult myResultInfo = new MRecoveryResult();
            myResultInfo.Title = myLogTitle;
            myResultInfo.Detail = sender;
            myResultInfo.Result = myResult;
            // Read from the manager after Start, i.e. the duration of the run that just ended.
            myResultInfo.TotalTime = RecoveryManager.RecoveryTotalTime;
            if (RecoveryManager.ExceInfo != null) myResultInfo.ExceInfo = RecoveryManager.ExceInfo;

            AfterRecoveryComplated(myResultInfo);
        }

        /// <summary>
        /// 异步发起（手动）全量备份流程
        /// </summary>
        /// <param name="myConfig">备份参数配置类</param>
        /// <param name="myExceptionCallback">在备份过程中发生异常时要执行的方法</param>
        public void BeginFullBackup(MBackupConfig myConfig, ExceptionEventHandler myExceptionCallback)
        {
            // The body runs on a worker thread, so completion events and the exception callback
            // are raised off the caller's thread; UI subscribers must marshal back themselves.
            AnonymityEventHandle myCall = delegate()
            {
                try
                {
                    // Starts as the configured local path and is passed by ref, so whatever path
                    // Start leaves in it becomes LocalPath of the result.
                    string bakUpfile = myConfig.LocalBackupPath;
                    ExecuteResults myResult = BackupManager.Start(
                        BackupTypes.FullBackup,
                        DateTime.Now,
                        myConfig,
                        ref bakUpfile
                        );
                    BackupComplatedDeal(BackupTypes.FullBackup, myResult, bakUpfile);
                }
                catch (Exception ex)
                {
                    // The failure event is raised before the callback, with an empty path since
                    // the backup file is unknown here.
                    BackupComplatedDeal(BackupTypes.FullBackup, ExecuteResults.Failed, string.Empty);
                    if (myExceptionCallback != null) myExceptionCallback(ex);
                }
            };
            myCall.BeginInvoke(null, null);
        }

        /// <summary>
        /// 异步发起自动备份流程
        /// </summary>
        /// <param name="myExceptionCallback">在备份过程中发生异常时要执行的方法</param>
        public void BeginAutoBackup(ExceptionEventHandler myExceptionCallback)
        {
            AnonymityEventHandle myCall = delegate()
            {
                // Initialised to None so the catch block has a value even if AutoBackup throws
                // before setting it; the title is then empty.
                BackupTypes myBackupType = BackupTypes.None;
                try
                {
                    // AutoBackup chooses the backup type itself and reports it through the out
                    // parameter, which then picks the result title.
                    ExecuteResults myResult = BackupManager.AutoBackup(out myBackupType);
                    // Automatic backups report no local path.
                    BackupComplatedDeal(myBackupType, myResult, string.Empty);
                }
                catch (Exception ex)
                {
                    BackupComplatedDeal(myBackupType, ExecuteResults.Failed, string.Empty);
                    if (myExceptionCallback != null) myExceptionCallback(ex);
                }
            };
            myCall.BeginInvoke(null, null);
        }

        /// <summary>
        ///  获取（本地）在线文件列表
        /// </summary>
        /// <param name="pageIndex">页码索引</param>
        /// <returns></returns>
        public MBackupFileCollection GetBackupFileList(int pageIndex)
        {
            // Page index 0 and above is accepted; a negative one throws before the recovery
            // manager is even created.
            if (pageIndex < 0)
                throw new DataManageException(ExceptionType.SysError, Properties.Resources.L_165);

            // First call here creates RecoveryManager as a side effect.
            MBackupFileCollection myCollection = RecoveryManager.GetBackupFileList(pageIndex);
            return myCollection;
        }
       /// <summary>
        ///  异步发起恢复流程
        /// </summary>
        /// <param name="myConfig"></param>
        /// <param name="myExceptionCallback">在恢复过程中发生异常时要执行的方法</param>
        public void BeginRecovery(MRecoveryConfig myConfig,ExceptionEventHandler myExceptionCallback)
        {
            AnonymityEventHandle myCall = delegate()
            {
                try
                {
                    // Unlike backup, the title is derived afterwards from myConfig.DataType, not
                    // from the manager.
                    ExecuteResults myResult = RecoveryManager.Start(myConfig);
                    RecoveryComplatedDeal(myConfig, myResult);
                }
                catch (Exception ex)
                {
                    // As with backups, subscribers get a Failed result before the exception
                    // callback runs.
                    RecoveryComplatedDeal(myConfig, ExecuteResults.Failed);
                    if (myExceptionCallback != null) myExceptionCallback(ex);
                }
            };
            myCall.BeginInvoke(null, null);
        }

        /// <summary>
        /// 删除存储文件
        /// </summary>
        /// <param name="myCollection">要删除的文件列表</param>
        public void DeleteBackupFiles(List<MBackupFile> myCollection)
        {
            // A null list throws; an empty list does nothing.
            if(myCollection==null)
                throw new DataManageException(ExceptionType.ArgumentNullError, Properties.Resources.L_168);

            // A fresh SpaceManage per call. Files are deleted one by one, and an exception from
            // one stops the loop and propagates to the caller, leaving later files in place.
            SpaceManage myManage = new SpaceManage();
            foreach (MBackupFile myBackFile in myCollection)
            {
                myManage.DeleteBackupFile(myBackFile);
            }
        }

        /// <summary>
        /// 获取手动下载的（本地）文件列表
        /// </summary>
        /// <param name="pageIndex">页码索引</param>
        /// <param name="includeAuto">是否包含自动备份的文件</param>
        /// <returns></returns>
        public MBackupFileCollection GetHandBackFiles(int pageIndex, bool includeAuto)
        {
            if (pageIndex < 0)
                throw new DataManageException(ExceptionType.SysError, Properties.Resources.L_165);

            // A new DownloadManage per call rather than the cached recovery manager; includeAuto
            // decides whether automatic backup files appear in the page.
            Recovery.DownloadManage myDown = new Recovery.DownloadManage();
            MBackupFileCollection myResult = myDown.GetBackupFileList(pageIndex, includeAuto);
            return myResult;
        }

        /// <summary>
        /// 获取日志记录的ID
        /// </summary>
        /// <returns></returns>
        public string GetLogId()
        {
            // Returns the identifier held by the shared log manager that the backup and recovery
            // flows log through.
            return m_LogManager.LogId;
        }

    }
}
