namespace BRIRITOR.CysaRel.LocalCode
{
    /// <summary>
    /// 编号规则取值类型
    /// </summary>
    public enum CodeRuleTypes
    {
        Manual = 0,
        Standard = 1,
        WithModule = 2,
        WithTypeAndBizNo = 3
    }

    /// <summary>
    /// 标准编号规则的查询条件
    /// </summary>
    internal static class MStdCodeRule_YZMUtil
    {
        /// <summary>
        /// Sys_C_Code_Rule 的全部记录
        /// </summary>
        internal const string Sys_C_Code_Rule = "";
    }

    /// <summary>
    /// 用户编号规则的查询条件
    /// </summary>
    internal static class MUserCodeRule_YZMUtil
    {
        internal const string UserId____0_ = "User_Id='{0}'";
    }

    /// <summary>
    /// 通用提示
    /// </summary>
    internal static class CommonMessage
    {
        internal const string ParameterNotNull = "ParameterNotNull";
    }
}
