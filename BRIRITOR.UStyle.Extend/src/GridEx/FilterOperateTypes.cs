namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 执行过滤时枚举的值
    /// </summary>
    public enum FilterOperateTypes
    {
        /// <summary>
        /// 过滤
        /// </summary>
        Filter,

        /// <summary>
        /// 重置过滤
        /// </summary>
        ReSetFilter,

        /// <summary>
        /// 定位
        /// </summary>
        Locate,

        /// <summary>
        /// 重置定位
        /// </summary>
        ReSetLocate,

        /// <summary>
        /// 预览
        /// </summary>
        Preview,

        /// <summary>
        /// 下一条
        /// </summary>
        Next
    }
}
