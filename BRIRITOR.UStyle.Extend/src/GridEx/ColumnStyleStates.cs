namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 列风格状态
    /// </summary>
    public enum ColumnStyleStates
    {
        /// <summary>
        /// 一般状态
        /// </summary>
        Normal,

        /// <summary>
        /// 修改
        /// </summary>
        Modify,

        /// <summary>
        /// 删除
        /// </summary>
        Delete,

        /// <summary>
        /// 添加
        /// </summary>
        Add
    }
}
