/*
 * Provides a role management panel: a grid of roles on the left and a checkbox tree of enabled
 * modules on the right that shows which modules the selected role covers. RefreshData builds the
 * module tree first and then binds the role list through a CurrencyManager, whose PositionChanged
 * event redraws the tree checks. The Add, Edit and Delete buttons open a role dialog or ask for
 * confirmation, persist through m_UserManage, and then update the bound list. The tree is unlocked
 * only while its checks are being set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal class UecRoleManage : UserControl, IManagePanel
    {
        #region DataItems...

        /// <summary>
        /// Loads, saves and deletes roles, and reports whether a role is in use.
        /// </summary>
        BUserManage m_UserManage;

        /// <summary>
        /// Null until BindRoleList runs, so RefreshData must be called before the Add, Edit or
        /// Delete buttons are used.
        /// </summary>
        CurrencyManager m_BindingManager = null;

        DataGridViewStyleConfig m_RoleGridStyle;

        /// <summary>
        /// Builds the column layout once and reuses it on later refreshes: role name (130), a
        /// system-role checkbox (70) and remark (180). BindRoleList replaces only its BindSource.
        /// </summary>
        DataGridViewStyleConfig RoleGridStyle
        {
            get
            {
                if (m_RoleGridStyle == null)
                {
                    m_RoleGridStyle = new DataGridViewStyleConfig();
                    m_RoleGridStyle.EndColumnAutoSize = false;
                    m_RoleGridStyle.Add("RoleName", Properties.Resources.H_244, 130);
                    m_RoleGridStyle.AddCheckBox("IsSystemRole", Properties.Resources.H_245, 70);
                    m_RoleGridStyle.Add("Remark", Properties.Resources.H_317, 180);
                }
                return m_RoleGridStyle;
            }
        }

        #endregion

        #region Constructors...

        public UecRoleManage()
        {
            InitializeComponent();
            m_UserManage = new BUserManage();
        }

        #endregion

        #region Methods...

        /// <summary>
        /// Runs on grid navigation and is also called directly with null arguments after binding,
        /// editing and deleting. It clears every check, then re-checks the modules according to the
        /// role type.
        /// </summary>
        void BindingManager_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_BindingManager == null || m_BindingManager.Position < 0) return;
                MRoleDefine myModel = m_BindingManager.Current as MRoleDefine;

                if (myModel == null) return;
                // Unlocks the tree so the checks can be changed, and locks it again afterwards so
                // the user cannot alter them by hand.
                t_tvw_Module.ReadOnly = false;
                t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectNone);

                if (myModel.IsSystemRole) SetModuleTreeCheckOfSystem(myModel);
                else SetModuleTreeCheckOfUser(myModel);
                t_tvw_Module.ReadOnly = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            try
            {
                FrmBaseRoleInfo myFrm = new FrmBaseRoleInfo();
                myFrm.IsNewRole = true;
                myFrm.ShowDialog();
                if (myFrm.DialogResult != DialogResult.OK) return;

                // Saves the role before adding it to the list, so if the save throws, the grid is
                // left unchanged.
                m_UserManage.UpdateRole(myFrm.CurrentRole);
                m_BindingManager.List.Add(myFrm.CurrentRole);
                m_BindingManager.Refresh();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Edit_Click(object sender, EventArgs e)
        {
            if (m_BindingManager.Position < 0)
            {
                UMessageBox.Waring(Properties.Resources.H_316);
                return;
            }
            try
            {
                FrmBaseRoleInfo myFrm = new FrmBaseRoleInfo();
                myFrm.IsNewRole = false;
                // The dialog gets the bound object itself, so any change it makes to that object
                // appears after the grid refresh below.
                myFrm.CurrentRole = m_BindingManager.Current as MRoleDefine;
                myFrm.ShowDialog();
                if (myFrm.DialogResult != DialogResult.OK) return;

                BindingManager_PositionChanged(null, null);
                t_dge_Roles.Refresh();

            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_BindingManager.Position < 0)
                {
                    UMessageBox.Waring(Properties.Resources.H_237);
                    return;
                }
                MRoleDefine myRole = m_BindingManager.Current as MRoleDefine;
                // System roles cannot be deleted.
                if (myRole.IsSystemRole)
                {
                    UMessageBox.Enter(Properties.Resources.H_247);
                    return;
                }

                DialogResult myResult;
                // A role still in use gets a different confirmation prompt, and the flag is passed
                // on to DeleteRole.
                bool isUsing = m_UserManage.IsRoleUsing(myRole.RoleId);
                if (isUsing)
                    myResult = UMessageBox.Ask(Properties.Resources.H_318);
                else
                    myResult = UMessageBox.Ask(Properties.Resources.H_236);

                if (myResult != DialogResult.Yes) return;

                m_UserManage.DeleteRole(myRole, isUsing);
                // Removes the row only after the store delete succeeds. The handler is then called
                // explicitly so the tree matches the new current row.
                m_BindingManager.RemoveAt(m_BindingManager.Position);
                BindingManager_PositionChanged(null, null);
                if (t_dge_Roles.CurrentRow != null) t_dge_Roles.CurrentRow.Selected = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #region IManage 成员...

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshData()
        {
            // The module tree must exist before the roles are bound, because BindRoleList
            // immediately runs the handler that checks tree nodes.
            BindModuleList();
            BindRoleList();
        }

        void BindRoleList()
        {
            BindingList<MRoleDefine> myRoles = m_UserManage.GetRolesWithSub();
            // A null result becomes an empty list, so the grid and the CurrencyManager can still
            // bind.
            if (myRoles == null) myRoles = new BindingList<MRoleDefine>();

            RoleGridStyle.BindSource = myRoles;
            t_dge_Roles.BindGridStyle = RoleGridStyle;

            // A new list yields a different CurrencyManager, so the handler is subscribed to that
            // new manager.
            m_BindingManager = (CurrencyManager)BindingContext[myRoles];
            m_BindingManager.PositionChanged += new EventHandler(BindingManager_PositionChanged);

            BindingManager_PositionChanged(null, null);
        }

        void BindModuleList()
        {
            // Only enabled modules appear. Nodes carry ModuleId as value and ModuleName as text.
            List<MModuleDefine> myModules = UserPersonalize.ModuleCollection.FindAll(myModule => myModule.ModuleState == ModuleStates.Enable);
            UTreeViewSource mySource = new UTreeViewSource();
            mySource.BindSource = myModules;
            mySource.ValueMember = "ModuleId";
            mySource.DisplayMember = "ModuleName";
            mySource.AutoMatchingCode = true;
            mySource.AutoSort = true;
            t_tvw_Module.BindTreeView(mySource);
        }

        /// <summary>
        /// Depth-first search for the node whose module id matches. A node with no Tag stops the
        /// descent into that branch, and a match is checked without visiting its children.
        /// </summary>
        private void SetModuleTreeCheck(TreeNode myNode, string moduleID)
        {
            if (myNode.Tag == null) return;
            MModuleDefine myModule = myNode.Tag as MModuleDefine;
            if (myModule.ModuleId == moduleID)
            {
                myNode.Checked = true;
                return;
            }

            foreach (TreeNode node in myNode.Nodes)
            {
                SetModuleTreeCheck(node, moduleID);
            }
        }


        private void SetModuleTreeCheckOfSystem(MRoleDefine myRole)
        {
            // The role with id "system" leaves every node unchecked.
            if (myRole.RoleId == "system")
            {
                t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectNone);
                return;
            }
            // Uses only the first item of the role, so Items must hold at least one module. Only
            // top-level nodes are scanned for the matching id.
            string moduleID = (myRole.Items[0] as MModuleDefine).ModuleId;
            foreach (TreeNode node in t_tvw_Module.Nodes)
            {
                if (node.Tag == null) continue;
                MModuleDefine myModule = node.Tag as MModuleDefine;
                if (myModule.ModuleId != moduleID) continue;
                t_tvw_Module.SetCheckStatus(node, NodeCheckTypes.SelectNone);
                break;
            }
        }

        /// <summary>
        /// Runs the recursive search from every top-level node for each module item of the role. A
        /// null Items list leaves the tree cleared.
        /// </summary>
        private void SetModuleTreeCheckOfUser(MRoleDefine myModel)
        {
            if (myModel.Items == null) return;
            foreach (MPopedomDefine myPopeodm in myModel.Items)
            {
                foreach (TreeNode node in t_tvw_Module.Nodes)
                {
                    SetModuleTreeCheck(node, (myPopeodm as MModuleDefine).ModuleId);
                }
            }
        }

        #endregion

        #endregion

        #region Designer...

        private IContainer components = null;
        private USplitContainer t_spl_Main;
        private UDataGridViewExtend t_dge_Roles;
        private UTreeView t_tvw_Module;
        private UButton t_btn_Edit;
        private UButton t_btn_Delete;
        private UButton t_btn_Add;

        /// <summary>
        /// Disposes the designer container and the components it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the split container, with the role grid at a splitter distance of 426 and the
        /// module tree beside it, and the Add, Edit and Delete buttons anchored to the bottom right
        /// beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            this.t_spl_Main = new USplitContainer(this.components);
            this.t_dge_Roles = new UDataGridViewExtend(this.components);
            this.t_tvw_Module = new UTreeView(this.components);
            this.t_btn_Edit = new UButton(this.components);
            this.t_btn_Delete = new UButton(this.components);
            this.t_btn_Add = new UButton(this.components);
            ((ISupportInitialize)(this.t_spl_Main)).BeginInit();
            this.t_spl_Main.Panel1.SuspendLayout();
            this.t_spl_Main.Panel2.SuspendLayout();
            this.t_spl_Main.SuspendLayout();
            ((ISupportInitialize)(this.t_dge_Roles)).BeginInit();
            this.SuspendLayout();
            // 
            // t_spl_Main
            // 
            this.t_spl_Main.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.t_spl_Main.Cursor = Cursors.Default;
            this.t_spl_Main.Location = new Point(0, 0);
            this.t_spl_Main.Name = "t_spl_Main";
            this.t_spl_Main.Panel1.Controls.Add(this.t_dge_Roles);
            this.t_spl_Main.Panel2.Controls.Add(this.t_tvw_Module);
            this.t_spl_Main.Size = new Size(658, 484);
            this.t_spl_Main.SplitterDistance = 426;
            this.t_spl_Main.SplitterWidth = 8;
            this.t_spl_Main.TabIndex = 2;
            // 
            // t_dge_Roles
            // 
            this.t_dge_Roles.AllowFilter = false;
            this.t_dge_Roles.AllowUserToAddRows = false;
            this.t_dge_Roles.AllowUserToDeleteRows = false;
            this.t_dge_Roles.AllowUserToOrderColumns = true;
            alternatingCellStyle.BackColor = Color.AliceBlue;
            this.t_dge_Roles.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.t_dge_Roles.BackgroundColor = Color.White;
            this.t_dge_Roles.BindGridStyle = null;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.Padding = new Padding(0, 2, 0, 1);
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.t_dge_Roles.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.t_dge_Roles.ColumnHeadersHeight = 32;
            this.t_dge_Roles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_Roles.Dock = DockStyle.Fill;
            this.t_dge_Roles.ExcelExportConfig = null;
            this.t_dge_Roles.Location = new Point(0, 0);
            this.t_dge_Roles.MultiSelect = false;
            this.t_dge_Roles.Name = "t_dge_Roles";
            this.t_dge_Roles.RowHeadersWidth = 24;
            this.t_dge_Roles.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.BackColor = Color.White;
            rowsCellStyle.SelectionBackColor = Color.FromArgb(157, 218, 255);
            rowsCellStyle.SelectionForeColor = Color.Black;
            this.t_dge_Roles.RowsDefaultCellStyle = rowsCellStyle;
            this.t_dge_Roles.RowTemplate.Height = 23;
            this.t_dge_Roles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_Roles.Size = new Size(426, 484);
            this.t_dge_Roles.TabIndex = 0;
            // 
            // t_tvw_Module
            // 
            this.t_tvw_Module.BackColor = Color.White;
            this.t_tvw_Module.CheckBoxes = true;
            this.t_tvw_Module.Dock = DockStyle.Fill;
            this.t_tvw_Module.ForeColor = SystemColors.ControlDark;
            this.t_tvw_Module.HideSelection = false;
            this.t_tvw_Module.Location = new Point(0, 0);
            this.t_tvw_Module.Name = "t_tvw_Module";
            this.t_tvw_Module.ReadOnly = true;
            this.t_tvw_Module.Size = new Size(224, 484);
            this.t_tvw_Module.TabIndex = 2;
            // 
            // t_btn_Edit
            // 
            this.t_btn_Edit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_btn_Edit.BackColor = Color.Transparent;
            this.t_btn_Edit.ImageOffset = new Point(0, 0);
            this.t_btn_Edit.Location = new Point(519, 490);
            this.t_btn_Edit.Name = "t_btn_Edit";
            this.t_btn_Edit.Size = new Size(65, 23);
            this.t_btn_Edit.TabIndex = 43;
            this.t_btn_Edit.Text = "Edit";
            this.t_btn_Edit.UseVisualStyleBackColor = false;
            this.t_btn_Edit.Click += new EventHandler(this.t_btn_Edit_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_btn_Delete.BackColor = Color.Transparent;
            this.t_btn_Delete.ImageOffset = new Point(0, 0);
            this.t_btn_Delete.Location = new Point(590, 490);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new Size(65, 23);
            this.t_btn_Delete.TabIndex = 42;
            this.t_btn_Delete.Text = "Delete";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_btn_Add.BackColor = Color.Transparent;
            this.t_btn_Add.ImageOffset = new Point(0, 0);
            this.t_btn_Add.Location = new Point(448, 490);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new Size(65, 23);
            this.t_btn_Add.TabIndex = 41;
            this.t_btn_Add.Text = "Add";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new EventHandler(this.t_btn_Add_Click);
            // 
            // UecRoleManage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.t_btn_Edit);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.t_spl_Main);
            this.Name = "UecRoleManage";
            this.Size = new Size(658, 516);
            this.t_spl_Main.Panel1.ResumeLayout(false);
            this.t_spl_Main.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.t_spl_Main)).EndInit();
            this.t_spl_Main.ResumeLayout(false);
            ((ISupportInitialize)(this.t_dge_Roles)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
