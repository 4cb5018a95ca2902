/*
 * Builds parameterized SQL text for one mapped table described by an MTableInfo. The standard
 * statements are insert, update, delete, select by primary key and select by the relation field.
 * There are also free-form select, delete, count and partial-update statements that take a
 * caller's condition or field list. Each placeholder is the column name after a prefix, ":" for
 * Oracle and "@" otherwise, and the prefix is fixed in the constructor. The five standard
 * statements are built lazily by private properties and cached in fields, so one instance builds
 * each text once; CreateUpdateSql and CreateReadSql choose among them. Select statements alias the
 * main table as "m" and join relation tables found from each field's source info. Update, delete
 * and primary-key reads all take their where clause from GetPrimaryFields, which throws when no
 * key field is mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.Common.DBUtility.RJEntity.Ado
{
    /// <summary>
    /// 创建SQL脚本类。
    /// </summary>
    class CreateUpdateSqlScript
    {
        #region 字段定义
        /// <summary>
        /// Mapping of the target table; its table name, field collection, source collection and
        /// last-modified column drive every statement built here.
        /// </summary>
        private MTableInfo m_Owner;
        /// <summary>
        /// 插入脚本。
        /// </summary>
        private string m_InsertScript;
        /// <summary>
        /// 更新脚本
        /// </summary>
        private string m_UpdateScript;
        /// <summary>
        /// 删除脚本
        /// </summary>
        private string m_DeleteScript;
        /// <summary>
        /// 根据主键查询的脚本。
        /// </summary>
        private string m_PrimaryQueryScript;
        /// <summary>
        /// 根据关系外键查询的脚本。
        /// </summary>
        private string m_RelationQueryScript;
        /// <summary>
        /// 参数的前缀
        /// </summary>
        private string m_ParamsPrefix;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="sender">对象映射信息。</param>
        /// <param name="dbType">数据库类型。</param>
        public CreateUpdateSqlScript(MTableInfo sender, DatabaseTypes dbType)
        {
            m_Owner = sender;
            // Every database type other than Oracle gets the "@" prefix.
            if (dbType == DatabaseTypes.Oracle)
            {
                m_ParamsPrefix = ":";
            }
            else
            {
                m_ParamsPrefix = "@";
            }
        }
        #endregion

        #region 操作方法。
        #region 私有属性。
        /// <summary>
        /// 获取插入Sql脚本。
        /// </summary>
        private string InsertScript
        {
            get
            {
                // The generators always return non-empty text, so this check builds the insert
                // statement at most once per instance.
                if (string.IsNullOrEmpty(m_InsertScript))
                    m_InsertScript = CreateInsetScript(m_Owner.FieldCollection);
                return m_InsertScript;
            }
        }
        /// <summary>
        /// 获取更新Sql脚本。
        /// </summary>
        private string UpdateScript
        {
            get
            {
                if (string.IsNullOrEmpty(m_UpdateScript))
                    m_UpdateScript = CreateUpdateScript(m_Owner.FieldCollection);
                return m_UpdateScript;
            }
        }

        /// <summary>
        /// 获取删除Sql脚本。
        /// </summary>
        private string DeleteScript
        {
            get
            {
                if (string.IsNullOrEmpty(m_DeleteScript))
                    m_DeleteScript = CreateDeleteScript(m_Owner.FieldCollection);
                return m_DeleteScript;
            }
        }
        /// <summary>
        /// 获取根据主键查询的SQL。
        /// </summary>
        private string PrimaryQueryScript
        {
            get
            {
                if (string.IsNullOrEmpty(m_PrimaryQueryScript))
                    m_PrimaryQueryScript = CreateReadSqlByPrimary(m_Owner.FieldCollection);
                return m_PrimaryQueryScript;
            }
        }
        /// <summary>
        /// 获取根据关系外键查询的脚本。
        /// </summary>
        private string RelationQueryScript
        {
            get
            {
                // If CreateReadSqlByRelation throws, the field stays empty and the next read tries
                // again and throws again.
                if (string.IsNullOrEmpty(m_RelationQueryScript))
                    m_RelationQueryScript = CreateReadSqlByRelation(m_Owner.FieldCollection);
                return m_RelationQueryScript;
            }
        }
        #endregion
        #region 创建插入脚本。
        /// <summary>
        /// 创建插入脚本。
        /// </summary>
        /// <param name="myCollection">模型字段集合。</param>
        /// <returns>创建的SQL脚本。</returns>
        private string CreateInsetScript(FieldCollection myCollection)
        {
            StringBuilder list = new StringBuilder(100);
            StringBuilder paramList = new StringBuilder(100);
            bool isFirst = true;
            // Fields are visited in key order, and the column list and value list are built in
            // step. For example, fields Id and Name with prefix "@" give "insert into  T (Id,Name)
            // values(@Id,@Name)".
            foreach (string key in myCollection.Keys)  
            {
                MFieldInfo myInfo = myCollection[key];
                //忽略来自父类，关系的字段。
                if (myInfo.SourceInfo != null) continue;
                if (isFirst)
                {
                    list.AppendFormat("{0}", myInfo.FieldName);
                    paramList.AppendFormat("{0}{1}", m_ParamsPrefix, myInfo.FieldName);
                    isFirst = false;
                }
                else
                {
                    list.AppendFormat(",{0}", myInfo.FieldName);
                    paramList.AppendFormat(",{0}{1}", m_ParamsPrefix, myInfo.FieldName);
                }
            }
            // The last-modified column is added only when the table names one and no field key
            // already has that name, so it is written once; its parameter takes the same name.
            if (!string.IsNullOrEmpty(m_Owner.LastedModifyFieldName))
            {
                if (!myCollection.ContainsKey(m_Owner.LastedModifyFieldName))
                {
                    list.AppendFormat(",{0}", m_Owner.LastedModifyFieldName);
                    paramList.AppendFormat(",{0}{1}", m_ParamsPrefix, m_Owner.LastedModifyFieldName);
                }
            }
            string result = string.Format("insert into  {0} ({1}) values({2})", m_Owner.TableName, list.ToString(), paramList.ToString());
            return result;
        }

        #endregion
        #region 创建更新脚本。
        /// <summary>
        /// 创建更新脚本
        /// </summary>
        /// <param name="myCollection">模型字段集合。</param>
        /// <returns>创建的更新脚本。</returns>
        private string CreateUpdateScript(FieldCollection myCollection)
        {
            StringBuilder list = new StringBuilder(100);
            bool isFirst = true;
            foreach (string key in myCollection.Keys)
            {
                MFieldInfo myInfo = myCollection[key];
                //忽略来自父类，关系的字段。
                if (myInfo.SourceInfo != null) continue;
                if (isFirst)
                {
                    // The format repeats the column name as the parameter name, for example
                    // "Name=@Name".
                    list.AppendFormat("{0}={1}{0}", myInfo.FieldName, m_ParamsPrefix);
                    isFirst = false;
                }
                else
                {
                    list.AppendFormat(",{0}={1}{0}", myInfo.FieldName, m_ParamsPrefix);
                }
            }
            if (!string.IsNullOrEmpty(m_Owner.LastedModifyFieldName))
            {
                if (!myCollection.ContainsKey(m_Owner.LastedModifyFieldName))
                    list.AppendFormat(",{0}={1}{0}", m_Owner.LastedModifyFieldName, m_ParamsPrefix);
            }
            // Key columns are not removed from the set list, so a table with key Id and field Name
            // gives "update T set Id=@Id,Name=@Name where Id=@Id".
            string primary = GetPrimaryFields(myCollection);
            string result = string.Format("update {0} set {1} where {2}"
                                            , m_Owner.TableName
                                            , list.ToString()
                                            , primary);
            return result;
        }
        #endregion
        #region 创建删除脚本。
        /// <summary>
        /// 创建删除脚本
        /// </summary>
        private string CreateDeleteScript(FieldCollection myCollection)
        {
            // Only the key condition is used, for example "delete from T where Id=@Id"; with no
            // key field GetPrimaryFields throws.
            string primary = GetPrimaryFields(myCollection);
            string result = string.Format("delete from {0} where {1}", m_Owner.TableName, primary);
            return result;
        }
        #endregion

        #region 创建根据主键查询的脚本。
        /// <summary>
        /// 创建根据主键查询的脚本。
        /// </summary>
        /// <param name="myCollection">模型字段集合。</param>
        /// <returns>创建的脚本。</returns>
        private string CreateReadSqlByPrimary(FieldCollection myCollection)
        {
            string sortedSql;
            StringBuilder select = SubCreateSelectSql(myCollection, out sortedSql);
            // The "m." alias matches the main-table alias set in SubCreateSelectSql, giving for
            // example "where m.Id=@Id"; any ordering follows the where clause.
            string primary = GetPrimaryFields(myCollection, "m.");
            select.AppendFormat(" where {0}", primary);
            if (!string.IsNullOrEmpty(sortedSql))
                select.AppendFormat(" order by {0} ", sortedSql);
            return select.ToString();
        }
        /// <summary>
        /// 创建根据关系外键查询的脚本。
        /// </summary>
        /// <param name="myCollection">模型字段集合。</param>
        /// <returns>创建的脚本。</returns>
        private string CreateReadSqlByRelation(FieldCollection myCollection)
        {
            // A table mapped without a relation field cannot be read this way; the business
            // exception message is formatted with the table name.
            if(myCollection.RelationField ==null)
                throw new RJEntityException(string.Format(BRIRITOR.Common.Properties.Resources.DBUtility_102,myCollection.Owner.TableName),ExceptionType.Business);
            string sortedSql;
            StringBuilder select = SubCreateSelectSql(myCollection, out sortedSql);
            // Only the single relation field of the main table filters the rows, for example
            // "where m.ParentId=@ParentId". Composite parent links are not expressed here.
            select.AppendFormat(" where m.{0}={1}{0}", myCollection.RelationField.FieldName,m_ParamsPrefix);
            // Ordering comes from the fields' sort settings gathered by SubCreateSelectSql.
            if (!string.IsNullOrEmpty(sortedSql))
                select.AppendFormat(" order by {0} ", sortedSql);
            return select.ToString();
        }

        /// <summary>
        /// 创建选择SQL的基本部分。
        /// </summary>
        /// <param name="myCollection">模型字段集合。</param>
        /// <param name="sortedSql">排序SQL。</param>
        /// <returns>创建的脚本。</returns>
        private StringBuilder SubCreateSelectSql(FieldCollection myCollection, out string sortedSql)
        {
            // Returns "select <columns> from <table> m" plus one join per related table, and gives
            // back the order-by list without its keyword. Unlike insert and update, every field is
            // selected here, including those with source info.
            StringBuilder select = new StringBuilder(100);
            select.Append("select ");
            //是否第一个字段。
            bool isFirstField = true;
            sortedSql = string.Empty;
            // Keyed by SourceID, so a related table is joined only once even when several selected
            // fields come from it.
            Dictionary<string, MSourceInfo> relationCollection = new Dictionary<string, MSourceInfo>();
            //添加字段。
            foreach (MFieldInfo myInfo in myCollection.Values)
            {
                MSourceInfo relationSource;
                string fieldName = GetFieldName(myInfo, out relationSource);
                if (isFirstField)
                {
                    select.Append(fieldName);
                    isFirstField = false;
                }
                else
                {
                    // Each name comes from GetFieldName, so columns of related tables carry that
                    // table's alias, not "m".
                    select.AppendFormat(",{0}", fieldName);
                }
                //排序Sql。
                if (myInfo.SortedType != SortedTypes.None)
                    sortedSql = sortedSql + string.Format(",{0} {1}", fieldName, myInfo.SortedType.ToString());
                //添加关系。
                if (relationSource != null && !relationCollection.ContainsKey(relationSource.SourceID))
                    relationCollection.Add(relationSource.SourceID, relationSource);
            }
            // Each sorted field added ",<column> <sort type name>", so the leading comma is
            // dropped here; for two sorted fields the result is "m.Name <type>,m.Age <type>".
            if (sortedSql != string.Empty) sortedSql = sortedSql.Substring(1);
            //添加表。
            select.AppendFormat(" from {0} m ", m_Owner.TableName);
            foreach (string sourceKey in relationCollection.Keys)
            {
                MSourceInfo relationSource = relationCollection[sourceKey];
                // Each join reads " <join> <table> <alias> on m.<parent column>= <alias>.<join
                // column> ", linking a main-table column to the related table's column.
                select.AppendFormat(" {0} {1} {2} on m.{3}= {2}.{4} "
                    , relationSource.JoinChar.ToString()
                    , relationSource.TableName
                    , relationSource.Aliases
                    , relationSource.ParentJoinFieldName
                    , relationSource.JoinFieldName);
            }
            return select;
        }
        /// <summary>
        /// 获取字段的名称。
        /// </summary>
        /// <param name="myField">字段信息。</param>
        /// <param name="relationSource">关系信息，如果是本表则为NULL .</param>
        /// <returns>字段名称(如表名.字段名)。</returns>
        public string GetFieldName(MFieldInfo myField, out MSourceInfo relationSource)
        {
            // Only sources of type RelationTable give a foreign alias and a non-null
            // relationSource; own fields and every other source type are read from the main table
            // "m".
            relationSource = null;
            string fieldName = string.Empty;
            if (myField.SourceInfo == null)
            {
                fieldName = "m." + myField.FieldName;
            }
            else
            {
                if (myField.SourceInfo.SourceType != SourceTypes.RelationTable)
                    fieldName = "m." + myField.FieldName;
                else
                {
                    // The related source is looked up by SourceID in the owner's source
                    // collection, so the alias used here matches the one used in the join clause.
                    relationSource = m_Owner.SourceCollection[myField.SourceInfo.SourceID];
                    fieldName = string.Format("{0}.{1}", relationSource.Aliases, myField.FieldName);
                }
            }
            return fieldName;
        }

        /// <summary>
        /// 获取主键条件。
        /// </summary>
        /// <param name="myCollection">字段集合。</param>
        /// <param name="alias">列名前缀，如联表查询中主表的"m."。</param>
        /// <returns>返回的主键字段。</returns>
        private string GetPrimaryFields(FieldCollection myCollection, string alias = "")
        {
            // Key fields are joined with " and " in key order. For example, keys Id and Ver with
            // alias "m." give "m.Id=@Id and m.Ver=@Ver".
            bool isFirstPrimary = true;
            string primary = string.Empty;
            foreach (string key in myCollection.Keys)
            {
                MFieldInfo myInfo = myCollection[key];
                if (!myInfo.IsPrimaryKey) continue;
                if (isFirstPrimary)
                {
                    primary = string.Format("{2}{0}={1}{0}", myInfo.FieldName,m_ParamsPrefix, alias);
                    isFirstPrimary = false;
                }
                else primary += string.Format(" and {2}{0}={1}{0}", myInfo.FieldName, m_ParamsPrefix, alias);
            }
            // An empty result means no field is marked as a primary key, so the business exception
            // is thrown.
            if (string.IsNullOrEmpty(primary))
            {
                string errorMessage = string.Format(BRIRITOR.Common.Properties.Resources.DBUtility_104, myCollection.Owner.TableName);
                throw new RJEntityException(errorMessage, ExceptionType.Business);
            }
            return primary;
        }
        #endregion
        #endregion

        #region SQL脚本存取方法
        /// <summary>
        /// 根据参数，创建更新的SQL脚本。
        /// </summary>
        /// <param name="myState">状态值。</param>
        /// <returns>返回创建的SQL脚本。</returns>
        public string CreateUpdateSql(RecordStates myState)
        {
            string sqlText = string.Empty;
            // Any state other than Add, Modify or Delete, such as None, falls through and returns
            // an empty string.
            switch (myState)
            {
                case RecordStates.Add:
                    sqlText = this.InsertScript;
                    break;
                case RecordStates.Modify:
                    sqlText = this.UpdateScript;
                    break;
                case RecordStates.Delete:
                    sqlText = this.DeleteScript;
                    break;
            }
            return sqlText;
        }
        /// <summary>
        /// 根据参数，创建读取的SQL脚本。
        /// </summary>
        /// <param name="readByPrimaryOrRelation">读取的方式，true  :主键方式，false:关系外键方式。</param>
        /// <returns>返回创建的SQL脚本。</returns>
        public string CreateReadSql(bool readByPrimaryOrRelation)
        {
            // True gives the select by primary key; false gives the select by relation field,
            // which throws when no relation field is mapped.
            string sqlText = null;
            if (readByPrimaryOrRelation)
                sqlText = this.PrimaryQueryScript;
            else
                sqlText = this.RelationQueryScript;
            return sqlText;
        }
        #endregion
        #region 外部创建SQL脚本。
        /// <summary>
        /// 创建选择的SQL脚本。
        /// </summary>
        /// <param name="myCollection">字段集合。</param>
        /// <param name="condition">条件脚本。</param>
        public string CreateSelectSql(FieldCollection myCollection,string condition="")
        {
            string sortedSql;
            StringBuilder select = SubCreateSelectSql(myCollection, out sortedSql);
            // The condition goes in after a space exactly as given, so it must carry its own
            // "where" keyword.
            select.Append(" "+condition);
            // The mapped ordering is added only when the condition has no "order by" of its own
            // (matched case-insensitively), so a caller's ordering takes priority.
            if (!string.IsNullOrEmpty(sortedSql))
            {
                if(condition.IndexOf("order by",StringComparison.InvariantCultureIgnoreCase)<0)
                      select.AppendFormat(" order by {0} ",sortedSql);
            }
            return select.ToString();
        }

        /// <summary>
        /// 创建多字段选择的方式。
        /// </summary>
        /// <param name="attributeName">包含多个字符，以逗号分隔。</param>
        /// <param name="condition">条件。</param>
        /// <returns>select Name,Age,Sex from Student where Id=@id。</returns>
        public string CreateSelectSql(string attributeName,string condition="")
        {
            // Column list and condition are placed as raw text with no main-table alias, as in the
            // returned example.
            string sql = string.Format("select {0} from {1} {2}", attributeName, m_Owner.TableName, condition);
            return sql;
        }

        /// <summary>
        /// 获取删除的脚本。
        /// </summary>
        /// <param name="condition">删除的条件。</param>
        /// <returns>返回创建的SQL脚本。</returns>
        public string CreateDeleteSql(string condition="")
        {
            // With the default empty condition the statement has no where clause and applies to
            // every row.
            string sql =string.Format("delete from {0} {1}",m_Owner.TableName,condition);
            return sql;
        }
        /// <summary>
        /// 返回总数的脚本。
        /// </summary>
        /// <param name="condition">条件。</param>
        /// <returns>select count(1) from student where isdelete=1.</returns>
        public string CreateCountSql(string condition="")
        {
            // The condition is placed after the table name as raw text, the same way
            // CreateSelectSql does it.
            string sql = string.Format("select count(1) from {0} {1}", m_Owner.TableName,condition);
            return sql;
        }
        /// <summary>
        /// 创建指定字段更新的脚本。
        /// </summary>
        /// <param name="model">模型对象。</param>
        /// <param name="updateFields">更新字段。</param>
        /// <returns>返回的SQL文本。</returns>
        public string CreateModifySql(IModelOperate model,string[] updateFields)
        {
            
            StringBuilder list = new StringBuilder(100);
            bool hasLastedField = false;
            // Every requested name must be a key of the field collection; an unknown name throws
            // an ArgumentOutOfRange exception before any text is returned. The position i decides
            // whether a comma is needed.
            for(int i=0;i<updateFields.Length;i++)
            {
                string key = updateFields[i];
                if (!m_Owner.FieldCollection.ContainsKey(key))
                    throw new RJEntityException(string.Format(BRIRITOR.Common.Properties.Resources.DBUtility_005, key), ExceptionType.ArgumentOutOfRange);
                // The flag records that the caller already listed the last-modified column, so the
                // later append does not write it twice.
                if (key == m_Owner.LastedModifyFieldName) hasLastedField = true;
                MFieldInfo myInfo = m_Owner.FieldCollection[key];

                if (i==0)
                    list.AppendFormat("{0}={1}{0}", myInfo.FieldName, m_ParamsPrefix);
                else
                    list.AppendFormat(",{0}={1}{0}", myInfo.FieldName, m_ParamsPrefix);                
            }
            // When the table maps a last-modified column that was not requested, it is still set,
            // for example "Name=@Name,Modified=@Modified".
            if (!string.IsNullOrEmpty(m_Owner.LastedModifyFieldName))
            {
                if (!hasLastedField)
                    list.AppendFormat(",{0}={1}{0}", m_Owner.LastedModifyFieldName, m_ParamsPrefix);
            }
            // The where clause uses all key fields of the table with no alias, the same as the
            // full update statement.
            string primary = GetPrimaryFields(m_Owner.FieldCollection);
            string result = string.Format("update {0} set {1} where {2}"
                                           , m_Owner.TableName
                                           , list.ToString()
                                           , primary);
            return result;
        }
        #endregion
    }
}
