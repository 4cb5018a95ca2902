namespace BRIRITOR.Common.Device
{
    /// <summary>
    /// 网卡类型
    /// </summary>
    public enum NetworkCardType
    {
        /// <summary>
        /// 错误类型
        /// </summary>
        Wrong,
        /// <summary>
        /// 实体网卡
        /// </summary>
        Physics,
        /// <summary>
        /// 虚拟网卡
        /// </summary>
        VirtualCard,
        /// <summary>
        /// 无线网卡
        /// </summary>
        Wireless
    }
}
