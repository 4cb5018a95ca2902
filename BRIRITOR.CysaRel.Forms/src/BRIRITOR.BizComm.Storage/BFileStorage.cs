/*
 * Stores each attachment in its own folder under StorageConfig.RootDirectory. The folder name is
 * the pickup code returned to callers, which they pass back to find or delete the file.
 * StorageConfig must be set up first, because every path starts from RootDirectory.
 */
using System;
using System.IO;

namespace BRIRITOR.BizComm.Storage
{
    /// <summary>
    /// 附件文件的存取：每个文件以取货码为目录存放在存储根目录下
    /// </summary>
    public class BFileStorage
    {
        /// <summary>
        /// 保存文件，返回取货码
        /// </summary>
        public string SaveFile(string primaryId, string fileName, byte[] body)
        {
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
            // For example, primaryId "A1" gives "A1_" plus 32 hex digits. Every save gets a new
            // folder, even for the same file.
            string pickupCode = string.Format("{0}_{1}", primaryId, Guid.NewGuid().ToString("N"));
            string directory = Path.Combine(StorageConfig.RootDirectory, pickupCode);
            Directory.CreateDirectory(directory);
            // Path.GetFileName keeps only the last segment of fileName, so the file lands directly
            // in the new folder. A null body writes an empty file.
            File.WriteAllBytes(Path.Combine(directory, Path.GetFileName(fileName)), body ?? new byte[0]);
            return pickupCode;
        }

        /// <summary>
        /// 按取货码取文件的完整路径
        /// </summary>
        public string GetFilePath(string pickupCode, string fileName)
        {
            string filePath = Path.Combine(Path.Combine(StorageConfig.RootDirectory, pickupCode), Path.GetFileName(fileName));
            if (!File.Exists(filePath)) throw new FileNotFoundException(fileName, filePath);
            return filePath;
        }

        /// <summary>
        /// 按取货码删除文件
        /// </summary>
        public void DeleteFile(string pickupCode)
        {
            string directory = Path.Combine(StorageConfig.RootDirectory, pickupCode);
            // Deletes the whole folder recursively. An unknown code is ignored.
            if (Directory.Exists(directory)) Directory.Delete(directory, true);
        }
    }
}
