/*
 * Startup-page cache that adds a server validation code and database options to the login account
 * settings. It is serializable except for its two reference fields marked NonSerialized. After
 * deserialization those fields are null: LoginManager builds a new object on its next read, while
 * LocalUser stays null until a caller sets it.
 */
using System;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 系统登录启动页所需要的一些关键信息
    /// </summary>
    [Serializable]
    public sealed class MStartCache : MLoginAccount
    {
        /// <summary>
        /// 登录管理对象
        /// </summary>
        [NonSerialized]
        private BLoginManage m_LoginManager;
        /// <summary>
        /// 登录管理对象
        /// </summary>
        internal BLoginManage LoginManager
        {
            get
            {
                // The first read, or the first read after deserialization or after being set to
                // null, creates a new BLoginManage and keeps it for later reads.
                if (m_LoginManager == null)
                    m_LoginManager = new BLoginManage();
                return m_LoginManager;
            }
            set
            {
                m_LoginManager = value;
            }
        }

        [NonSerialized]
        private AuthInfo.MUserDefine m_LocalUser;
        /// <summary>
        /// 本地用户定义
        /// </summary>
        public AuthInfo.MUserDefine LocalUser
        {
            get
            {
                return m_LocalUser;
            }
            set
            {
                m_LocalUser = value;
            }
        }
       
        /// <summary>
        /// 服务器校验的认证码
        /// </summary>
        public string ValidateText { get; set; }
        /// <summary>
        /// 使用数据库配置文件
        /// </summary>
        public bool IsUseDBConfig { get; set; }
        /// <summary>
        /// 数据库类型
        /// </summary>
        public int DBType { get; set; }
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string DBConnection { get; set; }
        /// <summary>
        /// 是否启动数据库服务器
        /// </summary>
        public bool IsServer { get; set; }
        /// <summary>
        /// 是否拷贝用户库文件
        /// </summary>
        public bool IsCopyUserDB { get; set; }
    }
}
