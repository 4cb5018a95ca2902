/*
 * Turns an update XML report into SQL for a local table that keeps one copy of each code record
 * per user mark and per business mark. GetLocalMarkList first reads the local table into per-user
 * groups of sort values and parent-to-child business marks. CreateUpdateSqlList then passes those
 * groups, the main primary alias and the classified record nodes to a callback. The callback emits
 * inserts for new records, insert-or-update statements for force-updated records and guarded
 * updates for one-time records, in that order. GetLocalPrimaryValue shares a lazily filled
 * in-memory copy of the local table across all these lookups.
 */
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.Common;
using BRIRITOR.NetLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    /// <summary>
    /// 新增，强制更新，
    /// 局部更新：多用户，多排序字段。创建SQL语句。
    /// </summary>
    internal class BCreateLocalMore : BCreateLocalForceSql
    {
        public BCreateLocalMore(MCodeTable myTableConfig)
            : base(myTableConfig)
        {
        }

        /// <summary>
        /// 获取用户标记。
        /// </summary>
        protected override List<MUserMark> GetLocalMarkList(MCodeTable myTable)
        {
            // Reads every local row as (user mark, sort value, parent biz mark, biz mark) and
            // folds the rows into one MUserMark per distinct non-empty user mark. Example: rows
            // (U1,S1,P1,B1), (U1,S2,P1,B2) and (U1,S1,P1,B1) give one entry U1 with SortItems
            // [S1,S2] and BizMarkItems {P1:[B1,B2]}.
            string sortField = myTable.LocalSortName;
            // Without a sort column the literal '' is selected, so the reader still returns four
            // columns and every sort value is the empty string.
            if (string.IsNullOrEmpty(myTable.LocalSortName))
                sortField = "''";

            //执行本地SQL语句，来获取标记。
            string mySql = string.Format("Select {0},{1},{2},{3} From {4}",
                myTable.LocalMark, sortField, myTable.LocalParentBizMark,
                myTable.LocalBizMark, myTable.LocalTableName);

            List<MUserMark> myCollection = new List<MUserMark>();
            ReadDataReaderEventHandle myCall = delegate(IDataReader myReader, ref bool isContinue)
            {
                string myUserMark = myReader.GetString(0);
                if (!string.IsNullOrEmpty(myUserMark))
                {
                    // A row for a user already seen is merged into that user's existing entry
                    // instead of creating a second one.
                    MUserMark myData = myCollection.Find(myItem => myItem.UserMark == myUserMark);
                    if (myData == null)
                    {
                        myData = new MUserMark();
                        myData.UserMark = myUserMark;
                        myCollection.Add(myData);
                    }

                    //排序标识
                    string mySortValue = myReader.GetString(1);
                    if (!myData.SortItems.Contains(mySortValue))
                        myData.SortItems.Add(mySortValue);

                    string parentBizMark = myReader.GetString(2);
                    string bizMark = myReader.GetString(3);
                    // Biz marks are grouped under their parent biz mark and kept once each;
                    // each entry later yields its own insert or update.
                    if (!myData.BizMarkItems.ContainsKey(parentBizMark))
                        myData.BizMarkItems.Add(parentBizMark, new List<string>());
                    if (!myData.BizMarkItems[parentBizMark].Contains(bizMark))
                        myData.BizMarkItems[parentBizMark].Add(bizMark);
                }

                isContinue = true;
            };

            AppConfig.BizDBHelper.DbHelper.ExecuteDataReader(myCall, mySql);
            return myCollection;
        }

        #region 处理更新：强制更新，新增

        /// <summary>
        /// Returns null, not an empty list, when there are no force nodes, and the caller checks
        /// for that. A node without a primary key value aborts the whole update with a
        /// ClientUpdateException instead of being skipped.
        /// </summary>
        private List<string> CreateLocalUpdateOrInsertRecord(List<XmlNode> forceUpdateNodes, string myPrimaryAlias, List<MUserMark> myMarkList)
        {
            if (forceUpdateNodes.Count <= 0)
                return null;

            List<string> mySqlCollection = new List<string>();
            foreach (XmlNode singleForceRecord in forceUpdateNodes)
            {
                //往数据库插入或更新。
                string primaryValue = ReadNodeValueOfString(singleForceRecord, myPrimaryAlias);
                if (string.IsNullOrEmpty(primaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName), ExceptionTypes.BizDeal);

                //强制更新，取消以前的用户标识，创建新的记录
                List<string> sqlCollection = CreateLocalUpdateOrInsertSql(singleForceRecord, myMarkList, primaryValue);
                mySqlCollection.AddRange(sqlCollection);
            }
            return mySqlCollection;
        }

        /// <summary>
        /// For one record node, targets every user whose sort values and parent biz mark match the
        /// record. For each of that user's biz marks under the parent, it updates the local row
        /// found by GetLocalPrimaryValue or inserts a new one. Example: U1 holds {P1:[B1,B2]}, the
        /// record's parent biz mark is P1 and only B1 has a local row: one Update for that row and
        /// one Insert whose values end with ,'B2'.
        /// </summary>
        private List<string> CreateLocalUpdateOrInsertSql(XmlNode myParent, List<MUserMark> myMarkList, string myPrimaryValue)
        {
            //根据主键值，判断是否存在记录。排除已用的用户标记
            string bizSortValue = ReadBizSortValue(myParent, myPrimaryValue);

            List<string> mySqlCollection = new List<string>();
            foreach (MUserMark userData in myMarkList)
            {
                //需要处理排序字段,排序字段不为空,且排序标识不为空,且排序字段项中不包括排序字段值
                if (!string.IsNullOrEmpty(TableConfig.LocalSortName))
                {
                    // With a sort column configured, a record whose sort value is null or not
                    // among this user's sort values is not copied for this user; without a sort
                    // column this filter is off.
                    if (bizSortValue == null || !userData.SortItems.Contains(bizSortValue))
                        continue;
                }

                // Throws when the table config has no field for the parent biz mark, even if no
                // user would match.
                string myParentBizMark = GetParentBizMarkValue(myParent);
                if (!userData.BizMarkItems.ContainsKey(myParentBizMark))
                    continue;

                //插入新纪录，业务标识来源
                List<string> bizMarkList = userData.BizMarkItems[myParentBizMark];
                foreach (string singleBizMark in bizMarkList)
                {
                    //根据用户标识+主键，查询对应的本地主键。
                    string localPrimaryValue = GetLocalPrimaryValue(userData.UserMark, myPrimaryValue, singleBizMark);
                    if (string.IsNullOrEmpty(localPrimaryValue))
                    {
                        //插入新纪录
                        string valueString = GetLocalInsertFieldValueString(TableConfig, myParent, userData.UserMark);
                        // The biz mark value goes last so it lines up with LocalBizMark, which is
                        // appended last to the field list below.
                        valueString += ",'" + EscapeQuote(singleBizMark) + "'";

                        //fieldString已经包括了用户标记、业务标记
                        string fieldString = m_LocalFieldNames + "," + TableConfig.LocalBizMark;
                        string strSql = string.Format("Insert Into {0}({1})Values({2})",
                            TableConfig.LocalTableName, fieldString, valueString);

                        mySqlCollection.Add(strSql);
                    }
                    else
                    {
                        //已经有更新了根据主键进行更新。
                        string updateString = GetLocalUpdateFieldValueString(TableConfig, myParent, userData.UserMark, string.Empty);

                        //更新对应的记录
                        string strSql = string.Format("Update {0} Set {1} Where {2}='{3}'",
                            TableConfig.LocalTableName, updateString, TableConfig.LocalPrimary, EscapeQuote(localPrimaryValue));
                        mySqlCollection.Add(strSql);
                    }
                }
            }
            return mySqlCollection;
        }

        /// <summary>
        /// Returns the local primary key of the row matching the record's primary key, user mark
        /// and biz mark, or null when none matches; with several matches the first row is used.
        /// </summary>
        private string GetLocalPrimaryValue(string userMark, string myPrimaryValue, string bizMarkValue)
        {
            //根据主键字段名、主键值、标记查询。
            if (m_LocalTableCache == null)
            {
                //读取本地数据，用于查询对应的记录是否存在。
                string strSql = string.Format("Select {0},{1},{2},{3} From {4}",
                    TableConfig.LocalPrimary, TableConfig.TablePrimary,
                    TableConfig.LocalMark, TableConfig.LocalBizMark, TableConfig.LocalTableName);
                // Loaded once, with only the four needed columns. Later calls filter this copy in
                // memory, so statements generated during this run are not reflected in it.
                m_LocalTableCache = AppConfig.BizDBHelper.DbHelper.GetDataTable(strSql);
            }

            // 获取查询条件
            string filterSql = string.Format("{0} = '{1}' And {2} = '{3}' And {4} = '{5}'",
                TableConfig.TablePrimary, EscapeQuote(myPrimaryValue),
                TableConfig.LocalMark, EscapeQuote(userMark),
                TableConfig.LocalBizMark, EscapeQuote(bizMarkValue));

            // Values are quote-escaped for the DataTable.Select expression, so a key such as a'b
            // becomes 'a''b' instead of ending the literal early.
            DataRow[] findRows = m_LocalTableCache.Select(filterSql);
            if (findRows.Length == 0)
                return null;

            // A DBNull key becomes an empty string through ToString, and callers treat that the
            // same as no match.
            string localPrimary = findRows[0][TableConfig.LocalPrimary].ToString();
            return localPrimary;
        }

        /// <summary>
        /// Follows the same rules as the force path: null for no nodes, an exception for a node
        /// without a primary key value, otherwise the statements of all nodes concatenated.
        /// </summary>
        private List<string> CreateLocalNewRecord(List<XmlNode> myNewNodes, string myPrimaryAlias, List<MUserMark> myMarkList)
        {
            if (myNewNodes.Count <= 0)
                return null;

            List<string> mySqlCollection = new List<string>();
            foreach (XmlNode singleNewRecord in myNewNodes)
            {
                //往数据库插入或更新
                string primaryValue = ReadNodeValueOfString(singleNewRecord, myPrimaryAlias);
                if (string.IsNullOrEmpty(primaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName), ExceptionTypes.BizDeal);

                List<string> sqlCollection = CreateJudgeInsertSql(TableConfig, singleNewRecord, myMarkList, primaryValue);
                mySqlCollection.AddRange(sqlCollection);
            }
            return mySqlCollection;
        }

        /// <summary>
        /// Insert-only variant for new records. A user whose mark is in the GetExistUserMark list
        /// for this primary key is skipped, so existing copies are not touched here; otherwise the
        /// method adds one Insert per biz mark under the record's parent biz mark.
        /// </summary>
        private List<string> CreateJudgeInsertSql(MCodeTable myTable, XmlNode myParent, List<MUserMark> myMarkList, string myPrimaryValue)
        {
            //根据主键值，判断是否存在记录。排除已用的用户标记
            string bizSortValue = ReadBizSortValue(myParent, myPrimaryValue);
            List<string> existMarkList = GetExistUserMark(myTable, myPrimaryValue);

            List<string> mySqlCollection = new List<string>();
            foreach (MUserMark userData in myMarkList)
            {
                //需要处理排序字段,排序字段不为空,且排序标识不为空,且排序字段项中不包括排序字段值
                if (!string.IsNullOrEmpty(TableConfig.LocalSortName))
                {
                    if (bizSortValue == null || !userData.SortItems.Contains(bizSortValue))
                        continue;
                }

                //已存在该用户标记的记录，则继续循环
                if (existMarkList.Contains(userData.UserMark))
                    continue;

                string myParentBizMark = GetParentBizMarkValue(myParent);
                if (!userData.BizMarkItems.ContainsKey(myParentBizMark))
                    continue;

                //插入新纪录，业务标识来源
                List<string> bizMarkList = userData.BizMarkItems[myParentBizMark];
                foreach (string singleBizMark in bizMarkList)
                {
                    //插入新纪录
                    string valueString = GetLocalInsertFieldValueString(myTable, myParent, userData.UserMark);
                    valueString += ",'" + EscapeQuote(singleBizMark) + "'";

                    //fieldString已经包括了用户标记、业务标记字段名
                    string fieldString = m_LocalFieldNames + "," + myTable.LocalBizMark;
                    string strSql = string.Format("Insert Into {0}({1})Values({2})",
                        myTable.LocalTableName, fieldString, valueString);
                    mySqlCollection.Add(strSql);
                }
            }
            return mySqlCollection;
        }

        /// <summary>
        /// 获取父记录上级标识字段值。不存在则认为有错
        /// </summary>
        private string GetParentBizMarkValue(XmlNode myParent)
        {
            //不存在则认为XML输出错误。
            MCodeField myField = TableConfig.FieldCollection.Find(myItem => myItem.FieldName == TableConfig.LocalParentBizMark);
            // The parent biz mark column must be a configured field, because its XML alias is
            // needed to read the value from the record node.
            if (myField == null)
            {
                string message = string.Format(Resources.H_469, TableConfig.TableName, TableConfig.LocalSortName);
                throw new ClientUpdateException(message, ExceptionTypes.BizDeal);
            }

            string value = ReadNodeValueOfString(myParent, myField.FieldAlias);
            return value;
        }
        #endregion

        #region 处理一次性SQL语句
        /// <summary>
        /// Only updates local rows that already exist, and applies no sort filter. The Where clause
        /// also requires the one-time sign column not to hold this update's sign yet, so a row is
        /// updated once.
        /// </summary>
        protected override List<string> CreateOnceUpdateSqlList(XmlNode myNode, string myParamsValue, string myUpdateSign, List<MUserMark> myMarkList)
        {
            //查询本地记录是否存在，如果存在执行一次性SQL语句。生成多个一次性SQL语句
            List<string> mySqlCollection = new List<string>();
            // myParamsValue serves as the record's primary key value when looking up local rows.
            foreach (MUserMark userData in myMarkList)
            {
                string myParentBizMark = GetParentBizMarkValue(myNode);
                if (!userData.BizMarkItems.ContainsKey(myParentBizMark))
                    continue;

                //业务标识来源
                List<string> bizMarkList = userData.BizMarkItems[myParentBizMark];
                foreach (string singleBizMark in bizMarkList)
                {
                    //先查询，存在则更新
                    string localPrimaryValue = GetLocalPrimaryValue(userData.UserMark, myParamsValue, singleBizMark);
                    if (string.IsNullOrEmpty(localPrimaryValue))
                        continue;

                    //已经有更新了根据主键进行更新。
                    string updateString = GetLocalUpdateFieldValueString(TableConfig, myNode, userData.UserMark, myUpdateSign);

                    //更新对应的记录
                    string strSql = string.Format("Update {0} Set {1} Where {2}='{3}' And ({4}<>'{5}' Or {4} Is Null)",
                        TableConfig.LocalTableName, updateString,
                        TableConfig.LocalPrimary, EscapeQuote(localPrimaryValue),
                        TableConfig.LocalOneSignName, EscapeQuote(myUpdateSign));
                    // The Is Null branch above is needed because <> alone is not true for a NULL
                    // column in SQL, so rows never stamped with a sign would otherwise be left
                    // out.
                    mySqlCollection.Add(strSql);
                }
            }
            return mySqlCollection;
        }
        #endregion

        #region 处理主入口

        /// <summary>
        /// 创建升级SQL语句。
        /// </summary>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            //处理更新xml。
            //遍历各个节点，新增，强制更新，一次性更新，生成ＳＱＬ.
            List<string> strSqlList = BeginCreateUpdateSqlList(myCodeFile, delegate(string mainPrimaryAlias, List<MUserMark> myMarkList, MCodeUpdateInfo updateInfo)
            {
                //主记录对应的列表
                List<string> mySqlCollection = new List<string>();
                // Each call builds its statements in a fixed order: new-node inserts, then
                // force-node insert-or-update, then one-time updates. The new and force builders
                // return null for no nodes, and every result is null-checked before being added.
                List<string> newSqlCollection = CreateLocalNewRecord(updateInfo.NewNodes, mainPrimaryAlias, myMarkList);
                if (newSqlCollection != null)
                    mySqlCollection.AddRange(newSqlCollection);

                List<string> forceSqlCollection = CreateLocalUpdateOrInsertRecord(updateInfo.ForceNodes, mainPrimaryAlias, myMarkList);
                if (forceSqlCollection != null)
                    mySqlCollection.AddRange(forceSqlCollection);

                List<string> onceSqlCollection = CreateLocalOnceRecord(updateInfo.OnceNodes, mainPrimaryAlias, myMarkList);
                if (onceSqlCollection != null)
                    mySqlCollection.AddRange(onceSqlCollection);

                return mySqlCollection;
            });
            return strSqlList;
        }
        #endregion

        /// <summary>
        /// 转义单引号，用于拼接到带引号的值中。
        /// </summary>
        private static string EscapeQuote(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal: a'b
            // becomes a''b. Null is returned unchanged.
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }
    }
}
