using System;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 过程日志文本
    /// </summary>
    public delegate void LogTextEventHandle(string msg, BizLogTypes myType);

    /// <summary>
    /// 备份完成
    /// </summary>
    public delegate void BackupEventHandle(MBackupResult sender);

    /// <summary>
    /// 恢复完成
    /// </summary>
    public delegate void RecoveryEventHandle(MRecoveryResult sender);

    /// <summary>
    /// 流程中发生异常
    /// </summary>
    public delegate void ExceptionEventHandler(Exception ex);
}
