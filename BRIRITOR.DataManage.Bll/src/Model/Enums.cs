/*
 * Defines the enums shared by backup, recovery and logging. BackupTypes and BizTableType are
 * stored as integers, so existing numbers must not change, and each new member needs a new number.
 * StartModes maps several names onto the same numbers.
 */
namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份类型（写入备份概要文件与执行日志时按整数保存）
    /// </summary>
    public enum BackupTypes
    {
        None = 0,
        FullBackup = 1,
        IncrementBackup = 2,
        AutoBackup = 3,
        ManalBackup = 4,
        CompleteInformationBackup = 5,
        SoftData = 6,
        /// <summary>
        /// Recovery and Sql share this numbering with the backup kinds, so any stored value from 0
        /// to 8 maps back to a member here.
        /// </summary>
        Recovery = 7,
        Sql = 8
    }

    /// <summary>
    /// 流程执行结果
    /// </summary>
    public enum ExecuteResults
    {
        Completed = 0,
        Success = 1,
        Failed = 2,
        NoFile = 3,
        HandComplete = 4
    }

    /// <summary>
    /// 过程日志的类型
    /// </summary>
    public enum BizLogTypes
    {
        BizNormal = 0,
        BizInfo = 1,
        BizWarning = 2,
        BizException = 3,
        BizAlert = 4,
        Title = 5,
        Data = 6,
        Detail = 7,
        Performance = 8
    }

    /// <summary>
    /// 执行日志的类型（All 表示不按类型过滤）
    /// </summary>
    public enum LogTypes
    {
        All = 0,
        Backup = 1,
        Recovery = 2
    }

    /// <summary>
    /// 恢复数据的来源
    /// </summary>
    public enum BackupDataTypes
    {
        AutoBackup = 0,
        Local = 1,
        Remote = 2,
        Setting = 3
    }

    /// <summary>
    /// 备份/恢复的时间范围
    /// </summary>
    public enum DateRanges
    {
        All = 0,
        Week = 1,
        Month = 2,
        ThreeMonth = 3,
        OneYear = 4,
        Custom = 5
    }

    /// <summary>
    /// 程序的启动方式
    /// </summary>
    public enum StartModes
    {
        Normal = 0,
        VisitCloud = 1,
        VisitInnerCompany = 2,
        VisitInnerSystem = 3,
        /// <summary>
        /// These three are aliases: FullBackup equals VisitCloud (1), IncrementBackup equals
        /// VisitInnerCompany (2), and AutoBackup equals VisitInnerSystem (3). Enum.ToString may
        /// return either name for such a value, so compare values, not names.
        /// </summary>
        FullBackup = VisitCloud,
        IncrementBackup = VisitInnerCompany,
        AutoBackup = VisitInnerSystem,
        /// <summary>
        /// SoftDataUpload takes the next free value, 4, and has no alias.
        /// </summary>
        SoftDataUpload = 4
    }

    /// <summary>
    /// 备份文件的命名方式
    /// </summary>
    public enum NameFormats
    {
        AppType = 0,
        Account = 1
    }

    /// <summary>
    /// 备份表的类型（BackupConfig.db 中按整数保存）
    /// </summary>
    public enum BizTableType
    {
        /// <summary>
        /// A stored 1, for example, reads back as KidTable.
        /// </summary>
        IncrementTable = 0,
        KidTable = 1,
        ConfigureType = 2,
        ExclusionType = 3
    }
}
