
namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FileTypes
    {
        /// <summary>
        /// Xml文件
        /// </summary>
        Xml = 1,
        /// <summary>
        /// 普通文件
        /// </summary>
        Normal = 2
    }
}
