using BRIRITOR.CysaRel.Reflect;
using BRIRITOR.CysaRel.Check;

namespace BRIRITOR.DataManage.IBiz
{
    /// <summary>
    /// 业务模块（BRIRITOR.DataManage.Biz.dll）提供给备份程序的基本信息
    /// </summary>
    public interface IBackupBase : IReflectConfig
    {
        /// <summary>
        /// 数据库版本号
        /// </summary>
        int DBVerionNo { get; }

        /// <summary>
        /// 代码版本号
        /// </summary>
        int CodeVersionNo { get; }

        /// <summary>
        /// 客户端版本号
        /// </summary>
        string ClientVersionNo { get; }

        string SoftwareAccount { get; }

        string SoftwareId { get; }

        string ServerId { get; }

        string ClientId { get; }

        /// <summary>
        /// 业务数据库连接
        /// </summary>
        MClientConnect Connection { get; }
    }
}
