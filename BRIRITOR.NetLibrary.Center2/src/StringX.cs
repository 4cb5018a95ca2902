/*
 * Holds two groups of string constants. The H-prefixed prompt keys have values equal to their
 * names. The R-prefixed values are path suffixes starting with a slash, which the class summary
 * says are appended to a base address for center requests.
 */
namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 中心通讯的文字：提示信息(以其名称为文字)，以及各类中心请求附加在基础地址后的URL后缀
    /// </summary>
    internal static class StringX
    {
        internal const string H000 = "H000";
        internal const string H001 = "H001";
        internal const string H002 = "H002";
        internal const string H003 = "H003";
        internal const string H006 = "H006";
        internal const string H007 = "H007";

        /// <summary>
        /// 报告获取
        /// </summary>
        internal const string R001 = "/receive";
        /// <summary>
        /// 报告数量查询
        /// </summary>
        internal const string R003 = "/count";
        /// <summary>
        /// 报告报送
        /// </summary>
        internal const string R005 = "/send";
        /// <summary>
        /// 报告删除
        /// </summary>
        internal const string R007 = "/delete";
        /// <summary>
        /// 自定义业务(文件、存储、授权)
        /// </summary>
        internal const string R009 = "/custom";
    }
}
