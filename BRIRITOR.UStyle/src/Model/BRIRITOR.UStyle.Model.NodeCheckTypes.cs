namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 节点选择类型
    /// </summary>
    public enum NodeCheckTypes
    {
        /// <summary>
        /// 全选
        /// </summary>
        SelectAll = 0,
        /// <summary>
        /// 全不选
        /// </summary>
        SelectNone = 1,
        /// <summary>
        /// 反选
        /// </summary>
        SelectReverse = 2,
    }
}
