/*
 * Searches a bound UListView for rows where any cell contains the typed text, then steps through
 * the matches. BindListView must run first. Enter or the edit button builds m_SearchResult and
 * selects the first match. The up and down labels move m_LocationIndex through that list, stopping
 * at either end. With showHint, the no-result message goes into t_lbl_Result, shown by growing the
 * control to 42 high; otherwise a message box shows it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.Search
{
    public partial class UecListSearch : UserControl
    {
        //绑定的数据表格
        UListView m_BindGrid;

        //单前定位位置
        int m_LocationIndex = 0;

        //操作时是否提示
        bool m_ShowHint;

        //搜索结果
        List<ListViewItem> m_SearchResult;

        public UecListSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        /// <param name="sender">绑定的表格</param>
        /// <param name="showHint"></param>
        public void BindListView(UListView sender, bool showHint)
        {
            if (sender == null) throw new CysaRelException(ExceptionType.ArgumentMiss, NBString.Message_List_Bind);
            m_BindGrid = sender;
            m_ShowHint = showHint;
            // Dropping old results makes up/down do nothing until the next search on this grid.
            m_SearchResult = null;
        }

        /// <summary>
        /// 清除绑定缓存
        /// </summary>
        public void ClearCache()
        {
            // After this, up/down return early, and a search finds nothing because GetFilterRecord
            // returns an empty list for a null grid.
            m_BindGrid = null;
            m_SearchResult = null;
        }

        /// <summary>
        /// 定位指定索引的记录
        /// </summary>
        /// <param name="myIndex"></param>
        private void LocationItem(int myIndex)
        {
            //清除已选中的记录
            m_BindGrid.SelectedItems.Clear();

            //定位到指定的行
            m_BindGrid.Focus();
            // Selection goes through the stored item, and its Index is the row's current position
            // in the grid, which EnsureVisible scrolls to.
            m_SearchResult[myIndex].Selected = true;
            m_BindGrid.EnsureVisible(m_SearchResult[myIndex].Index);
        }

        /// <summary>
        /// 获取应该被获取的记录
        /// </summary>
        /// <param name="sourceText">搜索的串</param>
        /// <returns>选择的集合</returns>
        private List<ListViewItem> GetFilterRecord(string sourceText)
        {
            //初始化一个空集合
            List<ListViewItem> resultList = new List<ListViewItem>();

            //绑定空
            if (m_BindGrid == null || m_BindGrid.Items == null) return resultList;

            //遍历各个元数据
            foreach (ListViewItem current in m_BindGrid.Items)
            {
                //取消环境内的各元数据选择
                current.Selected = false;

                //只有在一个子元素中找到被搜索的关键词即为选中
                bool isFind = false;

                //遍历各个子元素
                foreach (ListViewItem.ListViewSubItem subItem in current.SubItems)
                {
                    //开始查找
                    if (subItem.Text.Contains(sourceText))
                    {
                        // Stopping at the first matching cell adds each row at most once. The
                        // match is case-sensitive, and SubItems includes the item's own text.
                        isFind = true;
                        break;
                    }
                }

                if (isFind) resultList.Add(current);
            }

            return resultList;
        }

        /// <summary>
        /// 开始搜索
        /// </summary>
        private void BeginSearch()
        {
            //搜索结果
            m_SearchResult = GetFilterRecord(this.t_txt_NodeSearch.Text.Trim());

            //没有记录
            if (m_SearchResult.Count == 0)
            {
                // The search text is trimmed, but the handlers only reject an exactly empty box.
                // So "  " becomes "", which every cell contains, and every row with a cell
                // matches.
                if (m_ShowHint)
                    this.t_lbl_Result.Text = Resources.H_2119;
                else
                    UMessageBox.Enter(Resources.H_2119);

                // Count is zero here, so the up/down guards return before this -1 is ever used as
                // an index.
                m_LocationIndex = -1;
            }
            else
            {
                //标记定位的索引
                m_LocationIndex = 0;

                //定位
                LocationItem(m_LocationIndex);
            }

            //初始化
            if (m_ShowHint) this.Height = 42;
        }

        /// <summary>
        /// Any exception from the search, including one raised in LocationItem, is shown in a
        /// message box rather than thrown to the caller.
        /// </summary>
        private void t_txt_NodeSearch_EditButtonClick(object sender, EventArgs e)
        {
            if (this.t_txt_NodeSearch.Text == string.Empty) return;

            try
            {
                BeginSearch();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Up_Click(object sender, EventArgs e)
        {
            // A null list means no search has run since the last bind or clear.
            if (m_SearchResult == null || m_SearchResult.Count == 0) return;

            try
            {
                //定位
                if (m_LocationIndex > 0) m_LocationIndex--;
                // At the first match the index stays 0, so the same row is simply selected again.
                LocationItem(m_LocationIndex);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Down_Click(object sender, EventArgs e)
        {
            if (m_SearchResult == null || m_SearchResult.Count == 0) return;

            try
            {
                //定位
                if (m_LocationIndex < m_SearchResult.Count - 1) m_LocationIndex++;
                // With 3 matches, the index stops at 2, and further clicks keep re-selecting the
                // last row.
                LocationItem(m_LocationIndex);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 引发 Resize 事件。
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The search box is anchored left and right, so its width follows the control. It is
            // repainted after each resize.
            t_txt_NodeSearch.Invalidate();
        }

        private void t_txt_NodeSearch_KeyDown(object sender, KeyEventArgs e)
        {
            //没有按下回车
            if (e.KeyCode != Keys.Enter) return;

            // Keys other than Enter, and an empty box, return without changing the current
            // results.
            if (this.t_txt_NodeSearch.Text == string.Empty) return;

            try
            {
                BeginSearch();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


    }
}
