namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 不升级模式
    /// </summary>
    public enum NoUpgradeModes
    {
        Version,
    }
}
