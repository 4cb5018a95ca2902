/*
 * Lets an operator list, add, import, edit, delete and save user accounts in a grid bound to a
 * BindingList from BUserManage, with a detail panel showing the selected row. BindUserList loads
 * the list, binds it to the grid through UserGridStyle and takes the CurrencyManager for it. That
 * manager's PositionChanged drives the detail panel, and every button handler works through the
 * same manager. Save runs ValidateUserData over every row and then sends the whole list back to
 * BUserManage. Cancel and RefreshData discard unsaved edits by loading a fresh list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using BRIRITOR.UStyle;
using BRIRITOR.CysaRel;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Monitoring;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.AuthInfo;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom {
    /// <summary>
    /// 用户管理界面控件
    /// </summary>
    internal class UecUserManage : UUserControl, IManagePanel {
        /// <summary>
        /// Does the loading, saving and deleting of users; created once in the constructor and kept
        /// for the life of the control.
        /// </summary>
        private BUserManage m_UserManage;
        /// <summary>
        /// Stays null until BindUserList runs and is replaced on each rebind, so every handler that
        /// reads it depends on Load having bound the list first.
        /// </summary>
        private CurrencyManager m_BindingManager;   //与BindingSource一起生效的效果
        private DataGridViewStyleConfig m_UserGridStyle;
        private IContainer components = null;
        private UDataGridViewExtend t_dge_UserList;
        private UButton t_btn_RoleManage;
        private UButton t_btn_Add;
        private UButton t_btn_Delete;
        private UButton t_btn_Cancel;
        private UButton t_btn_Save;
        private UecBaseUserInfo t_uc_UserInfo;
        private UButton t_btn_Import;

        public UecUserManage() {
            this.m_BindingManager = null;
            InitializeComponent();
            this.m_UserManage = new BUserManage();
        }
        //提供此参数可以用于自定义表头和设置布局
        private DataGridViewStyleConfig UserGridStyle {
            get {
                // Built lazily once and reused across rebinds; BindUserList only swaps its
                // BindSource.
                if (this.m_UserGridStyle == null) {
                    this.m_UserGridStyle = new DataGridViewStyleConfig();
                    this.m_UserGridStyle.EndColumnAutoSize = true;
                    //列的一点小确定,之所以没有通过Model的特性进行控制是因为这个用户选择默认是Check并且是必选
                    this.m_UserGridStyle.AddCheckBox("State", Resources.H_231, 50, UserStates.Normal, UserStates.Disable);
                    this.m_UserGridStyle.Add("UserAccount", Resources.H_232, 120);
                    this.m_UserGridStyle.Add("UserName", Resources.H_233, 120);
                    this.m_UserGridStyle.Add("Phone", Resources.H_234, 120);

                    this.m_UserGridStyle.Add("RoleNameList", Resources.H_235, 120);
                }
                return this.m_UserGridStyle;
            }
        }
        #region Form Event
        private void UserManage_Load(object sender, EventArgs e) {
            // Skips data loading in the designer, where no data source is available.
            if (this.DesignMode)
                return;
            try {
                // The import button is shown only when FormManage.SupportCustomUserManage is set,
                // the same flag that makes DeleteUser clear a user instead of deleting it.
                this.t_btn_Import.Visible = FormManage.SupportCustomUserManage;
                this.BindUserList();
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        private void BindingManager_PositionChanged(object sender, EventArgs e) {
            try {
                if (this.m_BindingManager == null)
                    return;
                //通过当前选择行发生变化,进行用户默认
                if (this.m_BindingManager.Position < 0) {
                    this.t_uc_UserInfo.SetUserInfo(null);
                } else {
                    MUserDefine myModel = m_BindingManager.Current as MUserDefine;
                    if (myModel == null)
                        return;
                    // SaveChanged is called while the panel still holds the previous user, before
                    // it is handed the newly current row.
                    this.t_uc_UserInfo.SaveChanged();
                    this.t_uc_UserInfo.SetUserInfo(myModel);
                }
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        //增加用户
        private void t_btn_Add_Click(object sender, EventArgs e) {
            try {
                MUserDefine myUser = new MUserDefine();
                // New rows are marked as added with SetAdd and given a fresh UUID and default
                // account type, state and data authority; imported rows instead get EndInit.
                myUser.ModelInstance.SetAdd();
                myUser.UserId = LocalCodeManage.CreateUUID();
                myUser.AccountType = AccountTypes.Normal;
                myUser.State = UserStates.Normal;
                myUser.DataAuthority = DataAuthoritys.Personal;
                this.m_BindingManager.List.Add(myUser);
                // Moving to the last index selects the new row, which raises PositionChanged and
                // shows it in the panel; with three users the new one sits at index 3.
                this.m_BindingManager.Position = this.m_BindingManager.Count - 1;
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        //删除用户
        private void t_btn_Delete_Click(object sender, EventArgs e) {
            try {
                if (this.m_BindingManager.Position < 0) {
                    UMessageBox.Enter(Resources.H_237);
                    return;
                }
                MUserDefine myUser = this.m_BindingManager.Current as MUserDefine;
                // Nothing is changed unless the user answers Yes.
                DialogResult dr = UMessageBox.Ask(Resources.H_236);
                if (dr != System.Windows.Forms.DialogResult.Yes)
                    return;
                //删除数据库表数据
                this.DeleteUser(myUser);
                //移除用户集合对象
                this.m_BindingManager.RemoveAt(m_BindingManager.Position);
                // Called directly so the panel shows whichever row is now current, or is cleared
                // when the last row was removed.
                this.BindingManager_PositionChanged(null, null);
                //因为删除有可能只留下了来一条数据的情况
                if (this.t_dge_UserList.CurrentRow != null)
                    this.t_dge_UserList.CurrentRow.Selected = true;
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        //保存更改
        private void t_btn_Save_Click(object sender, EventArgs e) {
            try {
                //当前选中的用户数据保存
                this.t_uc_UserInfo.SaveChanged();
                //检查当前权限数据进行保存
                bool isValidata = this.ValidateUserData();
                if (isValidata) {
                    // The cast holds because BindUserList always binds the BindingList returned by
                    // GetUsersWithSub.
                    this.m_UserManage.UpdateUsers(this.m_BindingManager.List as BindingList<MUserDefine>);
                    this.m_BindingManager.Refresh();
                    this.m_BindingManager.Position = 0;
                    UMessageBox.Enter(Resources.H_238);
                }
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        //取消更改
        private void t_btn_Cancel_Click(object sender, EventArgs e) {
            try {
                DialogResult dr = UMessageBox.Ask(Resources.H_239, DialogSizes.Wide);
                if (dr != System.Windows.Forms.DialogResult.Yes)
                    return;
                BindUserList();
            } catch (Exception ex) {
                UMessageBox.Exception(ex);
            }
        }
        //角色管理
        private void t_btn_RoleManage_Click(object sender, EventArgs e) {
            try {
                FrmRoleManage rm = new FrmRoleManage();
                // The user list is not rebound after this modal dialog closes.
                rm.ShowDialog();
            } catch (Exception ex) {
                BRIRITOR.UStyle.UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Import_Click(object sender, EventArgs e) {
            try {
                FrmUserSelect select = new FrmUserSelect();
                select.ShowDialog();
                // Only a dialog closed with OK adds a row.
                if (select.DialogResult != DialogResult.OK)
                    return;
                MUserDefine myUser = select.CurrentRow;
                myUser.IsImport = true;
                myUser.ModelInstance.EndInit();
                this.m_BindingManager.List.Add(myUser);
                this.m_BindingManager.Position = this.m_BindingManager.Count - 1;
            } catch (Exception ex) {
                BRIRITOR.UStyle.UMessageBox.Exception(ex);
            } 
        }    

        #endregion

        #region Private Method
        //删除用户
        private void DeleteUser(MUserDefine myUser) {
            // In this mode the user record is kept and updated with its account, cloud account,
            // modules and roles cleared and data authority reset to Personal, instead of being
            // deleted.
            if (FormManage.SupportCustomUserManage) {
                myUser.UserAccount = string.Empty;
                myUser.CloudAccount = string.Empty;
                myUser.DataAuthority = DataAuthoritys.Personal;
                myUser.ModuleList = new List<MModuleDefine>();
                myUser.RoleList = new List<MUserRole>();
                this.m_UserManage.UpdateUser(myUser, null);
            } else {
                this.m_UserManage.DeleteUser(myUser);
            }
        }
        //进行用户列表绑定
        private void BindUserList() {
            // A fresh list is loaded on each call, which is how Cancel and RefreshData drop
            // unsaved edits.
            BindingList<MUserDefine> list = m_UserManage.GetUsersWithSub();
            this.UserGridStyle.BindSource = list;
            this.t_dge_UserList.BindGridStyle = this.UserGridStyle;
            // BindingContext returns the CurrencyManager for this list, so the handler below is
            // attached to the new manager each time.
            this.m_BindingManager = this.BindingContext[list] as CurrencyManager;
            this.m_BindingManager.PositionChanged += new EventHandler(BindingManager_PositionChanged);
            //触发绑定事件
            this.BindingManager_PositionChanged(null, null);

        }
        /// <summary>
        /// 检查用户数据输入
        /// </summary>
        private bool ValidateUserData() {
            bool result = true;
            int myResultPos = 0;
            string myResultInfo = string.Empty;
            List<string> UserList = new List<string>();
            // Rows are checked in list order and the loop stops at the first failure, whose index
            // becomes the selected row so the panel shows the offending user.
            for (int i = 0; i < this.m_BindingManager.Count; i++) {
                myResultPos = i;
                MUserDefine myUser = this.m_BindingManager.List[i] as MUserDefine;
                myResultInfo = this.GetValidateResult(myUser);
                if (!string.IsNullOrEmpty(myResultInfo)) {
                    result = false;
                    break;
                }
                // Duplicates are found by exact, case-sensitive match on the trimmed account, so
                // "a" and " a " collide while "A" and "a" do not.
                if (UserList.Contains(myUser.UserAccount)) {
                    myResultInfo = string.Format(Resources.H_242, myUser.UserAccount);
                    result = false;
                    break;
                } else {
                    UserList.Add(myUser.UserAccount);
                }
            }
            if (!result) {
                this.m_BindingManager.Position = myResultPos;
                UMessageBox.Enter(myResultInfo);
            }
            return result;
        }
        /// <summary>
        /// 获取检查结果
        /// </summary>
        private string GetValidateResult(MUserDefine myModel) {
            // Trimming here changes the model itself, so the trimmed account is what gets saved
            // and what the duplicate check compares.
            myModel.UserAccount = myModel.UserAccount.Trim();
            string myResult = string.Empty;
            // Fails when the account or the name is empty, or when no department is set.
            if (!(!string.IsNullOrEmpty(myModel.UserAccount) && !string.IsNullOrEmpty(myModel.UserName)) ||
                string.IsNullOrEmpty(myModel.DepartmentId)) {
                myResult = Resources.H_240;
            }
            //检查角色
            if (myModel.RoleList == null || myModel.RoleList.Count == 0) {
                myResult = Resources.H_241;
            }
            //增加账号非法检查
            var serverInfo = InitMonitoring.ServerInfo;
            // With no server info the comparison is against null, which a trimmed account never
            // equals.
            if (myModel.UserAccount == serverInfo?.SoftwareAccount) {
                myResult = Resources.H_386;
            }
            return myResult;
        }
        #endregion

        #region IManagePanel 成员
        /// <summary>
        /// 数据刷新
        /// </summary>
        public void RefreshData() {
            // Reloads from storage exactly as Cancel does, without asking.
            BindUserList();
        }

        #endregion

        #region 组件设计器生成的代码
        protected override void Dispose(bool disposing) {
            // The container owns the grid and the buttons created with it; the detail panel is not
            // added to it and is released as a child control by the base class.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the grid, six buttons and the detail panel, wires the click and Load handlers,
        /// and suspends layout while the grid sits between BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.t_dge_UserList = new UDataGridViewExtend(this.components);
            this.t_btn_RoleManage = new UButton(this.components);
            this.t_btn_Add = new UButton(this.components);
            this.t_btn_Delete = new UButton(this.components);
            this.t_btn_Cancel = new UButton(this.components);
            this.t_btn_Save = new UButton(this.components);
            this.t_btn_Import = new UButton(this.components);
            this.t_uc_UserInfo = new UecBaseUserInfo();
            ((ISupportInitialize)(this.t_dge_UserList)).BeginInit();
            this.SuspendLayout();
            // 
            // t_dge_UserList
            // 
            this.t_dge_UserList.AllowFilter = false;
            this.t_dge_UserList.AllowUserToOrderColumns = true;
            alternatingStyle.BackColor = Color.AliceBlue;
            this.t_dge_UserList.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.t_dge_UserList.BackgroundColor = Color.White;
            this.t_dge_UserList.BindGridStyle = null;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.Padding = new Padding(0, 2, 0, 1);
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.t_dge_UserList.ColumnHeadersDefaultCellStyle = headerStyle;
            this.t_dge_UserList.ColumnHeadersHeight = 32;
            this.t_dge_UserList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_UserList.ExcelExportConfig = null;
            this.t_dge_UserList.Location = new Point(0, 0);
            this.t_dge_UserList.MultiSelect = false;
            this.t_dge_UserList.Name = "t_dge_UserList";
            this.t_dge_UserList.RowHeadersWidth = 24;
            this.t_dge_UserList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.BackColor = Color.White;
            rowsStyle.SelectionBackColor = Color.FromArgb(157, 218, 255);
            rowsStyle.SelectionForeColor = Color.Black;
            this.t_dge_UserList.RowsDefaultCellStyle = rowsStyle;
            this.t_dge_UserList.RowTemplate.Height = 23;
            this.t_dge_UserList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_UserList.Size = new Size(634, 238);
            this.t_dge_UserList.TabIndex = 0;
            // 
            // t_btn_RoleManage
            // 
            this.t_btn_RoleManage.BackColor = Color.Transparent;
            this.t_btn_RoleManage.ImageOffset = new Point(0, 0);
            this.t_btn_RoleManage.Location = new Point(0, 475);
            this.t_btn_RoleManage.Name = "t_btn_RoleManage";
            this.t_btn_RoleManage.Size = new Size(70, 23);
            this.t_btn_RoleManage.TabIndex = 2;
            this.t_btn_RoleManage.Text = "角色管理";
            this.t_btn_RoleManage.UseVisualStyleBackColor = false;
            this.t_btn_RoleManage.Click += new EventHandler(this.t_btn_RoleManage_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.BackColor = Color.Transparent;
            this.t_btn_Add.ImageOffset = new Point(0, 0);
            this.t_btn_Add.Location = new Point(354, 475);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new Size(65, 23);
            this.t_btn_Add.TabIndex = 4;
            this.t_btn_Add.Text = "增加";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new EventHandler(this.t_btn_Add_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = Color.Transparent;
            this.t_btn_Delete.ImageOffset = new Point(0, 0);
            this.t_btn_Delete.Location = new Point(425, 475);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new Size(65, 23);
            this.t_btn_Delete.TabIndex = 5;
            this.t_btn_Delete.Text = "删除";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = Color.Transparent;
            this.t_btn_Cancel.ImageOffset = new Point(0, 0);
            this.t_btn_Cancel.Location = new Point(567, 475);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new Size(65, 23);
            this.t_btn_Cancel.TabIndex = 7;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Save
            // 
            this.t_btn_Save.BackColor = Color.Transparent;
            this.t_btn_Save.ImageOffset = new Point(0, 0);
            this.t_btn_Save.Location = new Point(496, 475);
            this.t_btn_Save.Name = "t_btn_Save";
            this.t_btn_Save.Size = new Size(65, 23);
            this.t_btn_Save.TabIndex = 6;
            this.t_btn_Save.Text = "保存";
            this.t_btn_Save.UseVisualStyleBackColor = false;
            this.t_btn_Save.Click += new EventHandler(this.t_btn_Save_Click);
            // 
            // t_btn_Import
            // 
            this.t_btn_Import.BackColor = Color.Transparent;
            this.t_btn_Import.ImageOffset = new Point(0, 0);
            this.t_btn_Import.Location = new Point(283, 475);
            this.t_btn_Import.Name = "t_btn_Import";
            this.t_btn_Import.Size = new Size(65, 23);
            this.t_btn_Import.TabIndex = 3;
            this.t_btn_Import.Text = "导入";
            this.t_btn_Import.UseVisualStyleBackColor = false;
            this.t_btn_Import.Click += new EventHandler(this.t_btn_Import_Click);
            // 
            // t_uc_UserInfo
            // 
            this.t_uc_UserInfo.Location = new Point(-2, 249);
            this.t_uc_UserInfo.Name = "t_uc_UserInfo";
            this.t_uc_UserInfo.Size = new Size(634, 206);
            this.t_uc_UserInfo.TabIndex = 1;
            // 
            // UecUserManage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.t_btn_Import);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Save);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.t_btn_RoleManage);
            this.Controls.Add(this.t_uc_UserInfo);
            this.Controls.Add(this.t_dge_UserList);
            this.Name = "UecUserManage";
            this.Size = new Size(637, 499);
            this.Load += new EventHandler(this.UserManage_Load);
            ((ISupportInitialize)(this.t_dge_UserList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
