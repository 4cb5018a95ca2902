/*
 * MySQL implementation of ScriptDataHelper. It supplies MySqlConnector connection, command,
 * adapter and command-builder objects to the base class and holds only the connection string given
 * to the constructor. Each call returns a new object, so the caller owns whatever it receives.
 */
using System.Data.Common;
using MySqlConnector;

namespace BRIRITOR.Common.DBUtility
{
    namespace Script
    {
        /// <summary>
        /// MySQL/MariaDB 的脚本数据库访问助手（MySqlConnector）。
        /// </summary>
        internal class ScriptDataHelperOfMySql : ScriptDataHelper
        {
            public ScriptDataHelperOfMySql(string connectString)
            {
                m_ConnectString = connectString;
            }

            private string m_ConnectString;

            public override DatabaseTypes DatabaseType
            {
                get { return DatabaseTypes.MySQL; }
            }
            public override string ConnectionString
            {
                get { return m_ConnectString; }
            }
            protected internal override DbConnection CreateConnection()
            {
                // An empty or null connection string fails here, on first use, not in the
                // constructor.
                if (string.IsNullOrEmpty(m_ConnectString)) throw new DbHelperException(ExceptionType.ArgumentNull, "ConnectString");
                // A new MySqlConnection is created for each call, as in ScriptDataHelperOfSql.
                return new MySqlConnection(m_ConnectString);
            }
            protected internal override DbCommand CreateDbCommand()
            {
                return new MySqlCommand();
            }
            protected internal override DbDataAdapter CreateDbDataAdapter(string selectCommand, DbConnection myConnection)
            {
                // Without select text the adapter is bare, and the caller must set its commands
                // itself.
                if (string.IsNullOrEmpty(selectCommand)) return new MySqlDataAdapter();
                // myConnection is cast with as, so a connection that is not a MySqlConnection
                // reaches the adapter as null.
                return new MySqlDataAdapter(selectCommand, myConnection as MySqlConnection);
            }
            protected internal override DbCommandBuilder CreateDbBuilder()
            {
                return new MySqlCommandBuilder();
            }
        }
    }
}
