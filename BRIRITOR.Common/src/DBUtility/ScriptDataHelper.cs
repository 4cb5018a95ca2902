/*
 * Runs SQL text, stored procedures and DataTable updates against a database through provider
 * objects that subclasses create, and can group this work into one transaction. Every command is
 * built by CreateSqlCommand: outside a transaction it asks CreateConnection for a connection and
 * stores it in m_MyConnection, and inside one it reuses the connection BeginUpdate opened. The
 * fields m_MyConnection and m_MyTransaction are shared by all methods. Each operation ends with
 * AutoCloseConnection, which closes the connection only while no transaction is pending, and a
 * failing operation calls CancelUpdate, which rolls back and clears any pending transaction before
 * the exception is rethrown. A batch runs as BeginUpdate, any number of calls, then EndUpdate or
 * CancelUpdate, or all at once through ExecuteInTransaction. AddObject, ExecuteCommand,
 * ExecuteDataReader, RunProcedure, GetDataTable and GetObject hold m_LockObject while they run,
 * and the transaction methods do not.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using BRIRITOR.Common.DBUtility.Script;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>  
    /// 脚本数据库访问助手类。
    /// </summary>
    internal abstract class ScriptDataHelper : IDataHelper
    {
        #region 字段

        /// <summary>
        /// 事务对象
        /// </summary>
        protected DbTransaction m_MyTransaction = null;
        /// <summary>
        /// Connection对象
        /// </summary>
        DbConnection m_MyConnection;
        /// <summary>
        /// 锁对象
        /// </summary>
        private object m_LockObject;

        #endregion

        #region 属性

        /// <summary>
        /// Connection对象
        /// </summary>
        /// <value>Connection对象。</value>
        public DbConnection Connection
        {
            // Returns whichever connection the last operation stored. It is null before any
            // operation has run, and it is usually closed after an operation that ran outside a
            // transaction.
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_MyConnection;
            }
        }
        /// <summary>
        /// 获取数据库类型
        /// </summary>
        public abstract DatabaseTypes DatabaseType { get; }
        /// <summary>
        /// 数据库链接字符串
        /// </summary>
        public abstract string ConnectionString { get; }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化脚本数据库访问助手类的新实例。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected ScriptDataHelper()
        {
            // The lock object belongs to this instance, so the locking methods serialize calls
            // made on one helper but not calls spread across separate helpers.
            m_LockObject = new object();
        }

        #endregion

        #region 内部成员函数：实现
        #region 对象抽象
        /// <summary>
        /// 创建连接对象
        /// </summary>
        /// <returns>返回创建的连接对象。</returns>
        protected internal abstract DbConnection CreateConnection();
        /// <summary>
        /// 创建数据离线访问对象
        /// </summary>
        /// <param name="selectCommand">默认的选择Connection字符串。</param>
        /// <param name="myConnection">Connection对象</param>
        /// <returns>返回创建后的离线数据访问对象。</returns>
        protected internal abstract DbDataAdapter CreateDbDataAdapter(string selectCommand, DbConnection myConnection);
        /// <summary>
        /// 创建数据库的SQL命令对象
        /// </summary>
        /// <returns>返回创建后的SQL命令对象。</returns>
        protected internal abstract DbCommand CreateDbCommand();
        /// <summary>
        /// 创建参数推断助手对象
        /// </summary>
        /// <returns>返回创建后的参数推断助手对象。</returns>
        protected internal abstract DbCommandBuilder CreateDbBuilder();
        #endregion

        #region 实现子函数
        #region 执行、调用类型

        /// <summary>
        /// 批量执行一组命令参数集，由数据事务控制
        /// </summary>
        /// <param name="myExecuteMethod">数据执行代理方法</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExecuteInTransaction(DataExecuteEventHandler myExecuteMethod)
        {
            // A null delegate is ignored, and no transaction is opened for it.
            if (myExecuteMethod == null)
                return;
            try
            {
                // The delegate receives this helper, so each call it makes reads m_MyTransaction
                // and runs on the connection that BeginUpdate opened.
                BeginUpdate();
                myExecuteMethod(this);
                // EndUpdate is reached only when the delegate returns normally; it commits the
                // batch and then closes the connection.
                EndUpdate();
            }
            catch (Exception ex)
            {
                // If the failure came from one of this class's commands, that command has already
                // rolled back and cleared the transaction, so this call finds the field null and
                // only clears it. A failure thrown by the delegate's own code is rolled back here.
                this.CancelUpdate();
                throw ex;
            }
        }
        /// <summary>
        /// 打开数据库事务
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BeginUpdate()
        {
            // While the transaction is set, CreateSqlCommand and SubUpdateTable take m_MyConnection
            // instead of calling CreateConnection, so every command of the batch runs on the
            // connection opened here and joins the transaction.
            m_MyConnection = this.CreateConnection();
            // CreateConnection may hand back a connection that is already open, because the OLE DB
            // subclass returns one cached object. Open is therefore called only when the
            // connection is not open.
            if (m_MyConnection.State != ConnectionState.Open)
                m_MyConnection.Open();
            // From here until EndUpdate or CancelUpdate, AutoCloseConnection leaves the connection
            // open, because m_MyTransaction is not null.
            m_MyTransaction = m_MyConnection.BeginTransaction();
        }
        /// <summary>
        /// 提交一个批量执行命令结果。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EndUpdate()
        {
            // With no pending transaction there is nothing to commit, and the connection is left
            // untouched.
            if (m_MyTransaction == null)
                return;
            m_MyTransaction.Commit();
            m_MyTransaction.Dispose();
            // The field is cleared before AutoCloseConnection is called, because that method
            // closes the connection only when no transaction is set.
            m_MyTransaction = null;
            this.AutoCloseConnection();
        }
        /// <summary>
        /// 回滚一个批量执行命令结果。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelUpdate()
        {
            // A transaction whose Connection is null has already been completed or rolled back
            // elsewhere, for example by SQL Server when a command chosen as a deadlock victim ended
            // it, so only the field is cleared and the connection stays as it is.
            if (m_MyTransaction == null || m_MyTransaction.Connection == null)
            {
                m_MyTransaction = null;
                return;
            }
            // Rollback undoes every command run since BeginUpdate, not only the command that
            // failed.
            m_MyTransaction.Rollback();
            m_MyTransaction.Dispose();
            // Once the field is cleared, AutoCloseConnection closes the connection, and later
            // calls get their connection through CreateSqlCommand outside any transaction.
            m_MyTransaction = null;
            this.AutoCloseConnection();
        }

        #endregion

        #region 添加对象

        /// <summary>
        /// 更新输入对象或一组输入对象值到数据库。
        /// </summary>
        /// <param name="sender">要更新的对象，支持String SQL脚本、DataTable(推荐)、DataTable列表、DataSet、Dictionary数组。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddObject(object sender)
        {
            // Passing null gives AddObject a null parameter array. The string branch turns this
            // into an empty parameter list, and the DataTable branch treats it as having no column
            // list.
            AddObject(sender, null);
        }
        /// <summary>
        /// 添加一对象
        /// </summary>
        /// <param name="sender">发送端对象。</param>
        /// <param name="myParams">如果为DataTable时，传入的参数TableName。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddObject(object sender, params object[] myParams)
        {
            // The sender is offered to each handler in turn, and the first handler that accepts
            // its type does the work. For example, a DataSet fails the string, DataTable and
            // Dictionary checks, and AddObjectOfDataSet then saves it table by table.
            lock (m_LockObject)
            {
                bool ok = this.AddObjectOfString(sender, myParams);
                if (ok) return;

                ok = this.AddObjectOfDataTable(sender, myParams);
                if (ok) return;

                ok = this.AddObjectOfDictionary(sender, myParams);
                if (ok) return;

                ok = this.AddObjectOfDataSet(sender, myParams);
                if (ok) return;

                ok = this.AddObjectOfStringList(sender, myParams);
                if (ok) return;

                ok = this.AddObjectOfDataTableList(sender, myParams);
                if (ok) return;

                // Reached for a null sender, for an empty string, and for any type that none of
                // the handlers accepts.
                throw new DbHelperException(Properties.Resources.DBUtility_002, ExceptionType.ArgumentOutOfRange);//"无法添加无效数据"
            }
        }

        /// <summary>
        /// 执行一条SQL指令，返回影响函数
        /// </summary>
        /// <param name="commandText">执行过程。需要执行的存储过程的名称。</param>
        /// <param name="parameters">是一个参数数组，存储过程的输入。</param>
        /// <returns>返回执行该指令后影响的行数。</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ExecuteCommand(string commandText, params object[] parameters)
        {
            lock (m_LockObject)
            {
                // Outside a transaction the statement runs on its own connection, which
                // SubExecuteSql closes afterwards; inside a transaction it joins the batch. For
                // statements other than INSERT, UPDATE and DELETE, the provider reports -1 rows.
                return SubExecuteSql(m_MyTransaction, commandText, parameters);
            }
        }

        /// <summary>
        /// 调用数据读取器处理函数
        /// </summary>
        /// <param name="myReadEvent">数据读取处理器代理方法。</param>
        /// <param name="commandText">一条有效的SQL命令文本。</param>
        /// <param name="parameters">SQL命令对象的参数集。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExecuteDataReader(ReadDataReaderEventHandle myReadEvent,
            string commandText, params object[] parameters)
        {
            lock (m_LockObject)
            {
                // The callback is required, so a null callback is rejected before any connection
                // is opened.
                if (myReadEvent == null)
                    throw new DbHelperException(ExceptionType.ArgumentNull, "myReadEvent");
                // QueryReader leaves the connection open for the reader. The using block disposes
                // the reader first, and only after that does AutoCloseConnection close the
                // connection.
                using (IDataReader reader = QueryReader(commandText, parameters))
                {
                    while (reader.Read())
                    {
                        // The callback must set outValue to true to ask for the next row. Leaving
                        // it false stops the loop after the current row, so a callback that never
                        // sets it sees only the first row.
                        bool outValue = false;
                        myReadEvent(reader, ref outValue);
                        if (!outValue) break;
                    }
                }
                //自动关闭连接
                this.AutoCloseConnection();
            }
        }
        /// <summary>
        /// 调用过程指令
        /// </summary>
        /// <param name="processName">过程名称。</param>
        /// <param name="parameters">参数集。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunProcedure(string processName, params object[] parameters)
        {
            lock (m_LockObject)
            {
                // A null or empty procedure name is rejected before any connection is created.
                if (string.IsNullOrEmpty(processName)) throw new DbHelperException(ExceptionType.ArgumentNull, "processName");
                // SubRunProcedure sends processName as a stored procedure name rather than as SQL
                // text.
                SubRunProcedure(m_MyTransaction, processName, parameters);
            }
        }

        /// <summary>
        /// 请求数据表对象
        /// </summary>
        /// <param name="commandText">数据库查询命令文本。</param>
        /// <param name="parameters">参数集。</param>
        /// <returns>返回数据表。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable GetDataTable(string commandText, params object[] parameters)
        {
            lock (m_LockObject)
            {
                // Only the command text is checked; parameters may be null or empty.
                if (string.IsNullOrEmpty(commandText)) throw new DbHelperException(ExceptionType.ArgumentNull, "commandText");

                DataTable myDataTable = new DataTable();
                DbCommand cmd = null;
                DbDataAdapter adp = null;
                try
                {
                    // The command is created first because, outside a transaction,
                    // CreateSqlCommand is what sets m_MyConnection.
                    cmd = this.CreateSqlCommand(m_MyTransaction, commandText, parameters);
                    // An empty select text makes the subclass return a bare adapter. The command
                    // built above then becomes its select command and supplies the connection,
                    // transaction and parameters.
                    adp = this.CreateDbDataAdapter(string.Empty, m_MyConnection);
                    adp.SelectCommand = cmd;
                    //定义DataAdapter的对象  
                    adp.Fill(myDataTable);
                }
                catch (Exception ex)
                {
                    //报告异常
                    this.CancelUpdate();
                    throw ex;
                }
                finally
                {
                    myDataTable.Dispose();
                    if (adp != null) adp.Dispose();
                    if (cmd != null) cmd.Dispose();
                    //自动关闭连接
                    this.AutoCloseConnection();
                }
                return myDataTable;
            }
        }
        /// <summary>
        /// 执行命令，返回第一行第一列数据值。如果查询结果为空，则返回空值。
        /// </summary>
        /// <param name="commandText">数据库查询命令文本。</param>
        /// <param name="parameters">参数集。</param>
        /// <returns>返回第一行第一列数据值。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object GetObject(string commandText, params object[] parameters)
        {
            lock (m_LockObject)
            {
                // Only the command text is checked before the command is built.
                if (string.IsNullOrEmpty(commandText)) throw new DbHelperException(ExceptionType.ArgumentNull, "commandText");

                DbCommand cmd = null;
                try
                {
                    cmd = this.CreateSqlCommand(m_MyTransaction, commandText, parameters);
                    // ExecuteScalar gives the first column of the first row. It returns null when
                    // the query returns no rows and DBNull.Value when that value is a database
                    // NULL.
                    object result = cmd.ExecuteScalar();
                    return result;
                }
                catch (Exception ex)
                {
                    // A failed query also rolls back and ends any pending transaction, so the
                    // whole batch is undone, not only this query.
                    this.CancelUpdate();
                    throw ex;
                }
                finally
                {
                    // The finally block runs after the result has been read, so outside a
                    // transaction the connection is closed before the caller receives the value.
                    if (cmd != null) cmd.Dispose();
                    //自动关闭连接
                    this.AutoCloseConnection();
                }
            }
        }
        /// <summary>
        /// 获取数据库SQL查询命令所得到的数据集类型。
        /// </summary>
        /// <typeparam name="T">必须为引用类型，如DataTable、DataSet、IDataReader等（注意：IDataReader的对象执行后请不要调用CancelUpdate回滚数据库操作或避免调用其他数据库的操作，因为此时的IDataReader的实际连接还没有关闭）。</typeparam>
        /// <param name="commandText">数据库查询的SQL命令文本。</param>
        /// <param name="parameters">参数。</param>
        /// <returns>返回数据集、数据表、数据读取器。</returns>
        [Obsolete("该方法针对IDataReader泛型对象的支持存在不安全因素，请使用ExecuteDataReader方法来代替")]
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual T GetValue<T>(string commandText,
            params object[] parameters) where T : class
        {
            T returnValue;
            returnValue = default(T);
            // The type is matched by its simple name. GetValue<DataTable> goes to GetDataTable and
            // GetValue<object> goes to GetObject, while a type such as string reaches the default
            // branch and throws.
            string typeName = typeof(T).Name;
            switch (typeName)
            {
                // Only the exact type DbDataReader matches here. The reader comes from this
                // class's own QueryReader, and nothing in this method closes the reader or its
                // connection.
                case "DbDataReader":
                    returnValue = this.QueryReader(commandText, parameters) as T;
                    break;
                case "DataTable":
                    returnValue = this.GetDataTable(commandText, parameters) as T;
                    break;
                case "DataSet":
                    // QueryDataSet takes no lock, unlike the GetDataTable and GetObject branches.
                    returnValue = this.QueryDataSet(commandText, parameters) as T;
                    break;
                case "Object":
                    returnValue = this.GetObject(commandText, parameters) as T;
                    break;
                default:
                    throw new DbHelperException(Properties.Resources.DBUtility_003, ExceptionType.ArgumentOutOfRange);
            }

            return returnValue;
        }
        #endregion

        #region 辅助操作

        ///<summary>
        ///测试连接是否成功
        ///</summary>        
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TestConnected()
        {
            // Replaces m_MyConnection with the connection from CreateConnection. A bad connection
            // string or an unreachable server surfaces as the exception thrown by Open.
            m_MyConnection = this.CreateConnection();
            this.Connection.Open();
            // The connection is closed again but stays stored in m_MyConnection.
            this.Connection.Close();
        }

        /// <summary>
        /// 关闭数据库的所有连接。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseConnect()
        {
            // Closes the stored connection even while a transaction is pending;
            // AutoCloseConnection leaves the connection open in that case.
            if (m_MyConnection != null)
                m_MyConnection.Close();
        }

        /// <summary>
        /// 回滚并关闭数据库的所有连接。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RollbackAndClose()
        {
            // Unlike CancelUpdate, this method does not check whether the transaction still has a
            // connection before rolling it back.
            if (m_MyTransaction != null)
            {
                m_MyTransaction.Rollback();
                m_MyTransaction = null;
            }
            // With the field cleared, AutoCloseConnection closes the connection.
            this.AutoCloseConnection();
        }

        /// <summary>
        /// 自动关闭数据库的所有连接。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void AutoCloseConnection()
        {
            // While a transaction is pending the connection must stay open, because each later
            // command of the batch runs on it. EndUpdate and CancelUpdate clear the field before
            // calling here, so their call does close the connection.
            if (m_MyTransaction != null) return;
            if (m_MyConnection != null)
                m_MyConnection.Close();
        }

        #endregion 辅助操作

        #region 基本属性备份

        /// <summary>
        /// 执行查询并返回一个数据集实体
        /// </summary>
        /// <param name="sqlText">SQL指令语句</param>
        /// <param name="cmdparams">SqlCommand对应的参数集。</param>
        /// <returns>返回数据集。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        DataSet QueryDataSet(string sqlText, params object[] cmdparams)
        {
            // This method takes no lock; it is reached through GetValue<DataSet>.
            if (string.IsNullOrEmpty(sqlText)) throw new DbHelperException(ExceptionType.ArgumentNull, "sqlText");

            DataSet myDataSet = new DataSet();
            DbCommand cmd = null;
            DbDataAdapter adp = null;
            try
            {
                //定义一个SQL命令对象
                cmd = this.CreateSqlCommand(m_MyTransaction, sqlText, cmdparams);
                //定义DataAdapter的对象  
                adp = this.CreateDbDataAdapter(string.Empty, m_MyConnection);
                adp.SelectCommand = cmd;
                // Fill adds one DataTable for each result set the command returns, named Table,
                // Table1 and so on by default.
                adp.Fill(myDataSet);

            }
            catch (Exception ex)
            {
                //报告异常
                this.CancelUpdate();
                throw ex;
            }
            finally
            {
                if (adp != null) adp.Dispose();
                if (cmd != null) cmd.Dispose();
                //自动关闭连接
                this.AutoCloseConnection();
            }
            return myDataSet;
        }
        /// <summary>
        /// 执行查询并返回一个SqlDataReader实体对象
        /// </summary>
        /// <param name="sqlText">Select格式的SQL命令行。</param>
        /// <param name="cmdparams">SqlCommand对应的参数集。</param>
        /// <returns>返回DaraReader数据集。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        DbDataReader QueryReader(string sqlText, params object[] cmdparams)
        {
            // Nothing here disposes the command or calls AutoCloseConnection, so the reader is
            // returned with its connection open. ExecuteDataReader disposes the reader and then
            // closes the connection, while a reader returned by GetValue leaves both to its
            // caller.
            if (string.IsNullOrEmpty(sqlText)) throw new DbHelperException(ExceptionType.ArgumentNull, "sqlText");

            DbCommand cmd = null;
            try
            {
                //定义一个SQL命令对象
                cmd = this.CreateSqlCommand(m_MyTransaction, sqlText, cmdparams);
                //查询数据集，SqlDataReader不可以自动关闭连接。
                DbDataReader returnValue = cmd.ExecuteReader();
                return returnValue;
            }
            catch (Exception ex)
            {
                //报告异常
                this.CancelUpdate();
                // Without a pending transaction CancelUpdate returns at once, so a connection
                // opened for this query is not closed by this path.
                throw ex;
            }
        }
        /// <summary>
        /// 执行命令并返回一个影响到行数
        /// </summary>
        /// <param name="myTransaction">控制执行事务的目标对象</param>
        /// <param name="sqlText">执行的SQL指令文本</param>
        /// <param name="cmdParamters">参数集。</param>
        /// <returns>返回影响到的行数。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int SubExecuteSql(DbTransaction myTransaction, string sqlText, params object[] cmdParamters)
        {
            // Empty text is rejected before a connection is created. Because this check sits
            // outside the try block, no rollback happens for it.
            if (string.IsNullOrEmpty(sqlText))
                throw new DbHelperException(ExceptionType.ArgumentNull, "sqlText");

            DbCommand cmd = null;
            int functionValue = 0;
            try
            {
                //定义一个SQL命令对象
                cmd = this.CreateSqlCommand(myTransaction, sqlText, cmdParamters);
                // The value returned is the provider's count of affected rows.
                functionValue = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Every caller passes m_MyTransaction, so CancelUpdate rolls it back and clears
                // the field; the batch ends here and the connection is closed below.
                this.CancelUpdate();
                throw ex;
            }
            finally
            {
                // AutoCloseConnection runs after both success and failure. After a failure the
                // transaction has already been cleared, so the connection is closed even in the
                // middle of a batch.
                if (cmd != null) cmd.Dispose();
                //自动关闭连接
                this.AutoCloseConnection();
            }

            return functionValue;
        }

        /// <summary>
        /// 更新数据集到数据库
        /// </summary>
        /// <param name="submitTable">要提交数据表</param>
        /// <param name="updateFieldNames">更新字段名称列表</param>
        /// <param name="myTransaction">要控制事务的连接对象</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SubUpdateTable(DataTable submitTable, string updateFieldNames, DbTransaction myTransaction)
        {
            // The table and its TableName are required, because TableName becomes the FROM target
            // of the generated select.
            if (submitTable == null)
                throw new DbHelperException(ExceptionType.ArgumentNull, "submitDataSet");

            if (string.IsNullOrEmpty(submitTable.TableName))
                throw new DbHelperException(ExceptionType.ArgumentNull, "submitDataSet.TableName");

            // With no column list, the select includes every column of the table that is not
            // hidden; AddObjectOfDataSet passes "*" instead.
            if (string.IsNullOrEmpty(updateFieldNames))
                updateFieldNames = this.GetTableColumnNames(submitTable);

            // For a table Orders with columns Id and Total, this gives Select Id,Total From
            // Orders.
            string mySQLText = string.Format(
                @"Select {0} From {1}", updateFieldNames, submitTable.TableName);

            DbDataAdapter adp = null;
            DbCommandBuilder myCmdBuilder = null;
            try
            {
                // A new connection is opened only when the field is null; a connection already
                // stored is used in whatever state it is in.
                if (m_MyConnection == null)
                {
                    m_MyConnection = this.CreateConnection();
                    m_MyConnection.Open();
                }

                //定义一个无模式的数据适配器
                adp = this.CreateDbDataAdapter(mySQLText, m_MyConnection);
                // The builder derives the insert, update and delete commands from the adapter's
                // select command and the schema that select returns.
                myCmdBuilder = this.CreateDbBuilder();
                myCmdBuilder.DataAdapter = adp;
                // SetAllValues makes the generated UPDATE assign every selected column, not only
                // the changed ones. OverwriteChanges makes UPDATE and DELETE match rows by primary
                // key only, so the selected columns must include the table's key.
                myCmdBuilder.SetAllValues = true;
                myCmdBuilder.ConflictOption = ConflictOption.OverwriteChanges;

                // The select command is enlisted in the pending transaction before the builder is
                // asked for commands, because building them runs the select on that connection to
                // read the schema.
                adp.SelectCommand.Transaction = myTransaction;
                adp.UpdateCommand = myCmdBuilder.GetUpdateCommand();
                adp.InsertCommand = myCmdBuilder.GetInsertCommand();
                adp.DeleteCommand = myCmdBuilder.GetDeleteCommand();
                //更新数据集
                adp.Update(submitTable);
                // AcceptChanges marks every row unchanged, so a later call with the same table
                // does not send the same edits again.
                submitTable.AcceptChanges();
                //本功能为动态创建SQL列表，所以可能支持性不太好。
            }
            catch (Exception ex)
            {
                // A failed update rolls back any pending batch, in the same way the other commands
                // do.
                this.CancelUpdate();
                throw ex;
            }
            finally
            {
                if (myCmdBuilder != null) myCmdBuilder.Dispose();
                if (adp != null) adp.Dispose();
                //自动关闭连接
                this.AutoCloseConnection();
            }
        }
        /// <summary>
        /// Builds a comma-separated list of the table's column names, skipping hidden columns.
        /// Columns Id, Secret (hidden) and Name give Id,Name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetTableColumnNames(DataTable sender)
        {
            string returnValue = string.Empty;
            for (int i = 0; i < sender.Columns.Count; i++)
            {
                if (sender.Columns[i].ColumnMapping == MappingType.Hidden) continue;
                returnValue += sender.Columns[i].ColumnName + ",";
            }
            // TrimEnd removes the comma left after the last name; a table with no visible columns
            // gives an empty string.
            returnValue = returnValue.TrimEnd(',');
            return returnValue;
        }

        /// <summary>
        /// 添加字符串脚本命令
        /// </summary>
        /// <param name="sender">SQL脚本指令。</param>
        /// <param name="myParams">参数集。</param>
        /// <returns>返回是否添加成功。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfString(object sender, params object[] myParams)
        {
            // Only a non-empty string is handled here. A null or empty string falls through to the
            // other handlers and ends with the invalid-data exception.
            string dataText = sender as string;
            if (!string.IsNullOrEmpty(dataText))
            {
                // A null parameter array, as AddObject(sender) passes, is replaced by an empty
                // one.
                if (myParams == null)
                    this.SubExecuteSql(m_MyTransaction, dataText, new object[0]);
                else
                    this.SubExecuteSql(m_MyTransaction, dataText, myParams);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 添加DataTable
        /// </summary>
        /// <param name="sender">DataTable。</param>
        /// <param name="myParams">表名称：一般返回传入一个空字符串题即可。</param>
        /// <returns>返回是否添加成功。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfDataTable(object sender, object myParams)
        {
            DataTable dataText = sender as DataTable;
            if (dataText != null)
            {
                string parmsString = string.Empty;
                // myParams is the params array from AddObject, so its first element, if any, is
                // the column list. AddObject(table, "Id,Name") updates only those two columns.
                object[] keyvalues = myParams as object[];
                if (keyvalues != null && keyvalues.Length > 0)
                {
                    parmsString = keyvalues[0].ToString();
                }
                // An empty column list makes SubUpdateTable use every column that is not hidden.
                this.SubUpdateTable(dataText, parmsString, m_MyTransaction);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 添加Dictionary对象
        /// </summary>
        /// <param name="sender">字典列表（如果此方法使用，请使用DataTable或自动识别脚本命令的参数列表）。</param>
        /// <param name="myParams">传入的参数列表（无意义）。</param>
        /// <returns>返回是否添加成功。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfDictionary(object sender, object myParams)
        {
            // Only a Dictionary<string, DbParameter[]> matches. Each key is SQL text, and its
            // value holds the parameters for that text.
            Dictionary<string, DbParameter[]> temp = sender as Dictionary<string, DbParameter[]>;
            if (temp != null)
            {
                // Entries run one at a time in enumeration order, and a failure stops the loop,
                // leaving the remaining entries unrun.
                foreach (var item in temp)
                {
                    this.SubExecuteSql(m_MyTransaction, item.Key, item.Value);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        ///  添加数据集（内部的每一个DataTable对象）
        /// </summary>
        /// <param name="sender">DataSet实体类。</param>
        /// <param name="myParams">无意义。</param>
        /// <returns>返回是否添加成功。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfDataSet(object sender, object myParams)
        {
            DataSet dataText = sender as DataSet;
            if (dataText != null)
            {
                // Every table goes through SubUpdateTable with "*" as its column list, so each
                // table needs a TableName that names a database table.
                foreach (DataTable item in dataText.Tables)
                {
                    this.SubUpdateTable(item, "*", m_MyTransaction);
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 添加字符串列表
        /// </summary>
        /// <param name="sender">字符串列表。</param>
        /// <param name="myParams">无意义。</param>
        /// <returns>返回是否添加成功。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfStringList(object sender, object myParams)
        {
            // Any IList<string> matches, such as a string array or a List<string>. Each entry runs
            // as its own statement with no parameters.
            IList<string> myStringList = sender as IList<string>;
            if (myStringList == null) return false;
            for (int i = 0; i < myStringList.Count; i++)
            {
                // A null or empty entry makes SubExecuteSql throw before running anything, and the
                // remaining entries are not run.
                this.SubExecuteSql(m_MyTransaction, myStringList[i], null);
            }
            return true;
        }
        /// <summary>
        /// 添加一组DataTable至数据库
        /// </summary>
        /// <param name="sender">DataTable对象列表。</param>
        /// <param name="myParams">参数列表（DataTabel表名）。</param>
        /// <returns>返回执行结果。</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddObjectOfDataTableList(object sender, object myParams)
        {
            // Only List<DataTable> or a class derived from it matches; other DataTable collections
            // fall through to the exception.
            List<DataTable> myStringList = sender as List<DataTable>;
            if (myStringList == null) return false;
            for (int i = 0; i < myStringList.Count; i++)
            {
                this.SubUpdateTable(myStringList[i], myParams as string, m_MyTransaction);
            }
            return true;
        }        

        /// <summary>
        /// 调用数据库的存储过程
        /// </summary>
        /// <param name="myTransaction">控制执行事务的对象。</param>
        /// <param name="processName">存储过程的名称</param>
        /// <param name="parameters">参数集。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void SubRunProcedure(DbTransaction myTransaction, string processName, params object[] parameters)
        {
            // No name check is made here; RunProcedure rejects an empty name before calling.
            DbCommand cmd = null;
            int functionValue = 0;
            try
            {
                //定义一个SQL命令对象
                cmd = this.CreateSqlCommand(myTransaction, processName, parameters);
                // CreateSqlCommand always sets CommandType.Text, so the type is switched
                // afterwards to make the provider treat the text as a procedure name.
                cmd.CommandType = CommandType.StoredProcedure;
                functionValue = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A failed procedure call rolls back any pending batch before the exception is
                // rethrown.
                this.CancelUpdate();
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                //自动关闭连接
                this.AutoCloseConnection();
            }
        }
        /// <summary>
        /// 准备执行一个命令。
        /// </summary>
        /// <param name="cmdTransaction">控制执行事务的对象。</param>
        /// <param name="cmdText">需要在数据库执行的SQL脚本。</param>
        /// <param name="cmdParms">SQL参数。</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal DbCommand CreateSqlCommand(DbTransaction cmdTransaction, string cmdText, params object[] cmdParms)
        {
            // Each call makes a new command; only the connection and transaction come from the
            // helper's stored state.
            DbCommand cmd = this.CreateDbCommand();
            //查询或过程
            cmd.Parameters.Clear();
            cmd.CommandType = System.Data.CommandType.Text;
            cmd.CommandText = cmdText;
            // With a transaction, the command uses m_MyConnection as it stands. Without one,
            // m_MyConnection is replaced by the connection from CreateConnection, which is opened
            // if it is not already open.
            if (cmdTransaction != null)
                cmd.Transaction = cmdTransaction;
            else
            {
                m_MyConnection = this.CreateConnection();
                if (m_MyConnection.State != ConnectionState.Open)
                    m_MyConnection.Open();
            }
            cmd.Connection = m_MyConnection;
            if (cmdParms != null)
            {
                // AddRange takes the array elements as parameter objects, so each element must be
                // a parameter of the provider's own type, such as SqlParameter for SQL Server.
                cmd.Parameters.AddRange(cmdParms);
                //处理为NULL的参数
                for (int i = 0; i < cmd.Parameters.Count; i++)
                {
                    // An input or input-output parameter whose Value is null is sent as
                    // DBNull.Value, because providers treat a null Value as a parameter that was
                    // not supplied. Output and return-value parameters keep null.
                    if (cmd.Parameters[i].Value != null) continue;
                    else if (cmd.Parameters[i].Direction == ParameterDirection.InputOutput ||
                        cmd.Parameters[i].Direction == ParameterDirection.Input)
                        cmd.Parameters[i].Value = System.DBNull.Value;
                }
            }

            return cmd;
        }

        #endregion 基本属性备份
        #endregion
        #endregion
    }
}
