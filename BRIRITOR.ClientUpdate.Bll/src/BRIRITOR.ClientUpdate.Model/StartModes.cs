/*
 * Fifteen ways the upgrader can be started. Values follow declaration order, so NormalStart is 0,
 * which is also the default of MUnifiedParams.StartMode.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 升级程序启动方式
    /// </summary>
    public enum StartModes
    {
        NormalStart,
        SilentStart,
        ToUpdate,
        ToolStart,
        SoftwareStart,
        Importation,
        Background,
        Debug,
        CorrectionPage,
        VersionRegress,
        TargetCheck,
        MainClient,
        ExtendTools,
        OnlyUpgradeTool,
        OnlyUpgradeSelf,
    }
}
