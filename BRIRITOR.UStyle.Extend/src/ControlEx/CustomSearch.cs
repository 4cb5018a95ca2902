/*
 * Holds two lists of field names, one for include matching and one for left-include matching. Both
 * lists stay null until a caller assigns them. TextSearchFormat creates an instance on first read
 * of its CustomSearchMode property.
 */
using System.Collections.Generic;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 自定义的查找方式参数
    /// </summary>
    public sealed class CustomSearch
    {
        private List<string> m_IncludeSearchFields;
        private List<string> m_LeftIncludeSearchFields;

        public List<string> LeftIncludeSearchFields
        {
            get { return m_LeftIncludeSearchFields; }
            set { m_LeftIncludeSearchFields = value; }
        }

        /// <summary>
        /// 获取或设置包含查找的字段集
        /// </summary>
        public List<string> IncludeSearchFields
        {
            get { return m_IncludeSearchFields; }
            set { m_IncludeSearchFields = value; }
        }
    }
}
