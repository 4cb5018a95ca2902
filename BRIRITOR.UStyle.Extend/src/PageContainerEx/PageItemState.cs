namespace BRIRITOR.UStyle.PageContainerEx
{
    /// <summary>
    /// 页面状态
    /// </summary>
    public enum PageItemState
    {
        /// <summary>
        /// 新建
        /// </summary>
        New,

        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 等待
        /// </summary>
        Wait,

        /// <summary>
        /// 禁用
        /// </summary>
        Forbidden,

        /// <summary>
        /// 自定义
        /// </summary>
        Custom
    }
}
