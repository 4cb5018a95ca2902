namespace BRIRITOR.Common.XmlEngine.Model
{
    /// <summary>
    /// The numbers are explicit and do not follow declaration order. Renumbering changes any value
    /// passed in by callers.
    /// </summary>
    public enum ReportUpdateType
    {
        D = 1,
        I = 0,
        IU = 2,
        IUI = 4,
        S = 3,
        SI = 5
    }
}
