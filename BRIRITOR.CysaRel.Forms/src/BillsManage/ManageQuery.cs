/*
 * Holds the query text and sort field of a bills-management list in two IManageQuery forms. Both
 * getters throw a CysaRelException while no SQL is set. The advanced form rejects blank SQL on
 * assignment and normalizes it, while the simple form stores whatever it is given.
 */
using System;

using BRIRITOR.UStyle;
using BRIRITOR.UStyle.PaginationEx;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// 查询高级配置
    /// </summary>
    public class MAdvancedQuery : MAdvancedConfig, IManageQuery
    {
        private string m_QuerySql;

        /// <summary>
        /// 查询sql
        /// </summary>
        public string QuerySql {
            get {
                if( string.IsNullOrEmpty( m_QuerySql ) ) {
                    throw new CysaRelException( "查询语语未设置", "QuerySql" );
                }
                return m_QuerySql;
            }
            set {
                if( string.IsNullOrWhiteSpace( value ) ) {
                    throw new CysaRelException( ExceptionType.CommonException, "查询语语不可以为空" );
                }
                else {
                    // Only leading whitespace is trimmed. Text that already starts with "select ",
                    // in any case, is kept: "  SELECT id FROM t" becomes "SELECT id FROM t".
                    // Anything else gets a prefix, so "t_bill ) a" becomes "select * from ( t_bill
                    // ) a", which means the caller supplies the closing parenthesis.
                    value = value.TrimStart();
                    if( value.StartsWith( "select ", StringComparison.OrdinalIgnoreCase ) ) {
                        m_QuerySql = value;
                    }
                    else {
                        m_QuerySql = "select * from ( " + value;
                    }
                }
            }
        }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string OrderBy { get; set; }

    }

    public class MSimpleQuery : IManageQuery
    {
        private string m_QuerySql;

        /// <summary>
        /// 查询sql
        /// </summary>
        public string QuerySql {
            get {
                if( string.IsNullOrEmpty( m_QuerySql ) ) {
                    throw new CysaRelException( "查询语语未设置", "QuerySql" );
                }
                return m_QuerySql;
            }
            set {
                // Nothing is checked here, so null or empty text is accepted and fails only when
                // QuerySql is read.
                m_QuerySql = value;
            }
        }

        /// <summary>
        /// 排序字段
        /// </summary>
        public string OrderBy { get; set; }

    }
}
