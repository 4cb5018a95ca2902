using System;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 登录帐号信息
    /// </summary>
    [Serializable]
    public class MLoginAccount
    {
        /// <summary>
        /// 帐户名
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// 帐户密码
        /// </summary>
        public string AccountPassword { get; set; }
        /// <summary>
        /// 省云服务帐户
        /// </summary>
        public bool IsCloud { get; set; }
        /// <summary>
        /// 是否记住服务器帐户和密码
        /// </summary>
        public bool IsRemember { get; set; }
        /// <summary>
        /// 是否记录账户信息
        /// </summary>
        public bool IsRemAccount { get; set; }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool IsAutoLogin { get; set; }
        /// <summary>
        /// 服务器
        /// </summary>
        internal string SubjectName { get; set; }
    }
}
