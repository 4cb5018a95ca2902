namespace BRIRITOR.CysaRel.LocalConfig
{
    using System.IO;

    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.CysaRel.Properties;

    /// <summary>
    /// 数据库配置信息
    /// </summary>
    public sealed class MAppConnection
    {
        /// <summary>
        /// 系统当前运行的绝对路径(物理)
        /// <example>E:\Program Files\RJSoftware\程序名称\</example>
        /// </summary>
        private string m_RunDirectory;
        /// <summary>
        /// 注册表中登记的 节点 名 的 后缀
        /// </summary>
        private string m_RegisterNodeName;
        /// <summary>
        /// 系统当前运行 的配置文件的 绝对路径
        /// </summary>
        private string m_ConfigFileName;
        /// <summary>
        /// 系统当前运行所需的 数据库来源目录 ---- 附加的数据库相对目录
        /// <example> Data/database/</example>
        /// </summary>
        private string m_DatabaseDirectoryName;
        /// <summary>
        /// 系统运行所需的 数据库来源目录
        /// <example>  E:\Program Files\RJSoftware\程序名称\Data/database/</example>
        /// </summary>
        private string m_DatabaseDirectory;

        /// <summary>
        /// 系统当前运行的绝对路径 (物理)
        /// </summary>
        public string RunDirectory
        {
            // Every required getter throws while its value is unset, so a missing setting fails on
            // first read and never yields an empty path.
            get 
            {
                if (string.IsNullOrEmpty(m_RunDirectory))
                {
                    throw new CysaRelException(Resources.H_018, Resources.H_022);
                }
                return m_RunDirectory;
            }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new CysaRelException(ExceptionType.WrongOperate, Resources.H_022);
                }
                // Normalises to forward slashes with one trailing slash, e.g. "E:\App" becomes
                // "E:/App/". This lets DatabaseDirectory append a name directly.
                m_RunDirectory = value.Replace(@"\", @"/");
                if (!m_RunDirectory.EndsWith(@"/"))
                {
                    m_RunDirectory += @"/";
                }
            }
        }
        /// <summary>
        /// 系统当前运行的配置文件名称 (仅仅的是 配置文件的名称 如果需要绝对路径 需要通过 <see cref="RunDirectory"/> 拼接)
        /// </summary>
        public string ConfigFileName
        {
            get
            {
                if (string.IsNullOrEmpty(m_ConfigFileName))
                {
                    throw new CysaRelException(Resources.H_018, Resources.H_019);
                }
                return m_ConfigFileName;
            }
            set
            {
                // The ".config" suffix check is case-sensitive, so "app.CONFIG" is rejected.
                if (string.IsNullOrEmpty(value) || !value.EndsWith(".config"))
                {
                    throw new CysaRelException(Resources.H_024, ExceptionType.InvalidArgument);
                }
                m_ConfigFileName = value;
            }
        }

        /// <summary>
        /// 标识此应用程序是否属 服务器程序应用（如果是服务端请设置为 true 否则为 false）
        /// </summary>
        public bool IsServer { get; set; }

        /// <summary>
        /// 注册表中登记的 节点 名 的 后缀 （不包含 SOFTWARE/RJCysaRel/ 部分）
        /// </summary>
        public string RegisterNodeName
        {
            get
            {
                if (string.IsNullOrEmpty(m_RegisterNodeName))
                {
                    throw new CysaRelException(Resources.H_018, Resources.H_021);
                }
                return m_RegisterNodeName;
            }
            // Empty values are accepted here and only rejected when read.
            set { m_RegisterNodeName = value; }
        }

        /// <summary>
        /// 系统当前运行 所有 附加数据库 的 统一目录名(在系统运行目录下) 例如： 取名为 Data 目录下必须有两个子目录 Backup 、 database
        /// </summary>
        public string DatabaseDirectoryName
        {
            get 
            {
                if (string.IsNullOrEmpty(m_DatabaseDirectoryName))
                {
                    throw new CysaRelException(Resources.H_018, Resources.H_020);
                }
                return m_DatabaseDirectoryName;
            }
            set { m_DatabaseDirectoryName = value; }
        }

        /// <summary>
        /// 系统当前运行 所有 附加数据库 的 统一 绝对目录名
        /// </summary>
        internal string DatabaseDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(m_DatabaseDirectory))
                {
                    // The path is built once and cached. Later changes to RunDirectory or
                    // DatabaseDirectoryName do not change it. "E:/App/" and "Data" give
                    // "E:/App/Data", with no trailing slash.
                    m_DatabaseDirectory = this.RunDirectory + this.DatabaseDirectoryName;
                }
                // Existence is checked on every read, so deleting the folder makes later reads
                // throw even after the path is cached.
                if (!Directory.Exists(m_DatabaseDirectory))
                {
                    throw new CysaRelException(Resources.H_025, ExceptionType.NullReference);
                }
                return m_DatabaseDirectory;
            }
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DatabaseTypes DatabaseType { get; set; }
        
        /// <summary>
        /// 数据库名称(附加到数据库文件名称)
        /// </summary>
        public string DatabaseName { get; set; }
        
        /// <summary>
        /// 是否使用 Windows Auth 验证登陆
        /// </summary>
        public bool IsWindowsAuth { get; set; }
        
        /// <summary>
        /// Sql Server 服务器 地址
        /// </summary>
        public string SqlServerAddress { get; set; }
        
        /// <summary>
        /// 认证的 用户名
        /// </summary>
        public string AuthUserName { get; set; }
        
        /// <summary>
        /// 认证的用户密码
        /// </summary>
        public string AuthPassword { get; set; }
    }
}
