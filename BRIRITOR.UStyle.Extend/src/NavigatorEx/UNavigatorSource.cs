/*
 * Pairs the object the navigator binds to with the list of control-to-field mappings. Both are
 * plain settable references with no checks.
 */
using System.Collections.Generic;

namespace BRIRITOR.UStyle.NavigatorEx
{
    /// <summary>
    /// 导航控件数据源
    /// </summary>
    public sealed class UNavigatorSource
    {
        #region Private Fields
        private object m_BindSource;
        /// <summary>
        /// Starts null and is never created here, so a caller must assign a list before adding
        /// mappings.
        /// </summary>
        private List<UNavigatorItem> m_MappingCollection;
        #endregion

        #region Public Properties
        /// <summary>
        /// 绑定的数据集
        /// </summary>
        public object BindSource
        {
            get { return m_BindSource; }
            set
            {
                m_BindSource = value;
            }
        }

        /// <summary>
        /// 数据映射的集合
        /// </summary>
        public List<UNavigatorItem> MappingCollection
        {
            get { return m_MappingCollection; }
            set
            {
                m_MappingCollection = value;
            }
        }
        #endregion
    }
}
