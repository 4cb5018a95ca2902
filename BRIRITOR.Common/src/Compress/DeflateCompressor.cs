/*
 * Raw Deflate (RFC 1951) compression and decompression of byte arrays behind ICompressor, plus a
 * file variant that reads a whole file, passes it through DeCompress and writes the result. Each
 * call builds its own streams and no state is shared, so one instance can be reused. Null arrays
 * or empty paths raise CompressException with ArgumentNull, and the folder and multi-file
 * operations throw.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;

namespace BRIRITOR.Common.Compress
{
    class DeflateCompressor : ICompressor
    {
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="bytData">需要压缩的二进制流</param>
        public byte[] Compress(byte[] bytData)
        {
            if (bytData == null)
            {
                throw new CompressException(ExceptionType.ArgumentNull, "压缩失败【bytData == null】");
            }
            //使用DeflateStream附加依赖于***无头的***压缩数据格式 (RFC 1951)
            MemoryStream memoryStream = new MemoryStream();
            // The DeflateStream owns memoryStream, so closing it also closes the memory stream,
            // but MemoryStream.ToArray still returns the data after close.
            using (Stream stream = new DeflateStream(memoryStream, CompressionMode.Compress))
            {
                stream.Write(bytData, 0, bytData.Length);
                // Close must come before ToArray because the encoder holds the last block until it
                // is closed, so reading earlier would give truncated output.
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
        public byte[] DeCompress(byte[] bytInput)
        {
            if (bytInput == null)
            {
                throw new CompressException(ExceptionType.ArgumentNull, "数据流为空【bytInput == null】");
            }
            // The buffer is sized to the compressed length, so each Read returns at most that many
            // bytes. For example, 10 input bytes that expand to 25 are gathered over calls of up
            // to 10 each until Read returns 0. An empty input gives a zero-length buffer, Read
            // returns 0 at once, and the result is an empty array.
            byte[] buffer = new byte[bytInput.Length];
            //读取多次，将所有字节放到这里
            List<byte> bytes = new List<byte>();
            using (MemoryStream ms = new MemoryStream(bytInput))
            {
                using (Stream stream = new DeflateStream(ms, CompressionMode.Decompress))
                {
                    //一直读取流中的内容，直到全部读取完毕
                    while (true)
                    {
                        //读取数据
                        int readLength = stream.Read(buffer, 0, buffer.Length);
                        // A return of 0 is the only end signal, and bytes read so far stay in
                        // order in the list.
                        if (readLength > 0)
                        {
                            //如果读取到数据，将数据加入bytes这个数组当中
                            for (int i = 0; i < readLength; i++)
                            {
                                bytes.Add(buffer[i]);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    stream.Close();
                    //将集合转换为数组
                    return bytes.ToArray();
                }
            }
        }

        /// <summary>
        /// 通过文件路径方式对压缩文件进行解压缩
        /// </summary>
        public void FileDeCompress(string zipFileName, string targetDirectroy)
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
            // The second argument is used as an output file path, which WriteAllBytes creates or
            // overwrites.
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
