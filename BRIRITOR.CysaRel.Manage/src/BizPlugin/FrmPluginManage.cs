/*
 * Shows a category tree and, for each selected category, a scrollable panel listing its plugins as
 * info controls. A panel is built only the first time its category is selected; it is then cached
 * on the category model and brought back to front on later selections. Plugin lists come from
 * PluginConfig.InstalledPlugins filtered by state, or from the manager for plugins not yet
 * installed. Each control reports clicks (single selection), state changes (raising
 * PluginManage.PluginManageChanged when the form closes) and install requests, which are passed to
 * PluginManage.OnExecuteToolFlow with a callback that ends the install on that control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Manage.BizPlugin.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.BizPlugin
{
    internal partial class FrmPluginManage : BRIRITOR.UStyle.UBaseForm
    {
        #region 变量
        /// <summary>
        /// Supplies the category collection for the tree and the list of plugins not installed.
        /// </summary>
        private BPluginManage m_PluginManager;

        /// <summary>
        /// The one plugin control currently shown as selected; null until a control is clicked.
        /// </summary>
        private UecPluginInfo m_CurrentPlugin;

        /// <summary>
        /// Set by any plugin state change and checked when the form closes.
        /// </summary>
        private bool m_IsChanged = false;
        #endregion

        /// <summary>
        /// 默认分类节点值，查找该值对应的节点，选中并展开
        /// </summary>
        public string DefaultSortNodeValue { get; set; }

        #region 构造方法
        /// <summary>
        /// 默认构造方法
        /// </summary>
        public FrmPluginManage()
        {
            InitializeComponent();
            m_PluginManager = new BPluginManage();
        }
        #endregion

        #region 绘制树
        /// <summary>
        /// 创建类别树
        /// </summary>
        private void CreateSortTree()
        {
            List<MPluginSort> nodeCollection = m_PluginManager.CreateSortCollection();
            BRIRITOR.UStyle.ControlEx.UTreeViewSource tvSource = new BRIRITOR.UStyle.ControlEx.UTreeViewSource();
            // FindTreeNode and the AfterSelect handler read each node's Tag as an MPluginSort, so
            // nodes bound here carry their category model; SortCode is the value matched against
            // DefaultSortNodeValue.
            tvSource.BindSource = m_PluginManager.CreateSortCollection();
            tvSource.DisplayMember = "SortName";
            tvSource.ValueMember = "SortCode";
            tvSource.NodeDisplayType = BRIRITOR.UStyle.Model.NodeDisplayTypes.Text;
            t_tv_PluginSort.BindTreeView<MPluginSort>(tvSource);
            t_tv_PluginSort.ExpandAll();
        }
        #endregion

        #region 分类选择后，创建相关的插件列表
        /// <summary>
        /// Ensures the category's panel exists inside t_pl_Container and is on top; the plugin list
        /// and the panel are each created once per category and reused afterwards.
        /// </summary>
        private void LoadPlguinCollection(MPluginSort myConfig)
        {
            // 判断该分类之前是不是已经加载过数据
            if (myConfig.BindPanel != null)
            {
                myConfig.BindPanel.BringToFront();
                return;
            }

            // A null result (no installed list, or an unknown sort code) stays null, and
            // CreatePluginPanel then returns an empty panel. Because BindPanel is set anyway, that
            // category is not read again.
            if (myConfig.PluginItems == null)
                myConfig.PluginItems = ReadSortPlugins(myConfig.SortCode);

            // 创建panel时候，由于缓存了，就不会重新创建一次，所以对panel进行判断，以显示panel
            if (myConfig.BindPanel == null)
            {
                myConfig.BindPanel = CreatePluginPanel(myConfig);
                t_pl_Container.Controls.Add(myConfig.BindPanel);
                myConfig.BindPanel.BringToFront();
            }
        }

        /// <summary>
        /// 创建插件主题布局
        /// </summary>
        private UPanel CreatePluginPanel(MPluginSort myConfig)
        {
            // 里面是包含多个插件控件info
            UPanel myPanel = new UPanel();
            myPanel.Dock = DockStyle.Fill;
            myPanel.AutoScroll = true;
            // The panel keeps a reference to its category model.
            myPanel.Tag = myConfig;

            if (myConfig.PluginItems == null)
                return myPanel;

            // 循环创建插件控件info
            foreach (MPluginEntity item in myConfig.PluginItems)
            {
                UecPluginInfo myControl = new UecPluginInfo();
                // Each control docks to the top, so the panel stacks them and AutoScroll adds a
                // scrollbar when they exceed its height.
                myControl.Dock = DockStyle.Top;
                myControl.BindData(item);
                myControl.AfterClick = new EventHandler(SetPluginPanelSelected);
                myControl.AfterChangedState = new EventHandler(PluginStateChanged);
                myControl.OnInstallPlugin = new PluginInstanllEventHandle(StartPluginInstall);
                myPanel.Controls.Add(myControl);
            }
            return myPanel;
        }

        /// <summary>
        /// 工具安装或状态变更处理
        /// </summary>
        private void StartPluginInstall(UecPluginInfo sender, ToolStatus myState, MPluginEntity model)
        {
            // With no handler attached the request is dropped and EndPluginInstall is never called
            // on the control. Otherwise the handler receives the plugin id and requested status
            // and later calls back with the resulting status.
            if (PluginManage.OnExecuteToolFlow != null)
                PluginManage.OnExecuteToolFlow(model.PluginId, myState, (toolState) =>
                    {
                        sender.EndPluginInstall(toolState);
                    });
        }

        /// <summary>
        /// 设置插件体被选中
        /// </summary>
        private void SetPluginPanelSelected(object sender, EventArgs e)
        {
            // Keeps at most one control selected: the previous one is cleared before the clicked
            // one is marked.
            if (m_CurrentPlugin != null)
                m_CurrentPlugin.CancelSelected();

            m_CurrentPlugin = sender as UecPluginInfo;
            m_CurrentPlugin.SetSelected();
        }

        /// <summary>
        /// 插件状态发生了变化
        /// </summary>
        private void PluginStateChanged(object sender, EventArgs e)
        {
            m_IsChanged = true;
        }

        /// <summary>
        /// Maps a sort code to its plugin list. "all" returns the shared installed list itself, the
        /// state codes return new filtered lists, and any other code returns null.
        /// </summary>
        private List<MPluginEntity> ReadSortPlugins(string sortCode)
        {
            if (PluginConfig.InstalledPlugins == null)
                return null;

            List<MPluginEntity> results = null;
            switch (sortCode)
            {
                case "all":
                    results = PluginConfig.InstalledPlugins;
                    break;
                case "install":
                    results = PluginConfig.InstalledPlugins.FindAll((myItem) =>
                        {
                            return myItem.State == PluginStates.Noraml;
                        });
                    break;
                case "uninstall":
                    results = PluginConfig.InstalledPlugins.FindAll((myItem) =>
                        {
                            return myItem.State == PluginStates.Stop;
                        });
                    break;
                case "update":
                    results = PluginConfig.InstalledPlugins.FindAll((myItem) =>
                        {
                            return myItem.State == PluginStates.Overdue || myItem.State == PluginStates.Disabled;
                        });
                    break;
                case "uploadPlugin":
                    // Not-installed plugins come from the manager, but are still read only when
                    // the installed list is not null, because of the early return above.
                    results = m_PluginManager.GetNotInstallPlugins();
                    break;
            }
            return results;
        }
        #endregion

        #region 界面设置
        /// <summary>
        /// 设置选中树的节点
        /// </summary>
        private void SetSelectedNode()
        {
            if (String.IsNullOrEmpty(DefaultSortNodeValue))
                return;

            // The search is depth-first from the root nodes and stops at the first node whose
            // SortCode equals DefaultSortNodeValue. Assigning SelectedNode raises AfterSelect,
            // which loads that category's panel.
            TreeNode findNode = FindTreeNode(t_tv_PluginSort.Nodes);
            if (findNode != null)
                t_tv_PluginSort.SelectedNode = findNode;
        }

        /// <summary>
        /// 查找树节点
        /// </summary>
        private TreeNode FindTreeNode(TreeNodeCollection myCollection)
        {
            TreeNode findNode = null;
            foreach (TreeNode item in myCollection)
            {
                MPluginSort myConfig = item.Tag as MPluginSort;
                if (myConfig.SortCode == DefaultSortNodeValue)
                {
                    findNode = item;
                    break;
                }
                // Searches the children before moving to the next sibling; a match deeper in this
                // subtree ends the loop.
                findNode = FindTreeNode(item.Nodes);
                if (findNode != null)
                    break;
            }
            return findNode;
        }
        #endregion

        #region 界面事件
        // 窗体加载时，加载插件并创建分类树
        private void FrmPluginManage_Load(object sender, EventArgs e)
        {
            try
            {
                // Plugins are reloaded only when the installed list is missing or empty.
                if (PluginConfig.InstalledPlugins == null || PluginConfig.InstalledPlugins.Count == 0)
                    PluginConfig.ReloadPlugins();

                CreateSortTree();

                SetSelectedNode();// 设置默认选中树节点
            }
            catch (Exception ex)
            {
                // Any failure while loading is reported in a message box, and the form stays open.
                UMessageBox.Exception(ex);
            }
        }

        // 窗体关闭时，发出插件改变的事件，使与插件有关联的地方实时更新菜单
        private void FrmPluginManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only notifies listeners when at least one plugin's state changed while the form was
            // open.
            if (m_IsChanged)
                PluginManage.PluginManageChanged();
        }

        #region 类别分类
        // 选中不同的节点
        private void t_tv_PluginSort_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (t_tv_PluginSort.SelectedNode == null) 
                return;

            MPluginSort myConfig = t_tv_PluginSort.SelectedNode.Tag as MPluginSort;
            try
            {
                // The "all" node shows no panel itself: it moves the selection to its first child,
                // which raises AfterSelect again for that child. If "all" has no children,
                // Nodes[0] throws and the catch below reports it.
                if (myConfig.SortCode == "all")
                {
                    t_tv_PluginSort.SelectedNode = t_tv_PluginSort.SelectedNode.Nodes[0];
                    return;
                }
                LoadPlguinCollection(myConfig);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion
        #endregion
    }
}
