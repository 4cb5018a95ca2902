namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 录入值的类型
    /// </summary>
    public enum InputValueTypes
    {
        /// <summary>
        /// 任意
        /// </summary>
        All = 0,
        /// <summary>
        /// 数值
        /// </summary>
        Numeric = 1,
        /// <summary>
        /// 整数
        /// </summary>
        Int = 2,
        /// <summary>
        /// 英文
        /// </summary>
        English = 3,
    }
}
