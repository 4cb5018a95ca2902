/*
 * Collects settings for an advanced paginated search: the main table's name, alias and key field,
 * extra conditions for the main table, and extra conditions per child table. Main-table conditions
 * are joined with " and " into one string. Child conditions are grouped by alias into
 * MRelationTable entries, one entry per alias. InitChildTable must be called before
 * AddChildQueryCondition, because the alias-to-name map it stores supplies the table name for each
 * new child entry.
 */
using BRIRITOR.Common;
using BRIRITOR.UStyle.Properties;
using System;
using System.Collections.Generic;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 搜索高级配置类
    /// </summary>
    public class MAdvancedConfig
    {
        /// <summary>
        /// Maps child alias to table name and is null until InitChildTable runs. It holds the
        /// caller's dictionary itself, so later changes to that dictionary are seen here.
        /// </summary>
        private Dictionary<string, string> m_ChildTableCollection;
        private String m_MainTableName;
        private String m_MainTableAlias;
        private String m_PrimaryFieldName;
        private String m_MainConditions;
        private List<MRelationTable> m_ChildConditions;

        /// <summary>
        /// 初始化 <see cref="MAdvancedConfig" /> 类。
        /// </summary>
        public MAdvancedConfig()
        {
            // Starting empty lets AddMainQueryFieldName tell the first condition from later ones.
            MainConditions = string.Empty;
            // Starts non-null so AddChildQueryCondition can call Find and Add directly.
            ChildConditions = new List<MRelationTable>();
        }

        /// <summary>
        /// 表的名称
        /// </summary>
        public string MainTableName
        {
            get { return m_MainTableName; }
            set { m_MainTableName = value; }
        }

        /// <summary>
        /// 表的别名
        /// </summary>
        public string MainTableAlias
        {
            get { return m_MainTableAlias; }
            set { m_MainTableAlias = value; }
        }

        /// <summary>
        /// XML中主键字段名称
        /// </summary>
        public string PrimaryFieldName
        {
            get { return m_PrimaryFieldName; }
            set { m_PrimaryFieldName = value; }
        }

        /// <summary>
        /// 主表附加的查询条件
        /// </summary>
        internal string MainConditions
        {
            get { return m_MainConditions; }
            set { m_MainConditions = value; }
        }

        /// <summary>
        /// 子表附加的关系表和查询条件
        /// </summary>
        internal List<MRelationTable> ChildConditions
        {
            get { return m_ChildConditions; }
            set { m_ChildConditions = value; }
        }

        /// <summary>
        /// 添加主表要独立附加的查询条件
        /// </summary>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void AddMainQueryFieldName(params string[] conditions)
        {
            // A null array throws. Calling with no arguments passes an empty array and changes
            // nothing.
            if (conditions == null)
                throw new UStyleException(ExceptionType.Srm_InvalidParameter, "条件不能为nul");

            // Appends to any text from earlier calls. For example, ("a=1", " ", "b=2") on an empty
            // start gives "a=1 and b=2", and the blank entry is skipped.
            foreach (string condition in conditions)
            {
                if (string.IsNullOrWhiteSpace(condition))
                    continue;

                if (string.IsNullOrEmpty(MainConditions))
                    MainConditions = condition;
                else
                    MainConditions = MainConditions + " and " + condition;
            }
        }

        /// <summary>
        /// 初始化子表集合（包含有表名和别名）
        /// </summary>
        /// <param name="myCollection"></param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void InitChildTable(Dictionary<string, string> myCollection)
        {
            // Replaces any earlier map, and existing ChildConditions entries are not rechecked
            // against the new one.
            if (myCollection == null || myCollection.Count == 0)
                throw new UStyleException(ExceptionType.Srm_InvalidParameter, "子表集合为空");

            m_ChildTableCollection = myCollection;
        }

        /// <summary>
        /// 添加子表要独立附加的查询条件
        /// </summary>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void AddChildQueryCondition(string tableAlias, string myCondition)
        {
            if (m_ChildTableCollection == null)
                throw new UStyleException(ResourcesEx.H_080/* "使用该方法之前，必须先给子表集合赋值" */, ExceptionType.Srm_Exception);

            if (string.IsNullOrEmpty(tableAlias))
                throw new UStyleException(ExceptionType.Srm_InvalidParameter, "表别名不能为空");

            // The map and alias checks run first, so an empty condition still throws when either
            // of those is invalid.
            if (string.IsNullOrEmpty(myCondition))
                return;

            // Alias matching uses string ==, which is an exact, case-sensitive comparison.
            MRelationTable relation = ChildConditions.Find(delegate(MRelationTable myItem)
            {
                return myItem.TableAlias == tableAlias;
            });

            if (relation == null)
            {
                // The alias is checked against the map only when a new entry is created.
                if (!m_ChildTableCollection.ContainsKey(tableAlias))
                    throw new UStyleException(string.Format(ResourcesEx.H_081/* "不存在别名为{0}的子表" */, tableAlias), ExceptionType.Srm_NotHaveRecord);

                relation = new MRelationTable();
                relation.TableAlias = tableAlias;
                relation.TableName = m_ChildTableCollection[tableAlias]; ;
                relation.Condition = myCondition;
                ChildConditions.Add(relation);
            }
            else
            {
                // Adding "x=1" and then "y=2" for the same alias leaves one entry whose Condition
                // is "x=1 and y=2".
                relation.Condition = relation.Condition + " and " + myCondition;
            }
        }
    }
}
