namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// Shared literals for the control library; the empty-row value and the blank date mask are
    /// matched by content, so changing them changes what counts as empty.
    /// </summary>
    class ControlConst
    {
        /// <summary>
        /// 显示序号列的额外执行属性 - 动态列名
        /// </summary>
        public static readonly string SELECT_COLUMN_NAME = "selno";

        /// <summary>
        /// Combobox空行的值
        /// </summary>
        public static readonly string COMBOBOX_EMPTY_VALUE = "@@@empty@@@";

        /// <summary>
        /// 日期型格式化字符串
        /// </summary>
        public static readonly string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 日期型空格式字符串
        /// </summary>
        public static readonly string DATE_EMPTY = "____-__-__ __:__:__";

        /// <summary>
        /// 分钟数型格式化字符串
        /// </summary>
        public static readonly string TAKE_MINUTE_FORMAT = "#,##0分钟";

        /// <summary>
        /// 分钟数型空格式字符串
        /// </summary>
        public static readonly string TAKE_MINUTE_EMPTY = "0分钟";
    }
}
