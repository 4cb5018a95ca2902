/*
 * Compresses in two ways with SharpZipLib. Byte arrays pass through an in-memory zlib deflate
 * stream. Folders and chosen files pass through zip archives, each with a password that is applied
 * only when it is non-empty. Every path-based method first runs CheckPath on both paths, which
 * throws CompressException when either is empty.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace BRIRITOR.Common.Compress
{
    /// <summary>
    /// SharpZipLib 压缩器：数据以 Deflater(zlib) 压缩，目录与文件以 zip 压缩包（可加密码）压缩。
    /// </summary>
    class SharpZipCompressor : ICompressor
    {
        public byte[] Compress(byte[] bytData)
        {
            if (bytData == null)
                throw new CompressException(ExceptionType.ArgumentNull, "bytData");
            using (MemoryStream outStream = new MemoryStream())
            {
                using (DeflaterOutputStream zipStream = new DeflaterOutputStream(outStream))
                {
                    // This keeps outStream open when the deflater is disposed. ToArray has to run
                    // after the inner using block, because disposing the deflater finishes the
                    // compressed data.
                    zipStream.IsStreamOwner = false;
                    zipStream.Write(bytData, 0, bytData.Length);
                }
                return outStream.ToArray();
            }
        }

        public byte[] DeCompress(byte[] bytInput)
        {
            if (bytInput == null)
                throw new CompressException(ExceptionType.ArgumentNull, "bytInput");
            using (MemoryStream outStream = new MemoryStream())
            using (InflaterInputStream zipStream = new InflaterInputStream(new MemoryStream(bytInput)))
            {
                // The whole inflated result is held in memory, and exceptions from the inflater
                // are passed on unwrapped.
                zipStream.CopyTo(outStream);
                return outStream.ToArray();
            }
        }

        public void FileDeCompress(string zipFilePath, string targetDirectroy, string password = "", params string[] fileName)
        {
            CheckPath(zipFilePath, targetDirectroy);
            using (ZipFile zipFile = new ZipFile(zipFilePath))
            {
                if (!string.IsNullOrEmpty(password)) zipFile.Password = password;
                foreach (ZipEntry entry in zipFile)
                {
                    // Directory entries are skipped, and only files that IsWanted accepts are
                    // extracted.
                    if (!entry.IsFile || !IsWanted(entry.Name, fileName)) continue;
                    // Folder structure inside the archive is dropped, so entries with the same
                    // file name in different folders go to the same target; File.Create overwrites
                    // it, so the last one wins.
                    string target = Path.Combine(targetDirectroy, Path.GetFileName(entry.Name));
                    using (Stream input = zipFile.GetInputStream(entry))
                    using (FileStream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }

        public void FolderCompress(string sourceDirectory, string zipFilePath, string password = "")
        {
            CheckPath(sourceDirectory, zipFilePath);
            FastZip zip = new FastZip();
            if (!string.IsNullOrEmpty(password)) zip.Password = password;
            // true recurses into subfolders, and the null filter takes every file.
            zip.CreateZip(zipFilePath, sourceDirectory, true, null);
        }

        public void FolderDeCompress(string zipFilePath, string targetDirectroy, string password = "")
        {
            CheckPath(zipFilePath, targetDirectroy);
            FastZip zip = new FastZip();
            if (!string.IsNullOrEmpty(password)) zip.Password = password;
            // The null filter extracts every entry in the archive.
            zip.ExtractZip(zipFilePath, targetDirectroy, null);
        }

        /// <summary>
        /// 压缩包中的文件是否在要解压的文件名（或文件名结尾）之列；未指定时全部解压。
        /// </summary>
        private static bool IsWanted(string entryName, string[] fileName)
        {
            // When no names are given, every file is wanted.
            if (fileName == null || fileName.Length == 0) return true;
            string name = Path.GetFileName(entryName);
            foreach (string item in fileName)
            {
                // Matches by case-insensitive suffix on the file name only. For example, ".xml"
                // takes every xml file, and "a.txt" also takes "data.txt". Empty names are
                // ignored.
                if (!string.IsNullOrEmpty(item) && name.EndsWith(item, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        private static void CheckPath(string source, string target)
        {
            // The exception messages name "source" and "target" rather than the caller's own
            // parameter names.
            if (string.IsNullOrEmpty(source))
                throw new CompressException(ExceptionType.ArgumentNull, "source");
            if (string.IsNullOrEmpty(target))
                throw new CompressException(ExceptionType.ArgumentNull, "target");
        }
    }
}
