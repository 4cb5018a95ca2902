/*
 * Results passed to the backup and recovery completion delegates. Each pairs a title, the run's
 * detail object and an ExecuteResults value, and ExceInfo holds an exception if one was recorded.
 */
using System;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份结果
    /// </summary>
    public class MBackupResult
    {
        public string Title { get; set; }

        public MBackupRecord Detail { get; set; }

        public ExecuteResults Result { get; set; }

        public string LocalPath { get; set; }

        public Exception ExceInfo { get; set; }
    }

    /// <summary>
    /// 恢复结果
    /// </summary>
    public class MRecoveryResult
    {
        public string Title { get; set; }

        public MRecoveryConfig Detail { get; set; }

        public ExecuteResults Result { get; set; }

        public string TotalTime { get; set; }

        public Exception ExceInfo { get; set; }
    }
}
