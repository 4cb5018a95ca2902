/*
 * Searches the nodes of a bound UTreeView by text and steps through the matches. BindTreeView
 * caches a flat, depth-first list of every node. Each change in the text box filters that list
 * into m_SearchResult, and the up/down labels move m_GoToIndex through it. SetSelectedNode expands
 * the match's parent, selects the node and shows its position. The tree's AfterSelect handler
 * keeps the index in step when the user picks a matching node by hand. BindTreeView has to run
 * before typing, since the search reads only the cached list.
 */
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.UStyle;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.Search
{
    /// <summary>
    /// Tree搜索
    /// </summary>
    public partial class UecTreeSearch : UserControl
    {
        /// <summary>
        /// Last tree passed to BindTreeView; selection and navigation act on this tree only.
        /// </summary>
        private UTreeView m_BindTree;//当前绑定TREE
        private List<TreeNode> m_SearchResult;//当前已搜索出的结果
        /// <summary>
        /// Position in m_SearchResult of the current match, or -1 when there is none.
        /// </summary>
        private Int32 m_GoToIndex = -1;//定位所在索引

        /// <summary>
        /// Flat node cache built at bind time; nodes added to the tree later are not searched until
        /// BindTreeView runs again.
        /// </summary>
        private List<TreeNode> m_AllNodes;
        /// <summary>
        /// Trees whose AfterSelect is already hooked, so binding the same tree again does not
        /// attach the handler twice.
        /// </summary>
        private List<UTreeView> m_BindTreeList;//已绑定的TREE集合

        public UecTreeSearch()
        {
            InitializeComponent();

            m_BindTreeList = new List<UTreeView>();
        }

        /// <summary>
        /// 绑定TREE
        /// </summary>
        /// <param name="sender">目标TREE</param>
        /// <exception cref="CysaRelException" > 非法操作 </exception>
        public void BindTreeView(UTreeView sender)
        {
            if (sender == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.ArgumentNUllException, "BindTreeView ");
            m_BindTree = sender;
            if (!m_BindTreeList.Contains(sender))
            {
                m_BindTree.AfterSelect += m_BindTree_AfterSelect;
                m_BindTreeList.Add(m_BindTree);
            }

            // Rebuilt on every bind, including a repeat bind of the same tree, which refreshes the
            // cache.
            m_AllNodes = GetChildBindNodes(m_BindTree.Nodes);
        }

        public void ClearCache()
        {
            // While the cache is null, the null-conditional FindAll in the search yields null, so
            // every query reports no result until the next bind.
            m_AllNodes = null;
        }

        /// <summary>
        /// 获取所有子级数据
        /// </summary>
        private List<TreeNode> GetChildBindNodes(TreeNodeCollection sender)
        {
            // Pre-order walk that adds each node before its children: A with children B and C(D),
            // followed by E, gives A, B, C, D, E. This is the order that Up and Down step through.
            var result = new List<TreeNode>();
            foreach (TreeNode item in sender)
            {
                result.Add(item);
                if (item.Nodes.Count > 0)
                {
                    var temp = GetChildBindNodes(item.Nodes);
                    if (temp.Count > 0)
                        result.AddRange(temp);
                }
            }
            return result;
        }

        #region 事件

        //TreeNode被设置情况处理
        private void m_BindTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_SearchResult == null || m_SearchResult.Count == 0)
                return;
            // Selecting a node that is not among the results leaves the index unchanged.
            var t_Index = m_SearchResult.IndexOf(m_BindTree.SelectedNode);
            if (t_Index >= 0)
                m_GoToIndex = t_Index;
        }

        /// <summary>
        /// 选择定义节点
        /// </summary>
        private void SetSelectedNode()
        {
            var t_Node = m_SearchResult[m_GoToIndex];
            if (t_Node.Parent != null)
                t_Node.Parent.Expand();
            m_BindTree.SelectedNode = t_Node;
            // The resource string is formatted with the 1-based position and the total; index 2 of
            // 5 matches passes 3 and 5.
            t_lbl_Result.Text = string.Format(Resources.H_2120, m_GoToIndex + 1, m_SearchResult.Count);
        }

        private void t_txt_NodeSearch_EditButtonClick(object sender, EventArgs e)
        {
            m_SearchResult = null;
            m_GoToIndex = -1;
            t_txt_NodeSearch.Text = string.Empty;
            t_lbl_Result.Text = string.Empty;
            // A height of 26 hides the result label below the text box; the search handler grows
            // the control to 42 to show it.
            this.Height = 26;
        }

        private void t_txt_NodeSearch_TextChanged(object sender, EventArgs e)
        {
            if (t_txt_NodeSearch.Text == string.Empty)
            {
                m_SearchResult = null;
                return;
            }

            try
            {
                String myText = t_txt_NodeSearch.Text.Trim();
                // string.Contains matches case-sensitively. Text made only of spaces trims to
                // empty, and every node text contains the empty string, so every cached node
                // matches.
                m_SearchResult = m_AllNodes?.FindAll(myItem => myItem.Text.Contains(myText));
                if (m_SearchResult == null || m_SearchResult.Count == 0)
                {
                    t_lbl_Result.Text = Resources.H_2119;
                    m_GoToIndex = -1;
                }
                else
                {
                    // A new search always jumps to the first match.
                    m_GoToIndex = 0;
                    SetSelectedNode();
                }
                this.Height = 42;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Up_Click(object sender, EventArgs e)
        {
            if (m_SearchResult == null || m_SearchResult.Count == 0)
                return;

            try
            {
                // At the first match the index is not lowered; the first node is selected again
                // and the label is left as it is.
                if (m_GoToIndex <= 0)
                {
                    m_BindTree.SelectedNode = m_SearchResult[0];
                    return;
                }
                m_GoToIndex--;
                SetSelectedNode();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_Down_Click(object sender, EventArgs e)
        {
            if (m_SearchResult == null || m_SearchResult.Count == 0)
                return;

            try
            {
                // At the last match the index stays where it is and that node is selected again.
                if (m_GoToIndex >= m_SearchResult.Count - 1)
                    m_BindTree.SelectedNode = m_SearchResult[m_GoToIndex];
                else
                {
                    m_GoToIndex++;
                    SetSelectedNode();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Repaints the text box after a resize, because its anchors stretch it along with the
            // control.
            t_txt_NodeSearch.Invalidate();
        }

        #endregion 事件
    }
}
