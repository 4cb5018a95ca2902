/*
 * Wraps one shared RC4 instance with a process-wide key to encrypt and decrypt strings. The key
 * starts as a built-in default, and InitSecurity can replace it for every later call. Text
 * encrypted before the change cannot be decrypted with these methods afterwards unless the keys
 * match. GetEncryptValue and GetDecryptValue derive a separate key from a prefix joined to the
 * current key.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.Security;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Model;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 数据安全操作
    /// </summary>
    public static class DataSecurity
    {
        /// <summary>
        /// Rc4加解密类实例(默认,非加密狗)
        /// </summary>
        private static RC4 m_Rc4Manage = new RC4();
        /// <summary>
        /// 密钥(默认,非加密狗)
        /// </summary>
        private static string m_Rc4Password = "CysaRel";        
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Rc4Encrypt(string msg)
        {
            return m_Rc4Manage.Encrypt(msg, m_Rc4Password);
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Rc4Decrypt(string msg)
        {
            return m_Rc4Manage.Decrypt(msg, m_Rc4Password);
        }
        /// <summary>
        /// 获取默认加密字符串
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEncryptValue(string msg, string prefix)
        {
            // Example: prefix "User" gives the key "User_" followed by the current key. The same
            // prefix must be used to decrypt.
            string strPassword = string.Format("{0}_{1}", prefix, m_Rc4Password);
            return m_Rc4Manage.Encrypt(msg, strPassword);
        }
        /// <summary>
        /// 获取默认解密字符串
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDecryptValue(string msg, string prefix)
        {
            string strPassword = string.Format("{0}_{1}", prefix, m_Rc4Password);
            return m_Rc4Manage.Decrypt(msg, strPassword);
        }
        /// <summary>
        /// 初始化安全信息(加密狗)
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitSecurity(MSecurity model)
        {
            // A null model keeps the current key.
            if (model == null)
            {
                return;
            }
            // The model's value is assigned as given, with no check for null or empty.
            m_Rc4Password = model.Rc4Password;
        }
    }
}
