/*
 * ASCIIEncoding subclass whose GetBytes(string) and GetString(byte[]) forward to the wrapped
 * encoding, so code that expects ASCIIEncoding converts text with another charset, while its other
 * overloads keep ASCII behaviour.
 */
using System.Text;
using System.Security.Cryptography;

namespace BRIRITOR.Common.Compress
{
    class FakeAsciiEncoding : ASCIIEncoding
    {
        private readonly Encoding m_Encoding;

        public FakeAsciiEncoding(Encoding encoding)
        {
            m_Encoding = encoding;
        }

        public override byte[] GetBytes(string msg)
        {
            return m_Encoding.GetBytes(msg);
        }

        public override string GetString(byte[] bytes)
        {
            return m_Encoding.GetString(bytes);
        }
    }
}
