/*
 * Wraps one lazily created SharpZip compressor for the file-transfer code: byte arrays are
 * compressed or decompressed through it, and a file's MD5 is computed over its compressed form.
 * The compressor is built on first use and reused afterwards, so every method shares the same
 * instance.
 */
using System.IO;




using BRIRITOR.Common.Security;
using BRIRITOR.Common.Compress;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.Model.Report;


namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
    /// <summary>
    /// 中心服务节点通信公共处理（如：压缩、解密）。
    /// </summary>
    class BCommonDeal
    {
        #region -- Fileds --------------

        /// <summary> 压缩对象。</summary>
        ICompressor m_Compressor;
        /// <summary> 压缩对象。</summary>
        ICompressor Compressor
        {
            get
            {
                // The factory is called only while the field is still null; later reads return the
                // cached compressor.
                if (m_Compressor == null)
                {
                    this.m_Compressor = CompressorFactory.GetCompressor(BRIRITOR.Common.Compress.CompressorType.SharpZip);
                }
                return m_Compressor;
            }
        }

        #endregion

        #region ++ 压缩/解压字节流 ++ -----------------

        /// <summary>压缩字节流</summary>
        public byte[] CompressBody(byte[] myBody)
        {
            if (myBody == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "压缩字节流前,字节流不能为空!");
            // A null body is rejected above, so the compressor only ever receives an actual array,
            // which may still be empty.
            byte[] myBodyResult=Compressor.Compress(myBody);
            return myBodyResult;
        }

        /// <summary>解压字节流</summary>
        public byte[] DeCompressBody(byte[] myBody)
        {
            if (myBody == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "压缩字节流前,字节流不能为空!");
            byte[] myBodyResult = Compressor.DeCompress(myBody);
            return myBodyResult;
        }
        #endregion

        #region ++ 生成压缩文件Md5值 ++----------------
        /// <summary>
        /// Reads the whole file into memory, compresses it, and hashes the compressed bytes, so the
        /// result matches the MD5 of the compressed payload rather than the raw file.
        /// </summary>
        public string GetCompressMd5(string filePath) 
        {
            if (string.IsNullOrEmpty(filePath)) 
                throw new CenterException(ExceptionTypes.ArgumentNull, "获取压缩文件的MD5值时，源文件的路径不能为空!");
            //读取源文件
            byte[] mySrcFileBytes = File.ReadAllBytes(filePath);
            //压缩
            byte[] myCompressFileBytes = Compressor.Compress(mySrcFileBytes);
            //获取该压缩文件的MD5
            string myMd5String=Irreversible.GetMd5(myCompressFileBytes);
            return myMd5String;
        }
        #endregion
    }
}
