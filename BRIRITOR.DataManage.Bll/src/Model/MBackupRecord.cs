/*
 * Holds the summary of one backup run that goes into the package summary file. CreateDate must be
 * set when the run starts, because End measures the elapsed time from it.
 */
using System;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份记录（写入备份包的概要文件）
    /// </summary>
    public class MBackupRecord
    {
        public string RecordId { get; set; }

        public BackupTypes BackupType { get; set; }

        public string AssemblyVersion { get; set; }

        public int ConfigVersion { get; set; }

        public int TableCount { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// 备份用时
        /// </summary>
        public string BackupTime { get; set; }

        public DateTime CreateDate { get; set; }

        public string SoftwareId { get; set; }

        public string ServerId { get; set; }

        public string ClientVersionNo { get; set; }

        public int DBVersionNo { get; set; }

        public int CodeVersionNo { get; set; }

        public string SoftwareAccount { get; set; }

        /// <summary>
        /// 是否导出了数据
        /// </summary>
        public bool IsExportData { get; set; }

        /// <summary>
        /// 结束备份：记下从创建记录到此刻的用时
        /// </summary>
        public void End()
        {
            // TimeSpan.ToString gives [d.]hh:mm:ss[.fffffff]. For example, 65.5 seconds after
            // CreateDate yields 00:01:05.5000000. If CreateDate was never set, it is
            // DateTime.MinValue and the span is huge.
            BackupTime = (DateTime.Now - CreateDate).ToString();
        }
    }
}
