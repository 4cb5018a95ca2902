namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 报文类型
    /// </summary>
    public enum ReportTypes
    {
        XML = 0
    }
}
