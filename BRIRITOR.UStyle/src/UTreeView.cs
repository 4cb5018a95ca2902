/*
 * Extends the WinForms TreeView with data binding, check-box helpers and a read-only mode. Each
 * binding method clears the tree and the shared code-to-node dictionary. It then builds nodes from
 * a DataTable or DataView, a SortedList, a List<T> or a list of ITreeNodeSource items, either flat
 * or nested by matching code prefixes. Each node's Name holds its code, its Text the display text
 * and its Tag the source record, and the dictionary serves both as parent lookup while building
 * and as the search set for text lookup. Overrides of the check and mouse hooks enforce ReadOnly,
 * cascade check marks when AutoCheckNode is set, and re-raise selection for clicks on the current
 * node, while WndProc draws a flat border under non-system skins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 当前控件为UI支持库中的一个UStyle绘制的控件。
    /// 当前类的主要作用是美化控键的显示样式；
    /// </summary>  
    [ToolboxBitmap(typeof(System.Windows.Forms.TreeView))]
    public class UTreeView : TreeView, IUStyleList, IUStyle
    {
        #region 声明变量
        /// <summary>
        /// 当前数据源
        /// </summary>
        private UTreeViewSource m_DataSource;
        /// <summary>
        /// 当前数据源类型
        /// </summary>    
        private BindDataTypes m_DataType = BindDataTypes.None;
        /// <summary>
        /// 节点NodeName集合
        /// </summary>
        private Dictionary<string, TreeNode> m_NodeNameCollect;
        /// <summary>
        /// 当前选中的节点
        /// </summary>
        private TreeNode m_SelectedNode;
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UTreeView()
        {
            // InitializeComponent creates the components container before InitControlStyle applies
            // styles and subscribes to style-mode changes.
            InitializeComponent();
            //自定义初始化
            InitControlStyle();
            //控件对象验证
            BControlSecurity.ValidateLicense();
        }
        /// <summary>
        ///  构造函数,主要是应用于设计器模式
        /// </summary>
        public UTreeView(IContainer container)
        {
            // Adding the control to the designer's container lets that container dispose it along
            // with the form.
            container.Add(this);
            InitializeComponent();
            //自定义初始化
            InitControlStyle();
            //控件对象验证
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Created on first access and filled only by the binding methods, so nodes added straight
        /// to Nodes are not in it. Each bind clears it, and the rule-based builders use it to find
        /// a node's parent by code.
        /// </summary>
        internal Dictionary<string, TreeNode> NodeNameCollect
        {
            get
            {
                if (m_NodeNameCollect == null)
                    m_NodeNameCollect = new Dictionary<string, TreeNode>();
                return m_NodeNameCollect;
            }
        }
        #endregion

        #region 根据当前样式模式修改代码
        /// <summary>
        /// 根据当前样式模式修改代码
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            //立即重绘
            Invalidate();
        }
        #endregion
        #region 属性

        /// <summary>
        /// 定义当前控件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UTreeView; }
        }

        /// <summary>
        /// 定义绑定的数据源，主要是针对设计器模式
        /// </summary>
        [Localizable(true), Browsable(false), Category("UStyle控件集")]
        [Description("定义绑定的数据源")]
        public UTreeViewSource DataSource
        {
            get { return m_DataSource; }
        }

        /// <summary>
        /// 定义当前数据源类型，主要是针对设计器模式
        /// </summary>
        [Localizable(true), Browsable(false), Category("UStyle控件集")]
        [Description("定义当前绑定的数据源类型")]
        public BindDataTypes DataType
        {
            get { return m_DataType; }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读属性
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false), Category("UStyle控件集")]
        [Description("定义当前控件的内容值是否为只读")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// 定义当前控件是否自动选中子节点和根节点
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false), Category("UStyle控件集")]
        [Description("定义当前控件是否自动选中子节点和根节点")]
        public bool AutoCheckNode { get; set; }
        #endregion

        #region 方法

        /// <summary>
        /// 当前内容是否为空，主要是判断绑定值是否为空
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // Only top-level nodes are counted, so a tree with roots but no children is still
            // non-empty.
            return this.Nodes.Count != 0 ? false : true;
        }

        /// <summary>
        /// 当前Windows窗口消息函数
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // 0x0203 is WM_LBUTTONDBLCLK.
            switch (m.Msg)
            {
                // With the system theme, or with any border other than FixedSingle, painting is
                // left entirely to the native control.
                case WindowsAPI.WM_PAINT:
                    if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
                    {
                        base.WndProc(ref m);
                    }
                    else if (BorderStyle != System.Windows.Forms.BorderStyle.FixedSingle)
                    {
                        base.WndProc(ref m);
                    }
                    else
                    {
                        // The native paint runs first so the border drawn afterwards lies on top
                        // of it.
                        base.WndProc(ref m);

                        // A window DC covers the non-client area too, so the rectangle from 0,0 to
                        // Width-1, Height-1 lands on the outer edge; if no DC is returned the
                        // border is simply skipped.
                        IntPtr hdc = WindowsAPI.GetWindowDCFromhWnd(m.HWnd);
                        if (hdc == IntPtr.Zero)
                            return;

                        using (Graphics g = Graphics.FromHdc(hdc))
                        {
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, 0, 0, Width - 1, Height - 1);
                            m.Result = IntPtr.Zero;

                            WindowsAPI.ReleaseDC(m.HWnd, hdc);
                        }
                    }
                    break;
                // Swallowing the double-click while ReadOnly keeps the native control from acting
                // on it; otherwise it is passed on unchanged.
                case 0x0203:
                    if (!ReadOnly)
                        base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // A node's own BackColor overrides the tree's, so the new color is pushed down to
            // every node, except the selected one, to keep rows matching.
            for (int i = 0; i < Nodes.Count; i++)
                SetNodeCheckBackColor(Nodes[i]);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // Tracked here so OnMouseClick can tell a click on the node that is already selected;
            // right-click selection also passes through this override.
            m_SelectedNode = e.Node;
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            // BeforeCheck also fires when code sets Checked, so while ReadOnly this cancels
            // SetCheckStatus, CheckSubNodes and CheckParentNodes as well as user clicks.
            if (this.ReadOnly)
                e.Cancel = true;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            // Only mouse-driven changes cascade. The Checked assignments made by CheckSubNodes and
            // CheckParentNodes raise AfterCheck with another action, so they do not trigger a
            // second round of cascading.
            if (this.AutoCheckNode && e.Action == TreeViewAction.ByMouse)
            {
                // Checking marks all descendants and then every ancestor; unchecking clears
                // descendants but leaves ancestors checked.
                CheckSubNodes(e.Node, e.Node.Checked);
                if (e.Node.Checked)
                    CheckParentNodes(e.Node);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Clicks that hit no node do nothing further.
            TreeNode tn = GetNodeAt(e.Location);
            if (tn == null) return;
            
            switch (e.Button)
            {
                // Right-click moves the selection to the clicked node, for example so a context
                // menu acts on it.
                case MouseButtons.Right:
                    this.SelectedNode = tn;
                    break;
                case MouseButtons.Left:
                    // The native control raises no AfterSelect when the clicked node is already
                    // selected. This branch re-raises it so handlers also see repeated clicks on
                    // the current node.
                    if (m_SelectedNode == tn)
                    {
                        // Bounds covers only the label, so clicks elsewhere on the row, such as on
                        // the check box or expand glyph, do not re-raise selection.
                        if (!tn.Bounds.Contains(e.Location))
                            return;

                        TreeViewEventArgs evtNode = new TreeViewEventArgs(tn, TreeViewAction.ByMouse);
                        OnAfterSelect(evtNode);
                    }
                    break;
            }
            
        }

        /// <summary>
        /// 绑定数据源类型，一般是针对DataTable的一种数据结果
        /// </summary>
        /// <param name="mySource">需要绑定值的对应参数</param>
        public void BindTreeView(UTreeViewSource mySource)
        {
            // A null source throws before anything is cleared, so the existing tree stays.
            if (mySource == null)
                throw new UStyleException(ExceptionType.ArgumentNull, Common.Text.UStyleText.BindDataReferenceNoValue);

            // Clearing and storing the source happen before the type check, so an unsupported
            // BindSource throws after the tree has been emptied, and m_DataType keeps its earlier
            // value.
            NodeNameCollect.Clear();
            Nodes.Clear();

            m_DataSource = mySource;

            // AutoMatchingCode picks the prefix-nesting builder; otherwise every row becomes a
            // root node.
            if (mySource.BindSource is DataTable || mySource.BindSource is DataView)
            {
                m_DataType = BindDataTypes.DataTable;
                if (mySource.AutoMatchingCode)
                    CreateTreeViewByDataViewOfRule(mySource);
                else
                    CreateTreeViewByDataView(mySource);
            }
            else if (mySource.BindSource is SortedList<string, string>)
            {
                m_DataType = BindDataTypes.SortedList;
                if (mySource.AutoMatchingCode)
                    CreateTreeViewBySortedListOfRule(mySource);
                else
                    CreateTreeViewBySortedList(mySource);
            }
            else
                throw new UStyleException(ExceptionType.ArgumentInvalid, Common.Text.UStyleText.BindDataReferenceNotValid);

            //自动展开
            if (mySource.AutoExpandAll)
                ExpandAll();
        }

        /// <summary>
        /// 绑定数据源类型，一般是针对List<T>的一种数据结果
        /// </summary>
        /// <param name="mySource">数据源，绑定对象为List 实体列表 类型为T</param>
        public void BindTreeView<T>(UTreeViewSource mySource) where T : class
        {
            // Unlike the non-generic overload, the tree is cleared only when BindSource really is
            // a List<T>, so an unsupported source leaves the current tree in place.
            if (mySource.BindSource is List<T>)
            {
                NodeNameCollect.Clear();
                Nodes.Clear();
                m_DataSource = mySource;
                m_DataType = BindDataTypes.ListT;

                if (mySource.AutoMatchingCode)
                    CreateTreeViewByListOfRule<T>(mySource);
                else
                    CreateTreeViewByList<T>(mySource);
            }
            else
                throw new UStyleException(ExceptionType.ArgumentInvalid, Common.Text.UStyleText.BindDataReferenceNotValid);

            //自动展开
            if (mySource.AutoExpandAll)
                ExpandAll();
        }

        /// <summary>
        /// 绑定数据源类型，一般是针对ITreeNodeSource接口的数据源结果
        /// </summary>
        /// <param name="mySource">需要绑定值的对应参数</param>
        public void BindTreeView(IList<ITreeNodeSource> mySource)
        {
            // The tree is cleared before the null check, so passing null empties the control and
            // leaves DataSource and DataType as they were.
            NodeNameCollect.Clear();
            Nodes.Clear();

            //清空值
            if (mySource == null)
                return;

            // The stored source records the fixed member names of ITreeNodeSource. BindSource
            // keeps the list as passed, while the tree is built from a sorted copy, and this
            // overload never calls ExpandAll.
            UTreeViewSource ds = new UTreeViewSource();
            ds.AutoMatchingCode = true;
            ds.AutoSort = true;  //默认为排序效果
            ds.BindSource = mySource;
            ds.ValueMember = "NodeValue";
            ds.DisplayMember = "NodeDisplay";
            m_DataSource = ds;

            // Sorting by NodeValue places shorter parent codes such as "01" before "0101", so each
            // parent already exists in NodeNameCollect when its children arrive.
            m_DataType = BindDataTypes.ListT;

            //默认排序
            mySource = mySource.OrderBy(myItem => myItem.NodeValue).ToList();

            //加载只支持规则编码
            CreateTreeViewByIList(mySource);
        }

        /// <summary>
        /// 设置树型视图的选中状态
        /// </summary>
        /// <param name="myType">设置当前的操作类型，全选，反选，全不选</param>
        public void SetCheckStatus(NodeCheckTypes myType)
        {
            // A null parent means every top-level node, and through recursion the whole tree.
            SetCheckStatus(null, myType);
        }

        /// <summary>
        /// 设置树型视图的选中状态，是针对指定节点的操作
        /// </summary>
        /// <param name="parentNode">指定的父节点操作</param>
        /// <param name="myType">设置当前的操作类型，全选，反选，全不选</param>
        public void SetCheckStatus(TreeNode parentNode, NodeCheckTypes myType)
        {
            // Only the given node and its subtree change; its ancestors are left as they are.
            if (parentNode == null)
            {
                for (int i = 0; i < Nodes.Count; i++)
                    SubSetTreeNodeCheckStatus(Nodes[i], myType);
            }
            else
            {
                SubSetTreeNodeCheckStatus(parentNode, myType);
            }
        }

        /// <summary>
        /// 获取选中状态与指定状态一致的全部节点集合
        /// </summary>
        /// <returns>当前符合条件的节点集合</returns>
        public List<TreeNode> GetCheckedNodes(bool checkState)
        {
            // Returns null, not an empty list, when check boxes are hidden, so callers must test
            // for null.
            if (CheckBoxes == false) return null;

            // Nodes come out in pre-order: each node before its descendants, and top-level trees
            // in display order. Passing false collects the unchecked nodes instead.
            List<TreeNode> tempNodes = new List<TreeNode>();
            for (int i = 0; i < Nodes.Count; i++)
            {
                List<TreeNode> subNodes = SubGetCheckedNodes(Nodes[i], checkState);
                if (subNodes.Count > 0)
                    tempNodes.AddRange(subNodes);
            }
            return tempNodes;
        }

        public TreeNode[] FindNodeByDisplayValue(string findText)
        {
            List<TreeNode> tempNodes = new List<TreeNode>();
            // A null or empty search returns an empty array rather than every node.
            if (string.IsNullOrEmpty(findText)) return tempNodes.ToArray();

            // Only nodes registered during binding are searched, and the match is a case-sensitive
            // substring test on the display text.
            foreach (TreeNode tn in NodeNameCollect.Values)
            {
                if (tn.Text.Contains(findText))
                    tempNodes.Add(tn);
            }
            return tempNodes.ToArray();
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 常规方式创建当前控件
        /// </summary>
        private void CreateTreeViewByDataView(UTreeViewSource mySource)
        {
            // Flat binding: each row becomes a root node, sorted by the code column only when
            // AutoSort is set.
            DataView dv = mySource.BindDataView;
            //排序
            if (mySource.AutoSort) dv.Sort = mySource.ValueMember;
            //绑定设置
            for (int i = 0; i < dv.Count; i++)
            {
                string n = dv[i][mySource.ValueMember].ToString();
                string t = mySource.GetNodeDisplayText(dv[i], mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(n, t, dv[i]);
                // Dictionary.Add throws on a repeated code, so duplicate values in the code column
                // stop the bind partway through.
                NodeNameCollect.Add(n, cNode);
                Nodes.Add(cNode);
            }
        }

        /// <summary>
        /// 按规则绑定来创建控件
        /// </summary>
        private void CreateTreeViewByDataViewOfRule(UTreeViewSource mySource)
        {
            // Sorting is forced here because the nesting below relies on parents coming before
            // their children in code order.
            DataView dv = mySource.BindDataView;
            //排序
            dv.Sort = mySource.ValueMember;

            // fNode is the candidate parent and lNode the node placed just before. The candidate
            // climbs from the last parent until its code is a strict prefix of the new code.
            TreeNode fNode = null; //上级根节点
            TreeNode lNode = null; //上级节点

            for (int i = 0; i < dv.Count; i++)
            {
                //编码
                string n = dv[i][mySource.ValueMember].ToString();
                string t = mySource.GetNodeDisplayText(dv[i], mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(n, t, dv[i]);
                // With duplicate codes only the first node is kept in the lookup, but every node
                // is still added to the tree.
                if (!NodeNameCollect.ContainsKey(n))
                    NodeNameCollect.Add(n, cNode);

                //根据规则创建
                if (lNode == null)
                {
                    // The first row always starts a root.
                    Nodes.Add(cNode);
                    lNode = cNode;
                    fNode = cNode;
                    continue;
                }

                // Climbs from the current candidate toward the root until one is a strict prefix
                // of the new code. The climb stops at a root even when that root does not match.
                while (fNode.Parent != null && !(n.IndexOf(fNode.Name) == 0 && n.Length > fNode.Name.Length))
                    fNode = fNode.Parent;

                // Trace with codes 01, 0101, 010101, 0102, 02. "0101" nests under "01". "010101"
                // is longer than the previous "0101", so it nests under it. "0102" climbs from
                // "0101" to "01" and, not being longer than "010101", nests under "01". "02"
                // matches no root and starts a new one.
                if (n.IndexOf(fNode.Name) == 0 && n.Length > fNode.Name.Length)
                {
                    // A code longer than the previous node's makes that previous node the parent,
                    // which is how each deeper level is entered.
                    if (n.Length > lNode.Name.Length)
                        fNode = lNode;
                    fNode.Nodes.Add(cNode);
                }
                else
                {
                    // No matching prefix means a new root, and both trackers restart from it.
                    Nodes.Add(cNode);
                    lNode = cNode;
                    fNode = cNode;
                }
                lNode = cNode;
            }
        }

        /// <summary>
        /// 常规方式创建当前控件
        /// </summary>
        private void CreateTreeViewBySortedList(UTreeViewSource mySource)
        {
            // SortedList enumerates its keys in sorted order, so unlike the DataView path no
            // explicit sort is needed.
            SortedList<string, string> ds = mySource.BindSource as SortedList<string, string>;
            foreach (string key in ds.Keys)
            {
                string n = key;
                string t = mySource.GetNodeDisplayText(key, ds[key], mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(n, t, null);
                // Each key is unique within a SortedList, so these Add calls cannot collide within
                // one bind.
                NodeNameCollect.Add(key, cNode);
                Nodes.Add(cNode);
            }
        }

        /// <summary>
        /// 按规则绑定来创建控件
        /// </summary>
        private void CreateTreeViewBySortedListOfRule(UTreeViewSource mySource)
        {
            // Same prefix nesting as CreateTreeViewByDataViewOfRule, with the list keys as codes
            // and in the list's own sort order.
            SortedList<string, string> ds = mySource.BindSource as SortedList<string, string>;

            TreeNode fNode = null; //上级根节点
            TreeNode lNode = null; //上级节点

            foreach (string key in ds.Keys)
            {
                string t = mySource.GetNodeDisplayText(key, ds[key], mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(key, t, null);
                if (!NodeNameCollect.ContainsKey(key))
                    NodeNameCollect.Add(key, cNode);

                //根据规则创建
                if (lNode == null)
                {
                    Nodes.Add(cNode);
                    lNode = cNode;
                    fNode = cNode;
                    continue;
                }

                // For example, with keys A, AB, B, key B climbs from A, finds no prefix, and
                // starts a new root.
                while (fNode.Parent != null && !(key.IndexOf(fNode.Name) == 0 && key.Length > fNode.Name.Length))
                    fNode = fNode.Parent;

                if (key.IndexOf(fNode.Name) == 0 && key.Length > fNode.Name.Length)
                {
                    if (key.Length > lNode.Name.Length)
                        fNode = lNode;
                    fNode.Nodes.Add(cNode);
                }
                else
                {
                    Nodes.Add(cNode);
                    lNode = cNode;
                    fNode = cNode;
                }
                lNode = cNode;
            }
        }

        /// <summary>
        /// 常规方式创建当前控件
        /// </summary>
        /// <param name="mySource">数据源，绑定对象为List实体列表</param>
        private void CreateTreeViewByList<T>(UTreeViewSource mySource) where T : class
        {
            // Sorting with ObjectComparer reorders the caller's List<T> in place, because ds is
            // the same list object as BindSource.
            List<T> ds = mySource.BindSource as List<T>;

            //排序
            if (mySource.AutoSort)
            {
                // The comparer sorts ascending by the member named by ValueMember.
                ObjectComparer<T> comparer = new ObjectComparer<T>(typeof(T), mySource.ValueMember, Direction.ASC);
                ds.Sort(comparer);
            }
            //绑定设置
            foreach (T model in ds)
            {
                // Codes that are not strings are converted to their text form.
                string n = FormatText.Instance.GetAttributeValue(model, mySource.ValueMember)?.ToString();
                string t = mySource.GetNodeDisplayText(model, mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(n, t, model);
                // A repeated code makes Dictionary.Add throw here.
                NodeNameCollect.Add(n, cNode);
                Nodes.Add(cNode);
            }
        }

        /// <summary>
        /// 按规则绑定来创建控件
        /// </summary>
        /// <param name="mySource">数据源，绑定对象为List实体列表</param>
        private void CreateTreeViewByListOfRule<T>(UTreeViewSource mySource) where T : class
        {
            // Unlike the DataView and SortedList rule builders, this one finds the parent by
            // stripping two characters at a time from the end of the code.
            List<T> ds = mySource.BindSource as List<T>;

            //整理排序
            ObjectComparer<T> comparer = new ObjectComparer<T>(typeof(T), mySource.ValueMember, Direction.ASC);
            // The sort always runs, whatever AutoSort says, so that parents are registered before
            // their children.
            ds.Sort(comparer);

            //绑定设置
            foreach (T model in ds)
            {
                string n = FormatText.Instance.GetAttributeValue(model, mySource.ValueMember)?.ToString();
                string t = mySource.GetNodeDisplayText(model, mySource.NodeDisplayType, mySource.NodeDisplayFormat);

                //创建节点
                TreeNode cNode = CreateTreeNode(n, t, model);

                // Defaults to the root collection when no shorter registered code is found.
                TreeNodeCollection tnc = Nodes;
                string temp = n;
                // For "010203" this tries "0102" and then "01", and attaches to the first one
                // found. Codes of two characters or fewer always become roots.
                while (temp.Length > 2)
                {
                    temp = temp.Remove(temp.Length - 2, 2);
                    if (!NodeNameCollect.ContainsKey(temp))
                        continue;

                    tnc = NodeNameCollect[temp].Nodes;
                    break;
                }
                //子节点集合 
                tnc.Add(cNode);
                // Registered after insertion so later rows can find this node as a parent; a
                // repeated code throws.
                NodeNameCollect.Add(n, cNode);
            }
        }

        /// <summary>
        /// 创建一个树节点结构
        /// </summary>
        private TreeNode CreateTreeNode(string nodeKey, string showText, object record)
        {
            // Name carries the code, which is also the NodeNameCollect key and the basis for
            // prefix matching; Tag keeps the source record, or null for SortedList entries.
            TreeNode t = new TreeNode();
            t.Name = nodeKey;
            t.Text = showText;
            t.Tag = record;
            return t;
        }

        /// <summary>
        /// 按规则绑定来创建控件
        /// </summary>
        private void CreateTreeViewByIList(IList<ITreeNodeSource> mySource)
        {
            //绑定设置
            foreach (ITreeNodeSource myModel in mySource)
            {
                //创建节点
                TreeNode cNode = CreateTreeNode(myModel.NodeValue, myModel.NodeDisplay, myModel);

                TreeNodeCollection tnc = Nodes;
                string temp = myModel.NodeValue;
                // Same two-character stripping as CreateTreeViewByListOfRule. For example, "0102"
                // looks up "01" and lands at the root if "01" is absent.
                while (temp.Length > 2)
                {
                    temp = temp.Remove(temp.Length - 2, 2);
                    if (!NodeNameCollect.ContainsKey(temp))
                        continue;

                    tnc = NodeNameCollect[temp].Nodes;
                    break;
                }
                tnc.Add(cNode);
                // Dictionary.Add throws if two items share a NodeValue.
                NodeNameCollect.Add(myModel.NodeValue, cNode);
            }
        }

        /// <summary>
        /// 逐级设置当前节点的选中状态
        /// </summary>
        private void SubSetTreeNodeCheckStatus(TreeNode parentNode, NodeCheckTypes myType)
        {
            // An unknown value changes no node but still walks the whole subtree.
            switch (myType)
            {
                case NodeCheckTypes.SelectAll:
                    parentNode.Checked = true;
                    break;
                case NodeCheckTypes.SelectNone:
                    parentNode.Checked = false;
                    break;
                case NodeCheckTypes.SelectReverse:
                    parentNode.Checked = !parentNode.Checked;
                    break;
            }

            // Each Checked assignment raises BeforeCheck and AfterCheck, so ReadOnly can block it
            // and AfterCheck handlers run once per node.
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                SubSetTreeNodeCheckStatus(parentNode.Nodes[i], myType);
            }
        }

        private void SetNodeCheckBackColor(TreeNode parentNode)
        {
            // The selected node is skipped so that its current background is not overwritten.
            if (parentNode != this.SelectedNode) parentNode.BackColor = this.BackColor;
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                SetNodeCheckBackColor(parentNode.Nodes[i]);
            }
        }
        /// <summary>
        /// 逐级获取选中节点
        /// </summary>
        /// <param name="parentNode">当前父节点</param>
        /// <returns>返回下级所有选中的节点集合</returns>
        private List<TreeNode> SubGetCheckedNodes(TreeNode parentNode, bool checkState)
        {
            List<TreeNode> tempNodes = new List<TreeNode>();
            // A node is collected whenever its state equals checkState, independent of its
            // parent's state.
            if (parentNode.Checked == checkState)
                tempNodes.Add(parentNode);
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                List<TreeNode> subNodes = SubGetCheckedNodes(parentNode.Nodes[i], checkState);
                if (subNodes.Count > 0)
                    tempNodes.AddRange(subNodes);
            }
            return tempNodes;
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// 初始化自定义的样式
        /// </summary>
        private void InitControlStyle()
        {
            // Any exception during style setup is swallowed, so the control is still constructed.
            try
            {
                //解决闪烁问题
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                // Normal draw mode leaves node painting to the native control.
                this.BackColor = Color.White;
                this.DrawMode = TreeViewDrawMode.Normal;
                // Keeps the selected node highlighted after focus moves away.
                this.HideSelection = false;

                //订阅事件
                SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
            }
            catch { }
        }

        /// <summary>
        /// 绘制图形
        /// </summary>
        private void DrawSelectedNodeImage(DrawTreeNodeEventArgs e, Rectangle myTextRect)
        {
            // Nothing is drawn without an ImageList or when neither a selected index nor a
            // resolvable selected key is set; an index takes priority over a key.
            if (this.ImageList == null) return;
            int imageIndex = -1;
            if (e.Node.SelectedImageIndex != -1)
                imageIndex = e.Node.SelectedImageIndex;
            else if (!string.IsNullOrEmpty(e.Node.SelectedImageKey))
                imageIndex = this.ImageList.Images.IndexOfKey(e.Node.SelectedImageKey);

            if (imageIndex == -1)
                return;

            //图像信息
            IntPtr iconPtr = WindowsAPI.ImageList_GetIcon(this.ImageList.Handle, imageIndex, (int)WindowsAPI.ImageListDrawItemConstants.ILD_SELECTED);
            // The icon sits three pixels left of the text rectangle and is centered vertically;
            // with 16x16 images and 20-pixel-high bounds, Y moves down by (20-16)/2 = 2.
            Rectangle imgRect = e.Node.Bounds;
            imgRect.X = myTextRect.X - ImageList.ImageSize.Width - 3;
            imgRect.Width = ImageList.ImageSize.Width;
            imgRect.Height = ImageList.ImageSize.Height;
            imgRect.Y = imgRect.Y + (e.Node.Bounds.Height - imgRect.Height) / 2;

            //绘制图像
            e.Graphics.DrawIcon(Icon.FromHandle(iconPtr), imgRect);
            // ImageList_GetIcon hands back a new icon handle, which is destroyed once the icon has
            // been drawn.
            WindowsAPI.DestroyIcon(iconPtr);
        }

        /// <summary>
        /// 逐级设置子节点的选中状态
        /// </summary>
        private void CheckSubNodes(TreeNode myNode, bool isCheck)
        {
            //检查子节点是否为空
            if (myNode.Nodes == null || myNode.Nodes.Count == 0)
                return;

            foreach (TreeNode tn in myNode.Nodes)
            {
                // Setting Checked raises AfterCheck without a mouse action, so OnAfterCheck does
                // not cascade again from each child.
                tn.Checked = isCheck;
                CheckSubNodes(tn, isCheck);
            }
        }

        /// <summary>
        /// 逐级选中上级节点
        /// </summary>
        private void CheckParentNodes(TreeNode myNode)
        {
            // Stops at a root; every ancestor on the way is checked.
            if (myNode.Parent == null)
                return;

            myNode.Parent.Checked = true;
            CheckParentNodes(myNode.Parent);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing pairs with the subscription in InitControlStyle, so a disposed control
            // stops receiving style-mode changes.
            if (disposing)
                SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 自动生成
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        #region IFocus 成员
        /// <summary>
        /// The interface's Focus forwards to Control.Focus and returns its result.
        /// </summary>
        bool IUStyle.Focus() => this.Focus();
        #endregion
    }
}
