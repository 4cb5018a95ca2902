/*
 * Reads, updates and deletes per-user code records for the current base-data user, and deletes a
 * row from a named table by its key, all through the data-access helper. Filters are built as SQL
 * text, with each string value first passed through EscapeSqlValue. Null models and empty
 * arguments raise CysaRelException before any database call is made.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.UStyle;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 基础类型管理业务数据
    /// </summary>
    internal  class BBaseCodeManage
    {
        #region 用户数据操作区
        /// <summary>
        /// 获取用户数据集
        /// </summary>
        /// <param name="myCode"></param>
        /// <returns></returns>
        public List<MUserCode> GetUserCodeCollection(string myCode)
        {
            // Records are limited to one code type and the current base-data user, and come back
            // ordered by CreateTime.
            string userID = UserLocalConfig.GetCurrentBaseDataUserId();
            string condition = string.Format("CodeType='{0}' And UserId='{1}' order by CreateTime" , EscapeSqlValue(myCode), EscapeSqlValue(userID));
            List<MUserCode> codeList = BRIRITOR.CysaRel.DataAccess.BizEntityHelper.GetList<MUserCode>(condition, false, true);
            return codeList;
        }

        /// <summary>
        /// 修改模型
        /// </summary>
        /// <param name="model"></param>
        public void UpdateUserBaseData(MUserCode model)
        {
            // A null model raises ModelNullException so the helper is never called with nothing to
            // write.
            if (model == null)
                throw new CysaRelException(ExceptionType.ModelNullException, "MUserCode数据模型为空");
            DataAccess.BizEntityHelper.UpdateModel(model);
        }

        public void DeleteUserBaseData(MUserCode myModel)
        {
            // Same null guard as UpdateUserBaseData, raised before any delete is attempted.
            if (myModel == null)
                throw new CysaRelException(ExceptionType.ModelNullException, "MUserCode数据模型为空");
            DataAccess.BizEntityHelper.DeleteModel(myModel);
        }
        #endregion

        #region 数据重建
        /// <summary>
        /// 删除数据
        /// </summary>
        public void DeleteData(string tableName, string primaryFieldName, string primaryId)
        {
            // All three arguments are checked before the SQL is built, so an empty key can never
            // turn into a delete with an empty match.
            if (string.IsNullOrEmpty(tableName))
                throw new CysaRelException(ExceptionType.ArgNullException, "当前表名字为空");

            if (string.IsNullOrEmpty(primaryFieldName))
                throw new CysaRelException(ExceptionType.ArgNullException, "主键记录字段为空");

            if (string.IsNullOrEmpty(primaryId))
                throw new CysaRelException(ExceptionType.ArgNullException, "主键关键字为空");

            // Only the key value is escaped and quoted; the table and field names go into the SQL
            // as given.
            string deleteSql = string.Format("delete from {0} Where {1}='{2}'", tableName, primaryFieldName, EscapeSqlValue(primaryId));

            DataAccess.BizEntityHelper.DbHelper.ExecuteCommand(deleteSql);
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Single quotes are doubled, so a'b becomes a''b. Null stays null, and string.Format
            // then writes it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
