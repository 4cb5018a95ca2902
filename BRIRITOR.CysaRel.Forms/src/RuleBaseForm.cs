/*
 * A settings dialog lists rule modules and their sorts in a tree and shows the selected module's
 * or sort's rules in an editable grid. Each module's rules are loaded once through
 * RuleManage.Instance into a cache keyed by module id, and every later view of that module reuses
 * the cached rows. Grid edits set the cache entry's IsChanged flag and a form-wide dirty flag.
 * Apply, OK or a confirmed close passes the whole cache to UpdateRuleInfo. The restore actions
 * call ResumeRuleInfo and drop cache entries so the next bind reloads them.
 */
using BRIRITOR.CysaRel.Forms.CheckRule;
using BRIRITOR.CysaRel.Forms.Search;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// Form that edits per-module rule settings; ModuleId and BizModelName must be set before the
    /// form loads.
    /// </summary>
    internal class RuleBaseForm : UBaseForm
    {
        private DataGridViewStyleConfig m_RuleGridStyle;
        /// <summary>
        /// Rule caches keyed by module id, which is the Name of a root tree node. GetRuleConfigs
        /// fills it on demand, and the restore actions remove entries so they are rebuilt. The
        /// whole dictionary, not just edited entries, is handed to UpdateRuleInfo.
        /// </summary>
        private Dictionary<string, MRuleCache> m_RuleCollection;
        /// <summary>
        /// Module id of the module currently shown, taken from the selected node or its parent; it
        /// stays null until the first node is selected.
        /// </summary>
        private string m_SelectModule;
        /// <summary>
        /// Form-wide dirty flag that decides whether closing asks to save; only Apply, OK and
        /// "Restore all" clear it.
        /// </summary>
        private bool m_IsChanged;

        private IContainer components = null;
        private UTabControl t_tab_Rule;
        private TabPage t_tap_Rule;
        private UDataGridViewExtend t_dgv_Rule;
        private UGroupBox uGroupBox1;
        private UTreeView t_tvw_Rule;
        private UButton t_btn_Default;
        private UButton t_btn_Cancel;
        private UButton t_btn_OK;
        private UButton t_btn_Apply;
        private ImageList t_iml_Tree;
        private ContextMenuStrip t_mem_Tree;
        private ToolStripMenuItem t_tsb_ExpandAll;
        private ToolStripMenuItem t_tsb_CollapseAll;
        private ToolStripSeparator t_sep_Tree;
        private ToolStripMenuItem t_tsb_Resume;
        private ContextMenuStrip t_mem_Rule;
        private ToolStripMenuItem t_tsb_EnableAll;
        private ToolStripMenuItem t_tsb_DisableAll;
        private UecTreeSearch t_uec_NodeSearch;

        /// <summary>
        /// 规则设置窗体
        /// </summary>
        public RuleBaseForm()
        {
            InitializeComponent();
            m_RuleCollection = new Dictionary<string, MRuleCache>();
            t_tap_Rule.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;
        }

        #region 属性

        /// <summary>
        /// Built once on first use and reused by every bind; BindRuleInfo swaps only its
        /// BindSource. The SeverLevel combo shows values 0 and 1 as two resource captions.
        /// </summary>
        private DataGridViewStyleConfig RuleGridStyle
        {
            get {
                if (m_RuleGridStyle == null) {
                    List<DictionaryEntry> source = new List<DictionaryEntry>();
                    source.Add(new DictionaryEntry(0, Properties.Resources.H_2026));
                    source.Add(new DictionaryEntry(1, Properties.Resources.H_2027));
                    m_RuleGridStyle = new DataGridViewStyleConfig();
                    m_RuleGridStyle.EndColumnAutoSize = true;
                    m_RuleGridStyle.Add("RuleNumber", Properties.Resources.H_2028, 75, true);
                    m_RuleGridStyle.Add("RuleName", Properties.Resources.H_2029, 80, true);
                    m_RuleGridStyle.AddCheckBox("IsEnable", Properties.Resources.H_2030, 70, false, true, false, false);
                    m_RuleGridStyle.AddComboBox("SeverLevel", Properties.Resources.H_2031, 80, source, "Key", "Value", false);
                    m_RuleGridStyle.Add("Description", Properties.Resources.H_2032, 150, true);
                }
                return m_RuleGridStyle;
            }
        }

        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 业务名称
        /// </summary>
        public string BizModelName { get; set; }

        #endregion

        #region 加载

        /// <summary>
        /// The return for DesignMode keeps the designer from calling RuleManage. Selecting the
        /// first node raises AfterSelect, which binds that module's rules. The search box is bound
        /// only after the tree is filled.
        /// </summary>
        private void RuleBaseForm_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            try {
                if (FormConfig.ForbiddenRuleFilter) {
                    t_uec_NodeSearch.Visible = false;
                }
                this.Text = BizModelName + Properties.Resources.H_2033;
                BindRuleModuleTree();
                if (t_tvw_Rule.Nodes.Count > 0)
                    t_tvw_Rule.SelectedNode = t_tvw_Rule.Nodes[0];

                t_uec_NodeSearch.BindTreeView(t_tvw_Rule);
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region 事件处理

        /// <summary>
        /// Root nodes are modules and child nodes are sorts, so a sort shows a caption such as
        /// "Module-Sort". Single-module restore is enabled only on root nodes because
        /// ResumeSingleModule treats the node Name as a module id.
        /// </summary>
        private void t_tvw_Rule_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try {
                if (e.Node == null)
                    return;
                if (e.Node.Parent == null) {
                    t_tap_Rule.Text = e.Node.Text;
                    t_tsb_Resume.Enabled = true;
                }
                else {
                    t_tap_Rule.Text = e.Node.Parent.Text + "-" + e.Node.Text;
                    t_tsb_Resume.Enabled = false;
                }
                BindRuleInfo(e.Node);
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Edits in column 0 are ignored. Any other edit marks the current module's cache and the
        /// form as changed.
        /// </summary>
        private void t_dgv_Rule_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
                return;
            if (m_RuleCollection.ContainsKey(m_SelectModule))
                m_RuleCollection[m_SelectModule].IsChanged = true;
            m_IsChanged = true;
        }
        /// <summary>
        /// Prompts only when there are unsaved edits. Yes saves every cached module and closes, No
        /// discards and closes, and Cancel keeps the form open. If saving throws, the form also
        /// stays open so the edits are not lost.
        /// </summary>
        private void RuleBaseForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!m_IsChanged)
                return;
            try {
                DialogResult result = UMessageBox.Select(Properties.Resources.H_2034);
                switch (result)
                {
                    case DialogResult.Yes:
                        RuleManage.Instance.UpdateRuleInfo(m_RuleCollection);
                        e.Cancel = false;
                        break;
                    case DialogResult.No:
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex) {
                e.Cancel = true;
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// Calls ResumeRuleInfo for the form's whole ModuleId and then clears every cached module.
        /// Unsaved edits in all modules are dropped, and the dirty flag is reset.
        /// </summary>
        private void t_btn_Default_Click(object sender, EventArgs e)
        {
            try {
                DialogResult result = UMessageBox.Ask(string.Format(Properties.Resources.H_2037, BizModelName));
                if (result != DialogResult.Yes)
                    return;
                RuleManage.Instance.ResumeRuleInfo(ModuleId);
                // The cache must be emptied before rebinding so GetRuleConfigs fetches fresh data
                // instead of reusing the old cache entry.
                m_RuleCollection.Clear();
                if (t_tvw_Rule.SelectedNode != null)
                    BindRuleInfo(t_tvw_Rule.SelectedNode);
                m_IsChanged = false;
                UMessageBox.Enter(Properties.Resources.H_2036);
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// Saves without closing; the dirty flag is cleared only if UpdateRuleInfo does not throw.
        /// </summary>
        private void t_btn_Apply_Click(object sender, EventArgs e)
        {
            try {
                RuleManage.Instance.UpdateRuleInfo(m_RuleCollection);
                m_IsChanged = false;
                UMessageBox.Enter(Properties.Resources.H_2035);
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// The dirty flag is cleared before Close so FormClosing does not prompt again. If the
        /// update throws, the form stays open.
        /// </summary>
        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            try {
                RuleManage.Instance.UpdateRuleInfo(m_RuleCollection);
                m_IsChanged = false;
                this.Close();
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// Closing still passes through FormClosing, which asks to save when there are unsaved
        /// edits.
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Dispatches on the Tag strings set in InitializeComponent, not on the item text; items
        /// without a Tag, such as the separator, are ignored.
        /// </summary>
        private void t_mem_Tree_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || e.ClickedItem.Tag == null)
                return;
            try {
                string tagName = e.ClickedItem.Tag.ToString();
                switch (tagName)
                {
                    case "ExpandAll":
                        t_tvw_Rule.ExpandAll();
                        break;
                    case "CollapseAll":
                        t_tvw_Rule.CollapseAll();
                        break;
                    case "Resume":
                        ResumeSingleModule();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// EnableAll and DisableAll are told apart by Tag; any other tag does nothing.
        /// </summary>
        private void t_mem_Rule_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || e.ClickedItem.Tag == null)
                return;
            try {
                string tagName = e.ClickedItem.Tag.ToString();
                switch (tagName)
                {
                    case "EnableAll":
                        SetAllCheck(true);
                        break;
                    case "DisableAll":
                        SetAllCheck(false);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// Builds one root per module (Name = ModuleId) and one child per sort (Name = SortId). A
        /// null or empty list leaves the tree empty, so no node is selected and the grid stays
        /// unbound. Image indices 0 and 2 match the module.png and sort.png keys in t_iml_Tree.
        /// </summary>
        private void BindRuleModuleTree()
        {
            List<MRuleModule> list = RuleManage.Instance.GetRuleModule(ModuleId);
            if (list == null || list.Count == 0)
                return;
            foreach (MRuleModule item in list) {
                TreeNode node = new TreeNode();
                node.Name = item.ModuleId;
                node.Text = item.ModuleName;
                node.ImageIndex = 0;
                if (item.RuleSorts != null) {
                    foreach (MRuleSort sItem in item.RuleSorts) {
                        TreeNode sNode = new TreeNode();
                        sNode.Name = sItem.SortId;
                        sNode.Text = sItem.SortName;
                        sNode.ImageIndex = 2;
                        sNode.SelectedImageIndex = 2;
                        node.Nodes.Add(sNode);
                    }
                }
                t_tvw_Rule.Nodes.Add(node);
            }
            if (t_tvw_Rule.Nodes.Count > 0)
                t_tvw_Rule.Nodes[0].Expand();
        }
        /// <summary>
        /// For example, selecting sort node "S1" under module "M1" sets m_SelectModule to "M1" and
        /// binds GetRuleBySort("S1"). Selecting "M1" itself binds all of its Items.
        /// </summary>
        private void BindRuleInfo(TreeNode myNode)
        {
            string sortId = string.Empty;
            if (myNode.Parent == null) {
                m_SelectModule = myNode.Name;
            }
            else {
                m_SelectModule = myNode.Parent.Name;
                sortId = myNode.Name;
            }
            BindingList<MUserRuleDefine> source = GetRuleConfigs(m_SelectModule, sortId);
            RuleGridStyle.BindSource = source;
            // Assigning the style is what rebuilds the grid, so the rows only exist after this
            // line and the read-only loop must follow it. Rules whose UserEdit is false become
            // read-only and gray.
            t_dgv_Rule.BindGridStyle = RuleGridStyle;

            foreach (DataGridViewRow item in t_dgv_Rule.Rows) {
                MUserRuleDefine rule = item.DataBoundItem as MUserRuleDefine;
                if (!rule.UserEdit) {
                    item.ReadOnly = true;
                    item.DefaultCellStyle.BackColor = Color.Gainsboro;
                }
            }
        }
        /// <summary>
        /// Returns the cached rules for the module, creating the cache entry with
        /// CreateRuleCacheInfo(moduleId, true) on first use. If creation returns null, nothing is
        /// cached and the next call tries again. An empty sortId selects the whole module;
        /// otherwise the rules are filtered by sort.
        /// </summary>
        private BindingList<MUserRuleDefine> GetRuleConfigs(string moduleId, string sortId)
        {
            MRuleCache ruleCache = null;
            if (m_RuleCollection.ContainsKey(moduleId))
                ruleCache = m_RuleCollection[moduleId];
            else {
                ruleCache = RuleManage.Instance.CreateRuleCacheInfo(moduleId, true);
                if (ruleCache == null)
                    return null;
                m_RuleCollection.Add(moduleId, ruleCache);
            }
            BindingList<MUserRuleDefine> result = null;
            if (string.IsNullOrEmpty(sortId))
                result = ruleCache.Items;
            else
                result = ruleCache.GetRuleBySort(sortId);
            return result;
        }

        /// <summary>
        /// Works on the selected root node, since the menu item is disabled for sorts. The module's
        /// cache entry is removed so the rebind reloads it, but the form-wide dirty flag is left as
        /// it is.
        /// </summary>
        private void ResumeSingleModule()
        {
            TreeNode myNode = t_tvw_Rule.SelectedNode;
            if (myNode == null)
                return;
            DialogResult result = UMessageBox.Ask(string.Format(Properties.Resources.H_2038, myNode.Text));
            if (result != DialogResult.Yes)
                return;
            RuleManage.Instance.ResumeRuleInfo(myNode.Name);
            m_RuleCollection.Remove(myNode.Name);

            BindRuleInfo(myNode);
            UMessageBox.Enter(Properties.Resources.H_2036);
        }

        /// <summary>
        /// 设置所有节点的勾选
        /// </summary>
        private void SetAllCheck(bool isCheck)
        {
            // Changes only rows the user may edit and writes IsEnable on the bound objects
            // directly. The cache and form flags are therefore set here rather than through
            // CellValueChanged, and Refresh redraws the grid so the new values show.
            MRuleCache item = m_RuleCollection[m_SelectModule];
            foreach (DataGridViewRow row in t_dgv_Rule.Rows) {
                MUserRuleDefine rule = row.DataBoundItem as MUserRuleDefine;
                if (!rule.UserEdit)
                    continue;
                rule.IsEnable = isCheck;
            }
            item.IsChanged = true;
            m_IsChanged = true;
            t_dgv_Rule.Refresh();
        }

        #endregion

        /// <summary>
        /// Disposing the container also disposes the menus, image list and other components created
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires all event handlers. CancelButton points to t_btn_Cancel, so
        /// pressing Esc takes the same close path and save prompt.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RuleBaseForm));
            this.t_tab_Rule = new UTabControl(this.components);
            this.t_tap_Rule = new TabPage();
            this.t_dgv_Rule = new UDataGridViewExtend(this.components);
            this.t_mem_Rule = new ContextMenuStrip(this.components);
            this.t_tsb_EnableAll = new ToolStripMenuItem();
            this.t_tsb_DisableAll = new ToolStripMenuItem();
            this.uGroupBox1 = new UGroupBox(this.components);
            this.t_tvw_Rule = new UTreeView(this.components);
            this.t_mem_Tree = new ContextMenuStrip(this.components);
            this.t_tsb_ExpandAll = new ToolStripMenuItem();
            this.t_tsb_CollapseAll = new ToolStripMenuItem();
            this.t_sep_Tree = new ToolStripSeparator();
            this.t_tsb_Resume = new ToolStripMenuItem();
            this.t_iml_Tree = new ImageList(this.components);
            this.t_uec_NodeSearch = new UecTreeSearch();
            this.t_btn_Default = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.t_btn_OK = new UButton(this.components);
            this.t_btn_Apply = new UButton(this.components);
            this.t_tab_Rule.SuspendLayout();
            this.t_tap_Rule.SuspendLayout();
            ((ISupportInitialize)this.t_dgv_Rule).BeginInit();
            this.t_mem_Rule.SuspendLayout();
            this.uGroupBox1.SuspendLayout();
            this.t_mem_Tree.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_tab_Rule
            // 
            this.t_tab_Rule.Controls.Add(this.t_tap_Rule);
            this.t_tab_Rule.Location = new Point(246, 43);
            this.t_tab_Rule.Name = "t_tab_Rule";
            this.t_tab_Rule.SelectedIndex = 0;
            this.t_tab_Rule.Size = new Size(594, 503);
            this.t_tab_Rule.TabIndex = 10;
            // 
            // t_tap_Rule
            // 
            this.t_tap_Rule.BackColor = SystemColors.Control;
            this.t_tap_Rule.Controls.Add(this.t_dgv_Rule);
            this.t_tap_Rule.Location = new Point(4, 26);
            this.t_tap_Rule.Name = "t_tap_Rule";
            this.t_tap_Rule.Padding = new Padding(3);
            this.t_tap_Rule.Size = new Size(586, 473);
            this.t_tap_Rule.TabIndex = 0;
            this.t_tap_Rule.Text = "Rules";
            // 
            // t_dgv_Rule
            // 
            this.t_dgv_Rule.AllowFilter = false;
            this.t_dgv_Rule.AllowUserToAddRows = false;
            this.t_dgv_Rule.AllowUserToDeleteRows = false;
            this.t_dgv_Rule.AllowUserToOrderColumns = true;
            this.t_dgv_Rule.AllowUserToResizeColumns = false;
            this.t_dgv_Rule.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = Color.AliceBlue;
            this.t_dgv_Rule.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.t_dgv_Rule.BackgroundColor = Color.White;
            this.t_dgv_Rule.BindGridStyle = null;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.Padding = new Padding(0, 2, 0, 1);
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.t_dgv_Rule.ColumnHeadersDefaultCellStyle = headerStyle;
            this.t_dgv_Rule.ColumnHeadersHeight = 32;
            this.t_dgv_Rule.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_Rule.ContextMenuStrip = this.t_mem_Rule;
            this.t_dgv_Rule.Dock = DockStyle.Fill;
            this.t_dgv_Rule.ExcelExportConfig = null;
            this.t_dgv_Rule.Location = new Point(3, 3);
            this.t_dgv_Rule.Name = "t_dgv_Rule";
            this.t_dgv_Rule.NewRowHighlight = false;
            this.t_dgv_Rule.RowHeadersWidth = 24;
            this.t_dgv_Rule.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.BackColor = Color.White;
            rowsStyle.SelectionBackColor = Color.FromArgb(157, 218, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.t_dgv_Rule.RowsDefaultCellStyle = rowsStyle;
            this.t_dgv_Rule.RowTemplate.Height = 23;
            this.t_dgv_Rule.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgv_Rule.Size = new Size(580, 467);
            this.t_dgv_Rule.TabIndex = 0;
            this.t_dgv_Rule.CellValueChanged += new DataGridViewCellEventHandler(this.t_dgv_Rule_CellValueChanged);
            // 
            // t_mem_Rule
            // 
            this.t_mem_Rule.Items.AddRange(new ToolStripItem[] {
            this.t_tsb_EnableAll,
            this.t_tsb_DisableAll});
            this.t_mem_Rule.Name = "t_mem_Rule";
            this.t_mem_Rule.Size = new Size(125, 48);
            this.t_mem_Rule.ItemClicked += new ToolStripItemClickedEventHandler(this.t_mem_Rule_ItemClicked);
            // 
            // t_tsb_EnableAll
            // 
            this.t_tsb_EnableAll.Image = ((Image)(resources.GetObject("t_tsb_EnableAll.Image")));
            this.t_tsb_EnableAll.Name = "t_tsb_EnableAll";
            this.t_tsb_EnableAll.Size = new Size(124, 22);
            this.t_tsb_EnableAll.Tag = "EnableAll";
            this.t_tsb_EnableAll.Text = "Enable all";
            // 
            // t_tsb_DisableAll
            // 
            this.t_tsb_DisableAll.Image = ((Image)(resources.GetObject("t_tsb_DisableAll.Image")));
            this.t_tsb_DisableAll.Name = "t_tsb_DisableAll";
            this.t_tsb_DisableAll.Size = new Size(124, 22);
            this.t_tsb_DisableAll.Tag = "DisableAll";
            this.t_tsb_DisableAll.Text = "Disable all";
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_tvw_Rule);
            this.uGroupBox1.Controls.Add(this.t_uec_NodeSearch);
            this.uGroupBox1.DrawType = UGroupBoxDrawTypes.OnlyTitle;
            this.uGroupBox1.Location = new Point(11, 46);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new Size(232, 503);
            this.uGroupBox1.TabIndex = 11;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "Modules";
            // 
            // t_tvw_Rule
            // 
            this.t_tvw_Rule.BackColor = Color.White;
            this.t_tvw_Rule.ContextMenuStrip = this.t_mem_Tree;
            this.t_tvw_Rule.Dock = DockStyle.Fill;
            this.t_tvw_Rule.HideSelection = false;
            this.t_tvw_Rule.ImageIndex = 0;
            this.t_tvw_Rule.ImageList = this.t_iml_Tree;
            this.t_tvw_Rule.Location = new Point(3, 43);
            this.t_tvw_Rule.Name = "t_tvw_Rule";
            this.t_tvw_Rule.SelectedImageIndex = 0;
            this.t_tvw_Rule.Size = new Size(226, 457);
            this.t_tvw_Rule.TabIndex = 1;
            this.t_tvw_Rule.AfterSelect += new TreeViewEventHandler(this.t_tvw_Rule_AfterSelect);
            // 
            // t_mem_Tree
            // 
            this.t_mem_Tree.Items.AddRange(new ToolStripItem[] {
            this.t_tsb_ExpandAll,
            this.t_tsb_CollapseAll,
            this.t_sep_Tree,
            this.t_tsb_Resume});
            this.t_mem_Tree.Name = "t_mem_Rule";
            this.t_mem_Tree.Size = new Size(173, 76);
            this.t_mem_Tree.ItemClicked += new ToolStripItemClickedEventHandler(this.t_mem_Tree_ItemClicked);
            // 
            // t_tsb_ExpandAll
            // 
            this.t_tsb_ExpandAll.Image = ((Image)(resources.GetObject("t_tsb_ExpandAll.Image")));
            this.t_tsb_ExpandAll.Name = "t_tsb_ExpandAll";
            this.t_tsb_ExpandAll.Size = new Size(172, 22);
            this.t_tsb_ExpandAll.Tag = "ExpandAll";
            this.t_tsb_ExpandAll.Text = "Expand all";
            // 
            // t_tsb_CollapseAll
            // 
            this.t_tsb_CollapseAll.Image = ((Image)(resources.GetObject("t_tsb_CollapseAll.Image")));
            this.t_tsb_CollapseAll.Name = "t_tsb_CollapseAll";
            this.t_tsb_CollapseAll.Size = new Size(172, 22);
            this.t_tsb_CollapseAll.Tag = "CollapseAll";
            this.t_tsb_CollapseAll.Text = "Collapse all";
            // 
            // t_sep_Tree
            // 
            this.t_sep_Tree.Name = "t_sep_Tree";
            this.t_sep_Tree.Size = new Size(169, 6);
            // 
            // t_tsb_Resume
            // 
            this.t_tsb_Resume.Image = ((Image)(resources.GetObject("t_tsb_Resume.Image")));
            this.t_tsb_Resume.Name = "t_tsb_Resume";
            this.t_tsb_Resume.Size = new Size(172, 22);
            this.t_tsb_Resume.Tag = "Resume";
            this.t_tsb_Resume.Text = "Restore defaults";
            // 
            // t_iml_Tree
            // 
            this.t_iml_Tree.ImageStream = ((ImageListStreamer)(resources.GetObject("t_iml_Tree.ImageStream")));
            this.t_iml_Tree.TransparentColor = Color.Transparent;
            this.t_iml_Tree.Images.SetKeyName(0, "module.png");
            this.t_iml_Tree.Images.SetKeyName(1, "module_open.png");
            this.t_iml_Tree.Images.SetKeyName(2, "sort.png");
            // 
            // t_uec_NodeSearch
            // 
            this.t_uec_NodeSearch.Dock = DockStyle.Top;
            this.t_uec_NodeSearch.Location = new Point(3, 17);
            this.t_uec_NodeSearch.Name = "t_uec_NodeSearch";
            this.t_uec_NodeSearch.Size = new Size(226, 26);
            this.t_uec_NodeSearch.TabIndex = 2;
            // 
            // t_btn_Default
            // 
            this.t_btn_Default.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.t_btn_Default.BackColor = Color.Transparent;
            this.t_btn_Default.ImageOffset = new Point(0, 0);
            this.t_btn_Default.Location = new Point(14, 556);
            this.t_btn_Default.Name = "t_btn_Default";
            this.t_btn_Default.Size = new Size(85, 23);
            this.t_btn_Default.TabIndex = 15;
            this.t_btn_Default.Text = "Restore all";
            this.t_btn_Default.UseVisualStyleBackColor = false;
            this.t_btn_Default.Click += new EventHandler(this.t_btn_Default_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.DialogResult = DialogResult.Cancel;
            this.t_btn_Cancel.ImageOffset = new Point(0, 0);
            this.t_btn_Cancel.Location = new Point(775, 556);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 14;
            this.t_btn_Cancel.Text = "Cancel";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_OK
            // 
            this.t_btn_OK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_OK.BackColor = Color.Transparent;
            this.t_btn_OK.ImageOffset = new Point(0, 0);
            this.t_btn_OK.Location = new Point(704, 556);
            this.t_btn_OK.Name = "t_btn_OK";
            this.t_btn_OK.Size = new Size(65, 23);
            this.t_btn_OK.TabIndex = 13;
            this.t_btn_OK.Text = "OK";
            this.t_btn_OK.UseVisualStyleBackColor = false;
            this.t_btn_OK.Click += new EventHandler(this.t_btn_OK_Click);
            // 
            // t_btn_Apply
            // 
            this.t_btn_Apply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.t_btn_Apply.BackColor = Color.Transparent;
            this.t_btn_Apply.ImageOffset = new Point(0, 0);
            this.t_btn_Apply.Location = new Point(633, 556);
            this.t_btn_Apply.Name = "t_btn_Apply";
            this.t_btn_Apply.Size = new Size(65, 23);
            this.t_btn_Apply.TabIndex = 12;
            this.t_btn_Apply.Text = "Apply";
            this.t_btn_Apply.UseVisualStyleBackColor = false;
            this.t_btn_Apply.Click += new EventHandler(this.t_btn_Apply_Click);
            // 
            // RuleBaseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new Size(852, 590);
            this.Controls.Add(this.t_tab_Rule);
            this.Controls.Add(this.uGroupBox1);
            this.Controls.Add(this.t_btn_Default);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Apply);
            this.Name = "RuleBaseForm";
            this.Text = "Rule settings";
            this.FormClosing += new FormClosingEventHandler(this.RuleBaseForm_FormClosing);
            this.Load += new EventHandler(this.RuleBaseForm_Load);
            this.t_tab_Rule.ResumeLayout(false);
            this.t_tap_Rule.ResumeLayout(false);
            ((ISupportInitialize)this.t_dgv_Rule).EndInit();
            this.t_mem_Rule.ResumeLayout(false);
            this.uGroupBox1.ResumeLayout(false);
            this.t_mem_Tree.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
