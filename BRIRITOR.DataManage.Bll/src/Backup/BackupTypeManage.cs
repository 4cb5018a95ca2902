/*
 * Decides which kind of backup to run, based on the start mode, the last successful backups in the
 * log and the configured cycle lengths in days. GetBackupType dispatches on RunConfig.StartMode
 * and returns None when no backup is due or the mode is not handled. For the increment and auto
 * modes it also returns the time after which incremental data should start. LogManager must be set
 * before a backup mode is evaluated, and the cycle settings are loaded on first use and kept for
 * the life of the instance.
 */
using System;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 备份类型管理类
    /// </summary>
    class BackupTypeManage
    {
        #region 声明变量
        /// <summary>
        /// 数据备份周期的配置信息
        /// </summary>
        private MConfigInfo m_CycleConfigInfo;
        #endregion

        #region 构造函数、属性
        /// <summary>
        /// 备份周期配置信息
        /// </summary>
        private MConfigInfo CycleConfigInfo
        {
            get
            {
                // The settings are loaded once per instance, so this instance does not see later
                // changes to the stored parameters.
                if (m_CycleConfigInfo == null)
                {
                    BLocalParamsManage manage = new BLocalParamsManage();
                    m_CycleConfigInfo = manage.GetConfigInfo();
                }
                return m_CycleConfigInfo;
            }
        }

        /// <summary>
        /// 备份日志的管理类
        /// </summary>
        public BackupLogManage LogManager { get; set; }
        #endregion

        #region 获取备份类型
        /// <summary>
        /// 根据当前的启动方式获取备份类型
        /// </summary>
        /// <param name="startTime">增量备份和自动备份时,返回增量备份的起始时间</param>
        /// <returns>返回备份类型:分为完全备份、增量备份和自动备份</returns>
        public BackupTypes GetBackupType(out DateTime startTime)
        {
            // Defaults to now so that callers get a value even for modes that do not compute a
            // start time.
            startTime = DateTime.Now;
            BackupTypes type = BackupTypes.None;
            switch (RunConfig.StartMode)
            {
                case StartModes.FullBackup:
                    // Passes true for a local backup when remote backup is not supported.
                    // GetFullBackupType negates this again, so the log lookup receives
                    // SupportRemoteBackup.
                    type = this.GetFullBackupType(!RunConfig.MainAppConfig.SupportRemoteBackup);
                    break;
                case StartModes.IncrementBackup:
                    type = this.GetIncrementBackupType(out startTime);
                    break;
                case StartModes.AutoBackup:
                    type = this.GetAutoBackupType(out startTime);
                    break;
                case StartModes.SoftDataUpload:
                    type = BackupTypes.SoftData;
                    break;
            }
            return type;
        }

        /// <summary>
        /// 获取完全备份类型
        /// </summary>
        /// <param name="isLocalBackup">判断是本地备份还是远程备份</param>
        /// <returns>返回备份类型</returns>
        private BackupTypes GetFullBackupType(bool isLocalBackup)
        {
            // Without cycle support, every full-backup start runs a full backup.
            if (!RunConfig.MainAppConfig.SupportBackupCycle) return BackupTypes.FullBackup;

            //查询以前成功的完全备份
            MExecuteLog log = LogManager.GetLastedBackupLog(BackupTypes.FullBackup, !isLocalBackup);
            //没有完全备份的记录，直接返回完全备份的类型
            if (log == null) return BackupTypes.FullBackup;

            //根据周期的标准,获取本次备份的类型
            TimeSpan ts = DateTime.Now - log.CreateDate;
            int fullDays = CycleConfigInfo.FullDays.GetIntValue();
            // ts.Days counts whole days only. With FullDays 7 and the last full backup 6 days 23
            // hours ago, Days is 6 and the result is None.
            if (ts.Days >= fullDays)
            {
                //完全备份日期到，备份类型为完全备份
                return BackupTypes.FullBackup;
            }

            return BackupTypes.None;
        }
        /// <summary>
        /// 获取增量备份类型
        /// </summary>
        /// <param name="startTime">返回增量备份的起始时间</param>
        /// <returns>返回备份类型</returns>
        private BackupTypes GetIncrementBackupType(out DateTime startTime)
        {
            // The log lookups in this method always pass true, and the last full backup is used
            // when no incremental backup has been logged.
            startTime = DateTime.Now;

            //查询以前成功的增量备份
            MExecuteLog log = LogManager.GetLastedBackupLog(BackupTypes.IncrementBackup, true);
            //没有增量备份的记录，则查询以前成功的完全备份
            if (log == null) log = LogManager.GetLastedBackupLog(BackupTypes.FullBackup, true);
            //没有任何备份记录,直接返回完全备份的类型
            if (log == null) return BackupTypes.FullBackup;

            //以增量备份的日期为开始时间
            startTime = log.CreateDate;

            //不支持周期备份时，则继续增量备份
            if (!RunConfig.MainAppConfig.SupportBackupCycle) return BackupTypes.IncrementBackup;

            //根据增量备份的周期，获得本次增量备份的类型
            TimeSpan ts = DateTime.Now - log.CreateDate;
            // The same whole-day rule as the full cycle applies, measured from whichever log entry
            // was found.
            int fullDays = CycleConfigInfo.IncrementDays.GetIntValue();
            if (ts.Days >= fullDays)
            {
                //增量备份日期到，备份类型为增量备份
                return BackupTypes.IncrementBackup;
            }

            return BackupTypes.None;
        }
        /// <summary>
        /// 获取自动备份类型
        /// </summary>
        /// <param name="startTime">返回增量备份的起始时间</param>
        /// <returns>返回备份类型</returns>
        private BackupTypes GetAutoBackupType(out DateTime startTime)
        {
            startTime = DateTime.Now;

            //查询以前成功的完全备份
            MExecuteLog log = LogManager.GetLastedBackupLog(
                BackupTypes.FullBackup, RunConfig.MainAppConfig.SupportRemoteBackup);
            //没有完全备份的记录，直接返回完全备份的类型
            if (log == null) return BackupTypes.FullBackup;

            //根据周期的标准,获取本次完全备份的备份类型
            TimeSpan ts = DateTime.Now - log.CreateDate;
            int fullDays = CycleConfigInfo.FullDays.GetIntValue();
            if (ts.Days >= fullDays)
            {
                //完全备份日期到，备份类型为完全备份
                return BackupTypes.FullBackup;
            }

            // Local-only setups never get an incremental backup in auto mode, so nothing runs
            // between full cycles. With remote support and no incremental backup logged yet, an
            // incremental run starts at once, whatever IncrementDays says.
            if (!RunConfig.MainAppConfig.SupportRemoteBackup) return BackupTypes.None;

            //设置增量备份的起始时间
            startTime = log.CreateDate;
            //查询以前成功的增量备份
            log = LogManager.GetLastedBackupLog(BackupTypes.IncrementBackup, true);
            //没有增量备份的记录,则使用完全备份的成功时间，直接返回增量备份的类型
            if (log == null) return BackupTypes.IncrementBackup;
            //采用最大的备份日期
            if (log.CreateDate > startTime) startTime = log.CreateDate;

            //根据增量备份的周期，获得本次增量备份的类型
            ts = DateTime.Now - startTime;
            // The interval runs from the later of the last full backup and the last incremental
            // backup. A full backup 3 days ago, an incremental backup 1 day ago and IncrementDays
            // 2 give 1 whole day, so the result is None.
            fullDays = CycleConfigInfo.IncrementDays.GetIntValue();
            if (ts.Days >= fullDays)
            {
                //增量备份日期到，备份类型为增量备份
                return BackupTypes.IncrementBackup;
            }

            return BackupTypes.None;
        }
        #endregion
    }
}
