/*
 * Loads backup table definitions (MBizTable) from a business database's configuration store and
 * links child tables to their parents. GetAllTableList reads every row. GetIncrementTableList and
 * GetIncrementCacheTableList read rows filtered by SR.WhereDefSql, link them through
 * FormatIncrementTables, and then keep only increment tables. The cache variant also drops any
 * table that GetModifyTableNames does not report as changed after a given time; that list comes
 * from reading a log query on the business database.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

using BRIRITOR.Common;
using BRIRITOR.DataManage.Model;
using BRIRITOR.DataManage.Bll.Properties;

namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 备份数据库表管理
    /// </summary>
    internal class BizTableManage
    {
        #region Methods
        /// <summary>
        /// 获得全部表集合
        /// </summary>
        /// <param name="myConfig">业务库配置</param>
        /// <param name="isSetRelation">设置表关联</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MBizTable> GetAllTableList(MBizConfig myConfig, bool isSetRelation)
        {
            // With isSetRelation false, this class fills no SubTables lists.
            List<MBizTable> myList = myConfig.ConfigDbEntityHelper.GetList<MBizTable>("", false, false);
            if (isSetRelation) myList = FormatIncrementTables(myList);
            return myList;
        }

        /// <summary>
        /// 获得增量备份表集合
        /// </summary>
        /// <param name="myConfig">业务库配置</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MBizTable> GetIncrementTableList(MBizConfig myConfig)
        {
            string myWhere = SR.WhereDefSql;
            List<MBizTable> myTables = myConfig.ConfigDbEntityHelper.GetList<MBizTable>(myWhere, false, false);
            // A null list from the store is returned to the caller as null, not as an empty list.
            if (myTables == null) return null;

            // 进行关联表的设置
            myTables = FormatIncrementTables(myTables);

            // 筛选表类型 TableType==BizTableType.IncrementTable
            List<MBizTable> resultTables = myTables.FindAll(myItem => myItem.TableType == BizTableType.IncrementTable);

            // Kid tables are linked into their parents' SubTables before the filter, so a returned
            // increment table can carry children whose own type is not IncrementTable.
            return resultTables;
        }

        /// <summary>
        /// 获得增量缓存备份表集合
        /// </summary>
        /// <param name="myConfig">业务库配置</param>
        /// <param name="startTime">最后的更新时间</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MBizTable> GetIncrementCacheTableList(MBizConfig myConfig, DateTime startTime)
        {
            string myWhere = SR.WhereDefSql;
            List<MBizTable> myTables = myConfig.ConfigDbEntityHelper.GetList<MBizTable>(myWhere, false, false);
            if (myTables == null) return null;

            // 进行关联表的设置
            myTables = FormatIncrementTables(myTables);

            // 说明是 TableType==BizTableType.IncrementTable
            List<MBizTable> resultTables = myTables.FindAll(myItem => myItem.TableType == BizTableType.IncrementTable);

            // 获得修改过的表
            List<string> updateTables = GetModifyTableNames(myConfig, startTime);

            // 如果表没有变化，直接就移除，不备份了
            for (int i = resultTables.Count - 1; i >= 0; i--)
            {
                // Iterating backwards lets RemoveAt drop an item without skipping the next one.
                // For example, with tables A, B, C where only B changed, C at index 2 is removed,
                // B is kept, and A at index 0 is removed, leaving [B]. Names are matched exactly
                // and case-sensitively.
                if (updateTables.Contains(resultTables[i].TableName)) continue;
                else resultTables.RemoveAt(i);
            }
            return resultTables;
        }

        /// <summary>
        /// 格式化（重点是表结合的关联）自动备份表的集合
        /// </summary>
        /// <param name="myCollection">原生数据库集合</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MBizTable> FormatIncrementTables(List<MBizTable> myCollection)
        {
            foreach (MBizTable myTable in myCollection)
            {
                // Only kid tables are attached to a parent; tables of other types are left
                // unchanged.
                if (myTable.TableType != BizTableType.KidTable) continue;

                // The parent must be in the same list, matched by exact table name. If it is not,
                // the whole load fails with a database exception whose message is built from
                // Resources.H_002 using the child and parent names.
                MBizTable parentTable = myCollection.Find(myItem => myItem.TableName == myTable.ParentTableName);
                if (parentTable == null)
                {
                    string message = string.Format(Resources.H_002, myTable.TableName, myTable.ParentTableName);
                    throw new DataManageException(message, ExceptionType.DataBase);
                }
                // The list is created on first use, and later kids of the same parent are appended
                // in the order they appear in myCollection.
                if (parentTable.SubTables == null) parentTable.SubTables = new List<MBizTable>();
                parentTable.SubTables.Add(myTable);
            }
            // Returns the same list instance, changed in place.
            return myCollection;
        }

        /// <summary>
        /// 获得修改过的表
        /// </summary>
        /// <param name="myConfig">业务库配置</param>
        /// <param name="startTime">最后的更新时间</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetModifyTableNames(MBizConfig myConfig, DateTime startTime)
        {
            List<string> myCollection = new List<string>();
            string myOperSql = SR.BizLogCountSql;
            // Column 0 is read as the table name and column 1 as a time. A row counts only if its
            // time is strictly later than startTime, so a change exactly at startTime is ignored.
            // A name can be added more than once if several rows qualify.
            myConfig.DbHelper.ExecuteDataReader(delegate(IDataReader myReader, ref bool isContinue)
            {
                DateTime dtTime = myReader.GetDateTime(1);
                if (dtTime > startTime)
                {
                    string myTableName = myReader.GetString(0);
                    myCollection.Add(myTableName);
                }
                // Setting isContinue to true keeps the reader going over every row.
                isContinue = true;
            }, myOperSql);

            return myCollection;
        }

        #endregion

    }
}
