using System;

namespace BRIRITOR.CysaRel.Check
{
    /// <summary>
    /// 客户端连接参数
    /// </summary>
    [Serializable]	    
    public sealed class MClientConnect
    {
        /// <summary>
        /// 数据库类型
        /// </summary>
	    private BRIRITOR.Common.DBUtility.DatabaseTypes dbType;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
	    private string dbConnectString;

        /// <summary>
        /// 是否为服务端校验(默认为false)
        /// </summary>
	    private bool isServer;

        /// <summary>
        /// 数据库类型
        /// </summary>
        public BRIRITOR.Common.DBUtility.DatabaseTypes DbType
        {
            // Plain pass-through accessor; an unset value is the default of DatabaseTypes.
            get { return dbType; }
            set { dbType = value; }
        }
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string DbConnectString
        {
            // No check is made here, so the string may be null or empty until a caller sets it.
            get { return dbConnectString; }
            set { dbConnectString = value; }
        }
        /// <summary>
        /// 是否为服务端校验(默认为false)
        /// </summary>
        public bool IsServer
        {
            // Unset, this stays false, so callers get client-side checking by default.
            get { return isServer; }
            set { isServer = value; }
        }
        /// <summary>
        /// 数据库实例名(SqlServer)
        /// </summary>
        public string DbPath { get; set; }
    }
}
