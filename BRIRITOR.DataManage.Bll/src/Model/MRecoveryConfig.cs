/*
 * Carries the choices for one recovery run, from the data source and scope to the date range,
 * together with its outcome in ExecuteResult. It is Serializable, so every type it holds,
 * including MBackupFile, must be serializable too.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 恢复参数配置（序列化后存入恢复日志的扩展参数）
    /// </summary>
    [Serializable]
    public class MRecoveryConfig
    {
        public BackupDataTypes DataType { get; set; }

        /// <summary>
        /// 是否全覆盖恢复
        /// </summary>
        public bool IsFullRecovery { get; set; }

        public bool IsAllSystem { get; set; }

        public List<string> BizSystemIds { get; set; }

        public string BackupFilePath { get; set; }

        public string MessageId { get; set; }

        public List<MBackupFile> RemoteFiles { get; set; }

        public DateRanges DateRange { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string RangeDescrible { get; set; }

        public string RecoveryDescrible { get; set; }

        public ExecuteResults ExecuteResult { get; set; }
    }
}
