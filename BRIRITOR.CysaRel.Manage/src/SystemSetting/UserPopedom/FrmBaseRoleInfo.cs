/*
 * Lets the user create a role, or edit one, and choose which modules it may use through a
 * checkable module tree. On load, BindModuleList builds the tree from
 * UserPersonalize.ModuleCollection. For an existing role, the role's name and remark fill the text
 * boxes and each of its popedom items checks the matching node; a system role is shown read-only.
 * The checkbox handlers keep parent and child nodes consistent, using m_IgnoreCheck to silence the
 * AfterCheck events their own changes raise. On OK, CreateRolePopedom rebuilds the role's items,
 * but only if the tree was edited; a worker thread then calls BUserManage.UpdateRole and marshals
 * back to the UI thread to close the form or show the error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BRIRITOR.Common.IO;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    ///权限角色创建
    /// </summary>
    internal class FrmBaseRoleInfo : UBaseForm
    {
        #region 变量定义
        private BUserManage m_UserManage;
        private UProgressPanel m_SaveProgress;
        /// <summary>
        /// While true, t_tv_Module_AfterCheck returns at once, so check changes made by code
        /// neither cascade nor count as a user edit.
        /// </summary>
        private bool m_IgnoreCheck;
        /// <summary>
        /// Set only by user check changes; CreateRolePopedom rebuilds CurrentRole.Items only when
        /// this is true, so an untouched edit keeps the loaded items.
        /// </summary>
        private bool m_HasChanged;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmBaseRoleInfo()
        {
            m_IgnoreCheck = false;
            m_HasChanged = false;
            InitializeComponent();
            m_UserManage = new BUserManage();
        }
        #endregion

        #region 属性定义
        /// <summary>
        /// 是否为新增角色
        /// </summary>
        public bool IsNewRole
        {
            // Must be set before the form loads, since both Load and the OK handler branch on it.
            get;
            set;
        }


        /// <summary>
        /// 当前角色
        /// </summary>
        public MRoleDefine CurrentRole
        {
            // When IsNewRole is false this must be non-null before load; for a new role the OK
            // handler replaces it, and after a successful save it holds the saved role.
            get;
            set;
        }

        /// <summary>
        /// 保存进度条上下文容器
        /// </summary>
        private UProgressPanel SaveProgress
        {
            get
            {
                // Created on first use and added to Controls then, so the panel exists only once a
                // save starts.
                if (m_SaveProgress == null)
                {
                    m_SaveProgress = new UProgressPanel();
                    m_SaveProgress.IsDisableParentControl = true;
                    m_SaveProgress.AutoCenter = true;
                    Controls.Add(m_SaveProgress);
                }

                return m_SaveProgress;
            }
        }

        /// <summary>
        /// 角色名称更改标志
        /// </summary>
        public bool IsModifyRoleName
        {
            // TextChanged sets this, and that includes Load assigning the stored name to the text
            // box, not only the user typing.
            get;
            private set;
        }
        #endregion

        #region 方法定义
        /// <summary>
        /// 角色信息创建载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseRoleInfo_Load(object sender, EventArgs e)
        {
            try
            {
                BindModuleList();

                if (!IsNewRole)
                {
                    // A system role gets every editing control disabled, including OK, so it
                    // cannot be saved from this form.
                    t_txt_RoleName.ReadOnly = CurrentRole.IsSystemRole;
                    t_txt_Remark.ReadOnly = CurrentRole.IsSystemRole;
                    t_btn_OK.Enabled = !CurrentRole.IsSystemRole;
                    t_chk_Select.Enabled = !CurrentRole.IsSystemRole;
                    t_chk_SystemRole.Checked = CurrentRole.IsSystemRole;
                    t_tvw_Module.Enabled = !CurrentRole.IsSystemRole;
                    t_txt_RoleName.Text = CurrentRole.RoleName;
                    t_txt_Remark.Text = CurrentRole.Remark;

                    // Restoring stored permissions must not cascade or set m_HasChanged, so each
                    // item checks exactly its own node and nothing else.
                    m_IgnoreCheck = true;
                    t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectNone);

                    // With no items, the tree stays fully unchecked after the SelectNone above.
                    if (CurrentRole.Items != null)
                    {
                        foreach (MPopedomDefine authPopedom in CurrentRole.Items)
                        {
                            foreach (TreeNode myNode in t_tvw_Module.Nodes)
                            {
                                // Every item searches every root, so the cost grows with items
                                // times nodes.
                                SetModuleTreeCheck(myNode, authPopedom.ModuleId);
                            }
                        }
                    }
                    m_IgnoreCheck = false;
                }
            }
            catch (Exception ex)
            {
                // Any load failure is shown in a message box and the form stays open.
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 角色名称改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_txt_RoleName_TextChanged(object sender, EventArgs e)
        {
            IsModifyRoleName = true;
        }

        /// <summary>
        /// 全选按钮检查改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_chk_Select_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Reacts only when the box has focus, i.e. a user click; when AfterCheck sets
                // Checked to false by code, this keeps the whole tree from being cleared.
                if (t_chk_Select.Focused == false)
                    return;

                // SetCheckStatus changes many nodes; the flag stops each resulting AfterCheck from
                // cascading again.
                m_IgnoreCheck = true;

                if (t_chk_Select.Checked)
                    t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectAll);
                else
                    t_tvw_Module.SetCheckStatus(NodeCheckTypes.SelectNone);

                m_IgnoreCheck = false;
                m_HasChanged = true;
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 树节点选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_tv_Module_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // SetParentNodeSelect and SetChildNodeSelect set Checked, which raises this event
                // again; the flag turns those nested calls into no-ops.
                if (m_IgnoreCheck)
                    return;

                m_IgnoreCheck = true;

                // Checking a node also checks all its ancestors; unchecking one clears the
                // select-all box, whose handler ignores the change because it lacks focus.
                if (e.Node.Checked)
                {
                    SetParentNodeSelect(e.Node);
                }
                else
                {
                    t_chk_Select.Checked = false;
                }

                // Descendants follow the node both ways. For example, checking "0102" checks "01"
                // and everything under "0102"; unchecking "01" unchecks all its descendants.
                SetChildNodeSelect(e.Node);

                m_IgnoreCheck = false;
                m_HasChanged = true;
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 确定按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_OK_Click(object sender, EventArgs e)
        {
            t_btn_OK.Focus();
            // Returns without saving when the info group reports an empty value; the role name box
            // is marked MustInput.
            if (t_grp_Info.IsEmptyValue(false))
                return;

            try
            {
                // A new role gets a fresh UUID, is never a system role and starts with an empty
                // item list; that list stays empty if the user changed no checks.
                if (IsNewRole)
                {
                    CurrentRole = new MRoleDefine(true);
                    CurrentRole.RoleId = LocalCodeManage.CreateUUID();
                    CurrentRole.IsSystemRole = false;

                    CurrentRole.Items = new List<MPopedomDefine>();
                }

                CurrentRole.RoleName = t_txt_RoleName.Text;
                CurrentRole.Remark = t_txt_Remark.Text;

                // Runs after the new-role branch so that CurrentRole.RoleId exists for every
                // popedom record.
                CreateRolePopedom();

                // The save runs on a separate thread while the progress panel is shown, so the UI
                // thread is not blocked by UpdateRole.
                SaveProgress.Visible = true;
                Thread mythread = new Thread(RoleSaveThread);
                mythread.Start();
            }
            catch (Exception ex)
            {
                UStyle.UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 角色保存线程
        /// </summary>
        /// <param name="obj"></param>
        private void RoleSaveThread(object obj)
        {
            // Runs off the UI thread; all control access goes through Invoke, and only while
            // Created is true, otherwise the outcome is dropped.
            try
            {
                m_UserManage.UpdateRole(CurrentRole);
            }
            catch (Exception ex)
            {
                // On failure the progress panel is hidden and the error shown, and the form stays
                // open so OK can be pressed again.
                if (Created)
                    base.Invoke(new MethodInvoker(() =>
                    {
                        SaveProgress.Visible = false;
                        UStyle.UMessageBox.Exception(ex);
                    }));
                return;
            }
            // On success, SaveComplete is marshalled to the UI thread to close the form.
            BRIRITOR.Common.AnonymityEventHandle m_HandleHandle = new BRIRITOR.Common.AnonymityEventHandle(SaveComplete);
            if (Created)
                base.Invoke(m_HandleHandle);
        }

        /// <summary>
        /// Closes with DialogResult.OK so the caller can read the saved CurrentRole.
        /// </summary>
        private void SaveComplete()
        {
            SaveProgress.Visible = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 取消按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved; fields are copied into CurrentRole only in the OK handler.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 绑定模块列表
        /// </summary>
        private void BindModuleList()
        {
            // Modules whose ModuleState has the bit with value 8 set are left out of the tree.
            List<MModuleDefine> moduleCollection = UserPersonalize.ModuleCollection.FindAll(
                (MModuleDefine myModule) =>
                {
                    return ((int)myModule.ModuleState & 8) == 0;
                });

            // Tree building below needs every parent node added before its children; it looks up
            // parents only among ids already added.
            ObjectComparer<MModuleDefine> objectSort = new ObjectComparer<MModuleDefine>(typeof(MModuleDefine), "ModuleId", Direction.ASC);
            moduleCollection.Sort(objectSort);

            Dictionary<string, TreeNode> nodeDict = new Dictionary<string, TreeNode>();

            foreach (MModuleDefine myModule in moduleCollection)
            {
                TreeNodeCollection myNodeCollection = t_tvw_Module.Nodes;      //父节点
                string parentKey = myModule.ModuleId;

                // Ids nest in two-character steps. The loop strips two characters at a time until
                // it finds an added node, for example "010203" → "0102" → "01"; if none is found
                // by length 2, the module goes at the root.
                while (true)
                {
                    if (parentKey.Length == 2)
                        break;

                    parentKey = parentKey.Remove(parentKey.Length - 2, 2);

                    if (nodeDict.ContainsKey(parentKey) == false)
                        continue;

                    myNodeCollection = nodeDict[parentKey].Nodes;
                    break;
                }

                TreeNode myNode = new TreeNode();
                myNode.Name = myModule.ModuleId;
                myNode.Text = myModule.ModuleName;
                myNode.Tag = myModule;
                myNodeCollection.Add(myNode);
                // A duplicate ModuleId makes Dictionary.Add throw, which Load catches and reports.
                nodeDict.Add(myModule.ModuleId, myNode);
            }
        }

        /// <summary>
        /// 设置主菜单树选择状态
        /// </summary>
        /// <param name="myNode"></param>
        /// <param name="moduleID"></param>
        private void SetModuleTreeCheck(TreeNode myNode, string moduleID)
        {
            // A node without a Tag is skipped along with its subtree; nodes built by
            // BindModuleList always carry one.
            if (myNode.Tag == null)
                return;

            MModuleDefine myModule = myNode.Tag as MModuleDefine;

            // The search stops descending at a match, so a matched node's children are not
            // visited.
            if (myModule.ModuleId == moduleID)
            {
                myNode.Checked = true;
            }
            else
            {
                foreach (TreeNode childNode in myNode.Nodes)
                {
                    SetModuleTreeCheck(childNode, moduleID);
                }
            }
        }

        /// <summary>
        /// 设置父节点选择状态
        /// </summary>
        /// <param name="myNode"></param>
        private void SetParentNodeSelect(TreeNode myNode)
        {
            // Walks up to the root, checking every ancestor; the caller's m_IgnoreCheck suppresses
            // the events this raises.
            if (myNode.Parent != null)
            {
                myNode.Parent.Checked = true;
                SetParentNodeSelect(myNode.Parent);
            }
        }

        /// <summary>
        /// 设置子节点选择状态
        /// </summary>
        /// <param name="myNode"></param>
        private void SetChildNodeSelect(TreeNode myNode)
        {
            // Recurses through the whole subtree, copying the node's state to each descendant.
            foreach (TreeNode childNode in myNode.Nodes)
            {
                childNode.Checked = myNode.Checked;

                if (childNode.Nodes.Count > 0)
                    SetChildNodeSelect(childNode);
            }
        }

        /// <summary>
        /// 创建角色权限
        /// </summary>
        private void CreateRolePopedom()
        {
            // When false, CurrentRole.Items is left exactly as loaded, or empty for a new role.
            if (m_HasChanged)    //权限是否修改过
            {
                CurrentRole.Items = new List<MPopedomDefine>();

                // The old item list is replaced wholesale; each node returned here becomes one new
                // popedom record with a fresh UUID, marked with SetAdd.
                List<TreeNode> selectNodes = t_tvw_Module.GetCheckedNodes(true);

                if (selectNodes != null && selectNodes.Count > 0)
                {
                    foreach (TreeNode myNode in selectNodes)
                    {
                        MModuleDefine myModule = myNode.Tag as MModuleDefine;
                        MPopedomDefine authPopedom = new MPopedomDefine();
                        authPopedom.ModelInstance.SetAdd();
                        authPopedom.PopedomId = LocalCodeManage.CreateUUID();
                        authPopedom.RoleId = CurrentRole.RoleId;
                        authPopedom.ModuleId = myModule.ModuleId;
                        CurrentRole.Items.Add(authPopedom);
                    }
                }
            }
        }
        #endregion

        #region 自动生成代码
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            t_grp_Role = new BRIRITOR.UStyle.UGroupBox(components);
            t_chk_Select = new BRIRITOR.UStyle.UCheckBox(components);
            t_tvw_Module = new BRIRITOR.UStyle.UTreeView(components);
            t_btn_Cancel = new BRIRITOR.UStyle.UButton(components);
            t_btn_OK = new BRIRITOR.UStyle.UButton(components);
            t_grp_Info = new BRIRITOR.UStyle.UGroupBox(components);
            t_chk_SystemRole = new BRIRITOR.UStyle.UCheckBox(components);
            t_txt_Remark = new BRIRITOR.UStyle.UTextBox(components);
            uLabel3 = new BRIRITOR.UStyle.ULabel(components);
            t_txt_RoleName = new BRIRITOR.UStyle.UTextBox(components);
            uLabel2 = new BRIRITOR.UStyle.ULabel(components);
            t_grp_Role.SuspendLayout();
            t_grp_Info.SuspendLayout();
            SuspendLayout();
            // 
            // t_grp_Role
            // 
            t_grp_Role.CaptionLeftSpace = 20;
            t_grp_Role.CaptionTextFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            t_grp_Role.Controls.Add(t_chk_Select);
            t_grp_Role.Controls.Add(t_tvw_Module);
            t_grp_Role.DrawType = UGroupBoxDrawTypes.System;
            t_grp_Role.Location = new Point(9, 162);
            t_grp_Role.Name = "t_grp_Role";
            t_grp_Role.Size = new Size(389, 324);
            t_grp_Role.TabIndex = 3;
            t_grp_Role.TabStop = false;
            t_grp_Role.Text = "授权:";
            // 
            // t_chk_Select
            // 
            t_chk_Select.AutoSize = true;
            t_chk_Select.BackColor = Color.Transparent;
            t_chk_Select.Location = new Point(9, -1);
            t_chk_Select.Name = "t_chk_Select";
            t_chk_Select.ReadOnlyColor = ReadOnlyColors.Standard;
            t_chk_Select.Size = new Size(15, 14);
            t_chk_Select.TabIndex = 7;
            t_chk_Select.UseVisualStyleBackColor = false;
            t_chk_Select.CheckedChanged += t_chk_Select_CheckedChanged;
            // 
            // t_tvw_Module
            // 
            t_tvw_Module.BackColor = Color.White;
            t_tvw_Module.CheckBoxes = true;
            t_tvw_Module.Location = new Point(9, 20);
            t_tvw_Module.Name = "t_tvw_Module";
            t_tvw_Module.Size = new Size(374, 298);
            t_tvw_Module.TabIndex = 3;
            t_tvw_Module.AfterCheck += t_tv_Module_AfterCheck;
            // 
            // t_btn_Cancel
            // 
            t_btn_Cancel.BackColor = Color.Transparent;
            t_btn_Cancel.ImageOffset = new Point(0, 0);
            t_btn_Cancel.Location = new Point(333, 492);
            t_btn_Cancel.Name = "t_btn_Cancel";
            t_btn_Cancel.Size = new Size(65, 23);
            t_btn_Cancel.TabIndex = 2;
            t_btn_Cancel.Text = "取消(&C)";
            t_btn_Cancel.UseVisualStyleBackColor = false;
            t_btn_Cancel.Click += t_btn_Cancel_Click;
            // 
            // t_btn_OK
            // 
            t_btn_OK.BackColor = Color.Transparent;
            t_btn_OK.ImageOffset = new Point(0, 0);
            t_btn_OK.Location = new Point(262, 492);
            t_btn_OK.Name = "t_btn_OK";
            t_btn_OK.Size = new Size(65, 23);
            t_btn_OK.TabIndex = 1;
            t_btn_OK.Text = "确认(&S)";
            t_btn_OK.UseVisualStyleBackColor = false;
            t_btn_OK.Click += t_btn_OK_Click;
            // 
            // t_grp_Info
            // 
            t_grp_Info.CaptionTextFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            t_grp_Info.Controls.Add(t_chk_SystemRole);
            t_grp_Info.Controls.Add(t_txt_Remark);
            t_grp_Info.Controls.Add(uLabel3);
            t_grp_Info.Controls.Add(t_txt_RoleName);
            t_grp_Info.Controls.Add(uLabel2);
            t_grp_Info.DrawType = UGroupBoxDrawTypes.System;
            t_grp_Info.Location = new Point(9, 46);
            t_grp_Info.Name = "t_grp_Info";
            t_grp_Info.Size = new Size(389, 110);
            t_grp_Info.TabIndex = 0;
            t_grp_Info.TabStop = false;
            t_grp_Info.Text = "角色信息:";
            // 
            // t_chk_SystemRole
            // 
            t_chk_SystemRole.AutoSize = true;
            t_chk_SystemRole.BackColor = Color.Transparent;
            t_chk_SystemRole.Enabled = false;
            t_chk_SystemRole.Location = new Point(280, 24);
            t_chk_SystemRole.Name = "t_chk_SystemRole";
            t_chk_SystemRole.ReadOnlyColor = ReadOnlyColors.Standard;
            t_chk_SystemRole.Size = new Size(72, 16);
            t_chk_SystemRole.TabIndex = 6;
            t_chk_SystemRole.Text = "系统角色";
            t_chk_SystemRole.UseVisualStyleBackColor = false;
            // 
            // t_txt_Remark
            // 
            t_txt_Remark.BackColor = Color.White;
            t_txt_Remark.BorderStyle = BorderStyle.FixedSingle;
            t_txt_Remark.DoubleByteControlMode = UStyle.Model.DoubleByteControlModes.None;
            t_txt_Remark.Location = new Point(80, 52);
            t_txt_Remark.Multiline = true;
            t_txt_Remark.Name = "t_txt_Remark";
            t_txt_Remark.Size = new Size(303, 45);
            t_txt_Remark.TabIndex = 5;
            // 
            // uLabel3
            // 
            uLabel3.AutoSize = true;
            uLabel3.BackColor = Color.Transparent;
            uLabel3.Location = new Point(18, 54);
            uLabel3.Name = "uLabel3";
            uLabel3.Size = new Size(53, 12);
            uLabel3.TabIndex = 4;
            uLabel3.Text = "描    述:";
            // 
            // t_txt_RoleName
            // 
            t_txt_RoleName.BackColor = Color.FromArgb(205, 235, 205);
            t_txt_RoleName.BorderStyle = BorderStyle.FixedSingle;
            t_txt_RoleName.DoubleByteControlMode = UStyle.Model.DoubleByteControlModes.None;
            t_txt_RoleName.Location = new Point(80, 20);
            t_txt_RoleName.MustInput = true;
            t_txt_RoleName.Name = "t_txt_RoleName";
            t_txt_RoleName.Size = new Size(178, 21);
            t_txt_RoleName.TabIndex = 3;
            t_txt_RoleName.TextChanged += t_txt_RoleName_TextChanged;
            // 
            // uLabel2
            // 
            uLabel2.AutoSize = true;
            uLabel2.BackColor = Color.Transparent;
            uLabel2.Location = new Point(18, 25);
            uLabel2.Name = "uLabel2";
            uLabel2.Size = new Size(53, 12);
            uLabel2.TabIndex = 2;
            uLabel2.Text = "角色名称:";
            // 
            // FrmBaseRoleInfo
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(407, 528);
            Controls.Add(t_grp_Role);
            Controls.Add(t_btn_Cancel);
            Controls.Add(t_btn_OK);
            Controls.Add(t_grp_Info);
            Name = "FrmBaseRoleInfo";
            Text = "已配置授权";
            Load += BaseRoleInfo_Load;
            t_grp_Role.ResumeLayout(false);
            t_grp_Role.PerformLayout();
            t_grp_Info.ResumeLayout(false);
            t_grp_Info.PerformLayout();
            ResumeLayout(false);
        }
        #endregion 
        #endregion
        private UGroupBox t_grp_Info;
        private UTextBox t_txt_RoleName;
        private ULabel uLabel2;
        private ULabel uLabel3;
        private UTextBox t_txt_Remark;
        private UButton t_btn_OK;
        private UButton t_btn_Cancel;
        private UCheckBox t_chk_SystemRole;
        private UGroupBox t_grp_Role;
        private UTreeView t_tvw_Module;
        private UCheckBox t_chk_Select;
    }
}
