namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 框架辅助目录配置
    /// </summary>
    internal static class FrameConfigXmlMgr
    {
        /// <summary>
        /// 辅助库下存放模板缓存的子目录(空即辅助目录本身)
        /// </summary>
        internal static string m_AssistBinFolder = string.Empty;
    }
}
