/*
 * Exports a table incrementally by handing it to BackupOfIncrementOne, bounded by the record's
 * time window. The shared alias manager is passed along so that Start can later write the mapping.
 */
using BRIRITOR.DataManage.Model;
using BRIRITOR.Common;

namespace BRIRITOR.DataManage.Bll.Backup
{
    /// <summary>
    /// 增量备份
    /// </summary>
    internal class BackupOfIncrement : BackupAbstract
    {
        #region BackupAbstract 成员

        protected override int ExportBizData(MBizConfig myConfig, MBizTable myBizTable, AliasManage myManager)
        {
            BackupOfIncrementOne incremetrManager = null;
            // An all-dates backup is bounded only by the start time; a restricted range also
            // passes the record's EndTime.
            if (this.BackupConfig.DateRange == DateRanges.All)
                incremetrManager = new BackupOfIncrementOne(myBizTable, this.BackupRecord.StartTime);
            else
                incremetrManager = new BackupOfIncrementOne(myBizTable, this.BackupRecord.StartTime,this.BackupRecord.EndTime);
            incremetrManager.AliasManager = myManager;
            int exportCount = incremetrManager.BeginExport(myConfig);
            return exportCount;
        }

        #endregion
    }
}
