/*
 * Upgrade methods; Grep is 0, which is the default of MAssembleInfo.UpdgradeMode.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级方式
    /// </summary>
    public enum UpgradeModes
    {
        Grep,
        NormalUpdate,
        NotifyControl,
        EnterpriseUpgrade,
        Restore,
    }
}
