/*
 * Computes MD5 digests as 32 lowercase hex characters. The text overload encodes as UTF-8 and
 * treats null as empty. The array overload covers the whole array. Both pass into the range
 * overload, which does the hashing.
 */
using System.Security.Cryptography;
using System.Text;

namespace BRIRITOR.Common.Security
{
    /// <summary>
    /// 不可逆加密（摘要）。
    /// </summary>
    public static class Irreversible
    {
        /// <summary>
        /// 文本（UTF-8）的MD5，32位小写十六进制。
        /// </summary>
        public static string GetMd5(string text)
        {
            return GetMd5(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>
        /// 数据的MD5，32位小写十六进制。
        /// </summary>
        public static string GetMd5(byte[] data)
        {
            return GetMd5(data, 0, data.Length);
        }

        /// <summary>
        /// 数据中一段的MD5，32位小写十六进制。
        /// </summary>
        public static string GetMd5(byte[] data, int offset, int count)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(data, offset, count);
                StringBuilder result = new StringBuilder(32);
                // Each of the 16 hash bytes becomes two lowercase hex digits, for example 10
                // becomes "0a", for 32 characters in all.
                foreach (byte item in hash) result.Append(item.ToString("x2"));
                return result.ToString();
            }
        }
    }
}
