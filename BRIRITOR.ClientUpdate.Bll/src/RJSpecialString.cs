/*
 * Fixed strings for unified upgrade replies and policy file names. MUnifiedFileInfo.IsSuccess
 * tests against SUCCESS_RESULT. The tool policy name adds a leading backslash, so tool id T1 gives
 * T1\Client.xml.
 */
namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 统一升级用到的特殊字符串
    /// </summary>
    internal static class RJSpecialString
    {
        public const string SUCCESS_RESULT = "1000";

        public const string FAIL_RESULT = "0";

        public const string EMPTY_STRING = "";

        /// <summary>
        /// 主程序策略文件
        /// </summary>
        public const string UPDATE_XML_FILE = "Client.xml";

        /// <summary>
        /// 工具策略文件(接在工具编号之后)
        /// </summary>
        public const string CONFIG_FILE_NAME = @"\Client.xml";
    }
}
