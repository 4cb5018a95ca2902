/*
 * Holds the sort and calculation state of one paginated grid, passed as the thread argument to the
 * load and end delegates in DataLoadThread.
 */
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 分页查询缓存
    /// </summary>
    internal class PaginationCache
    {
        string m_SortedColumnName;

        #region 属性定义
        public bool EnableSort { get; set; }

        public SortOrder BeforeSort { get; set; }

        /// <summary>
        ///当前排序列的名称
        /// </summary>
        public string SortedColumnName
        {
            get { return m_SortedColumnName; }
            set { m_SortedColumnName = value; }
        }

        public bool EnableCalculate { get; set; }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public PaginationCache()
        {
            // Starts as an empty string rather than null, so the sort name is never null until a
            // caller assigns one.
            m_SortedColumnName = string.Empty;
        }
    }
}
