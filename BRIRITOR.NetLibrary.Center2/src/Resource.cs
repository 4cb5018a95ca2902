/*
 * Prompt constants for file transfer whose values equal their own names, which the class summary
 * says serve as the text.
 */
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 文件传输的提示信息(以其名称为文字)
    /// </summary>
    internal static class Resource
    {
        internal const string I006 = "I006";
        internal const string I007 = "I007";
        internal const string I010 = "I010";
        internal const string I011 = "I011";
        internal const string I012 = "I012";
        internal const string I109 = "I109";
    }
}
