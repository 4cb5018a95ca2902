/*
 * Contract for one database's access helper. It exposes the type, connection string and current
 * connection, and runs commands, data readers, procedures, scalar queries and table queries with
 * parameter values. It offers two transaction styles: a delegate run through ExecuteInTransaction,
 * or BeginUpdate followed by EndUpdate or CancelUpdate.
 */
using System.Data;
using System.Data.Common;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 数据库访问助手。
    /// </summary>
    public interface IDataHelper
    {
        /// <summary>
        /// 数据库类型。
        /// </summary>
        DatabaseTypes DatabaseType { get; }
        /// <summary>
        /// 连接字符串。
        /// </summary>
        string ConnectionString { get; }
        /// <summary>
        /// 当前连接对象。
        /// </summary>
        DbConnection Connection { get; }

        void ExecuteInTransaction(DataExecuteEventHandler myExecuteMethod);
        void BeginUpdate();
        void EndUpdate();
        void CancelUpdate();

        void AddObject(object sender);
        int ExecuteCommand(string commandText, params object[] parameters);
        void ExecuteDataReader(ReadDataReaderEventHandle myReadEvent, string commandText, params object[] parameters);
        void RunProcedure(string processName, params object[] parameters);
        DataTable GetDataTable(string commandText, params object[] parameters);
        object GetObject(string commandText, params object[] parameters);

        void TestConnected();
        void CloseConnect();
    }
}
