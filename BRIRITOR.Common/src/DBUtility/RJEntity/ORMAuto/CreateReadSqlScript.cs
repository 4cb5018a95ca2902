/*
 * Builds MUpdateInfo read scripts for one database type, selecting rows by primary key, by
 * relation foreign key, or by a caller's filter. The SQL text comes from CreateUpdateSqlScript,
 * and the parameters come from the ParamsFactory object for the same type. The results set only
 * the table name, text and parameters, with no operation type or model.
 */
using System;
using BRIRITOR.Common.DBUtility.RJEntity.Ado;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.Common.DBUtility.RJEntity.ORMAuto
{
    /// <summary>
    /// 创建读取模型的SQL脚本及参数。
    /// </summary>
    internal class CreateReadSqlScript
    {
        private readonly DatabaseTypes m_DbType;

        public CreateReadSqlScript(DatabaseTypes dbType)
        {
            m_DbType = dbType;
        }

        /// <summary>
        /// 按主键读取的脚本。
        /// </summary>
        public MUpdateInfo GetModelReadSqlScriptByPrimary(MTableInfo tableInfo, Type objType, string primaryId)
        {
            MUpdateInfo result = new MUpdateInfo();
            result.TableName = tableInfo.TableName;
            result.SqlText = new CreateUpdateSqlScript(tableInfo, m_DbType).CreateReadSql(true);
            result.Params = ParamsFactory.CreateParamObj(m_DbType, tableInfo.FieldCollection).CreateParamsOfSelect(objType, primaryId);
            return result;
        }

        /// <summary>
        /// 按关系外键读取的脚本。
        /// </summary>
        public MUpdateInfo GetModelReadSqlScriptByRelation(MTableInfo tableInfo, Type objType, string relationValue)
        {
            MUpdateInfo result = new MUpdateInfo();
            result.TableName = tableInfo.TableName;
            result.SqlText = new CreateUpdateSqlScript(tableInfo, m_DbType).CreateReadSql(false);
            // Unlike the primary-key path, the single relation parameter object is wrapped in a
            // new one-element array.
            result.Params = new object[] { ParamsFactory.CreateParamObj(m_DbType, tableInfo.FieldCollection).CreateRelationParams(objType, relationValue) };
            return result;
        }

        /// <summary>
        /// 按条件读取的脚本：条件为整条 select 语句时原样执行。
        /// </summary>
        public MUpdateInfo GetModelReadSqlByCondition(MTableInfo tableInfo, string filterSql)
        {
            MUpdateInfo result = new MUpdateInfo();
            result.TableName = tableInfo.TableName;
            // A null filter becomes an empty string, which CreateWhereSql turns into no where
            // clause at all.
            string condition = filterSql == null ? string.Empty : filterSql.Trim();
            // The check needs a space after the keyword. A whole statement must begin with "select
            // " in any letter case to run as written, without the mapped select.
            if (condition.StartsWith("select ", StringComparison.OrdinalIgnoreCase))
                result.SqlText = condition;
            else
                result.SqlText = new CreateUpdateSqlScript(tableInfo, m_DbType).CreateSelectSql(tableInfo.FieldCollection, CreateWhereSql(condition));
            return result;
        }

        /// <summary>
        /// 条件转为 where 子句：空条件为空串，"where"/"order by" 开头的原样返回，其余前加 "where"。
        /// </summary>
        internal static string CreateWhereSql(string condition)
        {
            if (condition == null || condition.Trim().Length == 0) return string.Empty;
            string text = condition.Trim();
            // For example, "id = 3" becomes "where id = 3", "order by name" is kept as is, and
            // whitespace-only input gives an empty string.
            if (text.StartsWith("where ", StringComparison.OrdinalIgnoreCase)
                || text.StartsWith("order by ", StringComparison.OrdinalIgnoreCase))
                return text;
            return "where " + text;
        }
    }
}
