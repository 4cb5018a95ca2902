/*
 * Turns the change sets found by the standard comparison into extra SQL for a local table that
 * keeps one copy of each record per user mark. BeginCreateUpdateSqlList runs the base
 * CreateStandardSql, reads the distinct marks from the local table and passes them, with the
 * primary key alias, to a callback. CreateUpdateSqlList supplies a callback that appends, in this
 * order, inserts for new nodes, delete-then-insert for forced nodes and sign-guarded updates for
 * once nodes. The column order is fixed once in the constructor (m_LocalFieldNames), and every
 * insert value list is built in that same order from FieldCollection. m_LocalTableCache is filled
 * on the first primary key lookup and reused for the life of the instance; the code here only
 * reads the local table and builds statements as strings.
 */
using System;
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
    /// 生成本地同步的比较SQL 
    /// </summary>
    internal class BCreateLocalForceSql : BCreateStandardSql
    {
        /// <summary>
        /// Callback run by BeginCreateUpdateSqlList only after the standard SQL shows an update is
        /// needed and at least one mark exists. It receives the XML alias of the main primary key,
        /// the marks read from the local table and the update info, and may return null to add
        /// nothing.
        /// </summary>
        protected delegate List<string> CreateLocalSqlEventHandle(string mainPrimaryAlias, List<MUserMark> myMarkList,
                                                                  MCodeUpdateInfo updateInfo);

        #region 类型和字段
        /// <summary>
        /// Column list {1} is m_LocalFieldNames and value list {2} comes from
        /// GetLocalInsertFieldValueString, so both must follow the same field order.
        /// </summary>
        protected const string LOCAL_INSERT_FORMAT = "INSERT INTO {0}({1}) VALUES({2}) ";
        /// <summary>
        /// Value list: a quoted new GUID for the local primary, the quoted mark, then {2}, in which
        /// every further value already starts with a comma.
        /// </summary>
        protected const string LOCAL_INSERT_VALUE_FORMAT = "'{0}','{1}'{2}";
        /// <summary>
        /// Targets a single local row by its local primary key, which is found through
        /// GetLocalPrimaryValue.
        /// </summary>
        protected const string LOCAL_UPDATE_FORMAT = "UPDATE {0} SET {1} WHERE {2} = '{3}'";
        /// <summary>
        /// Loads only the local primary, the shared table primary and the mark columns of the whole
        /// local table into the cache.
        /// </summary>
        protected const string LOCAL_CACHE_FORMAT = "SELECT {0},{1},{2} FROM {3}";
        /// <summary>
        /// A DataTable.Select filter expression rather than SQL, matching one table primary value
        /// under one mark.
        /// </summary>
        protected const string LOCAL_CACHE_FILTER_FORMAT = "{0} = '{1}' AND {2} = '{3}'";
        /// <summary>
        /// Applies an update at most once per sign: a row already carrying sign '{5}' does not
        /// match, and NULL signs are tested explicitly because NULL never compares unequal. With
        /// sign S2, a row holding S1 or NULL is updated and stamped S2, and running the same
        /// statement again changes nothing.
        /// </summary>
        protected const string LOCAL_ONCE_UPDATE_FORMAT = "UPDATE {0} SET {1} WHERE {2} = '{3}' AND ({4} <> '{5}' OR {4} IS NULL) ";

        /// <summary>
        /// Comma-separated insert column list built once in the constructor: local primary, mark,
        /// each configured local field, then the sign column when one is set. It is empty for
        /// OnlyLocalReport tables.
        /// </summary>
        protected string m_LocalFieldNames = null;

        /// <summary>
        /// Snapshot of the local table, loaded on the first GetLocalPrimaryValue call and never
        /// reloaded, so lookups see the table as it was at that moment.
        /// </summary>
        protected DataTable m_LocalTableCache = null;

        #endregion

        #region 构造方法

        /// <summary>
        /// 
        /// </summary>
        /// <param name="myTableConfig"></param>
        public BCreateLocalForceSql(MCodeTable myTableConfig) : base(myTableConfig)
        {
            m_LocalFieldNames = GetLocalFieldNames(myTableConfig);
        }

        /// <summary>
        /// 获取本地的字段名
        /// </summary>
        /// <param name="myTable"></param>
        /// <returns></returns>
        private string GetLocalFieldNames(MCodeTable myTable)
        {
            // OnlyLocalReport tables get no column list, which also skips the empty-field check
            // below.
            if (myTable.UpdateType == CodeUpdateTypes.OnlyLocalReport) return string.Empty;

            StringBuilder LocalFieldNames = new StringBuilder(100);
            foreach (MCodeField field in myTable.FieldCollection)
            {
                if (string.IsNullOrEmpty(field.LocalFieldName))
                {
                    continue;
                }
                // Each name gets a leading comma so the list can follow the mark column; local
                // fields CODE and NAME give ",CODE,NAME".
                LocalFieldNames.AppendFormat(",{0}", field.LocalFieldName);
            }
            string fieldNames = LocalFieldNames.ToString();
            // A table with no local field at all cannot be synced locally and is rejected here.
            if (string.IsNullOrEmpty(fieldNames)) throw new ClientUpdateException(string.Format(Resources.H_468, myTable.TableName));
            // With local primary LID, mark UMARK and the fields above, this gives
            // "LID,UMARK,CODE,NAME"; a sign column SIGNCOL is then appended as ",SIGNCOL".
            fieldNames = string.Format("{0},{1}{2}", myTable.LocalPrimary, myTable.LocalMark, fieldNames);
            if (!string.IsNullOrEmpty(myTable.LocalOneSignName))
                fieldNames += ',' + myTable.LocalOneSignName;
            return fieldNames;
        }

        #endregion

        #region 本地创建后相同处理

        /// <summary>
        /// 创建本地新纪录
        /// </summary>
        /// <param name="myNewNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <param name="myMarkList"></param>
        /// <returns></returns>
        protected List<string> CreateLocalNewRecord(List<XmlNode> myNewNodes, string myPrimaryAlias,
                                                    List<MUserMark> myMarkList)
        {
            // Returns null rather than an empty list when there is nothing to do; the callback
            // treats null as no statements.
            if (myNewNodes.Count <= 0) return null;
            List<string> sqlList = new List<string>();
            foreach (XmlNode node in myNewNodes)
            {
                string primaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                // Every node must carry the primary value, because it keys the existence check.
                if (string.IsNullOrEmpty(primaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName));
                // Inserts only for marks that do not yet hold a row with this primary value, so a
                // new record already present under a mark is left as it is there.
                List<string> updateSqlList = CreateJudgeInsertSql(TableConfig, node, myMarkList, primaryValue);
                sqlList.AddRange(updateSqlList);
            }
            return sqlList;
        }

        /// <summary>
        /// 创建本地强制更新纪录
        /// </summary>
        /// <param name="forceUpdateNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <param name="myMarkList"></param>
        /// <returns></returns>
        private List<string> CreateLocalForceRecord(List<XmlNode> forceUpdateNodes, string myPrimaryAlias,
                                                    List<MUserMark> myMarkList)
        {
            // Returns null for an empty list, the same as the other node handlers.
            if (forceUpdateNodes.Count <= 0) return null;
            List<string> sqlList = new List<string>();
            foreach (XmlNode node in forceUpdateNodes)
            {
                string primaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                if (string.IsNullOrEmpty(primaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName));
                // Removes the record under every mark first, so the inserts below replace the rows
                // instead of duplicating them; the new rows get fresh GUID local keys.
                string deleteSql = string.Format(
                    "DELETE FROM {0} WHERE {1} = '{2}'", TableConfig.LocalTableName, TableConfig.TablePrimary,
                    primaryValue.Replace("'", "''"));
                sqlList.Add(deleteSql);
                // Re-inserts only for marks that pass the sort filter, without checking existence,
                // because the delete has just cleared the record.
                List<string> updateSqlList = CreateLocalInsertSql(TableConfig, node, myMarkList, primaryValue);
                sqlList.AddRange(updateSqlList);
            }
            return sqlList;
        }

        /// <summary>
        /// 本地一次性更新的纪录
        /// </summary>
        /// <param name="onceUpdateNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <param name="myMarkList"></param>
        /// <returns></returns>
        protected List<string> CreateLocalOnceRecord(List<XmlNode> onceUpdateNodes, string myPrimaryAlias,
                                                     List<MUserMark> myMarkList)
        {
            if (onceUpdateNodes.Count <= 0) return null;
            // A once update needs a sign column to record which change was applied; without one
            // the once nodes produce no SQL.
            if (string.IsNullOrEmpty(TableConfig.LocalOneSignName))//非整改不能执行
                return null;
            List<string> sqlList = new List<string>();
            foreach (XmlNode node in onceUpdateNodes)
            {
                string myParamsValue = ReadNodeValueOfString(node, myPrimaryAlias);
                if (string.IsNullOrEmpty(myParamsValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName));
                // A node without a SIGN attribute makes the indexer return null, so reading Value
                // throws.
                string updateSign = node.Attributes["SIGN"].Value;
                List<string> updateSqlList = CreateOnceUpdateSqlList(node, myParamsValue, updateSign, myMarkList);
                sqlList.AddRange(updateSqlList);
            }
            return sqlList;
        }

        /// <summary>
        /// 关联的本地表更新，属于特殊响应，接口虚方法
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="myParamsValue"></param>
        /// <param name="myUpdateSign"></param>
        /// <param name="myMarkList"></param>
        /// <returns></returns>
        protected virtual List<string> CreateOnceUpdateSqlList(XmlNode myNode, string myParamsValue, string myUpdateSign
                                                               , List<MUserMark> myMarkList)
        {
            List<string> sqlList = new List<string>();
            // The sign is escaped once here and passed already escaped to
            // GetLocalUpdateFieldValueString, which inserts it as is.
            string signValue = myUpdateSign == null ? null : myUpdateSign.Replace("'", "''");
            foreach (MUserMark userMark in myMarkList)
            {
                string localPrimaryValue = GetLocalPrimaryValue(userMark.UserMark, myParamsValue);
                // Only marks that already have a local row for this record are updated; once nodes
                // never insert.
                if (string.IsNullOrEmpty(localPrimaryValue))
                {
                    continue;
                }
                string fieldAndValues = GetLocalUpdateFieldValueString(TableConfig, myNode, userMark.UserMark, signValue);
                // Sets every local field and the new sign on that single row, guarded so that a
                // row already stamped with this sign is left alone.
                string deleteSql = string.Format(
                    LOCAL_ONCE_UPDATE_FORMAT, TableConfig.LocalTableName, fieldAndValues, TableConfig.LocalPrimary,
                    localPrimaryValue.Replace("'", "''"), TableConfig.LocalOneSignName, signValue);
                sqlList.Add(deleteSql);
            }
            return sqlList;
        }

        /// <summary>
        /// 获取本地的主键，可缓存调用
        /// </summary>
        /// <param name="userMark"></param>
        /// <param name="myPrimaryValue"></param>
        /// <returns></returns>
        protected string GetLocalPrimaryValue(string userMark, string myPrimaryValue)
        {
            // Lazy one-time load: later calls on this instance reuse the same table even if the
            // local data changes.
            if (m_LocalTableCache == null)
            {
                string sql = string.Format(LOCAL_CACHE_FORMAT, TableConfig.LocalPrimary,
                                           TableConfig.TablePrimary, TableConfig.LocalMark, TableConfig.LocalTableName);
                m_LocalTableCache = AppConfig.BizDBHelper.DbHelper.GetDataTable(sql);
            }
            // Single quotes are doubled because the values are embedded in quoted literals in the
            // filter expression.
            DataRow[] drs =
                m_LocalTableCache.Select(string.Format(LOCAL_CACHE_FILTER_FORMAT, TableConfig.TablePrimary,
                                                       myPrimaryValue == null ? null : myPrimaryValue.Replace("'", "''"),
                                                       TableConfig.LocalMark,
                                                       userMark == null ? null : userMark.Replace("'", "''")));
            // No row under this mark gives null, which callers treat as absent; if several rows
            // match, the first one wins.
            if (drs.Length == 0) return null;
            string localPrimaryValue = drs[0][TableConfig.LocalPrimary].ToString();
            return localPrimaryValue;
        }

        #region 创建方法

        /// <summary>
        /// 获取本机用户登录的，也就是机构或联行号登录的标识
        /// </summary>
        /// <param name="myTable"></param>
        /// <returns></returns>
        protected virtual List<MUserMark> GetLocalMarkList(MCodeTable myTable)
        {
            // Without a sort field the constant 1 is selected so the query keeps two columns, and
            // SortItems then just holds "1".
            string sortFieldName = string.IsNullOrEmpty(myTable.LocalSortName) ? "1" : myTable.LocalSortName;
            string sql = string.Format(
                "SELECT DISTINCT {0},{1} FROM {2}", myTable.LocalMark, sortFieldName, myTable.LocalTableName);
            List<MUserMark> myCollection = new List<MUserMark>();

            // Groups the distinct rows by mark: rows (A,X), (A,Y), (B,X) yield mark A with
            // SortItems X,Y and mark B with X. Empty marks are dropped, and isContinue stays true
            // so every row is read.
            AppConfig.BizDBHelper.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
                {
                    string userMark = myReader.GetString(0);
                    if (!string.IsNullOrEmpty(userMark))
                    {
                        MUserMark myMark = myCollection.Find(myItem => myItem.UserMark == userMark);
                        if (myMark == null)
                        {
                            myMark = new MUserMark();
                            myMark.UserMark = userMark;
                            myCollection.Add(myMark);
                        }
                        string fieldValue = Convert.ToString(myReader.GetValue(1));
                        if (!myMark.SortItems.Contains(fieldValue)) myMark.SortItems.Add(fieldValue);
                    }
                    isContinue = true;
                }, sql);
            return myCollection;
        }

        /// <summary>
        /// 创建本地插入纪录
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myParent"></param>
        /// <param name="myMarkList"></param>
        /// <param name="myParamsValue"></param>
        /// <returns></returns>
        private List<string> CreateLocalInsertSql(MCodeTable myTable, XmlNode myParent, List<MUserMark> myMarkList,
                                                  string myParamsValue)
        {
            // The sort value is null when no sort field is configured, and the filter below is
            // then skipped.
            string sortValue = ReadBizSortValue(myParent, myParamsValue);
            
            List<string> sqlList = new List<string>();
            foreach (MUserMark myMark in myMarkList)
            {
                // With a sort field configured, a record goes only to marks whose local rows
                // already include its sort value; a record without a sort value goes to no mark.
                if (!string.IsNullOrEmpty(TableConfig.LocalSortName))
                {
                    if (sortValue == null || !myMark.SortItems.Contains(sortValue))
                    {
                        continue;
                    }
                }

                string fieldValues = GetLocalInsertFieldValueString(myTable, myParent, myMark.UserMark);
                string insertSql = string.Format(LOCAL_INSERT_FORMAT, myTable.LocalTableName, m_LocalFieldNames,
                                                 fieldValues);
                sqlList.Add(insertSql);
            }
            return sqlList;
        }

        /// <summary>
        /// 创建本地判断并插入纪录
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myParent"></param>
        /// <param name="myMarkList"></param>
        /// <param name="myPrimaryValue"></param>
        /// <returns></returns>
        private List<string> CreateJudgeInsertSql(MCodeTable myTable, XmlNode myParent, List<MUserMark> myMarkList,
                                                  string myPrimaryValue)
        {
            string sortValue = ReadBizSortValue(myParent, myPrimaryValue);
            // Reads the marks holding this primary value straight from the database rather than
            // from the cache.
            List<string> existCollection = GetExistUserMark(myTable, myPrimaryValue);
            List<string> sqlList = new List<string>();
            foreach (MUserMark myMark in myMarkList)
            {
                if (!string.IsNullOrEmpty(TableConfig.LocalSortName))
                {
                    if (sortValue == null || !myMark.SortItems.Contains(sortValue))
                    {
                        continue;
                    }
                }

                // Skips marks that already have the record, which makes inserting a new node
                // idempotent per mark.
                if (existCollection.Contains(myMark.UserMark))
                {
                    continue;
                }
                string fieldValues = GetLocalInsertFieldValueString(myTable, myParent, myMark.UserMark);
                string insertSql = string.Format(LOCAL_INSERT_FORMAT, myTable.LocalTableName, m_LocalFieldNames,
                                                 fieldValues);
                sqlList.Add(insertSql);
            }
            return sqlList;
        }

        /// <summary>
        /// 返回存在本机构或联行号下的主键标识值
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myPrimaryValue"></param>
        /// <returns></returns>
        protected List<string> GetExistUserMark(MCodeTable myTable, string myPrimaryValue)
        {
            // Reads whole rows but keeps only the mark column, one entry per existing row, so a
            // mark can appear more than once.
            string sql = string.Format(
                "SELECT * FROM {0} WHERE {1} = '{2}' ", myTable.LocalTableName, myTable.TablePrimary,
                myPrimaryValue == null ? null : myPrimaryValue.Replace("'", "''"));

            List<string> myCollection = new List<string>();
            AppConfig.BizDBHelper.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
                {
                    string userMark = myReader[myTable.LocalMark].ToString();
                    myCollection.Add(userMark);
                    isContinue = true;
                }, sql);
            return myCollection;
        }

        #endregion

        #region 添加，更新，插入本地字段分析

        /// <summary>
        /// 获取标准的别名方法
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        protected string GetStandardFieldAlias(MCodeTable myTable, string fieldName)
        {
            // Throws when the configured field name is missing, since the XML cannot be read
            // without its alias.
            MCodeField field = myTable.FieldCollection.Find(myItem => myItem.FieldName == fieldName);
            if (field == null)
                throw new ClientUpdateException(string.Format(Resources.H_465, myTable.TableName, fieldName));
            return field.FieldAlias;
        }

        /// <summary>
        /// 返回业务表分类字段值,No or null
        /// </summary>
        /// <param name="myParent"></param>
        /// <param name="myParamsValue"></param>
        /// <returns></returns>
        protected string ReadBizSortValue(XmlNode myParent, string myParamsValue)
        {
            string sortValue = null;
            // Null means no sort filtering; callers check LocalSortName again before using the
            // value.
            if (string.IsNullOrEmpty(TableConfig.LocalSortName)) return sortValue;

            MCodeField field = TableConfig.FieldCollection.Find(myItem => myItem.FieldName == TableConfig.LocalSortName);
            if (field == null)
            {
                string message = string.Format(Resources.H_469, TableConfig.TableName, TableConfig.LocalSortName);
                throw new ClientUpdateException(message);
            }
            // Can still be null or empty when the node lacks the value, and such a record then
            // matches no mark.
            sortValue = ReadNodeValueOfString(myParent, field.FieldAlias);
            return sortValue;
        }

        /// <summary>
        /// 返回某个用户，某条纪录的本地字段量，用于插入或更新
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myParent"></param>
        /// <param name="markValue"></param>
        /// <returns></returns>
        protected string GetLocalInsertFieldValueString(MCodeTable myTable, XmlNode myParent, string markValue)
        {
            StringBuilder fieldValues = new StringBuilder(100);
            // Uses the same FieldCollection order and the same LocalFieldName filter as
            // m_LocalFieldNames, so each value lines up with its column.
            foreach (MCodeField field in myTable.FieldCollection)
            {
                if (string.IsNullOrEmpty(field.LocalFieldName))
                {
                    continue;
                }

                XmlNode valueNode = myParent.SelectSingleNode(field.FieldAlias);
                // A missing child element becomes SQL NULL; a present one is formatted by
                // FormatFieldValue, and no quotes are added here.
                if (valueNode == null) fieldValues.Append(",NULL");
                else
                {
                    string fieldValue = FormatFieldValue(field, valueNode.InnerText);
                    fieldValues.Append("," + fieldValue);
                }
            }
            string myString = fieldValues.ToString();
            // With GUID g, mark A, CODE present and NAME missing, this gives "'g','A',<formatted
            // CODE>,NULL".
            myString = string.Format(LOCAL_INSERT_VALUE_FORMAT, Guid.NewGuid().ToString(),
                                     markValue == null ? null : markValue.Replace("'", "''"), myString);
            if (!string.IsNullOrEmpty(myTable.LocalOneSignName))
            {
                // The sign comes from the node's SIGN attribute and is escaped here, unlike in the
                // update builder.
                string updateSign = myParent.Attributes["SIGN"].Value;
                myString += string.Format(",'{0}'", updateSign.Replace("'", "''"));
            }
            return myString;
        }

        /// <summary>
        /// 返回某个用户，某条纪录的本地字段量，用于更新
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myParent"></param>
        /// <param name="markValue"></param>
        /// <param name="updateSign"></param>
        /// <returns></returns>
        protected string GetLocalUpdateFieldValueString(MCodeTable myTable, XmlNode myParent, string markValue, string updateSign="")
        {
            StringBuilder fieldValues = new StringBuilder(100);
            foreach (MCodeField field in myTable.FieldCollection)
            {
                if (string.IsNullOrEmpty(field.LocalFieldName))
                {
                    continue;
                }

                XmlNode valueNode = myParent.SelectSingleNode(field.FieldAlias);
                // Builds "column = value" pairs in the same field order, with NULL for a missing
                // element.
                if (valueNode == null) fieldValues.AppendFormat(",{0} = NULL", field.LocalFieldName);
                else
                {
                    string fieldValue = FormatFieldValue(field, valueNode.InnerText);
                    fieldValues.AppendFormat(",{0} = {1}", field.LocalFieldName, fieldValue);
                }
            }
            string myString = fieldValues.ToString();
            //第一个
            myString = myString.TrimStart(',');
            if (!string.IsNullOrEmpty(myTable.LocalOneSignName))
                myString += string.Format(",{0} = '{1}'", myTable.LocalOneSignName, updateSign);
            return myString;
        }

        #endregion

        #endregion
        #region 覆盖方法

        /// <summary>
        /// 开始创建Sql方法，这个是标准获取之后，其中指定的方法
        /// </summary>
        /// <param name="myCodeFile"></param>
        /// <param name="createLocalSql"></param>
        /// <returns></returns>
        protected List<string> BeginCreateUpdateSqlList(MCodeFile myCodeFile
                                                        , CreateLocalSqlEventHandle createLocalSql)
        {
            MCodeUpdateInfo updateInfo;
            // updateInfo comes out of the base comparison and holds the new, force and once node
            // lists that the callback uses.
            List<string> sqlList = CreateStandardSql(myCodeFile, out updateInfo);
            // When nothing changed, or the local table holds no marks, only the standard
            // statements are returned.
            if (!updateInfo.IsNeedUpdate())//不需要更新
                return sqlList;

            List<MUserMark> myMarkList = GetLocalMarkList(TableConfig);
            if (myMarkList.Count == 0)
                return sqlList;
            // The alias under which each XML node carries the main table's primary key; it throws
            // if the primary field is not configured.
            string mainPrimaryAlias = GetStandardFieldAlias(TableConfig, TableConfig.TablePrimary);

            if (createLocalSql != null)
            {
                // Local statements are appended after the standard ones, so they come later in the
                // returned list.
                List<string> localSqlList = createLocalSql.Invoke(mainPrimaryAlias, myMarkList, updateInfo); 
                if (localSqlList != null)
                    sqlList.AddRange(localSqlList);
            }
            return sqlList;
        }

        /// <summary>
        /// 开始创建更新SQL集合,一次创建后专用，也可以根据相似度分析强制分离
        /// </summary>
        /// <param name="myCodeFile"></param>
        /// <returns></returns>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            // New records first, then forced replacements, then once updates; the returned
            // statements follow this order.
            List<string> sqlList = BeginCreateUpdateSqlList(myCodeFile, delegate(string mainPrimaryAlias
                                                                       , List<MUserMark> myMarkList
                                                                       , MCodeUpdateInfo updateInfo)
                {
                    List<string> localSqlList = new List<string>();
                    List<string> newRecord = CreateLocalNewRecord(updateInfo.NewNodes, mainPrimaryAlias, myMarkList);
                    if (newRecord != null)
                        localSqlList.AddRange(newRecord);

                    List<string> forceRecord = CreateLocalForceRecord(updateInfo.ForceNodes, mainPrimaryAlias, myMarkList);
                    if (forceRecord != null)
                        localSqlList.AddRange(forceRecord);

                    List<string> onceRecord = CreateLocalOnceRecord(updateInfo.OnceNodes, mainPrimaryAlias, myMarkList);
                    if (onceRecord != null)
                        localSqlList.AddRange(onceRecord);

                    return localSqlList;
                });

            return sqlList;
        }
        #endregion
    }
}
