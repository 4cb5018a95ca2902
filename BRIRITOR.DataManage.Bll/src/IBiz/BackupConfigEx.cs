/*
 * An abstract base whose single method lists the config directory and BackupConfig.db path of each
 * attached business.
 */
using System.Collections.Generic;
using BRIRITOR.DataManage.Model;

namespace BRIRITOR.DataManage.IBiz
{
    /// <summary>
    /// 带附属业务的业务模块：列出附属业务的配置目录与 BackupConfig.db
    /// </summary>
    public abstract class BackupConfigEx
    {
        public abstract List<MExtendConfig> GetExtendBackupConfig();
    }
}
