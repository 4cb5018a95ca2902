
namespace BRIRITOR.NetLibrary.Center2.Model.Auth
{
    /// <summary>
    /// 授权^^1
    /// </summary>
    public enum AuthApps
    {
        /// <summary>
        /// 0报文中转 
        /// </summary>
        ReportStorage = 0,
        /// <summary>
        /// 1文件传输
        /// </summary>
        FileStorage = 1,
    };
}
