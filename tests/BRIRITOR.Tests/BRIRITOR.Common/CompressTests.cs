/*
 * Tests of the compressors from CompressorFactory over a temp tree made fresh for each test: src
 * holds a text file and a sub folder with a binary file, and Dispose deletes the whole root. They
 * cover a password-protected folder round trip, extraction limited to named files, a wrong
 * password, an empty source path, and a byte round trip for both GZip and SharpZip.
 */
using System;
using System.IO;
using BRIRITOR.Common.Compress;
using Xunit;

namespace BRIRITOR.Tests.P014
{
    public class CompressTests : IDisposable
    {
        private readonly string m_Root;

        public CompressTests()
        {
            m_Root = Path.Combine(Path.GetTempPath(), "p014_zip_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_Root, "src", "sub"));
            File.WriteAllText(Path.Combine(m_Root, "src", "a.txt"), "first file");
            // The bytes include 0 and 255, so the round trip checks non-text content too.
            File.WriteAllBytes(Path.Combine(m_Root, "src", "sub", "b.bak"), new byte[] { 1, 2, 3, 0, 255 });
        }

        public void Dispose()
        {
            Directory.Delete(m_Root, true);
        }

        [Fact]
        public void FolderCompressAndDecompressWithPassword()
        {
            ICompressor compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
            string zip = Path.Combine(m_Root, "backup.zip");
            string target = Path.Combine(m_Root, "out");
            compressor.FolderCompress(Path.Combine(m_Root, "src"), zip, "pw1");
            // The out folder is not created beforehand, so the asserts also show extraction makes
            // it and its sub folder.
            compressor.FolderDeCompress(zip, target, "pw1");

            Assert.Equal("first file", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, File.ReadAllBytes(Path.Combine(target, "sub", "b.bak")));
        }

        [Fact]
        public void ZipRulesAndErrors()
        {
            ICompressor compressor = CompressorFactory.GetCompressor(CompressorType.SharpZip);
            string zip = Path.Combine(m_Root, "backup.zip");
            compressor.FolderCompress(Path.Combine(m_Root, "src"), zip, "pw1");

            // Only the named files are taken out of the package.
            string only = Path.Combine(m_Root, "only");
            Directory.CreateDirectory(only);
            // Only b.bak comes out, and it lands directly in only rather than under only/sub, as
            // the assert on its path shows.
            compressor.FileDeCompress(zip, only, "pw1", ".bak");
            Assert.Equal(new[] { Path.Combine(only, "b.bak") }, Directory.GetFiles(only));

            // ThrowsAny, since any exception type from a wrong password passes.
            Assert.ThrowsAny<Exception>(() => compressor.FolderDeCompress(zip, Path.Combine(m_Root, "bad"), "wrong"));
            // An empty source path raises CompressException; this call uses the overload without a
            // password.
            Assert.Throws<CompressException>(() => compressor.FolderCompress("", zip));
        }

        [Fact]
        public void BytesRoundTripForEachCompressor()
        {
            byte[] data = new byte[5000];
            // Values cycle through 0 to 6, a pattern that compresses well below 5000 bytes for
            // both compressors.
            for (int i = 0; i < data.Length; i++) data[i] = (byte)(i % 7);
            foreach (CompressorType type in new[] { CompressorType.GZip, CompressorType.SharpZip })
            {
                ICompressor compressor = CompressorFactory.GetCompressor(type);
                byte[] packed = compressor.Compress(data);
                Assert.True(packed.Length < data.Length);
                Assert.Equal(data, compressor.DeCompress(packed));
            }
        }
    }
}
