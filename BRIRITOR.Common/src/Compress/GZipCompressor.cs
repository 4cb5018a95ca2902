/*
 * GZip (RFC 1952) compression of byte arrays behind ICompressor, whose output carries the gzip
 * header and trailer and so cannot be swapped with raw Deflate data. DeCompress inflates a whole
 * buffer in one pass. The two-argument FileDeCompress reads a file, decompresses it through
 * DeCompress and writes the bytes to disk. Null arrays and empty paths raise CompressException
 * with ArgumentNull.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
namespace BRIRITOR.Common.Compress
{
    class GZipCompressor : ICompressor
    {
		/// <summary>
		/// 压缩
		/// </summary>
		/// <param name="bytData">需要压缩的二进制流</param>
		public byte [] Compress(byte[] bytData)
		{
            if (bytData == null)
            {
                throw new CompressException(ExceptionType.ArgumentNull, "压缩失败【bytData == null】");
            }
            //使用GZipStream附加依赖于***有头***的压缩数据格式 (RFC 1952)
            MemoryStream memoryStream = new MemoryStream();
            // The GZipStream closes memoryStream when it is closed, but ToArray still works on a
            // closed MemoryStream.
            using (Stream stream = new GZipStream(memoryStream, CompressionMode.Compress))
            {
                stream.Write(bytData, 0, bytData.Length);
                // Closing writes the final block and the gzip trailer, so calling ToArray before
                // this would miss them.
                stream.Close();
                byte[] bytOut = memoryStream.ToArray();
                memoryStream.Close();
                return bytOut;
            }
		}

        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="bytInput">需要解压缩的二进制流</param>
        public byte [] DeCompress(byte[] bytInput)
		{
			if(bytInput == null)
			{
                throw new CompressException(ExceptionType.ArgumentNull, "数据流为空【bytInput == null】");
			}
            using (var outFile = new MemoryStream())
            {
                using (var inMs = new MemoryStream(bytInput))
                {
                    using (var Decompress = new GZipStream(inMs, CompressionMode.Decompress))
                    {
                        // CopyTo reads until the gzip stream reports its end, so the output size
                        // need not be known in advance. outFile is not owned by the GZipStream and
                        // stays open for ToArray.
                        Decompress.CopyTo(outFile);
                        Decompress.Close();
                        return outFile.ToArray();
                    }
                }
            }
		}

		/// <summary>
		/// 通过文件路径方式对压缩文件进行解压缩
		/// </summary>
		public void  FileDeCompress(string zipFileName, string targetDirectroy)
		{
            if (string.IsNullOrEmpty(zipFileName))
            {
                throw new CompressException(ExceptionType.ArgumentNull, "压缩文件路径为空：【zipFileName == null】");
            }
            if (string.IsNullOrEmpty(targetDirectroy))
            {
                throw new CompressException(ExceptionType.ArgumentNull, "解压缩目标文件路径为空：【targetDirectroy == null】");
            }
            //调用二进制数据的解压缩方法进行文件的解压缩
            var zipByte = File.ReadAllBytes(zipFileName);
            byte[] unZipByte = this.DeCompress(zipByte);
            // targetDirectroy is treated as a file path, which is created or overwritten.
            File.WriteAllBytes(targetDirectroy, unZipByte);
		}

        public void FolderCompress(string sourceDirectory, string zipFilePath, string password = "")
        {
            throw new Exception("暂不支持该功能");
        }

        public void FolderDeCompress(string zipFilePath, string targetDirectroy, string password = "")
        {
            throw new Exception("暂不支持该功能");
        }

        public void FileDeCompress(string zipFilePath, string targetDirectroy, string password = "", params string[] fileName)
        {
            throw new NotSupportedException();
        }
    }
}
