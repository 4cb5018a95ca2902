using System;
using BRIRITOR.Common.Security;

namespace BRIRITOR.NetLibrary.Center2.Model {
    /// <summary>
    /// 公共身份认证信息
    /// </summary>
    public class MCommAuth {

        /// <summary>
        /// 构造 
        /// </summary>
        public MCommAuth() {
            Sender = "";
            SourceType = "";
            // SendTime is fixed once, when the object is built, so repeated GetTicket calls on one
            // instance hash the same time until it is reassigned.
            SendTime = DateTime.Now;
            ReportVersion = "1.0";
        }

        #region 字段与属性成员

        /// <summary>
        /// 数据请求提供方
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// 行政区代码
        /// </summary>
        public string SourceType { get; set; }

        /// <summary>
        /// 网间业务类型
        /// </summary>
        public string RequestType { get; set; }

        /// <summary>
        /// 企业业务 ID
        /// </summary>
        public string EntBizId { get; set; }

        /// <summary>
        /// 账户ID
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 发送时间
        /// </summary>
        internal DateTime SendTime { get; set; }

        /// <summary>
        /// 上报报文版本号
        /// </summary>
        internal string ReportVersion { get; set; } 

        #endregion

        #region 内部方法

        /// <summary>
        /// 根据当前信息，生成身份验证码
        /// </summary>
        /// <returns>返回“账户ID :身份验证码", 身份验证码 = md5(md5(密码) + 平台编码 + 请求类型 + 发送时间), 如 12345:AEA888AE8189ED4A01AF314DC04BF094</returns>
        internal string GetTicket() {
            // A null or empty password is rejected with code F101 before any hashing.
            if (string.IsNullOrEmpty(Password)) throw new CenterException("F101", "账户密码不合格");

            string pwmd5 = Irreversible.GetMd5(Password);
            // The parts are joined with no separators in this exact order. The time is 14 digits
            // of local time, to the second. A null Sender or RequestType adds nothing.
            string check = string.Format("{0}{1}{2}{3}", pwmd5, Sender, RequestType, SendTime.ToString("yyyyMMddHHmmss"));
            // Only the outer digest is upper-cased. The inner one goes in exactly as GetMd5
            // returns it.
            string checkmd5 = Irreversible.GetMd5(check).ToUpper();
            // AccountName is not checked, so a null name yields ":" followed by the digest.
            string result = string.Format("{0}:{1}", AccountName, checkmd5);

            return result;
        }

        #endregion

    }
}
