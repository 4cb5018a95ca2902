namespace BRIRITOR.DataBaseTool.Model
{
    /// <summary>
    /// The two SQL Server login modes: Windows identity or SQL Server identity.
    /// </summary>
    enum SQLAuthTypes
    {
        WindowsIdentities,
        SqlServerIdentities
    }
}
