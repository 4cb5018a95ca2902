namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// Readony时的颜色
    /// </summary>
    public enum ReadOnlyColors
    {
        /// <summary>
        /// 标准灰色
        /// </summary>
        Standard = 0,
        /// <summary>
        /// 与正常状态一致
        /// </summary>
        Unchanged = 1,
    }
}
