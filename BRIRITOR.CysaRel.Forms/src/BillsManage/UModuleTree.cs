/*
 * Shows bill categories as a two-level WinForms tree with a bill count on each node, and lets the
 * user refresh the counts, expand or collapse everything, and switch between showing all child
 * nodes or only those that have bills. BindSortTree builds the root nodes from either the state or
 * the module mapping, depending on IsStateRootNode, then counts bills on a background thread. It
 * then goes back to the UI thread to add child nodes, raise AfterInitTree and expand and select
 * the starting root. Counts come from the GetBizBillsCount delegate, called off the UI thread with
 * the filter string from ReadUserDataFilter, and are applied to nodes through Invoke. The flags
 * m_IsProcessNode, m_FirstInit and m_IsReSetMode stop the control's own expanding, rebuilding and
 * selecting from raising selection events to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using BRIRITOR.UStyle;
using System.Threading;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    internal class UModuleTree : UTreeView
    {
        #region Variable

        MTreeSource m_CurrentConfig;
        /// <summary>
        /// Every node config, roots and children. A root is keyed by its own id. A child is keyed
        /// by its parent id followed by its own id, so "A" + "01" gives "A01", and the same child
        /// id can sit under several roots.
        /// </summary>
        Dictionary<string, MNodeConfig> m_NodeCollection;
        /// <summary>
        /// Root configs only, keyed by id; root counts are recomputed by walking these.
        /// </summary>
        Dictionary<string, MNodeConfig> m_ParentCollection;
        /// <summary>
        /// Ids of the child level that have a count above zero: ModuleId values when roots are
        /// states, StateValue values when roots are modules. It stays null until the first count
        /// finishes.
        /// </summary>
        List<string> m_ExistCollection;
        /// <summary>
        /// True while the control itself expands or selects nodes; OnAfterSelect then holds back
        /// AfterSelect.
        /// </summary>
        bool m_IsProcessNode = false;
        /// <summary>
        /// True during a display-mode rebuild, so OnBeforeSelect does not raise BeforeSelect for
        /// the selection churn.
        /// </summary>
        bool m_IsReSetMode = false;
        /// <summary>
        /// Set by BindSortTree so the first AfterSelect after binding is held back and this flag is
        /// cleared.
        /// </summary>
        bool m_FirstInit;

        /// <summary>
        /// Latest count rows; replaced with an empty list when GetBizBillsCount returns null.
        /// </summary>
        List<MSortCount> m_CurrentSource;

        #endregion

        #region Public Event

        /// <summary>
        /// Called on a worker thread with the filter string. It is invoked without a null check,
        /// and an exception from it is caught by the worker's empty catch, so counts stay as they
        /// were.
        /// </summary>
        internal BizBillsCountEventHandle GetBizBillsCount { get; set; }

        /// <summary>
        /// Raised through BeginInvoke after the user toggles the display mode, so it runs on a
        /// thread-pool thread, not the UI thread.
        /// </summary>
        internal ChangeNodeDisplayModeEventHandle AfterChangeNodeDisplayMode { get; set; }

        #endregion

        #region Public Property

        internal MTreeSource CurrentConfig
        {
            get { return m_CurrentConfig; }
        }

        internal List<string> ExistCollection
        {
            get { return m_ExistCollection; }
        }

        /// <summary>
        /// Read on the worker thread right before GetBizBillsCount.
        /// </summary>
        public UserDataFilterEventHandle ReadUserDataFilter { get; set; }

        /// <summary>
        /// Runs on the UI thread after child nodes exist and before the starting root is expanded.
        /// </summary>
        public Action AfterInitTree { get; set; }
        #endregion

        #region Constructor Function

        public UModuleTree()
        {
            InitializeComponent();
            InitControlStyle();
        }

        public UModuleTree(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        #endregion

        #region Event Method

        /// <summary>
        /// Dispatches on the menu item's Tag string; items with no Tag are ignored, and any
        /// exception is shown in a message box instead of propagating.
        /// </summary>
        private void t_men_Tree_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || e.ClickedItem.Tag == null)
                return;
            try
            {
                switch (e.ClickedItem.Tag.ToString())
                {
                    case "Refresh":
                        CalculateNodeBillsCount();
                        break;
                    case "ExpandAll":
                        ExpandAllNode();
                        break;
                    case "CollapseAll":
                        CollapseAllNode();
                        break;
                    case "ShowMode":
                        SwitchNodeDisplayMode();
                        break;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// The first expand after each recount fills in child counts, because IsCalculate is
        /// cleared on refresh. Expanding also switches the root icon to open and moves the
        /// selection to the expanded node.
        /// </summary>
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node == null)
                return;
            CalculateExpandNodeBillCount(e.Node);
            ReSetNodeImage(e.Node);
            if (SelectedNode == e.Node)
                return;
            SelectedNode = e.Node;
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (e.Node == null)
                return;
            ReSetNodeImage(e.Node);
            if (SelectedNode == e.Node)
                return;
            SelectedNode = e.Node;
        }

        /// <summary>
        /// The event reaches subscribers only when neither flag is set. m_FirstInit is cleared even
        /// when m_IsProcessNode was the reason for holding it back, so a swallowed select during
        /// the initial expand also uses up the first-init skip.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (m_IsProcessNode || m_FirstInit)
                m_FirstInit = false;
            else
                base.OnAfterSelect(e);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (m_IsReSetMode)
                return;
            base.OnBeforeSelect(e);
        }

        /// <summary>
        /// Only drag data carrying DataGridView selected rows gets the Move effect; anything else
        /// shows the no-drop cursor.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;
        }

        #endregion

        #region Intreface For Entity Object

        /// <summary>
        /// Binding order matters: roots first, then counts, then children, because child visibility
        /// reads m_ExistCollection. When the source does not support "only show existing", the mode
        /// is forced to HideMenu, which hides the toggle menu item.
        /// </summary>
        public void BindSortTree(MTreeSource mySourceConfig)
        {
            m_FirstInit = true;
            m_CurrentConfig = mySourceConfig;
            if (!m_CurrentConfig.SupportOnlyShowExist)
                m_CurrentConfig.NodeDisplayMode = NodeDisplayModes.HideMenu;
            ReSetNodeDisplayMenu();
            CreateRootNodes(mySourceConfig);
            // With no roots, InitNodeState would index Nodes[-1], so binding stops here.
            if (Nodes.Count <= 0)
                return;
            // Counting runs on a new thread. The continuation marshals to the UI thread only if
            // the handle is created; otherwise children are never added.
            CalculateNodeRecordCount(() =>
            {
                Action selfEventHandle = () => { InitNodeState(mySourceConfig); };
                if (this.Created)
                    this.Invoke(selfEventHandle);
            });
        }

        /// <summary>
        /// A root gives its own id as the parent value and an empty child value; a child gives its
        /// own id plus its parent's id. For example, with state roots, child "M1" under "S2" yields
        /// state "S2" and module "M1", while root "S2" yields state "S2" and module "". A null node
        /// or a non-MNodeConfig tag yields two empty strings.
        /// </summary>
        public void GetModuleNodeId(TreeNode myCurrentNode, out string myStateValue, out string myModuleValue)
        {
            myStateValue = string.Empty;
            myModuleValue = string.Empty;
            if (myCurrentNode == null)
                return;
            var model = myCurrentNode.Tag as MNodeConfig;
            if (model == null)
                return;
            string parentValue = string.Empty;
            string childValue = string.Empty;

            if (model.ParentNode == null)
            {
                parentValue = model.NodeID;
            }
            else
            {
                childValue = model.NodeID;
                var parent = model.ParentNode.Tag as MNodeConfig;
                if (parent != null)
                    parentValue = parent.NodeID;
            }
            // The parent and child values map onto state and module according to which dimension
            // forms the roots.
            if (m_CurrentConfig.IsStateRootNode)
            {
                myStateValue = parentValue;
                myModuleValue = childValue;
            }
            else
            {
                myStateValue = childValue;
                myModuleValue = parentValue;
            }
        }

        public string GetSelectedModuleId(out string myStateId)
        {
            string resultValue;
            GetModuleNodeId(SelectedNode, out myStateId, out resultValue);
            return resultValue;
        }

        public string GetSelectedModuleId()
        {
            string resultValue, tempValue;
            GetModuleNodeId(SelectedNode, out tempValue, out resultValue);
            return resultValue;
        }

        public string GetSelectedStateId()
        {
            string resultValue, tempValue;
            GetModuleNodeId(SelectedNode, out resultValue, out tempValue);
            return resultValue;
        }

        /// <summary>
        /// Queued on the thread pool: counts are fetched again, then visibility and root counts are
        /// rebuilt on the UI thread. The state argument is not read.
        /// </summary>
        public void ReSetNodeDisplayMode()
        {
            ThreadPool.QueueUserWorkItem(RefreshNodeDisplayMode, string.Empty);
        }

        /// <summary>
        /// The bool is boxed as the work item's state. Passing false skips fetching and only
        /// reapplies the cached m_CurrentSource to the roots.
        /// </summary>
        public void CalculateNodeBillsCount(bool refreshCount=true)
        {
            ThreadPool.QueueUserWorkItem(CalculateNodeBillCountThread, refreshCount);
        }

        /// <summary>
        /// Uses a dedicated thread. endCalculate still runs on it after a failed count, because the
        /// counting method catches its own exceptions.
        /// </summary>
        private void CalculateNodeRecordCount(Action endCalculate)
        {
            System.Threading.Thread thred = new Thread(delegate()
            {
                CalculateNodeBillCountThread(true);
                if(endCalculate != null)
                    endCalculate();
            });
            thred.Start();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Attaches the designer's image list and context menu and creates the node dictionaries
        /// once per control.
        /// </summary>
        private void InitControlStyle()
        {
            this.ImageList = t_iml_Tree;
            this.ContextMenuStrip = t_men_Tree;
            m_NodeCollection = new Dictionary<string, MNodeConfig>();
            m_ParentCollection = new Dictionary<string, MNodeConfig>();
        }

        /// <summary>
        /// Only roots (Level 0) change icon: index 1 when expanded, index 0 when collapsed.
        /// ImageIndex copies it so the icon looks the same whether or not the node is selected.
        /// </summary>
        private void ReSetNodeImage(TreeNode myNode)
        {
            if (myNode.Level != 0)
                return;
            if (myNode.IsExpanded)
                myNode.SelectedImageIndex = 1;
            else
                myNode.SelectedImageIndex = 0;
            myNode.ImageIndex = myNode.SelectedImageIndex;
        }

        /// <summary>
        /// Runs on the UI thread once the first count is done. InitExpandIndex is capped at the
        /// last root, so 5 with three roots gives 2. The expand happens under m_IsProcessNode so
        /// its selection change stays silent; ManualSelectNode then raises AfterSelect once.
        /// </summary>
        private void InitNodeState(MTreeSource mySourceConfig)
        {
            AddChildNodes(mySourceConfig);
            if (AfterInitTree != null)
                AfterInitTree();
            int selectedIndex = Math.Min(CurrentConfig.InitExpandIndex, Nodes.Count - 1);
            m_IsProcessNode = true;
            Nodes[selectedIndex].Expand();
            m_IsProcessNode = false;
            ManualSelectNode(Nodes[selectedIndex]);
        }

        /// <summary>
        /// 创建根节点
        /// </summary>
        private void CreateRootNodes(MTreeSource mySource)
        {
            // Each mapping entry becomes a visible root and is registered in both dictionaries.
            NodeAbstract sourceTree;
            if (mySource.IsStateRootNode)
                sourceTree = mySource.StateConfig;
            else
                sourceTree = mySource.ModuleConfig;
            foreach (string sortId in sourceTree.MappingNames.Keys)
            {
                string showValue = sourceTree.MappingNames[sortId];
                MNodeConfig model = new MNodeConfig(sortId, showValue, 0, null, true);
                model.FieldName = sourceTree.FieldName;
                Nodes.Add(model.CurrentNode);
                m_NodeCollection.Add(sortId, model);
                m_ParentCollection.Add(sortId, model);
            }
        }

        /// <summary>
        /// 添加所有的子节点
        /// </summary>
        private void AddChildNodes(MTreeSource mySource)
        {
            // Each root asks the config for its child mapping by root id; roots without one keep
            // no children.
            foreach (TreeNode node in Nodes)
            {
                MNodeConfig model = node.Tag as MNodeConfig;
                NodeAbstract source = mySource.GetChildConfig(model.NodeID);
                if (source == null)
                    continue;
                CreateChildNode(source, model.NodeID, node);
            }
        }

        /// <summary>
        /// 创建子节点
        /// </summary>
        private void CreateChildNode(NodeAbstract myConfig, string parentSortId, TreeNode parentNode)
        {
            // Visibility is decided once here from the counts already loaded; later mode switches
            // change it through SetVisibleOf* calls.
            foreach (string sortId in myConfig.MappingNames.Keys)
            {
                bool visible = IsDisplayNode(sortId);
                string showValue = myConfig.MappingNames[sortId];
                MNodeConfig model = new MNodeConfig(sortId, showValue, 2, parentNode, visible);
                model.FieldName = myConfig.FieldName;
                m_NodeCollection.Add(parentSortId + sortId, model);
            }
        }

        /// <summary>
        /// The state object is a boxed bool; true means fetch counts again first. The root counts
        /// are written on the UI thread, skipped if the handle is not created, and any exception is
        /// swallowed.
        /// </summary>
        private void CalculateNodeBillCountThread(object sender)
        {
            try
            {
                bool resetModel = (bool)sender;
                if (resetModel)
                    ResetBillCountAndState();
                AnonymityEventHandle CalcNodeBillsCountCallBack = new AnonymityEventHandle(delegate
                {
                    foreach (MNodeConfig model in m_ParentCollection.Values)
                    {
                        CalculateRootNodeBillCount(model);
                    }
                });
                if (base.Created)
                    base.Invoke(CalcNodeBillsCountCallBack);
            }
            catch { }
        }

        /// <summary>
        /// 重新统计所有节点的单据数量和状态
        /// </summary>
        private void ResetBillCountAndState()
        {
            // Runs on the calling worker thread, so both delegates must be callable off the UI
            // thread.
            string filterDataString = ReadUserDataFilter();
            m_CurrentSource = GetBizBillsCount(filterDataString);
            if (m_CurrentSource == null)
                m_CurrentSource = new List<MSortCount>();
            if (m_CurrentConfig.IsStateRootNode)
            {
                m_ExistCollection = (from item in m_CurrentSource
                                     where item.Count > 0
                                     select item.ModuleId).ToList();
            }
            else
            {
                m_ExistCollection = (from item in m_CurrentSource
                                     where item.Count > 0
                                     select item.StateValue).ToList();
            }
            // Clearing IsCalculate makes each root recount its children on its next expand.
            foreach (MNodeConfig model in m_ParentCollection.Values)
                model.IsCalculate = false;
        }

        /// <summary>
        /// 计算展开节点的单据数据
        /// </summary>
        private void CalculateExpandNodeBillCount(TreeNode myNode)
        {
            // Child counts are computed at most once per refresh for each root.
            MNodeConfig model = myNode.Tag as MNodeConfig;
            if (model.IsCalculate)
                return;
            CalculateSubNodeBillCount(model);
        }

        /// <summary>
        /// 计单据根节点单据数据
        /// </summary>
        private void CalculateRootNodeBillCount(MNodeConfig myModel)
        {
            // State roots sum rows whose StateValue starts with the root id, so root "S" takes
            // rows "S1" and "S2". Module roots need an exact ModuleId match. No matching rows sum
            // to 0.
            int count = 0;
            if (CurrentConfig.IsStateRootNode)
                count = (from item in m_CurrentSource
                         where item.StateValue.StartsWith(myModel.NodeID)
                         select item.Count).Sum();
            else
                count = (from item in m_CurrentSource
                         where item.ModuleId == myModel.NodeID
                         select item.Count).Sum();
            myModel.BillsCount = count.ToString();
            // Collapsed roots leave child counts for OnAfterExpand; expanded ones refresh them
            // now.
            if (!myModel.CurrentNode.IsExpanded)
                return;
            CalculateSubNodeBillCount(myModel);
        }

        /// <summary>
        /// 计算子节点的单据数量
        /// </summary>
        private void CalculateSubNodeBillCount(MNodeConfig myParentConfig)
        {
            // Guards calls that come before the first fetch.
            if (m_CurrentSource == null)
                return;
            foreach (TreeNode node in myParentConfig.CurrentNode.Nodes)
            {
                MNodeConfig subModel = node.Tag as MNodeConfig;
                int count = 0;
                // A child row must match both dimensions. With state roots, child "M1" under "S"
                // sums rows with ModuleId "M1" and a StateValue starting with "S".
                if (CurrentConfig.IsStateRootNode)
                    count = (from item in m_CurrentSource
                             where item.StateValue.StartsWith(myParentConfig.NodeID) && item.ModuleId == subModel.NodeID
                             select item.Count).Sum();
                else
                    count = (from item in m_CurrentSource
                             where item.ModuleId == myParentConfig.NodeID && item.StateValue.StartsWith(subModel.NodeID)
                             select item.Count).Sum();
                subModel.BillsCount = count.ToString();
            }
            myParentConfig.IsCalculate = true;
        }

        /// <summary>
        /// DisplayAllBill becomes DisplayExistBill; any other mode, HideMenu included, becomes
        /// DisplayAllBill. The handler is started asynchronously before the rebuild, so it can run
        /// while nodes change.
        /// </summary>
        private void SwitchNodeDisplayMode()
        {
            if (m_CurrentConfig == null)
                return;
            if (m_CurrentConfig.NodeDisplayMode == NodeDisplayModes.DisplayAllBill)
                m_CurrentConfig.NodeDisplayMode = NodeDisplayModes.DisplayExistBill;
            else
                m_CurrentConfig.NodeDisplayMode = NodeDisplayModes.DisplayAllBill;
            ReSetNodeDisplayMenu();
            Action action = () =>
            {
                if (AfterChangeNodeDisplayMode != null)
                    AfterChangeNodeDisplayMode();
            };
            action.BeginInvoke(null, null);
            SubReSetNodeDisplayMode();
        }

        /// <summary>
        /// HideMenu hides the separator and item, and no branch shows them again. The other modes
        /// only set the item text from resources.
        /// </summary>
        private void ReSetNodeDisplayMenu()
        {
            switch (m_CurrentConfig.NodeDisplayMode)
            {
                case NodeDisplayModes.HideMenu:
                    t_sep_Tree.Visible = false;
                    t_tsb_ShowMode.Visible = false;
                    break;
                case NodeDisplayModes.DisplayAllBill:
                    t_tsb_ShowMode.Text = Properties.Resources.H_2086;
                    break;
                case NodeDisplayModes.DisplayExistBill:
                    t_tsb_ShowMode.Text = Properties.Resources.H_2087;
                    break;
            }
        }

        /// <summary>
        /// Before the first count every child is hidden. In any mode but DisplayExistBill every
        /// child is shown. Otherwise a child is shown when its own id, not its composite key, has
        /// bills.
        /// </summary>
        private bool IsDisplayNode(string myNodeID)
        {
            if (m_ExistCollection == null)
                return false;
            if (m_CurrentConfig.NodeDisplayMode != NodeDisplayModes.DisplayExistBill)
                return true;
            if (m_ExistCollection.Contains(myNodeID))
                return true;
            return false;
        }

        private void SubReSetNodeDisplayMode()
        {
            m_IsReSetMode = true;
            if (m_CurrentConfig.NodeDisplayMode == NodeDisplayModes.DisplayAllBill)
                SubReSetNodeOfDisplayAllBill();
            else
                SubReSetNodeOfDisplayExistBill();
            m_IsReSetMode = false;
        }

        /// <summary>
        /// Rebuilds the tree: clears it, resets root icons to closed, calls HideNode on children
        /// flagged Visible, then re-adds roots and restores children through SetVisibleOfAllBill.
        /// It then re-expands the former selection's root with the open icon, under m_IsProcessNode
        /// so no AfterSelect fires.
        /// </summary>
        private void SubReSetNodeOfDisplayAllBill()
        {
            TreeNode tempNode = SelectedNode;
            Nodes.Clear();
            foreach (string sortId in m_NodeCollection.Keys)
            {
                MNodeConfig model = m_NodeCollection[sortId];
                if (model.ParentNode == null)
                {
                    model.CurrentNode.ImageIndex = 0;
                    continue;
                }
                if (model.Visible)
                    model.HideNode();
            }
            // A second pass so every child is hidden before any is restored.
            foreach (string sortId in m_NodeCollection.Keys)
            {
                MNodeConfig model = m_NodeCollection[sortId];
                if (model.ParentNode == null)
                    Nodes.Add(model.CurrentNode);
                else
                    model.SetVisibleOfAllBill();
            }
            m_IsProcessNode = true;
            if (tempNode != null)
            {
                if (tempNode.Parent != null)
                {
                    tempNode.Parent.Expand();
                    tempNode.Parent.ImageIndex = 1;
                }
                else
                {
                    tempNode.Expand();
                    tempNode.ImageIndex = 1;
                    tempNode.SelectedImageIndex = 1;
                }
                SelectedNode = tempNode;
            }
            m_IsProcessNode = false;
        }

        /// <summary>
        /// Works in place without clearing: each child's visibility is recomputed from its own id,
        /// then the selected node is expanded again silently.
        /// </summary>
        private void SubReSetNodeOfDisplayExistBill()
        {
            foreach (string sortId in m_NodeCollection.Keys)
            {
                MNodeConfig model = m_NodeCollection[sortId];
                if (model.ParentNode == null)
                    continue;
                bool dsp = IsDisplayNode(model.NodeID);
                model.SetVisibleOfExistBill(dsp);
            }
            m_IsProcessNode = true;
            if (SelectedNode != null)
                SelectedNode.Expand();
            m_IsProcessNode = false;
        }

        /// <summary>
        /// Thread-pool callback: fetches counts, then on the UI thread rebuilds visibility and root
        /// counts. Exceptions are swallowed.
        /// </summary>
        private void RefreshNodeDisplayMode(object sender)
        {
            try
            {
                ResetBillCountAndState();
                AnonymityEventHandle refreshNodeMethod = new AnonymityEventHandle(delegate
                {
                    SubReSetNodeDisplayMode();
                    foreach (MNodeConfig model in m_ParentCollection.Values)
                        CalculateRootNodeBillCount(model);
                });
                if (base.Created)
                    base.Invoke(refreshNodeMethod);
            }
            catch { }
        }

        /// <summary>
        /// Keeps the selection and sets every root to the open icon while m_IsProcessNode holds
        /// selection events back.
        /// </summary>
        private void ExpandAllNode()
        {
            TreeNode tempNode = SelectedNode;
            m_IsProcessNode = true;
            base.ExpandAll();
            SelectedNode = tempNode;
            foreach (TreeNode node in Nodes)
            {
                if (node.Parent != null)
                    return;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
            }
            m_IsProcessNode = false;
        }

        /// <summary>
        /// Collapsing hides children, so a selected child hands the selection to its root. Only
        /// that real change of selection is announced through ManualSelectNode after the flag is
        /// cleared.
        /// </summary>
        private void CollapseAllNode()
        {
            TreeNode tempNode = SelectedNode;
            bool reSelected = false;
            m_IsProcessNode = true;
            base.CollapseAll();
            if (tempNode != null)
            {
                if (tempNode.Parent == null)
                {
                    SelectedNode = tempNode;
                }
                else
                {
                    SelectedNode = tempNode.Parent;
                    reSelected = true;
                }
            }
            foreach (TreeNode node in Nodes)
            {
                if (node.Parent != null)
                    return;
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
            }
            m_IsProcessNode = false;
            if (reSelected)
                ManualSelectNode(SelectedNode);
        }

        /// <summary>
        /// Calls OnAfterSelect directly, with the flags clear, so subscribers receive a selection
        /// the control made itself.
        /// </summary>
        private void ManualSelectNode(TreeNode myNode)
        {
            if (myNode == null)
                return;
            Focus();
            TreeViewEventArgs e = new TreeViewEventArgs(myNode);
            OnAfterSelect(e);
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The menu items' Tag strings must match the cases in t_men_Tree_ItemClicked. The image
        /// list order fixes indices 0, 1 and 2 used by the icon code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UModuleTree));
            this.t_men_Tree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsb_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_ExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsb_CollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.t_sep_Tree = new System.Windows.Forms.ToolStripSeparator();
            this.t_tsb_ShowMode = new System.Windows.Forms.ToolStripMenuItem();
            this.t_iml_Tree = new System.Windows.Forms.ImageList(this.components);
            this.t_men_Tree.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_men_Tree
            // 
            this.t_men_Tree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsb_Refresh,
            this.t_tsb_ExpandAll,
            this.t_tsb_CollapseAll,
            this.t_sep_Tree,
            this.t_tsb_ShowMode});
            this.t_men_Tree.Name = "t_men_Tree";
            this.t_men_Tree.Size = new System.Drawing.Size(149, 98);
            this.t_men_Tree.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.t_men_Tree_ItemClicked);
            // 
            // t_tsb_Refresh
            // 
            this.t_tsb_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_Refresh.Image")));
            this.t_tsb_Refresh.Name = "t_tsb_Refresh";
            this.t_tsb_Refresh.Size = new System.Drawing.Size(148, 22);
            this.t_tsb_Refresh.Tag = "Refresh";
            this.t_tsb_Refresh.Text = "統計單據數量";
            // 
            // t_tsb_ExpandAll
            // 
            this.t_tsb_ExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_ExpandAll.Image")));
            this.t_tsb_ExpandAll.Name = "t_tsb_ExpandAll";
            this.t_tsb_ExpandAll.Size = new System.Drawing.Size(148, 22);
            this.t_tsb_ExpandAll.Tag = "ExpandAll";
            this.t_tsb_ExpandAll.Text = "展開所有子節點";
            // 
            // t_tsb_CollapseAll
            // 
            this.t_tsb_CollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_CollapseAll.Image")));
            this.t_tsb_CollapseAll.Name = "t_tsb_CollapseAll";
            this.t_tsb_CollapseAll.Size = new System.Drawing.Size(148, 22);
            this.t_tsb_CollapseAll.Tag = "CollapseAll";
            this.t_tsb_CollapseAll.Text = "收起所有子節點";
            // 
            // t_sep_Tree
            // 
            this.t_sep_Tree.Name = "t_sep_Tree";
            this.t_sep_Tree.Size = new System.Drawing.Size(145, 6);
            // 
            // t_tsb_ShowMode
            // 
            this.t_tsb_ShowMode.Image = ((System.Drawing.Image)(resources.GetObject("t_tsb_ShowMode.Image")));
            this.t_tsb_ShowMode.Name = "t_tsb_ShowMode";
            this.t_tsb_ShowMode.Size = new System.Drawing.Size(148, 22);
            this.t_tsb_ShowMode.Tag = "ShowMode";
            this.t_tsb_ShowMode.Text = "展開所有子節點";
            // 
            // t_iml_Tree
            // 
            this.t_iml_Tree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("t_iml_Tree.ImageStream")));
            this.t_iml_Tree.TransparentColor = System.Drawing.Color.Transparent;
            this.t_iml_Tree.Images.SetKeyName(0, "Close.png");
            this.t_iml_Tree.Images.SetKeyName(1, "Open.png");
            this.t_iml_Tree.Images.SetKeyName(2, "Badge.png");
            this.t_men_Tree.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ContextMenuStrip t_men_Tree;
        private System.Windows.Forms.ImageList t_iml_Tree;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_Refresh;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_ExpandAll;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_CollapseAll;
        private System.Windows.Forms.ToolStripSeparator t_sep_Tree;
        private System.Windows.Forms.ToolStripMenuItem t_tsb_ShowMode;

        #endregion
    }
}
