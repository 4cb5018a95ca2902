using System.IO;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 文件信息
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 获取路径中的文件名（含扩展名）
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static string GetFileName(string filePath)
        {
            return Path.GetFileName(filePath);
        }
    }
}
