namespace BRIRITOR.CysaRel.UserLogin
{
    /// <summary>
    /// 主题名称
    /// </summary>
    public static class CysaRelSubjectNames
    {
        /// <summary>
        /// 默认主题
        /// </summary>
        public const string SURE_NET_SERVER_CONFIG = "Default";
    }
}
