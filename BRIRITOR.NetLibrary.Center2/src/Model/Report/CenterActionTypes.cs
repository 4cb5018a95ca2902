namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 中心业务类型
    /// </summary>
    public enum CenterActionTypes
    {
        /// <summary>
        /// 报告报送
        /// </summary>
        Report_Send = 0
    }
}
