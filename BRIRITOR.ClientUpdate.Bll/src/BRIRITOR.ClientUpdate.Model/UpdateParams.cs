/*
 * Names of upgrade parameters, ScriptVersion through PollingTime; values follow declaration order
 * from 0.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级参数名
    /// </summary>
    public enum UpdateParams
    {
        ScriptVersion,
        CodeVersion,
        ForceVersion,
        VersionType,
        EnterpriseSign,
        WorkTool,
        IsEnterprise,
        ControlIP,
        ControlPort,
        PollingTime,
    }
}
