/*
 * Shows the roles in a grid and, in a read-only checkbox tree beside it, the module access of the
 * selected role. On load the module tree is built first, then the role list is bound and its
 * CurrencyManager's PositionChanged is hooked, so each change of the current row redraws the tree.
 * Add, edit and delete go through the FrmBaseRoleInfo dialog or BUserManage, then update the bound
 * list and redraw the tree. Two public flags are only ever set to true here, so once set they stay
 * set for the form's lifetime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal partial class FrmRoleManage : UBaseForm
    {
        /// <summary>
        /// Reads, saves and deletes roles, and checks whether a role is still in use.
        /// </summary>
        private BUserManage m_UserManage;
        /// <summary>
        /// Tracks the current row of the bound role list. It stays null until BindRoleList runs,
        /// and the position handler returns early while it is null.
        /// </summary>
        private CurrencyManager m_BindingManager;

        /// <summary>
        /// Built on first use by RoleGridStyle and reused afterwards.
        /// </summary>
        private DataGridViewStyleConfig m_RoleGridStyle;
       

        public FrmRoleManage()
        {
            m_BindingManager = null;
            InitializeComponent();
            m_UserManage = new BUserManage();
        }

        /// <summary>
        /// Builds the style once, with three columns: role name (width 130), the system-role
        /// checkbox (width 70) and remark (width 180).
        /// </summary>
        private DataGridViewStyleConfig RoleGridStyle
        {
            get
            {
                if (m_RoleGridStyle == null)
                {
                    m_RoleGridStyle = new DataGridViewStyleConfig();
                    m_RoleGridStyle.EndColumnAutoSize = false;
                    m_RoleGridStyle.Add("RoleName", global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_244, 130);
                    m_RoleGridStyle.AddCheckBox("IsSystemRole", global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_245, 70, true, true, false, false);
                    m_RoleGridStyle.Add("Remark", global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_317, 180);
                }
                return m_RoleGridStyle;
            }
        }

        /// <summary>
        /// 是否删除正在使用的角色。
        /// 使用该属性，判断是否需要刷新当前在线用户的信息。
        /// </summary>
        public bool IsDeleteUsingRole { get; private set; }

        /// <summary>
        /// 该属性标记是否修改过角色名称。
        /// 使用该属性，判断是否需要刷新当前在线用户的信息。
        /// </summary>
        public bool IsModifyRoleName { get; private set; }
        
        /// <summary>
        /// 角色管理界面Load事件函数，绑定下拉菜单和数据表格。
        /// </summary>
        private void RoleManage_Load(object sender, EventArgs e)
        {
            // Skips data access when the form is opened in the designer.
            if (this.DesignMode) return;
            try
            {
                // The tree must be bound first, because BindRoleList calls the position handler at
                // once, and that handler sets checks on the tree nodes.
                this.BindModuleList();
                this.BindRoleList();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 角色选择发生变更响应事件函数。
        /// </summary>
        private void BindingManager_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // A position below zero means the list is empty or nothing is selected, so the
                // tree is left as it is.
                if (m_BindingManager == null || m_BindingManager.Position < 0) return;
                MRoleDefine currentRole = m_BindingManager.Current as MRoleDefine;
                if (currentRole == null) return;

                // ReadOnly is lifted only while this code sets the checks, and is restored
                // afterwards.
                t_tvw_Module.ReadOnly = false;
                // Every node is reset first, so marks from the previously selected role don't
                // carry over.
                t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectAll);
                if (currentRole.IsSystemRole)
                    SetModuleTreeCheckOfSystem(currentRole);
                else
                    SetModuleTreeCheckOfUser(currentRole);
                t_tvw_Module.ReadOnly = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 工具栏按钮添加点击函数，添加角色。
        /// </summary>
        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            try
            {
                FrmBaseRoleInfo myfrm = new FrmBaseRoleInfo();
                myfrm.IsNewRole = true;
                myfrm.ShowDialog();
                // Cancelling the dialog leaves both the database and the bound list untouched.
                if (myfrm.DialogResult != DialogResult.OK) return;

                // The role is saved before it is added to the bound list, so a failed save throws
                // before the grid changes. Refresh then redraws the grid.
                m_UserManage.UpdateRole(myfrm.CurrentRole);
                m_BindingManager.List.Add(myfrm.CurrentRole);
                m_BindingManager.Refresh();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 工具栏按钮修改点击函数，修改角色。
        /// </summary>
        private void t_btn_Edit_Click(object sender, EventArgs e)
        {
            // Shows a warning and stops when no role is selected.
            if (m_BindingManager.Position < 0)
            {
                UMessageBox.Waring(global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_316);
                return;
            }

            try
            {
                FrmBaseRoleInfo myfrm = new FrmBaseRoleInfo();
                myfrm.IsNewRole = false;
                // The dialog receives the object taken from the bound list at the current
                // position.
                myfrm.CurrentRole = m_BindingManager.Current as MRoleDefine;
                myfrm.ShowDialog();
                if (myfrm.DialogResult != DialogResult.OK) return;
                // Only ever set to true, so a single rename during the session keeps it true.
                if (myfrm.IsModifyRoleName)
                    IsModifyRoleName = true;
                // Called directly with nulls, since the handler ignores its arguments. This
                // redraws the tree for the edited role.
                BindingManager_PositionChanged(null, null);
                t_dge_Roles.Refresh();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 工具栏按钮删除点击函数，删除角色。
        /// </summary>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_BindingManager.Position < 0)
                {
                    UMessageBox.Waring(global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_237);
                    return;
                }

                MRoleDefine currentRole = m_BindingManager.Current as MRoleDefine;
                // Built-in roles can't be deleted; a message is shown instead.
                if (currentRole.IsSystemRole)
                {
                    UMessageBox.Enter(global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_247);
                    return;
                }

                DialogResult myResult;
                Boolean isUsing;
                // The in-use result chooses which confirmation text is shown, and it is also
                // passed on to DeleteRole.
                isUsing = m_UserManage.IsRoleUsing(currentRole.RoleId);
                if (isUsing)
                    myResult = UMessageBox.Ask(global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_318);
                else
                    myResult = UMessageBox.Ask(global::BRIRITOR.CysaRel.Manage.Properties.Resources.H_236);

                if (myResult != DialogResult.Yes) return;

                m_UserManage.DeleteRole(currentRole, isUsing);
                // Removing the row moves the current position. The handler is called so the tree
                // shows whichever role is now current, and that row is selected again.
                m_BindingManager.RemoveAt(m_BindingManager.Position);
                BindingManager_PositionChanged(null, null);
                if (t_dge_Roles.CurrentRow != null) t_dge_Roles.CurrentRow.Selected = true;

                if (isUsing) IsDeleteUsingRole = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 工具栏按钮关闭点击函数，关闭界面。
        /// </summary>
        private void t_btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 角色选择单元格双击响应函数，修改角色权限。
        /// </summary>
        private void t_dgv_Roles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on header cells have negative indexes and are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

            t_btn_Edit_Click(null, null);
        }

        /// <summary>
        /// Used by the tree's right-click menu, like CollapseAll below.
        /// </summary>
        private void t_btn_ExpandAll_Click(object sender, EventArgs e)
        {
            t_tvw_Module.ExpandAll();
        }

        private void t_btn_CollapseAll_Click(object sender, EventArgs e)
        {
            t_tvw_Module.CollapseAll();
        }

        #region 私有方法

        /// <summary>
        /// 数据表格绑定角色列表。
        /// </summary>
        private void BindRoleList()
        {
            BindingList<MRoleDefine> myRoleList;
            // A null result becomes an empty list, so binding still succeeds and the position
            // stays at -1.
            myRoleList = m_UserManage.GetRolesWithSub();
            if (myRoleList == null) myRoleList = new BindingList<MRoleDefine>();

            RoleGridStyle.BindSource = myRoleList;
            t_dge_Roles.BindGridStyle = RoleGridStyle;

            // The form's BindingContext returns the CurrencyManager for this list object.
            // Selection changes are heard through its PositionChanged event.
            m_BindingManager = this.BindingContext[myRoleList] as CurrencyManager;
            m_BindingManager.PositionChanged += new EventHandler(this.BindingManager_PositionChanged);
            // Draws the tree for the first row right after binding.
            BindingManager_PositionChanged(null, null);
        }

        /// <summary>
        /// 编辑权限的树形菜单绑定模块列表。
        /// </summary>
        private void BindModuleList()
        {
            // Keeps only the modules whose ModuleState flags do not include IsInvisible. For
            // example, a module with IsInvisible plus any other flag is dropped.
            List<MModuleDefine> myModuleCollection = UserPersonalize.ModuleCollection.FindAll(
                (myModule) =>
                {
                    return ((myModule.ModuleState & ModuleStates.IsInvisible) == ModuleStates.IsInvisible) ? false : true;
                });

            UTreeViewSource myModuleSrc = new UTreeViewSource();
            myModuleSrc.BindSource = myModuleCollection;
            myModuleSrc.ValueMember = "ModuleId";
            myModuleSrc.DisplayMember = "Description";
            myModuleSrc.AutoMatchingCode = true;
            myModuleSrc.AutoSort = true;
            t_tvw_Module.BindTreeView<MModuleDefine>(myModuleSrc);
        }

        /// <summary>
        /// 设置编辑权限的树形菜单CheckBox选中状态。
        /// </summary>
        private void SetModuleTreeCheck(TreeNode myNode, String moduleID)
        {
            // A node without a Tag is skipped together with its whole subtree.
            if (myNode.Tag == null) return;
            MModuleDefine myModuleInfo = myNode.Tag as MModuleDefine;
            // The search is depth-first. Once a node matches, its children are not visited.
            if (myModuleInfo.ModuleId == moduleID)
            {
                myNode.Checked = true;
            }
            else
            {
                foreach (TreeNode node in myNode.Nodes)
                {
                    SetModuleTreeCheck(node, moduleID);
                }
            }
        }

        /// <summary>
        /// 设置编辑权限的树形菜单CheckBox选中状态，系统内置角色。
        /// </summary>
        private void SetModuleTreeCheckOfSystem(MRoleDefine myRole)
        {
            // The super role resets the whole tree and returns early.
            if (myRole.RoleId == MRoleDefine.SuperRoleID)
            {
                t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectNone);
                return;
            }
            // For any other built-in role, only the first item's ModuleId is used. Items must hold
            // at least one entry.
            String moduleID = (myRole.Items[0] as MModuleDefine).ModuleId;

            // Only root-level nodes are compared, and the loop stops at the first match.
            foreach (TreeNode node in t_tvw_Module.Nodes)
            {
                if (node.Tag == null) continue;
                MModuleDefine myInfo = node.Tag as MModuleDefine;
                if (myInfo.ModuleId != moduleID)
                    continue;

                t_tvw_Module.SetCheckStatus(node, NodeCheckTypes.SelectNone);
                break;
            }
        }

        /// <summary>
        /// 设置编辑权限的树形菜单CheckBox选中状态，用户自定义角色。
        /// </summary>
        private void SetModuleTreeCheckOfUser(MRoleDefine myModel)
        {
            // When a role has no items, the tree stays in the state set by the reset.
            if (myModel.Items == null) return;

            // Each permission searches every root subtree, so the work grows with permissions
            // times nodes.
            foreach (MPopedomDefine module in myModel.Items)
            {
                foreach (TreeNode myNode in t_tvw_Module.Nodes)
                {
                    SetModuleTreeCheck(myNode, module.ModuleId);
                }
            }
        }

        #endregion

    }
}
