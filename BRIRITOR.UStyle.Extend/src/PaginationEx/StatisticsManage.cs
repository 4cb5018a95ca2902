/*
 * Builds summary texts (sum, average, maximum, minimum) for the configured columns and shows them
 * as labels on a StatusStrip. StartStatistics computes the texts from the current page's DataTable
 * in memory, or for the whole source by passing an aggregate list to OnStatisticsAllPage and
 * reading the first row it returns. EndStatistics then writes those texts to the strip and to
 * StatisticsRemark, so it must follow StartStatistics, which keeps them in a shared field.
 * HasStatisticsAllPage is set by each EndStatistics that shows results and stops whole-source
 * statistics from being read again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 统计行管理器
    /// </summary>
    internal class StatisticsManage
    {
        StatusStrip m_CurrentStrip;
        /// <summary>
        /// Texts from the last StartStatistics; null or empty means EndStatistics shows nothing.
        /// </summary>
        List<string> m_StatisticsItems;

        /// <summary>
        /// 构造函数
        /// </summary>
        public StatisticsManage(StatusStrip strip)
        {
            this.m_CurrentStrip = strip;
        }

        #region 属性定义
        public bool HasStatisticsAllPage { get; set; }

        public string StatisticsRemark { get; private set; }

        public PaginationGridGetDataTableHandler OnStatisticsAllPage { get; set; }
        #endregion

        /// <summary>
        /// 开始统计
        /// </summary>
        public void StartStatistics(DataTable mySource, List<UStatisticsItem> myCollect, bool isCurrentPage)
        {
            // Cleared first, so an early return never leaves texts from a previous call to be
            // shown.
            this.StatisticsRemark = string.Empty;
            this.m_StatisticsItems = null;
            if (myCollect == null || myCollect.Count == 0)
                return;
            if (mySource == null) return;
            if (isCurrentPage)
                m_StatisticsItems = this.StatisticsCurrentPage(mySource, myCollect);
            else
            {
                // When whole-source results are already shown, the items stay null and
                // EndStatistics does nothing.
                if (!this.HasStatisticsAllPage)
                    m_StatisticsItems = this.StatisticsAllPage(mySource, myCollect);
            }
        }

        /// <summary>
        /// 结束统计
        /// </summary>
        public void EndStatistics(bool isCurrentPage)
        {
            if (m_StatisticsItems == null || m_StatisticsItems.Count == 0)
                return;
            if (!isCurrentPage && this.HasStatisticsAllPage)
                return;
            string tmpStatisticsRemark = string.Empty;
            m_CurrentStrip.Items.Clear();
            foreach (string strItem in m_StatisticsItems)
            {
                // Items are separated by two full-width spaces; TrimEnd below removes the trailing
                // pair.
                tmpStatisticsRemark += strItem + "　　";
                this.AddStatisticsColumn(strItem);
            }
            this.StatisticsRemark = tmpStatisticsRemark.TrimEnd();
            this.HasStatisticsAllPage = true;
        }

        /// <summary>
        /// 统计当前页
        /// </summary>
        private List<string> StatisticsCurrentPage(DataTable mySource, List<UStatisticsItem> myCollect)
        {
            List<string> tmpCollect = new List<string>();
            for (int i = 0; i < myCollect.Count; i++)
            {
                UStatisticsItem tmpStatisticsConfig = myCollect[i];
                string tmpColumnText;
                double tmpValue = 0;
                // A configured column the page does not contain is skipped without an error.
                if (!mySource.Columns.Contains(tmpStatisticsConfig.ColumnName))
                    continue;
                if (mySource.Columns[tmpStatisticsConfig.ColumnName].DataType.ToString() == "System.String")
                {
                    tmpValue = this.CalculateColumnValue(mySource, tmpStatisticsConfig);
                }
                else
                {
                    // For example, function Sum on column Amount gives "Sum(Amount)"; Compute
                    // returns DBNull when no row has a value, and that becomes 0.
                    string expression = string.Format("{0}({1})", tmpStatisticsConfig.FunctionType, tmpStatisticsConfig.ColumnName);
                    object tmp = mySource.Compute(expression, null);
                    tmpValue = tmp == DBNull.Value ? 0 : Convert.ToDouble(tmp);
                }
                tmpColumnText = this.CombinDisplayText(tmpStatisticsConfig, tmpValue);
                tmpCollect.Add(tmpColumnText);
            }
            return tmpCollect;
        }

        /// <summary>
        /// Null cells are skipped and not counted; values "3", null and "5" with Avg give a sum of
        /// 8 over a count of 2, which is 4. Any other function type leaves the value at 0.
        /// </summary>
        private double CalculateColumnValue(DataTable mySource, UStatisticsItem myStatisticsConfig)
        {
            double tmpValue = 0;
            bool hasValue = false;
            int tmpCount = 0;
            foreach (DataRow dr in mySource.Rows)
            {
                object tmpVal = dr[myStatisticsConfig.ColumnName];
                if (tmpVal == DBNull.Value) continue;
                double tmpItemVal = Convert.ToDouble(tmpVal);
                switch (myStatisticsConfig.FunctionType)
                {
                    case FunctionNames.Max:
                        // The first non-null value seeds Max and Min, so all-negative columns are
                        // not clamped at 0.
                        tmpValue = hasValue ? Math.Max(tmpValue, tmpItemVal) : tmpItemVal;
                        break;
                    case FunctionNames.Min:
                        tmpValue = hasValue ? Math.Min(tmpValue, tmpItemVal) : tmpItemVal;
                        break;
                    case FunctionNames.Avg:
                    case FunctionNames.Sum:
                        tmpValue = tmpValue + tmpItemVal;
                        break;
                }
                hasValue = true;
                tmpCount++;
            }
            if (myStatisticsConfig.FunctionType == FunctionNames.Avg)
                tmpValue = tmpCount == 0 ? 0 : tmpValue / tmpCount;
            return tmpValue;
        }

        /// <summary>
        /// 统计整个表,基于首页
        /// </summary>
        private List<string> StatisticsAllPage(DataTable mySource, List<UStatisticsItem> myCollect)
        {
            DataTable tmpSource = this.ReadStatisticsSource(mySource, myCollect);
            if (tmpSource == null || tmpSource.Rows.Count == 0)
                return new List<string>();
            List<string> tmpCollect = new List<string>();
            foreach (UStatisticsItem item in myCollect)
            {
                // Result columns are expected to be named by the column plus the function, such as
                // "AmountSum", and only the first row is read.
                string tmpColumnName = item.ColumnName + item.FunctionType;
                if (!tmpSource.Columns.Contains(tmpColumnName))
                    continue;
                object tmpOrg = tmpSource.Rows[0][tmpColumnName];
                // A null aggregate is shown as 0.
                if (tmpOrg == DBNull.Value) tmpOrg = 0;
                double tmpValue = Convert.ToDouble(tmpOrg);
                string tmpDisplay = this.CombinDisplayText(item, tmpValue);
                tmpCollect.Add(tmpDisplay);
            }
            return tmpCollect;
        }

        /// <summary>
        /// 读取完整数据源
        /// </summary>
        private DataTable ReadStatisticsSource(DataTable mySource, List<UStatisticsItem> myCollect)
        {
            string tmpFunction = string.Empty;
            foreach (UStatisticsItem myItem in myCollect)
            {
                if (!mySource.Columns.Contains(myItem.ColumnName))
                    continue;
                // Builds a list such as "Sum(Amount),Max(Price)," and skips columns absent from
                // the page; the trailing comma is trimmed below.
                tmpFunction += string.Format("{0}({1}),", myItem.FunctionType, myItem.ColumnName);
            }
            tmpFunction = tmpFunction.TrimEnd(',');
            if (string.IsNullOrEmpty(tmpFunction))
                return null;
            // Thrown only when at least one column matched and no handler is set.
            if (this.OnStatisticsAllPage == null)
                throw new UStyleException(ExceptionType.APIOperationError, "未捕获到第二个数据源，请检查操作是否正确");
            DataTable tmpSource = this.OnStatisticsAllPage(tmpFunction);
            return tmpSource;
        }

        /// <summary>
        /// 合并格式化显示文本
        /// </summary>
        private string CombinDisplayText(UStatisticsItem myModel, double myValue)
        {
            // The caption is the column title plus a resource suffix for the function, then the
            // value and the suffix text; an unsupported function throws and ends the whole
            // statistics pass.
            string tmpCaption = myModel.ColumnTitle;
            switch (myModel.FunctionType)
            {
                case FunctionNames.Sum: tmpCaption = tmpCaption + BRIRITOR.UStyle.Properties.ResourcesEx.H_076; break;
                case FunctionNames.Avg: tmpCaption = tmpCaption + BRIRITOR.UStyle.Properties.ResourcesEx.H_077; break;
                case FunctionNames.Max: tmpCaption = tmpCaption + BRIRITOR.UStyle.Properties.ResourcesEx.H_078; break;
                case FunctionNames.Min: tmpCaption = tmpCaption + BRIRITOR.UStyle.Properties.ResourcesEx.H_079; break;
                default:
                    throw new UStyleException(ExceptionType.APIParamError, "该统计方式未列入总计函数列表中,统计函数可用范围为ave|min|max|sum");
            }
            // Accuracy sets the number of decimals: Accuracy 2 and 1234.5 give "1234.50".
            string tmpTextValue = myValue.ToString("F" + myModel.Accuracy);
            tmpCaption += tmpTextValue + " " + myModel.SuffixText;
            return tmpCaption;
        }

        /// <summary>
        /// 新增统计列
        /// </summary>
        private void AddStatisticsColumn(string statisticsText)
        {
            ToolStripStatusLabel tmpColumn = new ToolStripStatusLabel();
            tmpColumn.Text = statisticsText;
            // EndStatistics clears the strip first, so only its first label gets the 8-pixel left
            // margin; every label gets 20 on the right.
            if (m_CurrentStrip.Items.Count == 0)
                tmpColumn.Margin = new Padding(8, 3, 20, 2);
            else
                tmpColumn.Margin = new Padding(0, 3, 20, 2);
            m_CurrentStrip.Items.Add(tmpColumn);
        }
    }
}
