namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 选中点击类型
    /// </summary>
    public enum SetClickTypes
    {
        /// <summary>
        /// 确定
        /// </summary>
        Set,

        /// <summary>
        /// 回车确定
        /// </summary>
        Enter,

        /// <summary>
        /// 取消
        /// </summary>
        Cancel
    }
}
