namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 只读类型
    /// </summary>
    public enum ReadOnlyTypes
    {
        /// <summary>
        /// 标准
        /// </summary>
        Standard,

        /// <summary>
        /// 带有按钮触发器
        /// </summary>
        ButtonExc
    }
}
