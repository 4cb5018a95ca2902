/*
 * String keys for the business types of temporarily stored reports, each equal to its constant
 * name.
 */
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 临时存储报告的业务类型
    /// </summary>
    internal static class ReportTypes
    {
        internal const string ReportUpload = "ReportUpload";
        internal const string ReportDownload = "ReportDownload";
        internal const string ReportDele = "ReportDele";
    }
}
