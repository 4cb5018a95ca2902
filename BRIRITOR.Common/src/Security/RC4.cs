/*
 * Symmetric RC4 over text. Encrypt encodes the plaintext with DefaultEncoding, XORs it with the
 * keystream and returns Base64. Decrypt undoes the Base64, applies the same Transform and decodes
 * the text. Transform rebuilds the 256-byte state from the password on every call, so one password
 * always gives the same keystream, and applying it twice returns the input. DefaultEncoding must
 * match on both sides, because it encodes both the key and the text.
 */
using System;
using System.Text;

namespace BRIRITOR.Common.Security
{
    /// <summary>
    /// RC4 对称加密：明文按 DefaultEncoding 编码，密文为 Base64 文本。
    /// </summary>
    public class RC4 : ICryptography
    {
        public RC4()
        {
            DefaultEncoding = Encoding.UTF8;
        }

        public Encoding DefaultEncoding { get; set; }

        public string Encrypt(string data, string password)
        {
            if (data == null) throw new DataSecurityException(ExceptionType.ArgumentNull, new ArgumentNullException("data"));
            byte[] result = Transform(DefaultEncoding.GetBytes(data), password);
            return Convert.ToBase64String(result);
        }

        public string Decrypt(string data, string password)
        {
            if (data == null) throw new DataSecurityException(ExceptionType.ArgumentNull, new ArgumentNullException("data"));
            byte[] result = Transform(Convert.FromBase64String(data), password);
            return DefaultEncoding.GetString(result);
        }

        private byte[] Transform(byte[] data, string password)
        {
            // Checked before the loops because key.Length is a divisor below. An empty key would
            // throw DivideByZeroException.
            if (string.IsNullOrEmpty(password)) throw new DataSecurityException(ExceptionType.ArgumentNull, new ArgumentNullException("password"));
            byte[] key = DefaultEncoding.GetBytes(password);
            byte[] box = new byte[256];
            for (int i = 0; i < 256; i++) box[i] = (byte)i;
            // Key scheduling swaps each position with one picked by a running sum of state bytes
            // and key bytes, used in a cycle. For example, a 3-byte key uses key[0], key[1],
            // key[2], key[0] and so on.
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + box[i] + key[i % key.Length]) & 0xFF;
                byte temp = box[i]; box[i] = box[j]; box[j] = temp;
            }
            byte[] result = new byte[data.Length];
            // The output is exactly as long as the input. Each byte is XORed with a keystream byte
            // taken after one more swap.
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + box[i]) & 0xFF;
                byte temp = box[i]; box[i] = box[j]; box[j] = temp;
                result[n] = (byte)(data[n] ^ box[(box[i] + box[j]) & 0xFF]);
            }
            return result;
        }
    }
}
