namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 分页表格配置信息
    /// </summary>
    public sealed class UPaginationOption
    {
        /// <summary>
        /// 数据加载方式.默认是分页加载
        /// </summary>
        public DataLoadModes DataLoadMode { get; set; }

        /// <summary>
        /// 分页加载指定每页多少条的数据
        /// </summary>
        public int PageMaxRecord { get; set; }

        /// <summary>
        /// TopN加载指定前多少条数据
        /// </summary>
        public int TopMaxRecord { get; set; }

        /// <summary>
        /// 是否计算当前页的统计数据
        /// </summary>
        public bool StatisticsCurrentPage { get; set; }
    }
}
