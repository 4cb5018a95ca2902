namespace BRIRITOR.ClientUpdate.Bll
{
    /// <summary>
    /// 升级包中的文件名
    /// </summary>
    internal static class XmlConfig
    {
        /// <summary>
        /// 主程序集信息文件(压缩的 MAssembleInfo XML)
        /// </summary>
        public const string CLIENT_ASSEMBLY_FILE_NAME = "Client.xml";

        /// <summary>
        /// 工具集信息目录
        /// </summary>
        public const string TOOLS_ASSEMBLY_FILE_NAME = @"Tools\";
    }
}
