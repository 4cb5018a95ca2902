/*
 * Holds the settings of one statistic: the column it reads, a title, a FunctionNames value,
 * optional suffix text and an Accuracy that defaults to 2. It also carries the free-form StatisId,
 * TextViewerName and Tag values. It has no behaviour of its own. Each constructor that takes
 * arguments ends in the five-argument one, supplying null for a missing suffix and 2 for a missing
 * accuracy.
 */
#region << using >>


#endregion

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 表格统计数据项
    /// </summary>
    public sealed class UStatisticsItem
    {
        #region << 成员变量 >>

        /// <summary>
        /// Backing fields for the properties below, set either by the constructors or through the
        /// setters.
        /// </summary>
        private string m_ColumnName;
        private string m_ColumnTitle;
        private FunctionNames m_FunctionType;
        private string m_SuffixText;
        private int m_Accuracy;

        #endregion

        #region << 构造函数 >>

        /// <summary>
        /// A parameterless instance starts with Accuracy 2 and every other member at its default,
        /// so ColumnName and the rest are null until assigned.
        /// </summary>
        public UStatisticsItem()
        {
            m_Accuracy = 2;
        }

        /// <summary>
        /// Chains to the full constructor with no suffix and Accuracy 2.
        /// </summary>
        public UStatisticsItem(string columnName, string columnTitle, FunctionNames functionType)
            : this(columnName, columnTitle, functionType, null, 2)
        {

        }

        /// <summary>
        /// Keeps the default Accuracy of 2 while setting a suffix.
        /// </summary>
        public UStatisticsItem(string columnName, string columnTitle, FunctionNames functionType, string suffixText) :
            this(columnName, columnTitle, functionType, suffixText, 2)
        {

        }

        /// <summary>
        /// Leaves SuffixText null while setting an explicit accuracy.
        /// </summary>
        public UStatisticsItem(string columnName, string columnTitle, FunctionNames functionType, int accuracy) :
            this(columnName, columnTitle, functionType, null, accuracy)
        {

        }

        /// <summary>
        /// Every argument is stored as given. accuracy replaces the default of 2, and nothing here
        /// checks it for range or sign.
        /// </summary>
        public UStatisticsItem(string columnName, string columnTitle, FunctionNames functionType, string suffixText, int accuracy)
        {
            m_Accuracy = 2;
            this.m_ColumnName = columnName;
            this.m_ColumnTitle = columnTitle;
            this.m_FunctionType = functionType;
            this.m_SuffixText = suffixText;
            this.m_Accuracy = accuracy;
        }

        #endregion

        #region  << 属性 >>

        /// <summary>
        /// No constructor sets StatisId; it stays null unless assigned.
        /// </summary>
        public string StatisId { get; set; }
        /// <summary>
        /// 统计数据项的列名
        /// </summary>
        public string ColumnName
        {
            get
            {
                return m_ColumnName;
            }
            set
            {
                m_ColumnName = value;
            }
        }
        /// <summary>
        /// 统计数据项的列标题
        /// </summary>
        public string ColumnTitle
        {
            get
            {
                return m_ColumnTitle;
            }
            set
            {
                m_ColumnTitle = value;
            }
        }
        /// <summary>
        /// 统计数据项的类型
        /// </summary>
        public FunctionNames FunctionType
        {
            get
            {
                return m_FunctionType;
            }
            set
            {
                m_FunctionType = value;
            }
        }
        /// <summary>
        /// 统计数据项的显示控件标识
        /// </summary>
        public string TextViewerName { get; set; }

        /// <summary>
        /// Null unless a constructor or the setter supplies it. The constructors without a suffix
        /// argument pass null.
        /// </summary>
        public string SuffixText
        {
            get
            {
                return m_SuffixText;
            }
            set
            {
                m_SuffixText = value;
            }
        }

        /// <summary>
        /// 统计数据项的精确度
        /// </summary>
        public int Accuracy
        {
            get
            {
                return m_Accuracy;
            }
            set
            {
                m_Accuracy = value;
            }
        }

        /// <summary>
        /// 可以存储额外的信息
        /// </summary>
        public object Tag { get; set; }
        #endregion
    }
}
