using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.IBLL
{
    /// <summary>
    /// 带扩展应用程序的客户端配置:列出扩展应用程序的升级配置
    /// </summary>
    public abstract class BizConfigEx
    {
        /// <summary>
        /// 扩展的升级配置
        /// </summary>
        public abstract List<MExtendConfig> GetExtendUpgradeConfig();
    }
}
