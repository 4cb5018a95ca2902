namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 中心返回码
    /// </summary>
    public enum ResultCodes
    {
        /// <summary>
        /// 成功
        /// </summary>
        OK = 0
    }
}
