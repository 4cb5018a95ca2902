namespace BRIRITOR.Common.TempQuery.Config
{
    /// <summary>
    /// 模板配置管理
    /// </summary>
    internal static class TempletConfigManage
    {
        /// <summary>
        /// 节点名与字段名之间的分隔符
        /// </summary>
        public const string SplitChar = "_";
    }
}
