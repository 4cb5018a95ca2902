/*
 * Records backup and restore runs as MExecuteLog entries through the main configuration's entity
 * helper and forwards progress text to OnCreateLogText listeners. Completion and exception methods
 * build an entry with one of three factory methods, fill in type, detail and flags, then persist
 * it and raise the text event. Each factory also sets LogId, so after a call it holds the id of
 * the latest entry. Query methods read logs back by type, date filter or backup type.
 * ClearOverdueLog runs a command filtered by the configured number of days.
 * RunConfig.MainAppConfig must be set before any method that persists or queries.
 */
namespace BRIRITOR.DataManage.Bll
{
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.Common.IO;
    using BRIRITOR.DataManage.IBiz;
    using BRIRITOR.DataManage.Model;
    using BRIRITOR.CysaRel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class BackupLogManage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LogTextEventHandle m_OnCreateLogText;
        /// <summary>
        /// Id of the most recent log entry built by this instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_LogId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BackupLogManage()
        {
            ObfuscatorRuntime.RuntimeStartup.Initialize();
        }

        internal event LogTextEventHandle OnCreateLogText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Subscribers are added with a compare-and-swap loop. The combined delegate is
                // stored only if the field still holds the value it was built from; otherwise the
                // loop retries with the newer value, so concurrent adds are not lost without a
                // lock.
                LogTextEventHandle handle;
                LogTextEventHandle current = this.m_OnCreateLogText;
                do
                {
                    handle = current;
                    LogTextEventHandle combined = (LogTextEventHandle) Delegate.Combine(handle, value);
                    current = Interlocked.CompareExchange<LogTextEventHandle>(ref this.m_OnCreateLogText, combined, handle);
                }
                while (current != handle);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal uses the same retry loop as add, with Delegate.Remove building the new
                // list.
                LogTextEventHandle handle;
                LogTextEventHandle current = this.m_OnCreateLogText;
                do
                {
                    handle = current;
                    LogTextEventHandle remaining = (LogTextEventHandle) Delegate.Remove(handle, value);
                    current = Interlocked.CompareExchange<LogTextEventHandle>(ref this.m_OnCreateLogText, remaining, handle);
                }
                while (current != handle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddBackupComplateLog(BackupTypes myBackupType, bool isRemoteOperate, MBackupRecord model, string backupFile)
        {
            // A null record cannot supply the log fields, so it is rejected as a type error.
            if (model == null)
            {
                throw new DataManageException(ExceptionType.TypeError, ObfuscatorStrings.StringTable.Get(0xce));
            }
            // Only ManalBackup counts as hand-started, and every other backup type is logged as
            // automatic.
            bool isHand = myBackupType == BackupTypes.ManalBackup;
            MExecuteLog item = this.CreateExecuteLog(model, isRemoteOperate, isHand);
            item.LogType = LogTypes.Backup;
            item.BackupType = myBackupType;
            item.ExtendParams = backupFile;
            // The detail text depends on whether the record exported data.
            if (!model.IsExportData)
            {
                item.Detail = Properties.Resources.L_216;
            }
            else
            {
                item.Detail = Properties.Resources.L_031;
            }
            // An empty backupFile is stored only when the main configuration allows empty-backup
            // hints. The progress text below is raised in either case.
            if (RunConfig.MainAppConfig.SupportEmptyBackupHint || !string.IsNullOrEmpty(backupFile))
            {
                RunConfig.MainAppConfig.DbEntityHelper.UpdateModel(item);
            }
            this.AddProccessLogContent(item.Detail, BizLogTypes.BizInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddBackupExceptionLog(BackupTypes myBackupType, bool isRemoteOperate, string exceptionInfo)
        {
            // The text event is raised before the entry is built or stored, so listeners see the
            // error even if persisting fails.
            this.AddProccessLogContent(exceptionInfo, BizLogTypes.BizException);
            bool isHand = myBackupType == BackupTypes.ManalBackup;
            MExecuteLog log = this.CreateExceptionExecuteLog(isRemoteOperate, isHand);
            log.LogType = LogTypes.Backup;
            // The factory sets BackupType to None, so it is overwritten here with the real type.
            log.IsException = true;
            log.BackupType = myBackupType;
            log.Detail = exceptionInfo;
            RunConfig.MainAppConfig.DbEntityHelper.UpdateModel(log);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddProccessLogContent(string msg, BizLogTypes myType = BizLogTypes.BizInfo)
        {
            // With no subscribers the message is dropped.
            if (this.m_OnCreateLogText != null)
            {
                this.m_OnCreateLogText(msg, myType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddRecoveryComplateLog(MRecoveryConfig myConfig, string myTotalTime)
        {
            if (myConfig == null)
            {
                throw new DataManageException(ExceptionType.TypeError, ObfuscatorStrings.StringTable.Get(220));
            }
            MExecuteLog item = this.CreateRecoveryExecuteLog(myConfig, myTotalTime);
            // HandComplete selects one detail text, and every other result selects the other.
            if (myConfig.ExecuteResult == ExecuteResults.HandComplete)
            {
                item.Detail = Properties.Resources.L_209;
            }
            else
            {
                item.Detail = Properties.Resources.L_224;
            }
            RunConfig.MainAppConfig.DbEntityHelper.UpdateModel(item);
            this.AddProccessLogContent(item.Detail, BizLogTypes.BizInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddRecoveryExceptionLog(MRecoveryConfig myConfig, string exceptionInfo)
        {
            // A failed restore is stored with an empty total time.
            MExecuteLog model = this.CreateRecoveryExecuteLog(myConfig, string.Empty);
            model.IsException = true;
            model.Detail = exceptionInfo;
            RunConfig.MainAppConfig.DbEntityHelper.UpdateModel(model);
            this.AddProccessLogContent(exceptionInfo, BizLogTypes.BizException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearOverdueLog()
        {
            ILocalParamsManage manage = new BLocalParamsManage();
            // Example: with 30 retention days the cutoff is now minus 30 days. The helper turns
            // the cutoff into a date comparison written for the current database type, which is
            // appended to a fixed command and run with no parameters.
            int maxLogDays = manage.GetMaxLogDays();
            DateTime time = DateTime.Now.AddDays(0 - maxLogDays);
            string filterSqlCompare = DateTimeScript.Instance.GetFilterSqlCompare(RunConfig.MainAppConfig.DbHelper.DatabaseType, ObfuscatorStrings.StringTable.Get(0x238), ObfuscatorStrings.StringTable.Get(0x252), time);
            string cmdText = ObfuscatorStrings.StringTable.Get(0x25e) + filterSqlCompare;
            RunConfig.MainAppConfig.DbHelper.ExecuteCommand(cmdText, new object[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MExecuteLog CreateExceptionExecuteLog(bool isRemote, bool isHand)
        {
            // Exception entries get a fresh UUID as both record id and LogId.
            this.LogId = LocalCodeManage.CreateUUID();
            MExecuteLog log = new MExecuteLog();
            log.RecordId = this.LogId;
            log.AssemblyVersion = RunConfig.AssemblyVersion;
            log.BackupType = BackupTypes.None;
            log.ClientId = RunConfig.MainAppConfig.ClientId;
            log.ClientVersion = RunConfig.MainAppConfig.ClientVersionNo;
            log.CloudAccount = RunConfig.MainAppConfig.AuthUserName;
            log.CreateDate = DateTime.Now;
            log.DBVersion = RunConfig.MainAppConfig.DBVersionNo;
            log.IsRemote = isRemote;
            log.IsHand = isHand;
            // Table count and total time stay empty; only client-level fields come from the main
            // configuration.
            log.TableCount = 0;
            log.TotalTime = string.Empty;
            return log;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MExecuteLog CreateExecuteLog(MBackupRecord model, bool isRemote, bool isHand)
        {
            // Unlike the other factories, this one reuses the backup record's id, so the log entry
            // and LogId match that record.
            this.LogId = model.RecordId;
            MExecuteLog log = new MExecuteLog();
            log.RecordId = model.RecordId;
            log.AssemblyVersion = model.AssemblyVersion;
            log.ClientId = RunConfig.MainAppConfig.ClientId;
            log.ClientVersion = model.ClientVersionNo;
            log.CloudAccount = model.SoftwareAccount;
            log.CreateDate = model.CreateDate;
            log.DBVersion = model.DBVersionNo;
            log.IsRemote = isRemote;
            log.IsHand = isHand;
            log.TableCount = model.TableCount;
            log.TotalTime = model.BackupTime;
            return log;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateRecoveryExtendParams(MRecoveryConfig myConfig)
        {
            // The whole restore configuration is serialized into one string, so the entry keeps
            // the settings the restore ran with.
            return Serializer.SerializeObjectOfString(myConfig);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MExecuteLog CreateRecoveryExecuteLog(MRecoveryConfig myConfig, string totalTime)
        {
            bool isRemote = false;
            // For restores, IsRemote is derived from the data type. It is true only for a chosen
            // server file (Setting) or the latest server chain (Remote).
            if ((myConfig.DataType == BackupDataTypes.Setting) || (myConfig.DataType == BackupDataTypes.Remote))
            {
                isRemote = true;
            }
            this.LogId = LocalCodeManage.CreateUUID();
            MExecuteLog item = new MExecuteLog();
            item.LogType = LogTypes.Recovery;
            item.BackupType = BackupTypes.None;
            item.RecordId = this.LogId;
            item.AssemblyVersion = RunConfig.AssemblyVersion;
            item.ClientId = RunConfig.MainAppConfig.ClientId;
            item.ClientVersion = RunConfig.MainAppConfig.ClientVersionNo;
            item.CloudAccount = RunConfig.MainAppConfig.AuthUserName;
            item.CreateDate = DateTime.Now;
            item.DBVersion = RunConfig.MainAppConfig.DBVersionNo;
            item.IsRemote = isRemote;
            // Restore entries are always marked hand-started with a zero table count.
            item.IsHand = true;
            item.TableCount = 0;
            item.TotalTime = totalTime;
            item.ExtendParams = this.CreateRecoveryExtendParams(myConfig);
            return item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MExecuteLog> GetExecuteLogs(LogTypes myLogType, string dateFilter)
        {
            string condition = string.Empty;
            // LogTypes.All adds no type filter. Any other type is formatted in as its integer
            // value together with dateFilter.
            if (myLogType == LogTypes.All)
            {
                condition = ObfuscatorStrings.StringTable.Get(0x1ac) + dateFilter;
            }
            else
            {
                condition = string.Format(ObfuscatorStrings.StringTable.Get(0x1be), (int) myLogType, dateFilter);
            }
            // A fixed clause is appended to the condition in both cases.
            condition = condition + ObfuscatorStrings.StringTable.Get(510);
            return RunConfig.MainAppConfig.DbEntityHelper.GetList<MExecuteLog>(condition, false, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MExecuteLog GetLastedBackupLog(BackupTypes myBackupType, bool isRemote)
        {
            // The remote flag goes into the condition as 1 or 0, and the backup type as its
            // integer value.
            int remoteFlag = isRemote ? 1 : 0;
            string condition = string.Format(ObfuscatorStrings.StringTable.Get(240), (int) myBackupType, remoteFlag);
            return RunConfig.MainAppConfig.DbEntityHelper.GetModelByCondition<MExecuteLog>(condition, true, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartBackup(bool isRemoateBackup)
        {
            // Two lines are raised: the remote or local label alone, then the same label inside
            // the L_028 format.
            string str = isRemoateBackup ? Properties.Resources.L_215 : Properties.Resources.L_214;
            this.AddProccessLogContent(str, BizLogTypes.BizNormal);
            str = string.Format(Properties.Resources.L_028, str);
            this.AddProccessLogContent(str, BizLogTypes.BizNormal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartRecovery(bool isRemoteRecovery)
        {
            // Same two-line pattern as StartBackup, using the restore labels.
            string str = isRemoteRecovery ? Properties.Resources.L_211 : Properties.Resources.L_210;
            this.AddProccessLogContent(str, BizLogTypes.BizNormal);
            str = string.Format(Properties.Resources.L_028, str);
            this.AddProccessLogContent(str, BizLogTypes.BizNormal);
        }

        /// <summary>
        /// Read-only to callers and changed only by the three log factories.
        /// </summary>
        public string LogId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.m_LogId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => 
                this.m_LogId = value;
        }
    }
}
