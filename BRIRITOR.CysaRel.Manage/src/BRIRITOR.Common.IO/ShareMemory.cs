/*
 * Stores one text value in a temp-folder file that is mapped into memory, so any process using the
 * same share name reads and writes the same bytes. Write stores a 4-byte length followed by the
 * UTF-8 bytes, and Read reads that length and decodes that many bytes.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace BRIRITOR.Common.IO
{
    /// <summary>
    /// 进程间共享的一段文本：以共享名称命名的内存映射（映射临时目录下的同名文件，各进程以同一名称访问同一块内存）。
    /// 内容为 4 字节长度加 UTF-8 文本。
    /// </summary>
    internal sealed class ShareMemory
    {
        private readonly string m_FilePath;

        /// <summary>
        /// 创建共享内存访问对象
        /// </summary>
        /// <param name="shareName">共享名称</param>
        public ShareMemory(string shareName)
        {
            m_FilePath = Path.Combine(Path.GetTempPath(), shareName.Replace('@', '_') + ".share");
        }

        /// <summary>
        /// 读取共享的文本；没有写入过时为 null
        /// </summary>
        /// <param name="isClear">读取后是否清空</param>
        public string Read(bool isClear)
        {
            // Read returns null only when the file has never been created; after a clearing read
            // the stored length is 0, so Read returns an empty string.
            if (!File.Exists(m_FilePath))
                return null;
            string result;
            using (MemoryMappedFile map = MemoryMappedFile.CreateFromFile(m_FilePath, FileMode.Open))
            using (MemoryMappedViewAccessor view = map.CreateViewAccessor())
            {
                int length = view.ReadInt32(0);
                byte[] bytes = new byte[length];
                view.ReadArray(4, bytes, 0, length);
                result = Encoding.UTF8.GetString(bytes);
                // Clearing only zeroes the length prefix; the old text bytes stay in the file.
                if (isClear)
                    view.Write(0, 0);
            }
            return result;
        }

        /// <summary>
        /// 写入共享的文本
        /// </summary>
        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            // Capacity never drops below the current file size, because a mapping cannot be
            // smaller than an existing file. Writing "abc" to a new file needs 3 + 4 = 7 bytes.
            long capacity = Math.Max(bytes.Length + 4, File.Exists(m_FilePath) ? new System.IO.FileInfo(m_FilePath).Length : 0);
            using (MemoryMappedFile map = MemoryMappedFile.CreateFromFile(m_FilePath, FileMode.OpenOrCreate, null, capacity))
            using (MemoryMappedViewAccessor view = map.CreateViewAccessor())
            {
                view.Write(0, bytes.Length);
                view.WriteArray(4, bytes, 0, bytes.Length);
            }
        }
    }
}
