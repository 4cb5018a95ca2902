namespace BRIRITOR.Common.Compress
{
    /// <summary>
    /// 压缩器。
    /// </summary>
    public interface ICompressor
    {
        byte[] Compress(byte[] bytData);
        byte[] DeCompress(byte[] bytInput);
        /// <summary>
        /// 从压缩包中解压指定的文件到目标目录。
        /// </summary>
        void FileDeCompress(string zipFilePath, string targetDirectroy, string password = "", params string[] fileName);
        /// <summary>
        /// 把目录压缩为压缩包。
        /// </summary>
        void FolderCompress(string sourceDirectory, string zipFilePath, string password = "");
        /// <summary>
        /// 把压缩包解压到目录。
        /// </summary>
        void FolderDeCompress(string zipFilePath, string targetDirectroy, string password = "");
    }

    /// <summary>
    /// 压缩器类型。
    /// </summary>
    public enum CompressorType
    {
        /// <summary>
        /// GZip 数据流。
        /// </summary>
        GZip,
        /// <summary>
        /// SharpZipLib：数据以 Deflater 压缩，目录以 zip 压缩包压缩。
        /// </summary>
        SharpZip
    }

    /// <summary>
    /// 压缩器工厂。
    /// </summary>
    public static class CompressorFactory
    {
        public static ICompressor GetCompressor(CompressorType type)
        {
            switch (type)
            {
                case CompressorType.GZip:
                    return new GZipCompressor();
                default:
                    return new SharpZipCompressor();
            }
        }
    }
}
