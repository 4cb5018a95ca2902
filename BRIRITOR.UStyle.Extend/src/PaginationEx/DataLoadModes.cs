namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 数据加载方式
    /// </summary>
    public enum DataLoadModes
    {
        /// <summary>
        /// 加载数行
        /// </summary>
        TopRecord = 0,

        /// <summary>
        /// 加载全部
        /// </summary>
        AllRecord = 1,

        /// <summary>
        /// 分页
        /// </summary>
        Pagination = 2
    }
}
