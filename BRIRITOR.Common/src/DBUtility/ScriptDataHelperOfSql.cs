/*
 * Supplies the SQL Server client connection, command, adapter and command builder that
 * ScriptDataHelper builds its work on, and reports the database type as SqlServer. Unlike the OLE
 * DB variant, CreateConnection returns a new SqlConnection on each call. So every command run
 * outside a transaction gets its own connection, while a transaction keeps the one that
 * BeginUpdate opened. GetValue adds SqlDataReader to the result types the base class accepts and
 * returns that reader through a QueryReader of its own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace BRIRITOR.Common.DBUtility
{
    namespace Script
    {
        internal class ScriptDataHelperOfSql : ScriptDataHelper
        {
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ScriptDataHelperOfSql(string connectString)
            {
                // The string is only stored here; it is checked each time a connection is
                // requested.
                m_ConnectString = connectString;
            }

            private string m_ConnectString;

            public override DatabaseTypes DatabaseType
            {
                
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return DatabaseTypes.SqlServer; }
            }
            public override string ConnectionString
            {
                
                [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get { return m_ConnectString; }
            }
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected internal override DbConnection CreateConnection()
            {
                // An empty or null connection string is rejected at the moment a connection is
                // requested, not when the helper is constructed.
                if (string.IsNullOrEmpty(m_ConnectString)) throw new DbHelperException(ExceptionType.ArgumentNull, "ConnectString");
                // A new SqlConnection is created for each call, so callers own and dispose it.
                return new SqlConnection(m_ConnectString);
            }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected internal override DbCommand CreateDbCommand()
            {
                return new SqlCommand(); ;
            }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected internal override DbDataAdapter CreateDbDataAdapter(string selectCommand, DbConnection myConnection)
            {
                // An empty select text gives a bare adapter whose select command the caller sets;
                // otherwise the adapter is bound to the text and connection for SubUpdateTable.
                if (string.IsNullOrEmpty(selectCommand)) return new SqlDataAdapter();
                SqlConnection temp = myConnection as SqlConnection;
                return new SqlDataAdapter(selectCommand, temp);
            }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected internal override DbCommandBuilder CreateDbBuilder()
            {
                // The builder is linked to its adapter later, when SubUpdateTable assigns
                // DataAdapter.
                return new SqlCommandBuilder();
            }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Obsolete("该方法针对IDataReader泛型对象的支持存在不安全因素，请使用ExecuteDataReader方法来代替")]
            public override T GetValue<T>(string commandText,
                params object[] parameters)
            {
                T returnValue;
                returnValue = default(T);
                string typeName = typeof(T).Name;
                // The simple type name is compared, so only SqlDataReader takes this branch; every
                // other type goes to the base method.
                if (typeName == "SqlDataReader")
                {
                    returnValue = this.QueryReader(commandText, parameters) as T;
                }
                else
                {
                    returnValue = base.GetValue<T>(commandText, parameters);
                }
                return returnValue;
            }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            SqlDataReader QueryReader(string sqlText, params object[] cmdParamters)
            {
                // This QueryReader is separate from the base class's private one and differs only
                // in returning a SqlDataReader.
                if (string.IsNullOrEmpty(sqlText)) throw new DbHelperException(ExceptionType.ArgumentNull, "sqlText");

                SqlCommand cmd = null;
                try
                {
                    //定义一个SQL命令对象
                    cmd = this.CreateSqlCommand(m_MyTransaction, sqlText, cmdParamters) as SqlCommand;
                    // The cast fails only if CreateDbCommand returned something other than a
                    // SqlCommand.
                    if (cmd == null) throw new DbHelperException(ExceptionType.TypeLoadException, "cmdType");
                    //查询数据集，SqlDataReader不可以自动关闭连接。
                    SqlDataReader returnValue = cmd.ExecuteReader();
                    return returnValue;
                }
                catch (Exception ex)
                {
                    //报告异常
                    this.CancelUpdate();
                    throw ex;
                }
            }
        }
    }
}
