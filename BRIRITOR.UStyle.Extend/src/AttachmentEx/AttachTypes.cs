namespace BRIRITOR.UStyle.AttachmentEx
{
    /// <summary>
    /// 附件的处理类型
    /// </summary>
    public enum AttachTypes
    {
        /// <summary>
        /// 未修改过
        /// </summary>
        UnChanged,

        /// <summary>
        /// 新建
        /// </summary>
        New,

        /// <summary>
        /// 将会删除
        /// </summary>
        Delete,

        /// <summary>
        /// 将会分离
        /// </summary>
        Detached
    }
}
