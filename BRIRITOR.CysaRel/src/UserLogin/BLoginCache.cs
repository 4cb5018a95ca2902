/*
 * Records login accounts in the local configuration database and writes or reads a per-application
 * XML cache file of the login record. SetLoginCache blanks the password only while serializing and
 * restores it in a finally block, so the caller's model is unchanged even if writing fails. Both
 * file methods use the same serializer, which skips properties without a public setter, and name
 * the file from the cache root plus the app type.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace BRIRITOR.CysaRel.UserLogin
{
    /// <summary>
    /// 登录账号缓存：本地配置库中的登录记录，以及供同机客户端读取的登录缓存文件(不含口令)
    /// </summary>
    internal class BLoginCache
    {
        /// <summary>
        /// 保存登录账号
        /// </summary>
        public void UpdateLoginUser(MLoginCache model)
        {
            // Count and timestamp change on the caller's model before saving, so the caller sees
            // the new values; each call adds one.
            model.LoginCount += 1;
            model.LastedDate = DateTime.Now;
            DataAccess.LocalConfigHelper.UpdateModel(model);
        }

        /// <summary>
        /// 删除登录账号
        /// </summary>
        public void DeleteLoginUser(MLoginCache model)
        {
            DataAccess.LocalConfigHelper.DeleteModel(model);
        }

        /// <summary>
        /// 写入客户端登录缓存
        /// </summary>
        public void SetLoginCache(MLoginCache model)
        {
            string password = model.AccountPassword;
            model.AccountPassword = string.Empty;
            try
            {
                // File.Create overwrites any earlier cache; a null SoftwareDefine gives a null app
                // type, which concatenates as empty, naming the file just ".login".
                using (Stream stream = File.Create(GetCacheFile(FrameRunConfig.SoftwareDefine?.AppType)))
                {
                    CreateSerializer().Serialize(stream, model);
                }
            }
            finally
            {
                // Restored even when creating or serializing throws.
                model.AccountPassword = password;
            }
        }

        /// <summary>
        /// 读取客户端登录缓存
        /// </summary>
        public MLoginCache ReadLoginCache(string appType)
        {
            string fileName = GetCacheFile(appType);
            // A missing file yields null rather than an exception; a malformed file still throws
            // from Deserialize.
            if (!File.Exists(fileName))
            {
                return null;
            }
            using (Stream stream = File.OpenRead(fileName))
            {
                return (MLoginCache)CreateSerializer().Deserialize(stream);
            }
        }

        /// <summary>
        /// 设置方法非公开的属性(登录次数、最近登录时间等，只在本地配置库中记录)不写入缓存文件：XmlSerializer 不能写入它们
        /// </summary>
        private static XmlSerializer CreateSerializer()
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            foreach (System.Reflection.PropertyInfo property in typeof(MLoginCache).GetProperties())
            {
                // GetSetMethod() without arguments returns only a public setter, so properties
                // whose setter is private or missing are marked ignored.
                if (property.GetSetMethod() == null) overrides.Add(property.DeclaringType, property.Name, new XmlAttributes { XmlIgnore = true });
            }
            return new XmlSerializer(typeof(MLoginCache), overrides);
        }

        private static string GetCacheFile(string appType)
        {
            // Plain concatenation: the root needs a trailing separator, e.g. root C:\Cache\ and
            // app type Biz give C:\Cache\Biz.login.
            return FrameRunConfig.CacheRootDirecory + appType + ".login";
        }
    }
}
