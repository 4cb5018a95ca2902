/*
 * Builds SQL UPDATE statements that change or restore the state column of selected bill rows, and
 * runs them in one transaction. UpdateBillsState and RestoreBillState turn each selected row into
 * one statement through CreateStateUpdateSql. That method takes the table and key column from
 * TreeConfig's defaults, or from a per-module mapping chosen by a field of the row. A state value
 * may have one or two characters, and in a two-character state the second character is the state
 * it replaced. TreeConfig must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using static BRIRITOR.CysaRel.DataAccess;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// 单据管理业务处理
    /// </summary>
    class BBillsBizDeal
    {
        /// <summary>
        /// 单据树节点配置
        /// </summary>
        public MTreeSource TreeConfig
        {
            get;
            set;
        }

        /// <summary>
        /// 创建变更单据状态SQL语句
        /// </summary>
        private List<string> CreateChangeStateSqls(List<DataRowView> selectedRows, MStateNode stateConfig, string newStateId)
        {
            List<string> result = new List<string>();
            foreach (DataRowView myRow in selectedRows)
            {
                // If the row already holds a stacked two-character state, only its underlying
                // second character is kept, so states never stack more than one level deep.
                string thisState = myRow[stateConfig.FieldName].ToString().Trim();
                if (thisState.Length == 2)
                    thisState = thisState[1].ToString();
                string state = newStateId;
                // Symbol states are prefixed onto the prior state, while other states replace it.
                // For example, current "D1" with new "D" in SymbolStates gives "D"+"1" = "D1";
                // with a new state not in SymbolStates, the result is just the new state.
                if (stateConfig.SymbolStates.Contains(newStateId))
                    state += thisState;
                string sql = CreateStateUpdateSql(myRow, stateConfig.FieldName, state);
                result.Add(sql);
            }
            return result;
        }
        /// <summary>
        /// 创建更新状态SQL
        /// </summary>
        private string CreateStateUpdateSql(DataRowView myRow, string stateFieldName, string newStateId)
        {
            string tableName;
            string primaryName;
            // With no module mapping, every row goes to the same default table and key column.
            if (TreeConfig.ModuleConfig == null)
            {
                tableName = TreeConfig.DefaultTableName;
                primaryName = TreeConfig.DefaultPrmaryName;
            }
            else
            {
                string moduleName = myRow[TreeConfig.ModuleConfig.FieldName].ToString();
                // The value of the row's module field selects which table and key column this row
                // is written to.
                MModuleNodeMapping config = TreeConfig.ModuleConfig.ModuleList[moduleName];
                tableName = config.TableName;
                primaryName = config.PrimaryFieldName;
            }
            string primaryValue = myRow[primaryName].ToString();
            // Only the state and key values pass through EscapeSqlValue; the table and column
            // names are inserted as given by the configuration.
            string sql = string.Format("UPDATE {0} SET {1} = '{2}' WHERE {3} = '{4}'", tableName, stateFieldName, EscapeSqlValue(newStateId), primaryName, EscapeSqlValue(primaryValue));
            return sql;
        }
        /// <summary>
        /// 转义SQL字符串值
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles single quotes so the value stays inside its quoted literal, for example
            // O'Neil becomes O''Neil; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 创建回复单据状态SQL语句
        /// </summary>
        private List<string> CreateRestoreStateSqls(List<DataRowView> selectedRows, MStateNode stateConfig)
        {
            List<string> result = new List<string>();
            foreach (DataRowView myRow in selectedRows)
            {
                string thisState = myRow[stateConfig.FieldName].ToString().Trim();
                // Only stacked two-character states can be restored; other rows produce no
                // statement.
                if (thisState.Length != 2) continue;
                string state = thisState[1].ToString();
                string sql = CreateStateUpdateSql(myRow, stateConfig.FieldName, state);
                result.Add(sql);
            }
            return result;
        }

        /// <summary>
        /// 更新单据状态
        /// </summary>
        public void UpdateBillsState(List<DataRowView> selectedRows, string newStateId)
        {
            List<string> sqls = CreateChangeStateSqls(selectedRows, TreeConfig.StateConfig, newStateId);
            // All statements are added inside a single ExecuteInTransaction call; an empty
            // selection still passes an empty list.
            BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
            {
                    myHelper.AddObject(sqls);
            });
        }

        /// <summary>
        /// 判断是否为删除单据
        /// </summary>
        /// <param name="myRow">行信息</param>
        public bool JudgeIsDeleteState(DataRowView myRow)
        {
            if (myRow == null) throw new BRIRITOR.CysaRel.CysaRelException(ExceptionType.ObjectIsNull, "myRow 为空，请检查！");
            // With no delete state configured, no row is ever treated as deleted.
            if (string.IsNullOrEmpty(TreeConfig.StateConfig.DeleteStateValue)) return false;
            string myState = myRow[TreeConfig.StateConfig.FieldName].ToString();
            // StartsWith matches both the plain delete state and a delete state stacked over a
            // prior state.
            if (myState.StartsWith(TreeConfig.StateConfig.DeleteStateValue)) return true;
            return false;
        }

        /// <summary>
        /// 还原单据状态
        /// </summary>
        public bool RestoreBillState(List<DataRowView> selectedRows)
        {
            if (selectedRows == null) return false;
            List<string> sqls = CreateRestoreStateSqls(selectedRows, TreeConfig.StateConfig);
            // Returns false without touching the database when no selected row has a restorable
            // state.
            if (sqls.Count == 0) return false;
            BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
            {
                myHelper.AddObject(sqls);
            });
            return true;
        }
    }
}
