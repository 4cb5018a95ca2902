namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// 输入过滤用的正则表达式：匹配要删除的字符（与 UTextBox 粘贴过滤相同）
    /// </summary>
    internal static class UConstant
    {
        /// <summary>
        /// 粘贴消息
        /// </summary>
        public const int WM_PASTE = 0x0302;

        /// <summary>
        /// 整数：删除数字、'/'、'-' 以外的字符
        /// </summary>
        public const string REGULAR_VALID_DIGIT = "[^0-9/-]";

        /// <summary>
        /// 小数：删除数字、'/'、'.'、'-' 以外的字符
        /// </summary>
        public const string REGULAR_VALID_NUMBER = "[^0-9/./-]";

        /// <summary>
        /// 小数：删除开头的小数点、'-'、'/'
        /// </summary>
        public const string REGULAR_VALID_MORE_DECIMAL_POINT = @"^[\.|\-|/.]+";

        /// <summary>
        /// 字母：删除数字、'/'、英文字母以外的字符
        /// </summary>
        public const string REGULAR_VALID_LETTER = "[^0-9/a-zA-Z]";
    }
}
