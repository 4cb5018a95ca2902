using BRIRITOR.Common.Security;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 文件内容的MD5，32位小写十六进制(同 Irreversible.GetMd5)
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            return Irreversible.GetMd5(System.IO.File.ReadAllBytes(filePath));
        }
    }
}
