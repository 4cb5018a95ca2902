namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 统计函数
    /// </summary>
    public enum FunctionNames
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 最大
        /// </summary>
        Max,

        /// <summary>
        /// 最小
        /// </summary>
        Min,

        /// <summary>
        /// 平均
        /// </summary>
        Avg,

        /// <summary>
        /// 求和
        /// </summary>
        Sum
    }
}
