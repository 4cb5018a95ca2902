using System.Collections.Generic;
using BRIRITOR.ClientUpdate.Model;

namespace BRIRITOR.ClientUpdate.IBLL
{
    /// <summary>
    /// 带扩展升级配置的客户端配置
    /// </summary>
    public interface BizConfigEx : IBizConfig
    {
        /// <summary>
        /// 扩展的升级配置
        /// </summary>
        List<MExtendConfig> GetExtendUpgradeConfig();
    }
}
