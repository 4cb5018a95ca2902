/*
 * Generates SQL that copies code-table records from an XML update file into a local table. Each
 * record is fanned out across every user mark and each of its sort values, but in the new and
 * force paths only pairs with a row in the mapping table are used. CreateUpdateSqlList routes
 * through the base's BeginCreateUpdateSqlList with CreateLocalSqlListOfFile, which joins
 * statements for new, force and once nodes in that order. New nodes give INSERTs only for marks
 * not yet present, force nodes give an INSERT or an UPDATE depending on the local lookup, and once
 * nodes give sign-tagged UPDATEs. Local rows are looked up in m_LocalTableCache, which is loaded
 * lazily and shared across all calls on the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    internal class BCreateLocalMappingSql : BCreateLocalForceSql
    {
        public BCreateLocalMappingSql(MCodeTable myTableConfig)
            : base(myTableConfig)
        {
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. Null stays null,
        /// which string.Format then renders as nothing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no force nodes, and the caller
        /// checks for null. A node lacking a value under the primary alias aborts the file with an
        /// exception.
        /// </summary>
        private List<string> CreateLocalMappingForceRecord(List<XmlNode> forceUpdateNodes,
            string myPrimaryAlias,
            List<MUserMark> myMarkList)
        {
            if(forceUpdateNodes.Count<=0)
                return null;
            var forceSqlList = new List<string>();
            //循环每条forceUpdate节点 
            foreach(XmlNode forceAlterNode in forceUpdateNodes)
            {
                string tablePrimaryValue = ReadNodeValueOfString(forceAlterNode, myPrimaryAlias);
                if(string.IsNullOrEmpty(tablePrimaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName),
                        ExceptionTypes.BizDeal);
 

                List<string> insertSqlList = CreateLocalMappingOrInsertSql(forceAlterNode, myMarkList, tablePrimaryValue);
                forceSqlList.AddRange(insertSqlList);
            }
            return forceSqlList;
        }

        /// <summary>
        /// Produces one statement per mapped (user mark, sort value) pair. It is an INSERT when the
        /// cache has no row for that primary, mark and sort, and otherwise an UPDATE keyed by the
        /// local primary with an empty update sign. For example, two marks with three sort items
        /// each, all mapped, give six statements.
        /// </summary>
        private List<string> CreateLocalMappingOrInsertSql(XmlNode myParent,List<MUserMark> myMarkList,string myPrimaryValue)
        {
            var resultSqlList = new List<string>();
            foreach(MUserMark userMarkItem in myMarkList)
            {
                foreach(string sortValue in userMarkItem.SortItems)
                {
                    bool result = IsExistMappingRecord(myPrimaryValue, sortValue);
                    if(!result)//如果不存在于映射表中，直接跳过
                    {
                        continue;
                    }
                    string localPrimaryValue = GetLocalPrimaryValue(myPrimaryValue, userMarkItem.UserMark, sortValue);
                    string resultSql;
                    if(string.IsNullOrEmpty(localPrimaryValue))
                    {
                        string insertFieldValue = GetLocalInsertFieldValueString(TableConfig, myParent, userMarkItem.UserMark);
                        // The sort column and its quoted value are appended after the shared field
                        // list and values, so each inserted row carries its sort value.
                        resultSql = string.Format(LOCAL_INSERT_FORMAT, TableConfig.LocalTableName, m_LocalFieldNames + "," + TableConfig.LocalSortName, insertFieldValue + ",'" + EscapeSqlValue(sortValue) + "'");

                    }
                    else
                    {
                        string updateFieldValue = GetLocalUpdateFieldValueString(TableConfig, myParent, userMarkItem.UserMark, "");
                        resultSql = string.Format(LOCAL_UPDATE_FORMAT, TableConfig.LocalTableName, updateFieldValue, TableConfig.LocalPrimary, EscapeSqlValue(localPrimaryValue));
                    }
                    resultSqlList.Add(resultSql);
                }
            }
            return resultSqlList;
        }
        /// <summary>
        /// 判断是否存在于映射表中
        /// </summary>
        private bool IsExistMappingRecord(string primaryValue, string sortValue)
        {
            string sql = string.Format(Resources.XmlSele_CreateMapping, TableConfig.MappingTableName,
                TableConfig.TablePrimary, EscapeSqlValue(primaryValue), TableConfig.LocalSortName, EscapeSqlValue(sortValue));
            string objString = AppConfig.BizDBHelper.DbHelper.GetObject(sql).ToString();
            int mappingCount = int.Parse(objString);
            if(mappingCount > 0)
                return true;
            return false;
        }
        /// <summary>
        /// 查找本地记录的主键记录
        /// </summary>
        private string GetLocalPrimaryValue(string myPrimaryValue, string userMark, string mySortValue)
        {
            if(m_LocalTableCache == null)
            {
                string mapSql = string.Format(Resources.XmlSele_SelectMapping, TableConfig.LocalPrimary,
                    TableConfig.TablePrimary, TableConfig.LocalMark, TableConfig.LocalSortName, TableConfig.LocalTableName);
                m_LocalTableCache = AppConfig.BizDBHelper.DbHelper.GetDataTable(mapSql);
            }
            DataRow[] results = m_LocalTableCache.Select(string.Format(Resources.XmlSele_MappingFilter,
                TableConfig.TablePrimary, EscapeSqlValue(myPrimaryValue), TableConfig.LocalMark, EscapeSqlValue(userMark), TableConfig.LocalSortName, EscapeSqlValue(mySortValue)));
            if(results.Length == 0)
                return null;
            string localPrimary = results[0][TableConfig.LocalPrimary].ToString();
            return localPrimary;
        }

        /// <summary>
        /// Unlike the force path, this skips the mapping-table check and only touches pairs that
        /// already have a local row. A missing row is neither inserted nor reported. The format
        /// also receives the once-sign column name and the escaped update sign.
        /// </summary>
        protected override List<string> CreateOnceUpdateSqlList(XmlNode myNode, string myPrimaryValue,
            string myUpdateSign, List<MUserMark> myMarkList)
        {
            var onceUpdateList = new List<string>();

            foreach(MUserMark userMarkItem in myMarkList)
            {
                foreach(string sortValue in userMarkItem.SortItems)
                {
                    string localPrimaryValue = GetLocalPrimaryValue(myPrimaryValue, userMarkItem.UserMark, sortValue);
                    if(string.IsNullOrEmpty(localPrimaryValue))
                    {
                        continue;
                    }
                    string updateFieldValue = GetLocalUpdateFieldValueString(TableConfig, myNode, userMarkItem.UserMark, myUpdateSign);
                    string sql = string.Format(LOCAL_ONCE_UPDATE_FORMAT, TableConfig.LocalTableName,
                        updateFieldValue, TableConfig.LocalPrimary, EscapeSqlValue(localPrimaryValue), TableConfig.LocalOneSignName,
                        EscapeSqlValue(myUpdateSign));
                    onceUpdateList.Add(sql);
                }
            }
            return onceUpdateList;
        }

        /// <summary>
        /// Follows the same shape as the force path: it returns null for no nodes and throws on a
        /// missing primary value. New nodes, however, only ever lead to INSERTs and never to
        /// UPDATEs.
        /// </summary>
        private List<string> CreateLocalMappingNewRecord(List<XmlNode> myNewNodes, string myPrimaryAlias, List<MUserMark> myMarkList)
        {
            if(myNewNodes.Count <= 0)
                return null;
            var newSqlList = new List<string>();
            //循环每条Add节点 
            foreach(XmlNode newNode in myNewNodes)
            {
                string tablePrimaryValue = ReadNodeValueOfString(newNode, myPrimaryAlias);
                if(string.IsNullOrEmpty(tablePrimaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName),
                        ExceptionTypes.BizDeal);
                
                List<string> insertSqlList = CreateJudgeInsertSql(TableConfig, newNode, myMarkList, tablePrimaryValue);
                newSqlList.AddRange(insertSqlList);
            }
            return newSqlList;
        }
       
        /// <summary>
        /// 根据表标识和规则标识判断是否存在，如果不存在，就添加映射
        /// </summary>
        private List<string> CreateJudgeInsertSql(MCodeTable myTable, XmlNode myParent,
            List<MUserMark> myMarkList, string myPrimaryValue)
        {
            string resultSql = string.Empty;
            // existList is fetched once per primary value and is not updated inside the loop. A
            // mark absent from it therefore gets one INSERT per mapped sort item, not just one in
            // total.
            List<string> existList = GetExistUserMark(myTable, myPrimaryValue);
            var resultSqlList = new List<string>();
            foreach(MUserMark userMarkItem in myMarkList)
            {
                foreach(string sortValue in userMarkItem.SortItems)
                {
                    bool isExistMappingRecord = IsExistMappingRecord(myPrimaryValue, sortValue);
                    if(!isExistMappingRecord)//如果不存在于映射表中，直接跳过
                    {
                        continue;
                    }
                    //拼装插入语句
                    string insertFieldValue = GetLocalInsertFieldValueString(myTable, myParent, userMarkItem.UserMark);
                    string sql = string.Empty;
                    //如果不包含则，生成此映射记录
                    if(!existList.Contains(userMarkItem.UserMark))
                    {
                        sql = string.Format(LOCAL_INSERT_FORMAT, TableConfig.LocalTableName, m_LocalFieldNames + "," + TableConfig.LocalSortName, insertFieldValue + ",'" + EscapeSqlValue(sortValue) + "'");
                        resultSqlList.Add(sql);
                    }
                    
                }
            }
            return resultSqlList;
        }
     
        /// <summary>
        /// Delegates to the base's BeginCreateUpdateSqlList, passing CreateLocalSqlListOfFile,
        /// which receives the primary alias, the user marks and the parsed update info.
        /// </summary>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            List<string> alterList = BeginCreateUpdateSqlList(myCodeFile, CreateLocalSqlListOfFile);
            return alterList;
        }

        /// <summary>
        /// Statements are joined in a fixed order, new then force then once, so inserts come before
        /// updates within the returned list. Sub-results that are null are skipped.
        /// </summary>
        private List<string> CreateLocalSqlListOfFile(string mainPrimaryAlias, List<MUserMark> myMarkList, MCodeUpdateInfo updateInfo)
        {
            var result = new List<string>();
            List<string> newSqlList = CreateLocalMappingNewRecord(updateInfo.NewNodes, mainPrimaryAlias, myMarkList);
            if(newSqlList != null)
                result.AddRange(newSqlList);
            List<string> forceSqlList = CreateLocalMappingForceRecord(updateInfo.ForceNodes, mainPrimaryAlias, myMarkList);
            if(forceSqlList != null)
                result.AddRange(forceSqlList);
            List<string> onceSqlList = CreateLocalOnceRecord(updateInfo.OnceNodes, mainPrimaryAlias, myMarkList);
            if(onceSqlList != null)
                result.AddRange(onceSqlList);
            return result;
        }
    }
}
