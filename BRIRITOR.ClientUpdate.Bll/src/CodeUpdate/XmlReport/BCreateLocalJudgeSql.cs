/*
 * Variant of the local sync that keeps existing local rows for forced changes. Each forced record
 * is updated in place under every mark that already has it and inserted under marks that do not.
 * New and once records go through the inherited methods unchanged. The existence check uses the
 * inherited cached lookup, so it sees the local table as it was when first loaded.
 */
using System.Collections.Generic;
using System.Xml;
using BRIRITOR.ClientUpdate.Bll.Properties;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate.Bll.CodeUpdate.XmlReport
{
    /// <summary>
    /// 判断是否存在，不存在时插入，存在是更新
    /// </summary>
    internal class BCreateLocalJudgeSql : BCreateLocalForceSql
    {
        #region 构造方法

        /// <summary>
        /// 
        /// </summary>
        /// <param name="myTableConfig"></param>
        public BCreateLocalJudgeSql(MCodeTable myTableConfig) : base(myTableConfig)
        {
        }
        #endregion

        #region 本地创建方法

        /// <summary>
        /// 创建本地插入更新纪录
        /// </summary>
        /// <param name="forceUpdateNodes"></param>
        /// <param name="myPrimaryAlias"></param>
        /// <param name="myMarkList"></param>
        /// <returns></returns>
        private List<string> CreateLocalUpdateOrInsertRecord(List<XmlNode> forceUpdateNodes, string myPrimaryAlias,
                                                             List<MUserMark> myMarkList)
        {
            // Returns null for an empty list, which the callback treats as no statements.
            if (forceUpdateNodes.Count <= 0) return null;
            List<string> sqlList = new List<string>();
            foreach (XmlNode node in forceUpdateNodes)
            {
                string primaryValue = ReadNodeValueOfString(node, myPrimaryAlias);
                // Every forced node must carry the primary value, since it is used to find the
                // existing local row.
                if (string.IsNullOrEmpty(primaryValue))
                    throw new ClientUpdateException(string.Format(Resources.H_466, TableConfig.TableName));
                List<string> updateSqlList = CreateLocalUpdateOrInsertSql( node, myMarkList, primaryValue);
                sqlList.AddRange(updateSqlList);
            }
            return sqlList;
        }

        /// <summary>
        /// 创建更新或者插入方法
        /// </summary>
        /// <param name="myParent"></param>
        /// <param name="myMarkList"></param>
        /// <param name="myPrimaryValue"></param>
        /// <returns></returns>
        private List<string> CreateLocalUpdateOrInsertSql( XmlNode myParent, List<MUserMark> myMarkList,
                                                         string myPrimaryValue)
        {
            // The sort value gates which marks receive the record, in the same way as in the
            // inherited insert methods.
            string sortValue = ReadBizSortValue(myParent, myPrimaryValue);

            string sql;
            List<string> sqlList = new List<string>();
            foreach (MUserMark myMark in myMarkList)
            {
                if (!string.IsNullOrEmpty(TableConfig.LocalSortName))
                {
                    // With a sort field configured, marks whose local rows lack this record's sort
                    // value get neither an insert nor an update.
                    if (sortValue == null || !myMark.SortItems.Contains(sortValue))
                    {
                        continue;
                    }
                }
                // Cached lookup of this record's local row under the mark. No row means an insert
                // with a new GUID key; otherwise that row is updated by its local key.
                string localPrimaryValue = GetLocalPrimaryValue(myMark.UserMark, myPrimaryValue);
                if (string.IsNullOrEmpty(localPrimaryValue))
                {
                    string fieldValues = GetLocalInsertFieldValueString(TableConfig, myParent, myMark.UserMark);
                    sql = string.Format(
                        LOCAL_INSERT_FORMAT, TableConfig.LocalTableName, m_LocalFieldNames, fieldValues);
                }
                else
                {
                    // Called without a sign, so when the table has a sign column the update writes
                    // an empty sign, and a later once update with any non-empty sign will apply to
                    // the row.
                    string fieldAndValues = GetLocalUpdateFieldValueString(TableConfig, myParent, myMark.UserMark);
                    sql = string.Format(
                        LOCAL_UPDATE_FORMAT, TableConfig.LocalTableName, fieldAndValues, 
                        TableConfig.LocalPrimary, localPrimaryValue.Replace("'", "''"));
                }
                sqlList.Add(sql);
            }
            return sqlList;
        }

        #endregion

        #region 覆盖方法
        /// <summary>
        /// 开始创建更新SQL集合,一次创建后专用，也可以根据相似度分析强制分离
        /// </summary>
        /// <param name="myCodeFile"></param>
        /// <returns></returns>
        public override List<string> CreateUpdateSqlList(MCodeFile myCodeFile)
        {
            List<string> sqlList = BeginCreateUpdateSqlList(myCodeFile, delegate(string mainPrimaryAlias
                , List<MUserMark> myMarkList
                , MCodeUpdateInfo updateInfo)
            {
                List<string> localSqlList = new List<string>();
                List<string> newRecord = CreateLocalNewRecord(updateInfo.NewNodes, mainPrimaryAlias, myMarkList);
                if (newRecord != null)
                    localSqlList.AddRange(newRecord);

                // The only difference from the inherited override: forced nodes are updated or
                // inserted instead of being deleted and reinserted, so the existing local keys are
                // kept.
                List<string> forceRecord = CreateLocalUpdateOrInsertRecord(updateInfo.ForceNodes, mainPrimaryAlias, myMarkList);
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
