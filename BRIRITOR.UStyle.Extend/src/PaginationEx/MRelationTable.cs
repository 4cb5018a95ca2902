/*
 * Holds one child table's name, alias and accumulated condition text. MAdvancedConfig creates one
 * entry per alias and joins later conditions onto Condition with " and ".
 */
using System;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 关系表和子表条件类
    /// </summary>
    public class MRelationTable
    {
        private String m_TableName;
        private String m_TableAlias;
        private String m_Condition;

        /// <summary>
        /// 子表名称
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        /// <summary>
        /// 子表别名
        /// </summary>
        public string TableAlias
        {
            get { return m_TableAlias; }
            set { m_TableAlias = value; }
        }

        /// <summary>
        /// 附加的条件
        /// </summary>
        public string Condition
        {
            // Stored exactly as set, with no validation or added parentheses.
            get { return m_Condition; }
            set { m_Condition = value; }
        }
    }
}
