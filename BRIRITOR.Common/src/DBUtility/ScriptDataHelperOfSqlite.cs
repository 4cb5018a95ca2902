/*
 * SQLite implementation of ScriptDataHelper, built on Mono.Data.Sqlite. Commands, adapters and
 * builders are new on each call, but the connection is created once and shared. Every
 * CreateConnection call on one instance returns the same SqliteConnection.
 */
using System.Data.Common;
using Mono.Data.Sqlite;

namespace BRIRITOR.Common.DBUtility
{
    namespace Script
    {
        /// <summary>
        /// SQLite 的脚本数据库访问助手（Mono.Data.Sqlite）。
        /// </summary>
        internal class ScriptDataHelperOfSqlite : ScriptDataHelper
        {
            public ScriptDataHelperOfSqlite(string connectString)
            {
                m_ConnectString = connectString;
            }

            private string m_ConnectString;
            private SqliteConnection m_SqliteConnection;

            public override DatabaseTypes DatabaseType
            {
                get { return DatabaseTypes.SQLite; }
            }
            public override string ConnectionString
            {
                get { return m_ConnectString; }
            }
            protected internal override DbConnection CreateConnection()
            {
                if (string.IsNullOrEmpty(m_ConnectString)) throw new DbHelperException(ExceptionType.ArgumentNull, "ConnectString");
                // Created on the first call and reused afterwards, so closing or disposing it
                // affects every later caller of this instance.
                if (m_SqliteConnection == null) m_SqliteConnection = new SqliteConnection(m_ConnectString);
                return m_SqliteConnection;
            }
            protected internal override DbCommand CreateDbCommand()
            {
                return new SqliteCommand();
            }
            protected internal override DbDataAdapter CreateDbDataAdapter(string selectCommand, DbConnection myConnection)
            {
                // A null or empty select gives a bare adapter.
                if (string.IsNullOrEmpty(selectCommand)) return new SqliteDataAdapter();
                // A connection of another provider type is cast to null by as.
                return new SqliteDataAdapter(selectCommand, myConnection as SqliteConnection);
            }
            protected internal override DbCommandBuilder CreateDbBuilder()
            {
                return new SqliteCommandBuilder();
            }
        }
    }
}
