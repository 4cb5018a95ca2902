/*
 * Extends the basic module info with what remote backup needs: the storage center URL and proxy,
 * CA and authentication values, and boolean switches that turn optional features on or off.
 */
using BRIRITOR.DataManage.Model;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.DataManage.IBiz
{
    /// <summary>
    /// 主业务模块的备份配置
    /// </summary>
    public interface IBackupConfig : IBackupBase
    {
        /// <summary>
        /// 启动时提示给用户的信息
        /// </summary>
        string WarningInfo { get; }

        /// <summary>
        /// 存储中心地址
        /// </summary>
        string Url { get; }

        MNetProxy GetNetProxy();

        string CAUrl { get; }

        string CAAppType { get; }

        string AuthUserName { get; }

        string AuthUserPw { get; }

        string AuthBizId { get; }

        bool AccountValidate { get; }

        bool SupportRemoteBackup { get; }

        bool SupportBackupCycle { get; }

        bool SupportEmptyBackupHint { get; }

        bool SupportIncrementCache { get; }

        bool ShowBackupHint { get; }

        /// <summary>
        /// Selects whether backup files are named by application type or by account.
        /// </summary>
        NameFormats BackupNameFormat { get; }
    }
}
