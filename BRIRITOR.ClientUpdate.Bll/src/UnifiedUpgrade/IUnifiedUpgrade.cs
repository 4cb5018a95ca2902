/*
 * Contract for fetching assembly, policy and upgrade file info, each returned as MUnifiedFileInfo.
 */
namespace BRIRITOR.ClientUpdate.Bll.UnifiedUpgrade
{
    using BRIRITOR.ClientUpdate.Model;
    using System.Collections.Generic;

    public interface IUnifiedUpgrade
    {
        MUnifiedFileInfo GetAssemblyFile(MUnifiedParams myParam);
        MUnifiedFileInfo GetPolicyFile(MUnifiedParams myParam);
        MUnifiedFileInfo GetUpgradeInfo(MUnifiedParams myParam);
        /// <summary>
        /// toolIds may be omitted, in which case it is null.
        /// </summary>
        MUnifiedFileInfo GetUpgradeInfo(bool isFull, List<string> toolIds = null);
    }
}
