/*
 * Maps one backup or recovery run to a row of Sys_Backup_Execute_Log in the business database.
 * LogType and BackupType are stored as enum integers. LogTypeName and BackupTypeName have no
 * DBField attribute and expose the enum names as text.
 */
using System;
using BRIRITOR.CysaRel;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份/恢复的执行日志（业务数据库）
    /// </summary>
    [DBTable("Sys_Backup_Execute_Log")]
    public class MExecuteLog : MObjectAbstract
    {
        /// <summary>
        /// Unlike MBizTable and MSystemDefine, this class passes true to the MObjectAbstract base
        /// constructor.
        /// </summary>
        public MExecuteLog() : base(true)
        {
        }

        [DBField("Record_Id", DBFieldUsages.PrimaryKey)]
        public string RecordId { get; set; }

        [DBField("Log_Type", IsEnum = true)]
        public LogTypes LogType { get; set; }

        [DBField("Backup_Type", IsEnum = true)]
        public BackupTypes BackupType { get; set; }

        [DBField("Assembly_Version")]
        public string AssemblyVersion { get; set; }

        [DBField("Client_Id")]
        public string ClientId { get; set; }

        [DBField("Client_Version")]
        public string ClientVersion { get; set; }

        [DBField("Cloud_Account")]
        public string CloudAccount { get; set; }

        [DBField("Create_Date")]
        public DateTime CreateDate { get; set; }

        [DBField("DB_Version")]
        public int DBVersion { get; set; }

        [DBField("Is_Remote")]
        public bool IsRemote { get; set; }

        [DBField("Is_Hand")]
        public bool IsHand { get; set; }

        [DBField("Is_Exception")]
        public bool IsException { get; set; }

        [DBField("Table_Count")]
        public int TableCount { get; set; }

        /// <summary>
        /// Stored as text, the same type as MBackupRecord.BackupTime and MRecoveryResult.TotalTime.
        /// </summary>
        [DBField("Total_Time")]
        public string TotalTime { get; set; }

        [DBField("Detail")]
        public string Detail { get; set; }

        /// <summary>
        /// A free-form text column. The MRecoveryConfig summary says serialized recovery settings
        /// are stored here.
        /// </summary>
        [DBField("Extend_Params")]
        public string ExtendParams { get; set; }

        public string LogTypeName
        {
            // Enum.ToString returns the member name, so 2 gives Recovery. A number with no member
            // gives its digits instead.
            get { return LogType.ToString(); }
        }

        public string BackupTypeName
        {
            // BackupTypes has no duplicate values, so each stored number maps to exactly one name
            // here.
            get { return BackupType.ToString(); }
        }
    }
}
