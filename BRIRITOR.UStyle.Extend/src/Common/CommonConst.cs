/*
 * Key strings for the errors raised when a grid style configuration lacks a sender, a column, a
 * column name or a caption; each value equals its name.
 */
namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// 表格样式配置的异常提示
    /// </summary>
    internal static class CommonConst
    {
        public const string SENDER_IS_NULL = "SENDER_IS_NULL";

        public const string COLUMN_IS_NULL = "COLUMN_IS_NULL";

        public const string COLUMNNAME_IS_NULL = "COLUMNNAME_IS_NULL";

        public const string COLUMN_CAPTION_IS_NULL = "COLUMN_CAPTION_IS_NULL";
    }
}
