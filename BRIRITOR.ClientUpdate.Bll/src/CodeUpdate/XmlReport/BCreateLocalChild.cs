/*
 * Builds the list of SQL statements that carry code-table records into a local child table, where
 * each server record becomes one local row for every local parent row that matches it.
 * CreateUpdateSqlList starts from the base class's standard statements and then adds three passes
 * over the changed XML nodes: inserts for new nodes, insert-or-update for force nodes, and
 * conditional updates for once nodes. Each pass first queries the local parent table for the
 * parent keys that match a node. It then looks up an existing child row by parent key and standard
 * primary key in m_LocalTableCache. That cache is loaded on the first lookup and is never
 * refreshed here, so every lookup sees the table as it stood before any generated statement runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    /// <summary>
    /// 创建代码更新表在本地生成子表更新的Sql.<para>所谓子表在本地生成，是指该表对应客户端里某张表的子表。</para>
    /// </summary>
    internal class BCreateLocalChild : BCreateLocalForceSql
    {
        /// <summary>
        /// Column list for local inserts, built once in the constructor; its order must match the
        /// value string produced by GetLocalInsertFieldValue.
        /// </summary>
        private string m_LocalInsertFieldNames;

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="myTableConfig"></param>
        public BCreateLocalChild(MCodeTable myTableConfig)
            : base(myTableConfig)
        {
            // Computed at construction, so a non-force table with no mapped local fields fails
            // here, before any SQL is generated.
            m_LocalInsertFieldNames = GetLocalInsertFieldNames(TableConfig);
        }

        /// <summary>
        /// 转义SQL文本中的单引号.
        /// </summary>
        /// <param name="myValue"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string myValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null passes through as null.
            return myValue == null ? null : myValue.Replace("'", "''");
        }

        /// <summary>
        /// 取得本地新增表格的列名串.
        /// </summary>
        /// <param name="myTable"></param>
        /// <returns>1.[ps]ABAutoID,NodeIndex,ns......<para>2.如果更新方式是强制更新时，则返回：""</para></returns>
        /// <ThrowExcption>MCodeField属性中没有待更新数据时</ThrowExcption>
        private string GetLocalInsertFieldNames(MCodeTable myTable)
        {
            // Tables configured for force updates get an empty column list instead of a built one.
            if (myTable.UpdateType == CodeUpdateTypes.Force)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(100);
            foreach (MCodeField cf in myTable.FieldCollection)
            {
                if (string.IsNullOrEmpty(cf.LocalFieldName))
                {
                    continue;
                }
                // Each mapped field adds a leading comma, so fields A and B give ",A,B"; fields
                // with no local name are skipped here and in GetLocalInsertFieldValue alike.
                sb.AppendFormat(",{0}", cf.LocalFieldName);
            }
            string s = sb.ToString();
            if (string.IsNullOrEmpty(s))
            {
                // Reached when no field in the collection has a local field name.
                throw new ClientUpdateException(string.Format(Resources.H_468, myTable.TableName), ExceptionTypes.BizDeal);
            }
            // With LocalPrimary ID and LocalParentPrimary PID this gives "ID,PID,A,B". The two key
            // columns come first because the value string starts with a new GUID and then the
            // parent key.
            s = string.Format("{0},{1}{2}", myTable.LocalPrimary, myTable.LocalParentPrimary, s);
            return s;
        }

        /// <summary>
        /// 取得此记录在本地的父相关联值.
        /// </summary>
        /// <param name="myNode"></param>
        /// <returns></returns>
        private List<string> GetLocalParentPrimaryValues(XmlNode myNode)
        {
            List<string> localParentPrimaryValues = null;

            // The node's value for ParentPrimary is read through its standard alias. It is then
            // used to find every row of the local parent table whose ParentPrimary column equals
            // it.
            string localParentPrimaryAlias = GetStandardFieldAlias(TableConfig, TableConfig.ParentPrimary);
            string parentPrimaryValue = ReadNodeValueOfString(myNode, localParentPrimaryAlias);
            string sql = string.Format("select {0} from {1} where {2} = '{3}'",
                TableConfig.LocalParentPrimary, TableConfig.LocalParentTableName, TableConfig.ParentPrimary, EscapeSqlText(parentPrimaryValue));
            localParentPrimaryValues = new List<string>();

            // Called once per result row. GetString(0) takes the first column as text, and setting
            // isContinue to true keeps the reader going, so all matches are collected. No match
            // leaves the list empty, and the node then yields no statements.
            ReadDataReaderEventHandle eventHandle = delegate(IDataReader myReader, ref bool isContinue)
            {
                string value = myReader.GetString(0);
                localParentPrimaryValues.Add(value);
                isContinue = true;
            };
            AppConfig.BizDBHelper.DbHelper.ExecuteDataReader(eventHandle, sql);
            return localParentPrimaryValues;
        }

        /// <summary>
        /// 取得本地CodeUpdate的插入字段值.
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myParent"></param>
        /// <param name="myParentPrimaryValue"></param>
        /// <returns></returns>
        private string GetLocalInsertFieldValue(MCodeTable myTable, XmlNode myParent, string myParentPrimaryValue)
        {
            StringBuilder sb = new StringBuilder(100);
            foreach (MCodeField cf in myTable.FieldCollection)
            {
                if (string.IsNullOrEmpty(cf.LocalFieldName))
                {
                    continue;
                }
                // The field alias is used as a path relative to the record node; a missing child
                // element becomes a SQL null in that column position.
                XmlNode tagetNode = myParent.SelectSingleNode(cf.FieldAlias);
                if (tagetNode == null)
                {
                    sb.Append(",null");
                }
                else
                {
                    // The formatted text is appended as is, without the quoting and escaping
                    // applied to the key values below.
                    string val = FormatFieldValue(cf, tagetNode.InnerText);
                    sb.Append("," + val);
                }
            }
            string s = sb.ToString();
            // The new local key is a GUID in "N" format (32 hex digits, no hyphens). For instance,
            // field values ",'x',null" and parent key P1 give "'<guid>','P1','x',null".
            s = string.Format("'{0}','{1}'{2}", System.Guid.NewGuid().ToString("N"), EscapeSqlText(myParentPrimaryValue), s);
            return s;
        }

        /// <summary>
        /// 保存一个新纪录的SQL队列.
        /// </summary>
        /// <param name="myLocalParentPrimaryValues"></param>
        /// <param name="myParent"></param>
        /// <param name="standardPrimaryValue"></param>
        /// <returns></returns>
        private List<string> CreateLocalUpdateSqlByOne(List<string> myLocalParentPrimaryValues, XmlNode myParent, string standardPrimaryValue)
        {
            List<string> sqlList = new List<string>();

            foreach (string parentPrimaryValue in myLocalParentPrimaryValues) //取得多天数的Sql
            {
                // A null or empty result means no local child row yet exists under this parent for
                // this standard key.
                string localPrimaryValue = GetLocalParentPrimaryValue(parentPrimaryValue, standardPrimaryValue);
                string sql;
                if (string.IsNullOrEmpty(localPrimaryValue))
                {//新记录
                    string localInsertValueStr = GetLocalInsertFieldValue(TableConfig, myParent, parentPrimaryValue);
                    // No existing row, so insert a new one with a fresh GUID key under this
                    // parent.
                    sql = string.Format("insert into [{0}]({1}) values({2})", TableConfig.LocalTableName, m_LocalInsertFieldNames, localInsertValueStr);
                }
                else
                {//取得语句
                    // An existing row is updated by its local primary key; an empty update sign is
                    // passed here.
                    string localUpdateTaleValue = GetLocalUpdateFieldValueString(TableConfig, myParent, parentPrimaryValue, "");
                    sql = string.Format("update [{0}] set {1} where {2} = '{3}'", TableConfig.LocalTableName, localUpdateTaleValue, TableConfig.LocalPrimary, EscapeSqlText(localPrimaryValue));
                }
                sqlList.Add(sql);
            }

            return sqlList;
        }

        /// <summary>
        /// 取得此行在本地的主键值.
        /// </summary>
        /// <param name="myParentPrimaryValue">服务器的父表主键值</param>
        /// <param name="standardPrimaryValue">标准表主键值</param>
        /// <returns></returns>
        /// <exception cref="System.Data.Common.DbException">数据库访问异常</exception>
        private string GetLocalParentPrimaryValue(string myParentPrimaryValue, string standardPrimaryValue)
        {
            // The whole local table is read once, limited to the three columns needed for
            // matching, and then reused for every later lookup on this instance.
            if (m_LocalTableCache == null)
            {
                string sql = string.Format("select {0},{1},{2} from {3}",
                     TableConfig.LocalPrimary, TableConfig.LocalParentPrimary, TableConfig.TablePrimary, TableConfig.LocalTableName);
                m_LocalTableCache = AppConfig.BizDBHelper.DbHelper.GetDataTable(sql);
            }
            // DataTable.Select filter; quotes are doubled as in SQL. Parent P1 and standard key S9
            // give "PID = 'P1' and <TablePrimary> = 'S9'".
            DataRow[] rows = m_LocalTableCache.Select(string.Format("{0} = '{1}' and {2} = '{3}'", TableConfig.LocalParentPrimary, EscapeSqlText(myParentPrimaryValue), TableConfig.TablePrimary, EscapeSqlText(standardPrimaryValue)));
            if (rows.Length == 0)
            {
                return null;
            }
            // When several rows match, only the first one's local primary key is used.
            string localPrimaryValue = rows[0][TableConfig.LocalPrimary].ToString();
            return localPrimaryValue;
        }

        /// <summary>
        /// 强制更新的数据.
        /// </summary>
        /// <param name="forceUpdateNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <returns></returns>
        private List<string> CreateLocalForceUpdateSql(List<XmlNode> forceUpdateNodes, string myPrimaryAlias)
        {
            // An empty input returns null rather than an empty list; CreateUpdateSqlList checks
            // for null.
            if (forceUpdateNodes.Count <= 0)
            {
                return null;
            }

            List<string> sqlList = new List<string>();

            foreach (XmlNode node in forceUpdateNodes)
            {
                // Every force node must carry its standard primary value, because the existing-row
                // lookup depends on it.
                string standardPrimaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                if (string.IsNullOrEmpty(standardPrimaryValue))
                {
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName), ExceptionTypes.BizDeal);
                }
                // One statement is produced per matching local parent row, so one node can expand
                // to many statements or to none.
                List<string> dayList = GetLocalParentPrimaryValues(node);
                List<string> list = CreateLocalUpdateSqlByOne(dayList, node, standardPrimaryValue);

                sqlList.AddRange(list);
            }

            return sqlList;
        }

        /// <summary>
        /// 生成新记录SQL
        /// </summary>
        /// <param name="newRecordNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <returns></returns>
        private List<string> CreateLocalNewRecordSql(List<XmlNode> newRecordNodes, string myPrimaryAlias)
        {
            // As in the force pass, an empty input returns null.
            if (newRecordNodes.Count <= 0)
            {
                return null;
            }

            List<string> sqlList = new List<string>();

            foreach (XmlNode node in newRecordNodes)
            {
                string standardPrimaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                if (string.IsNullOrEmpty(standardPrimaryValue))
                {
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName), ExceptionTypes.BizDeal);
                }
                // Parent keys are looked up per node, so each node costs one query against the
                // local parent table.
                List<string> dayList = GetLocalParentPrimaryValues(node);
                List<string> list = CreateLocalNewRecordSqlByOne(dayList, node, standardPrimaryValue);

                sqlList.AddRange(list);
            }

            return sqlList;
        }

        /// <summary>
        /// 保存一个新纪录的SQL队列.
        /// </summary>
        /// <param name="myLocalParentPrimaryValues"></param>
        /// <param name="myParent"></param>
        /// <param name="standardPrimaryValue"></param>
        /// <returns></returns>
        private List<string> CreateLocalNewRecordSqlByOne(List<string> myLocalParentPrimaryValues, XmlNode myParent, string standardPrimaryValue)
        {
            List<string> sqlList = new List<string>();

            foreach (string parentPrimaryValue in myLocalParentPrimaryValues) //取得多天数的Sql
            {
                string localPrimaryValue = GetLocalParentPrimaryValue(parentPrimaryValue, standardPrimaryValue);

                // Rows that already exist are left alone; this pass only inserts and never
                // updates.
                if (!string.IsNullOrEmpty(localPrimaryValue))
                {//有数据时
                    continue;
                }

                string localInsertValueStr = GetLocalInsertFieldValue(TableConfig, myParent, parentPrimaryValue);
                string sql = string.Format("insert into [{0}]({1}) values({2})", TableConfig.LocalTableName, m_LocalInsertFieldNames, localInsertValueStr);

                sqlList.Add(sql);
            }

            return sqlList;
        }

        /// <summary>
        /// 建立仅装载一次的数据记录.
        /// </summary>
        /// <param name="onceUpdateNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <returns></returns>
        private List<string> CreateLocalOnceRecord(List<XmlNode> onceUpdateNodes, string myPrimaryAlias)
        {
            // With no LocalOneSignName configured, once nodes produce nothing, because the guard
            // column used in the update would be missing.
            if (onceUpdateNodes.Count <= 0 || string.IsNullOrEmpty(TableConfig.LocalOneSignName))
            {
                return null;
            }

            List<string> sqlList = new List<string>();

            foreach (XmlNode node in onceUpdateNodes)
            {
                string standardPrimaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                if (string.IsNullOrEmpty(standardPrimaryValue))
                {
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName), ExceptionTypes.BizDeal);
                }
                // The sign comes from the node's UpdateSign attribute and later decides whether an
                // existing row is rewritten.
                string updateSign = node.Attributes["UpdateSign"].Value;
                List<string> localParentPrimaryValues = GetLocalParentPrimaryValues(node);
                List<string> list = CreateOnceUpdateSqlList(node, standardPrimaryValue, updateSign, localParentPrimaryValues);

                sqlList.AddRange(list);
            }

            return sqlList;
        }

        /// <summary>
        /// 根据维数的值，创建单独数据的更新队列.
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="standardPrimaryValue"></param>
        /// <param name="myUpdateSign"></param>
        /// <param name="myLocalParentPrimaryValues"></param>
        /// <returns></returns>
        private List<string> CreateOnceUpdateSqlList(XmlNode myNode, string standardPrimaryValue, string myUpdateSign, List<string> myLocalParentPrimaryValues)
        {
            List<string> sqlList = new List<string>();

            foreach (string parentPrimaryValue in myLocalParentPrimaryValues) //取得多天数的Sql
            {
                string localPrimaryValue = GetLocalParentPrimaryValue(parentPrimaryValue, standardPrimaryValue);

                // Unlike the force pass, a missing row is skipped here and is not inserted.
                if (string.IsNullOrEmpty(localPrimaryValue))
                {
                    continue;
                }

                // The update sign is passed on here, unlike the empty sign used in the force pass.
                string localUpdateTaleValue = GetLocalUpdateFieldValueString(TableConfig, myNode, parentPrimaryValue, myUpdateSign);
                // The row is changed only while its LocalOneSignName column does not yet hold the
                // node's UpdateSign.
                string sql = string.Format("update [{0}] set {1} where {2} = '{3}' and ({4} is null or {4} <> '{5}')", TableConfig.LocalTableName, localUpdateTaleValue, TableConfig.LocalPrimary, EscapeSqlText(localPrimaryValue), TableConfig.LocalOneSignName, EscapeSqlText(myUpdateSign));

                sqlList.Add(sql);
            }

            return sqlList;
        }

        /// <summary>
        /// 创建本地的Sql队列.
        /// </summary>
        /// <param name="myCodeFile"></param>
        /// <returns></returns>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            // Filled by CreateStandardSql and then used to read the new, force and once node
            // lists.
            MCodeUpdateInfo updateInfo;

            //Get Sql
            List<string> list = CreateStandardSql(myCodeFile, out updateInfo);

            //取得数据无变化时
            bool isNeedUpdate = updateInfo.IsNeedUpdate();
            // When nothing changed, only the standard statements are returned.
            if (!isNeedUpdate)
            {
                return list;
            }

            // The alias of TablePrimary locates each node's standard primary value in all three
            // passes below.
            string standardPrimaryAlias = GetStandardFieldAlias(TableConfig, TableConfig.TablePrimary);
            //创建新纪录的Sql List
            List<string> newRecord = CreateLocalNewRecordSql(updateInfo.NewNodes, standardPrimaryAlias);
            // New-record inserts come first, then force updates, then once updates. Because
            // lookups use the cache loaded before any statement runs, later passes do not see rows
            // that earlier passes will insert.
            if (newRecord != null)
            {
                list.AddRange(newRecord);
            }

            //创建强制更新的Sql List
            List<string> forceUpdate = CreateLocalForceUpdateSql(updateInfo.ForceNodes, standardPrimaryAlias);
            if (forceUpdate != null)
            {
                list.AddRange(forceUpdate);
            }

            //创建一次更新的Sql List
            List<string> onceRecord = CreateLocalOnceRecord(updateInfo.OnceNodes, standardPrimaryAlias);
            if (onceRecord != null)
            {
                list.AddRange(onceRecord);
            }

            // The standard statements stay at the front of the combined list, ahead of the local
            // child statements.
            return list;
        }
    }
}
