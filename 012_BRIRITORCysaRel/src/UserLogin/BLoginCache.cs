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
                using (Stream stream = File.Create(GetCacheFile(FrameRunConfig.SoftwareDefine?.AppType)))
                {
                    new XmlSerializer(typeof(MLoginCache)).Serialize(stream, model);
                }
            }
            finally
            {
                model.AccountPassword = password;
            }
        }

        /// <summary>
        /// 读取客户端登录缓存
        /// </summary>
        public MLoginCache ReadLoginCache(string appType)
        {
            string fileName = GetCacheFile(appType);
            if (!File.Exists(fileName))
            {
                return null;
            }
            using (Stream stream = File.OpenRead(fileName))
            {
                return (MLoginCache)new XmlSerializer(typeof(MLoginCache)).Deserialize(stream);
            }
        }

        private static string GetCacheFile(string appType)
        {
            return FrameRunConfig.CacheRootDirecory + appType + ".login";
        }
    }
}
