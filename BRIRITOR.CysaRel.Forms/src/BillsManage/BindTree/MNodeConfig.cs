/*
 * Wraps one WinForms TreeNode with the bill tree's data for it: id, original name, bill count and
 * an ordering Index. It stores itself in the node's Tag so that siblings can be read back as
 * MNodeConfig. The constructor builds the TreeNode and attaches it to the parent only when it is
 * visible. HideNode and SetVisibleOfExistBill(false) later detach it, SetVisibleOfAllBill appends
 * it at the end, and SetVisibleOfExistBill(true) reinserts it in Index order. m_Visible records
 * whether the node is meant to be shown, and each of these methods checks it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// 节点的配置
    /// </summary>
    internal class MNodeConfig
    {
        #region Fields
        private bool m_Visible; //是否可见，默认是true
        private string m_BillsCount; //数量
        #endregion

        #region Ctors
        /// <summary>
        /// 节点的配置
        /// </summary>
        /// <param name="nodeID">节点编号</param>
        /// <param name="nodeName">节点名</param>
        /// <param name="imgIndex">未选中节点的图片索引</param>
        /// <param name="parentNode">父节点</param>
        /// <param name="isVisible">是否可见</param>
        public MNodeConfig(string nodeID, string nodeName, int imgIndex
            , TreeNode parentNode, bool isVisible)
        {
            m_Visible = true;

            this.NodeID = nodeID;
            this.NodeName = nodeName;
            this.ParentNode = parentNode;
            m_Visible = isVisible;
            m_BillsCount = "0";

            TreeNode node = new TreeNode();
            node.Text = string.Format("{0}", nodeName); //需要格式化显示的
            node.ImageIndex = imgIndex;
            node.SelectedImageIndex = imgIndex;
            // SetVisibleOfExistBill casts sibling Tags back to MNodeConfig, so every node under
            // the same parent must carry one.
            node.Tag = this;
            this.CurrentNode = node;

            // Index is the parent's current child count, which includes only attached nodes. With
            // 2 children the new node gets Index 2; if that node is invisible it is not added, so
            // the next sibling created also gets Index 2. Without a parent, Index stays 0 and
            // nothing is attached.
            if (ParentNode != null)
            {
                //这里主要是调整索引位置
                this.Index = ParentNode.Nodes.Count;

                if (m_Visible)
                    ParentNode.Nodes.Add(node);
            }
        }

        #endregion

        /// <summary>
        /// 节点编号
        /// </summary>
        public string NodeID { get; private set; }

        /// <summary>
        /// 当前筛选的字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 节点的名字，即原始节点名
        /// </summary>
        public string NodeName { get; private set; }

        /// <summary>
        /// 数量，会显示在节点上
        /// </summary>
        public string BillsCount
        {
            get
            {
                return m_BillsCount;
            }
            set
            {
                // Skipping equal values means the first assignment of "0" leaves the plain name
                // shown, while "3" on a node named A gives "A(3)".
                if (m_BillsCount == value) return;

                m_BillsCount = value;
                CurrentNode.Text = string.Format("{0}({1})", NodeName, value); //这里是显示这个数量的
            }
        }

        /// <summary>
        /// 可见属性
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
        }

        /// <summary>
        /// 对应的节点
        /// </summary>
        public TreeNode CurrentNode { get; private set; }

        /// <summary>
        /// 父节点
        /// </summary>
        public TreeNode ParentNode { get; private set; }

        /// <summary>
        /// 表示由系统计算，默认是false
        /// <remarks>
        /// 定制的单据类型可能不会用到
        /// </remarks>
        /// </summary>
        public bool IsCalculate { get; set; }

        /// <summary>
        /// 索引位置，主要是先加入，相当顺序也是不变的
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 隐藏节点
        /// <remarks>
        /// 一般用于改变了默认索引位置后
        /// </remarks>
        /// </summary>
        internal void HideNode()
        {
            //只对BillState Node有效 --DateNode和ModuleNode应该是先show的
            if (CurrentNode.Level == 1)
            {
                // Level 1 means a direct child of a root node; at any other level nothing changes,
                // not even m_Visible.
                m_Visible = false;
                ParentNode.Nodes.Remove(CurrentNode);
            }
        }

        /// <summary>
        /// 显示AllBill
        /// </summary>
        internal void SetVisibleOfAllBill()
        {
            if (m_Visible) return;

            m_Visible = true;

            // Appends at the end regardless of Index; the Parent check keeps a still-attached node
            // from being added twice.
            if (ParentNode != null && CurrentNode.Parent == null)
                ParentNode.Nodes.Add(CurrentNode);
        }

        /// <summary>
        /// 显示存在既有单据
        /// <remarks>
        /// 不同于AllBill，这里是BillState数据存在后才显示
        /// </remarks>
        /// </summary>
        internal void SetVisibleOfExistBill(bool isVisible)
        {
            if (m_Visible == isVisible) return;

            m_Visible = isVisible;

            if (!m_Visible)
            {
                // m_Visible is already false here, even when the node is not at level 1 and stays
                // in the tree.
                if (CurrentNode.Level == 1)
                    ParentNode.Nodes.Remove(CurrentNode);
            }
            else//要为真
            {
                if (ParentNode != null && CurrentNode.Parent == null)
                {
                    if (ParentNode.Nodes.Count == 0)//那么直接加进去
                    {
                        ParentNode.Nodes.Add(CurrentNode);
                    }
                    else
                    {
                        //循环出来，对比index
                        for (int i = 0; i < ParentNode.Nodes.Count; i++)
                        {
                            // With siblings of Index 0, 2 and 5, Index 3 passes 0 and 2 and is
                            // inserted at position 2, before 5. Index 7 reaches the last sibling
                            // with no next one and is appended. An equal Index lands after the
                            // existing sibling.
                            MNodeConfig mConfig = ParentNode.Nodes[i].Tag as MNodeConfig;

                            if (Index < mConfig.Index)
                            {
                                ParentNode.Nodes.Insert(i, this.CurrentNode);
                                break;
                            }
                            else
                            {
                                //进行到这一步，表示当前的Index已经是很大的了，比当前循环进到的Node还大
                                //这个时候如果存在下一个，就要进到下一个Node去比较
                                //否则，只能是插入到末尾了
                                MNodeConfig mConNext = null;
                                if (i + 1 < ParentNode.Nodes.Count)
                                    mConNext = ParentNode.Nodes[i + 1].Tag as MNodeConfig;

                                if (mConNext == null)
                                {
                                    ParentNode.Nodes.Add(this.CurrentNode);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
