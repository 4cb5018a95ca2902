namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 窗体的宽度类型
    /// </summary>
    public enum DialogSizes
    {
        /// <summary>
        /// 标准款
        /// </summary>
        Standard = 0,
        /// <summary>
        /// 宽款
        /// </summary>
        Wide = 1,
        /// <summary>
        /// 自动适配窗口大小
        /// </summary>
        Auto = 2
    }
}
