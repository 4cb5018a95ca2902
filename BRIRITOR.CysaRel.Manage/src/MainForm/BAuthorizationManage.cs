/*
 * Derives short authorization codes and passwords by hashing formatted strings with
 * Irreversible.GetMd5 and keeping a fixed slice of the result. A code comes from the application
 * type, the current time and the server id. A password comes from a code and the current time.
 * Validation builds a password from the given code and compares it with the one supplied.
 */
using System;
using BRIRITOR.CysaRel.Manage.UserLogin;
using BRIRITOR.Common.Security;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 程序授权管理类
    /// </summary>
    public sealed class BAuthorizationManage
    {
        #region Method

        /// <summary>
        /// 建立授权码
        /// </summary>
        public string CreateAuthCode()
        {
            // DateTime.Now is formatted with the current culture's default format, so the text
            // depends on machine settings.
            string szTemplate = string.Format                                    
                (
                   @"{0}&{1}&{2}",
                    FrameRunConfig.SoftwareDefine.AppType, 
                    DateTime.Now, 
                    FrameRunConfig.SoftwareDefine.ServerId
                );
            string szMd5 = Irreversible.GetMd5(szTemplate);
            // Keeps 12 characters starting at index 8, for example characters 8 to 19 of a
            // 32-character digest; a digest shorter than 20 characters makes Substring throw.
            string szResult = szMd5.Substring(8, 12);
            return szResult;
        }
        /// <summary>
        /// 建立授权密码
        /// </summary>
        public string CreateAuthPassword(string myAuthCode)
        {
            string szTemplate = string.Format(@"授权码：{0};时间：{1}", myAuthCode, DateTime.Now);
            string szMd5 = Irreversible.GetMd5(szTemplate);
            // Keeps 8 characters starting at index 8.
            string szResult = szMd5.Substring(8, 8);

            return szResult;
        }
        /// <summary>
        /// 验证授权密码
        /// </summary>
        public bool ValidateAuthPassword(string myAuthCode, string myPassword)
        {
            string szPassword = CreateAuthPassword(myAuthCode);
            if (szPassword != myPassword)
                return false;
            return true;
        }

        #endregion     
    }
}
