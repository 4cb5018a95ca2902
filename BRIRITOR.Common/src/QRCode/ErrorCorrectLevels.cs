namespace BRIRITOR.Common.QRCode
{
    /// <summary>
    /// 二维码容错级别
    /// </summary>
    public enum ErrorCorrectLevels
    {
        /// <summary>
        /// 约可纠错 7% 数据码字
        /// </summary>
        L,
        /// <summary>
        /// 约可纠错 15% 数据码字
        /// </summary>
        M,
        /// <summary>
        /// 约可纠错 25% 数据码字
        /// </summary>
        Q,
        /// <summary>
        /// 约可纠错 30% 数据码字
        /// </summary>
        H
    }
}
