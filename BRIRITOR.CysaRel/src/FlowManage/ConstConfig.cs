/*
 * Key names for installation settings, the empty default returned when a key is not found, and the
 * name of the connection callback.
 */
namespace BRIRITOR.CysaRel.DataUtil
{
    /// <summary>
    /// 安装配置的键名(与 BDatabaseConfig.UpdateAppConfig 写入的键相同)
    /// </summary>
    internal static class ConstConfig
    {
        internal const string C_ConstConfig_InstallTimeKey = "InstallTime";
        internal const string C_ConstConfig_BizDbType = "DatabaseType";
        internal const string C_ConstConfig_BizDbConnect = "DatabaseConfig";
        internal const string C_ConstConfig_IsServerKey = "IsServer";
        internal const string C_ConstConfig_BizCodeCreateType = "CodeCreateType";
        /// <summary>
        /// 注册表中未找到键时的默认值
        /// </summary>
        internal const string C_ConstConfig_ConfigName = "";
        /// <summary>
        /// Unlike the other entries this is the dotted member name FrameRunConfig.ReadDBConfig, not
        /// a configuration key.
        /// </summary>
        internal const string C_ConstConfig_ReadConfigEvent = "FrameRunConfig.ReadDBConfig";
    }
}
