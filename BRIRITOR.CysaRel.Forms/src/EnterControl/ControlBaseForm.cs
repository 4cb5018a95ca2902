/*
 * Runs a dialog for viewing and editing, per module, whether each control is visible and enabled.
 * On load it builds a tree of the lowest-level modules under ModuleId, each with its control
 * groups as children. Selecting a node loads that module's control items into a grid and caches
 * them in a dictionary keyed by module id, so edits survive switching nodes. Apply, OK and a Yes
 * answer at closing pass the whole cache to BControlManage.Instance.UpdateControlInfo and then
 * clear the dynamic UI cache. ModuleId must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.CysaRel.AuthInfo;

using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.DynamicUI;
using BRIRITOR.CysaRel.Forms.Properties;
using BRIRITOR.CysaRel.Forms.Search;

namespace BRIRITOR.CysaRel.Forms.EnterControl
{
    /// <summary>
    /// 模块操作窗口
    /// </summary>
    internal class ControlBaseForm : UBaseForm
    {
        // -----------------------------------------------
        // 变量定义
        // -----------------------------------------------
        #region 变量定义

        /// <summary>
        /// 操作主题样式
        /// </summary>
        private DataGridViewStyleConfig m_ControlGridStyle;
        /// <summary>
        /// 控制修改过的控制信息集合
        /// </summary>
        private Dictionary<string, MControlModule> m_ModuleCollection;
        /// <summary>
        /// 当前编辑的模块ID
        /// </summary>
        private string m_SelectModule;
        /// <summary>
        /// 控制编辑信息是否被修改
        /// </summary>
        private bool m_IsChanged;

        #endregion


        // -----------------------------------------------
        // 属性的定义
        // -----------------------------------------------
        #region 属性的定义

        /// <summary>
        /// 操作样式
        /// </summary>
        private DataGridViewStyleConfig ControlGridStyle
        {
            get
            {
                // Built on first access and reused for every bind. The column indexes tested in
                // t_dgv_Control_CellValueChanged assume this order: Name is 0, IsVisible is 1 and
                // IsEnabled is 2.
                if (m_ControlGridStyle == null)
                {
                    m_ControlGridStyle = new DataGridViewStyleConfig();
                    m_ControlGridStyle.EndColumnAutoSize = true;
                    m_ControlGridStyle.Add("Name", Resources.H_2001, 320, true);
                    m_ControlGridStyle.AddCheckBox("IsVisible", Resources.H_2002, 100, false, true, false, false);
                    m_ControlGridStyle.AddCheckBox("IsEnabled", Resources.H_2003, 100, false, true, false, false);
                }

                return m_ControlGridStyle;
            }
        }

        /// <summary>
        /// 当前模块标识
        /// </summary>
        public string ModuleId
        {
            // Root module whose groups and modules fill the tree; restore-default resets this id.
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string BizModelName
        {
            // Used in the window title and in the restore-default prompt.
            get;
            set;
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ControlBaseForm()
        {
            m_IsChanged = false;

            // 窗口初始化
            InitializeComponent();

            // Holds each module loaded so far, together with any unsaved grid edits, until it is
            // saved or restored.
            m_ModuleCollection = new Dictionary<string, MControlModule>();

            // 设置皮肤样式
            this.t_tap_Control.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.CommonBackColor;
        }

        /// <summary>
        /// 初始化窗体数据
        /// </summary>
        private void ControlBaseForm_Load(object sender, EventArgs e)
        {
            // Skips the data calls while the form is shown in the designer.
            if (this.DesignMode == true)
                return;

            try
            {
                // 是否限制使用搜索
                if (FormConfig.ForbiddenEnterFilter == true)
                {
                    this.t_uec_Search.Visible = false;
                }

                // 设置窗体名称
                this.Text = this.BizModelName + Resources.H_2004;

                // 绑定模块分组树
                this.BindGroupTree();

                // Setting SelectedNode raises AfterSelect, which fills the grid for the first
                // module. The search box is bound only after the tree has been filled.
                if (this.t_tvw_Control.Nodes.Count > 0)
                    this.t_tvw_Control.SelectedNode = this.t_tvw_Control.Nodes[0];

                // 模块树的搜索
                this.t_uec_Search.BindTreeView(this.t_tvw_Control);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 关闭校验
        /// </summary>
        private void ControlBaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only when there are unsaved grid edits.
            if (this.m_IsChanged == false)
                return;

            try
            {
                // Yes saves every cached module and clears the UI cache, No closes without saving,
                // and Cancel keeps the form open.
                DialogResult myResult = UMessageBox.Select(Resources.H_2005, DialogSizes.Standard);
                switch (myResult)
                {
                    case DialogResult.Yes:
                        BControlManage.Instance.UpdateControlInfo(this.m_ModuleCollection);
                        e.Cancel = false;

                        // 清理动态界面缓存
                        UIEngineConfig.ClearCache();
                        break;
                    case DialogResult.No:
                        e.Cancel = false;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failed save keeps the form open, so the edits are not lost.
                e.Cancel = true;
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 显示模块操作信息
        /// </summary>
        private void t_tvw_Control_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
                return;

            try
            {
                // 当前选择模块
                if (e.Node.Parent == null)
                {
                    this.t_tap_Control.Text = e.Node.Text;
                    this.t_tsb_Resume.Enabled = true;
                }
                else
                {
                    this.t_tap_Control.Text = e.Node.Parent.Text + "-" + e.Node.Text;
                    this.t_tsb_Resume.Enabled = false;
                }

                this.BindControlInfo(e.Node);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 恢复模块配置信息
        /// </summary>
        private void t_btn_Default_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult myResult = UMessageBox.Ask(String.Format(Resources.H_2006, this.BizModelName),
                                                        DialogSizes.Standard);
                if (myResult != DialogResult.Yes)
                    return;

                // Resets the whole root module. The cache is then cleared so that the rebind below
                // reloads fresh items instead of the stale edited ones.
                BControlManage.Instance.ResumeControlInfo(this.ModuleId);

                this.m_ModuleCollection.Clear();

                if (this.t_tvw_Control.SelectedNode != null)
                    BindControlInfo(this.t_tvw_Control.SelectedNode);

                // Clearing the flag here stops FormClosing from prompting about edits that have
                // already been discarded.
                this.m_IsChanged = false;

                // 清理动态界面缓存
                UIEngineConfig.ClearCache();
                UMessageBox.Enter(Resources.H_2007, DialogSizes.Standard);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 更新配置信息
        /// </summary>
        private void t_btn_Apply_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the whole dictionary, including modules that were only viewed, and leaves
                // it filled so later edits keep building on it.
                BControlManage.Instance.UpdateControlInfo(this.m_ModuleCollection);
                this.m_IsChanged = false;

                // 清理动态界面缓存
                UIEngineConfig.ClearCache();
                UMessageBox.Enter(Resources.H_2008, DialogSizes.Standard);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                BControlManage.Instance.UpdateControlInfo(this.m_ModuleCollection);
                // The flag is cleared before Close so that FormClosing returns without a prompt.
                this.m_IsChanged = false;

                // 清理动态界面缓存
                UIEngineConfig.ClearCache();
                this.Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closing still goes through FormClosing, which asks about unsaved edits.
            this.Close();
        }

        /// <summary>
        /// 数据操作权限调整
        /// </summary>
        private void t_dgv_Control_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 is the name column, so a change there is not treated as an edit.
            if (e.ColumnIndex == 0)
                return;

            try
            {
                // m_SelectModule was set by BindControlInfo. A group view marks its module's
                // entry, because group nodes share the module's cache entry.
                if (this.m_ModuleCollection.ContainsKey(this.m_SelectModule) == true)
                    this.m_ModuleCollection[this.m_SelectModule].IsChanged = true;

                this.m_IsChanged = true;

                // 显示选项变更
                if (e.ColumnIndex == 1)
                {
                    // The two checkboxes are kept consistent: unchecking visible clears enabled,
                    // and checking enabled sets visible.
                    if (this.t_dgv_Control.CurrentRow.Cells["IsVisible"].Value == null)
                        return;

                    // 非显示情况下,自动屏蔽
                    bool IsVisible = bool.Parse(this.t_dgv_Control.CurrentRow.Cells["IsVisible"].Value.ToString());
                    if (IsVisible == false)
                        this.t_dgv_Control.CurrentRow.Cells["IsEnabled"].Value = false;
                }
                // 启用选项变更
                else if (e.ColumnIndex == 2)
                {
                    if (this.t_dgv_Control.CurrentRow.Cells["IsEnabled"].Value == null)
                        return;

                    // 启用情况下,自动显示
                    bool IsEnabled = bool.Parse(this.t_dgv_Control.CurrentRow.Cells["IsEnabled"].Value.ToString());
                    if (IsEnabled == true)
                        this.t_dgv_Control.CurrentRow.Cells["IsVisible"].Value = true;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 模块树操作
        /// </summary>
        private void t_mem_Tree_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || e.ClickedItem.Tag == null)
                return;

            try
            {
                // The tags come from the menu items set up in InitializeComponent.
                string myMemTag = e.ClickedItem.Tag.ToString();
                switch (myMemTag)
                {
                    // 全部展开
                    case "ExpandAll":
                        this.t_tvw_Control.ExpandAll();
                        break;

                    // 全部折叠
                    case "CollapseAll":
                        this.t_tvw_Control.CollapseAll();
                        break;

                    // 还原当前模块
                    case "Resume":
                        this.ResumeSingleModule();
                        break;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 绑定所有业务分组
        /// </summary>
        private void BindGroupTree()
        {
            // With no groups, all the save buttons are disabled and the tree stays empty.
            List<MControlGroup> myGroups = BControlManage.Instance.GetControlGroup(this.ModuleId);

            // 未准许操作或未含有操作情况
            if (myGroups == null || myGroups.Count == 0)
            {
                this.t_btn_Default.Enabled = false;
                this.t_btn_Apply.Enabled = false;
                this.t_btn_OK.Enabled = false;
                return;
            }

            List<MModuleDefine> myModules = BControlManage.Instance.GetControlModules(this.ModuleId);
            // 生成模块树结构
            foreach (MModuleDefine myModule in myModules)
            {
                // 跳过一级模块
                if (myModule.ModuleId.Length == 2)
                    continue;

                // 获取最子级模块
                if (myModules.Exists(mySub => (mySub.ModuleId != myModule.ModuleId && mySub.ModuleId.StartsWith(myModule.ModuleId))) == true)
                    continue;

                TreeNode myNode = new TreeNode();
                // The node Name carries the module id, which BindControlInfo and
                // ResumeSingleModule read back.
                myNode.Name = myModule.ModuleId;
                myNode.Text = myModule.ModuleName;
                myNode.ImageIndex = 0;

                // 生成属于该模块的分组节点
                CraeteGroupNode(myGroups, myModule, myNode);

                this.t_tvw_Control.Nodes.Add(myNode);
            }

            if (this.t_tvw_Control.Nodes.Count > 0)
                this.t_tvw_Control.Nodes[0].Expand();
        }

        /// <summary>
        /// 生成属于该模块的分组节点
        /// </summary>
        private void CraeteGroupNode(List<MControlGroup> myGroups, MModuleDefine myModule, TreeNode myParentNode)
        {
            // A group belongs under this node when the module is either its own module or its
            // parent module.
            List<MControlGroup> myTempGroups = myGroups.FindAll(mySub => (mySub.ModuleId == myModule.ModuleId || mySub.ParentModule == myModule.ModuleId));
            if (myTempGroups == null)
                return;

            foreach (MControlGroup myTempGroup in myTempGroups)
            {
                TreeNode myGroupNode = new TreeNode();
                myGroupNode.Name = myTempGroup.GroupId;
                myGroupNode.Text = myTempGroup.GroupName;
                myGroupNode.ImageIndex = 2;
                myGroupNode.SelectedImageIndex = 2;
                // The group is stored in the Tag so that BindControlInfo can read its module id
                // and group id.
                myGroupNode.Tag = myTempGroup;

                myParentNode.Nodes.Add(myGroupNode);
            }
        }

        /// <summary>
        /// 绑定数据操作权限
        /// </summary>
        private void BindControlInfo(TreeNode myNode)
        {
            // 数据操作权限的数据集
            string myGroupId = String.Empty;

            // 节点为模块
            if (myNode.Parent == null)
            {
                // For a module node, groupId stays empty, so all of the module's items are shown.
                this.m_SelectModule = myNode.Name;
            }
            // 节点为分组
            else
            {
                // 数据操作分组
                MControlGroup myGroup = myNode.Tag as MControlGroup;
                if (myGroup == null)
                    return;

                // A group's ModuleId decides which cache entry is used. This can differ from the
                // tree node it sits under when the group matched through ParentModule.
                this.m_SelectModule = myGroup.ModuleId;
                myGroupId = myGroup.GroupId;
            }

            // 获取编辑的数据集
            BindingList<MUserControlInfo> myConfigs = this.GetControlConfigs(this.m_SelectModule, myGroupId);

            // 操作编辑
            this.ControlGridStyle.BindSource = myConfigs;
            this.t_dgv_Control.BindGridStyle = ControlGridStyle;
        }

        /// <summary>
        /// 获取编辑的数据操作集合
        /// </summary>
        /// <param name="moduleId">模块标识</param>
        /// <param name="groupId">数据操作权限编号</param>
        private BindingList<MUserControlInfo> GetControlConfigs(string moduleId, string groupId)
        {
            MControlModule myModuleControl = null;

            // 模块的权限集合
            if (this.m_ModuleCollection.ContainsKey(moduleId) == true)
                myModuleControl = this.m_ModuleCollection[moduleId];
            else
            {
                // 读取用户权限数据
                myModuleControl = BControlManage.Instance.CreateModuleControlInfo(moduleId, true);
                if (myModuleControl == null)
                    return null;

                // 屏蔽掉没有显示权限的数据
                for (int i = myModuleControl.Items.Count - 1; i >= 0; i--)
                {
                    if (myModuleControl.Items[i].IsVisible == false)
                        myModuleControl.Items.RemoveAt(i);
                }

                // Added only after filtering, so the cache never holds items that were invisible
                // at load.
                this.m_ModuleCollection.Add(moduleId, myModuleControl);
            }

            BindingList<MUserControlInfo> myResult = null;

            // 只获取模块的权限信息
            if (String.IsNullOrEmpty(groupId) == true)
                myResult = myModuleControl.Items;
            // 获取模块的分组权限信息
            else
                myResult = myModuleControl.GetControlByGroup(groupId);

            return myResult;
        }

        /// <summary>
        /// 还原单个模块配置
        /// </summary>
        private void ResumeSingleModule()
        {
            TreeNode myModuleNode = this.t_tvw_Control.SelectedNode;
            if (myModuleNode == null)
                return;

            DialogResult myResult = UMessageBox.Ask(String.Format(Resources.H_2009, myModuleNode.Text), DialogSizes.Standard);
            if (myResult != DialogResult.Yes)
                return;

            // Resets only this module, then drops its cache entry so the rebind loads the restored
            // items. m_IsChanged is left as it is, so edits to other modules still prompt at
            // close.
            BControlManage.Instance.ResumeControlInfo(myModuleNode.Name);

            this.m_ModuleCollection.Remove(myModuleNode.Name);
            this.BindControlInfo(myModuleNode);
            UMessageBox.Enter(Resources.H_2007, DialogSizes.Standard);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private IContainer components = null;

        private UGroupBox uGroupBox1;
        /// <summary>
        /// Top-level nodes use image 0 (Module), and group nodes use image 2 (Group).
        /// </summary>
        private UTreeView t_tvw_Control;
        private UTabControl t_tab_Control;
        private TabPage t_tap_Control;
        private UButton t_btn_Default;
        private UButton t_btn_Cancel;
        private UButton t_btn_OK;
        private UButton t_btn_Apply;
        /// <summary>
        /// Grid whose CellValueChanged event drives the change tracking.
        /// </summary>
        private UDataGridViewExtend t_dgv_Control;
        private ImageList t_iml_Tree;
        private ContextMenuStrip t_mem_Tree;
        private ToolStripMenuItem t_tsb_ExpandAll;
        private ToolStripMenuItem t_tsb_CollapseAll;
        private ToolStripSeparator t_sep_Tree;
        private ToolStripMenuItem t_tsb_Resume;
        private UecTreeSearch t_uec_Search;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container, which owns the menu, image list, buttons, tree and grid
            // created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlBaseForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.t_mem_Tree = new ContextMenuStrip(this.components);
            this.t_tsb_ExpandAll = new ToolStripMenuItem();
            this.t_tsb_CollapseAll = new ToolStripMenuItem();
            this.t_sep_Tree = new ToolStripSeparator();
            this.t_tsb_Resume = new ToolStripMenuItem();
            this.t_iml_Tree = new ImageList(this.components);
            this.t_btn_Default = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.t_btn_OK = new UButton(this.components);
            this.t_btn_Apply = new UButton(this.components);
            this.uGroupBox1 = new UGroupBox(this.components);
            this.t_tvw_Control = new UTreeView(this.components);
            this.t_uec_Search = new UecTreeSearch();
            this.t_tab_Control = new UTabControl(this.components);
            this.t_tap_Control = new TabPage();
            this.t_dgv_Control = new UDataGridViewExtend(this.components);
            this.t_mem_Tree.SuspendLayout();
            this.uGroupBox1.SuspendLayout();
            this.t_tab_Control.SuspendLayout();
            this.t_tap_Control.SuspendLayout();
            ((ISupportInitialize)(this.t_dgv_Control)).BeginInit();
            this.SuspendLayout();
            // 
            // t_mem_Tree
            // 
            this.t_mem_Tree.Items.AddRange(new ToolStripItem[] {
            this.t_tsb_ExpandAll,
            this.t_tsb_CollapseAll,
            this.t_sep_Tree,
            this.t_tsb_Resume});
            this.t_mem_Tree.Name = "t_mem_Tree";
            this.t_mem_Tree.Size = new Size(173, 76);
            this.t_mem_Tree.ItemClicked += new ToolStripItemClickedEventHandler(this.t_mem_Tree_ItemClicked);
            // 
            // t_tsb_ExpandAll
            // 
            this.t_tsb_ExpandAll.Image = ((Image)(resources.GetObject("t_tsb_ExpandAll.Image")));
            this.t_tsb_ExpandAll.Name = "t_tsb_ExpandAll";
            this.t_tsb_ExpandAll.Size = new Size(172, 22);
            this.t_tsb_ExpandAll.Tag = "ExpandAll";
            this.t_tsb_ExpandAll.Text = "全部展开";
            // 
            // t_tsb_CollapseAll
            // 
            this.t_tsb_CollapseAll.Image = ((Image)(resources.GetObject("t_tsb_CollapseAll.Image")));
            this.t_tsb_CollapseAll.Name = "t_tsb_CollapseAll";
            this.t_tsb_CollapseAll.Size = new Size(172, 22);
            this.t_tsb_CollapseAll.Tag = "CollapseAll";
            this.t_tsb_CollapseAll.Text = "全部折叠";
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
            this.t_tsb_Resume.Text = "还原模块";
            // 
            // t_iml_Tree
            // 
            this.t_iml_Tree.ImageStream = ((ImageListStreamer)(resources.GetObject("t_iml_Tree.ImageStream")));
            this.t_iml_Tree.TransparentColor = Color.Transparent;
            this.t_iml_Tree.Images.SetKeyName(0, "Module");
            this.t_iml_Tree.Images.SetKeyName(1, "ModuleOpen");
            this.t_iml_Tree.Images.SetKeyName(2, "Group");
            // 
            // t_btn_Default
            // 
            this.t_btn_Default.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.t_btn_Default.BackColor = Color.Transparent;
            this.t_btn_Default.ImageOffset = new Point(0, 0);
            this.t_btn_Default.Location = new Point(14, 556);
            this.t_btn_Default.Name = "t_btn_Default";
            this.t_btn_Default.Size = new Size(85, 23);
            this.t_btn_Default.TabIndex = 9;
            this.t_btn_Default.Text = "恢复默认";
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
            this.t_btn_Cancel.TabIndex = 8;
            this.t_btn_Cancel.Text = "取消";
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
            this.t_btn_OK.TabIndex = 7;
            this.t_btn_OK.Text = "确定";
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
            this.t_btn_Apply.TabIndex = 6;
            this.t_btn_Apply.Text = "应用";
            this.t_btn_Apply.UseVisualStyleBackColor = false;
            this.t_btn_Apply.Click += new EventHandler(this.t_btn_Apply_Click);
            // 
            // uGroupBox1
            // 
            this.uGroupBox1.CaptionTextFont = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.uGroupBox1.Controls.Add(this.t_tvw_Control);
            this.uGroupBox1.Controls.Add(this.t_uec_Search);
            this.uGroupBox1.DrawType = UGroupBoxDrawTypes.OnlyTitle;
            this.uGroupBox1.Location = new Point(11, 46);
            this.uGroupBox1.Name = "uGroupBox1";
            this.uGroupBox1.Size = new Size(232, 503);
            this.uGroupBox1.TabIndex = 2;
            this.uGroupBox1.TabStop = false;
            this.uGroupBox1.Text = "模块列表";
            // 
            // t_tvw_Control
            // 
            this.t_tvw_Control.BackColor = Color.White;
            this.t_tvw_Control.ContextMenuStrip = this.t_mem_Tree;
            this.t_tvw_Control.Dock = DockStyle.Fill;
            this.t_tvw_Control.HideSelection = false;
            this.t_tvw_Control.ImageIndex = 0;
            this.t_tvw_Control.ImageList = this.t_iml_Tree;
            this.t_tvw_Control.Location = new Point(3, 43);
            this.t_tvw_Control.Name = "t_tvw_Control";
            this.t_tvw_Control.SelectedImageIndex = 0;
            this.t_tvw_Control.Size = new Size(226, 457);
            this.t_tvw_Control.TabIndex = 1;
            this.t_tvw_Control.AfterSelect += new TreeViewEventHandler(this.t_tvw_Control_AfterSelect);
            // 
            // t_uec_Search
            // 
            this.t_uec_Search.Dock = DockStyle.Top;
            this.t_uec_Search.Location = new Point(3, 17);
            this.t_uec_Search.Name = "t_uec_Search";
            this.t_uec_Search.Size = new Size(226, 26);
            this.t_uec_Search.TabIndex = 2;
            // 
            // t_tab_Control
            // 
            this.t_tab_Control.Controls.Add(this.t_tap_Control);
            this.t_tab_Control.Location = new Point(246, 43);
            this.t_tab_Control.Name = "t_tab_Control";
            this.t_tab_Control.SelectedIndex = 0;
            this.t_tab_Control.Size = new Size(594, 503);
            this.t_tab_Control.TabIndex = 0;
            // 
            // t_tap_Control
            // 
            this.t_tap_Control.BackColor = SystemColors.Control;
            this.t_tap_Control.Controls.Add(this.t_dgv_Control);
            this.t_tap_Control.Location = new Point(4, 26);
            this.t_tap_Control.Name = "t_tap_Control";
            this.t_tap_Control.Padding = new Padding(3);
            this.t_tap_Control.Size = new Size(586, 473);
            this.t_tap_Control.TabIndex = 0;
            this.t_tap_Control.Text = "操作信息";
            // 
            // t_dgv_Control
            // 
            this.t_dgv_Control.AllowFilter = false;
            this.t_dgv_Control.AllowUserToAddRows = false;
            this.t_dgv_Control.AllowUserToDeleteRows = false;
            this.t_dgv_Control.AllowUserToOrderColumns = true;
            this.t_dgv_Control.AllowUserToResizeColumns = false;
            this.t_dgv_Control.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.AliceBlue;
            this.t_dgv_Control.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_Control.BackgroundColor = Color.White;
            this.t_dgv_Control.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.t_dgv_Control.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_Control.ColumnHeadersHeight = 32;
            this.t_dgv_Control.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_Control.Dock = DockStyle.Fill;
            this.t_dgv_Control.ExcelExportConfig = null;
            this.t_dgv_Control.Location = new Point(3, 3);
            this.t_dgv_Control.Name = "t_dgv_Control";
            this.t_dgv_Control.NewRowHighlight = false;
            this.t_dgv_Control.RowHeadersWidth = 24;
            this.t_dgv_Control.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(157, 218, 255);
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            this.t_dgv_Control.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_Control.RowTemplate.Height = 23;
            this.t_dgv_Control.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dgv_Control.Size = new Size(580, 467);
            this.t_dgv_Control.TabIndex = 0;
            this.t_dgv_Control.CellValueChanged += new DataGridViewCellEventHandler(this.t_dgv_Control_CellValueChanged);
            // 
            // ControlBaseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new Size(852, 590);
            this.Controls.Add(this.t_tab_Control);
            this.Controls.Add(this.uGroupBox1);
            this.Controls.Add(this.t_btn_Default);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_OK);
            this.Controls.Add(this.t_btn_Apply);
            this.Name = "ControlBaseForm";
            this.Text = "模块操作";
            this.FormClosing += new FormClosingEventHandler(this.ControlBaseForm_FormClosing);
            this.Load += new EventHandler(this.ControlBaseForm_Load);
            this.t_mem_Tree.ResumeLayout(false);
            this.uGroupBox1.ResumeLayout(false);
            this.t_tab_Control.ResumeLayout(false);
            this.t_tap_Control.ResumeLayout(false);
            ((ISupportInitialize)(this.t_dgv_Control)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
