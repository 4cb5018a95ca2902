/*
 * Provides a WinForms panel for managing local users that are linked to cloud accounts. A grid
 * lists the users and an edit group below it shows the selected one. Load binds the department
 * tree, the data-authority list and then the user list. The user list's CurrencyManager drives
 * RefreshCurrentUser, which sets m_CurrentUser, the record that the edit controls, Save, Delete
 * and the context menu act on. Remote calls through AccountFactory answer in callbacks, which are
 * marshalled to the UI thread with Invoke. Only a successful result code then writes to the local
 * store through m_UserManage and rebinds or trims the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Log;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.Account;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage
{
    /// <summary>
    /// Edits are tracked on m_CurrentUser.HasChanged. While that flag is set, grid clicks and Add
    /// are refused until the record is saved or deleted.
    /// </summary>
    internal class UecCloudUser : UserControl
    {
        #region 字段

        /// <summary>
        /// Local user store. It supplies departments, data-authority entries, users and role names,
        /// and persists updates and deletions.
        /// </summary>
        private BUserManage m_UserManage;
        /// <summary>
        /// Record shown in the edit group, or null when the grid has no current row. It is assigned
        /// only in RefreshCurrentUser.
        /// </summary>
        private MUserDefine m_CurrentUser;
        private DataGridViewStyleConfig m_UserGridStyle;
        /// <summary>
        /// Position tracker for the list bound by the last BindUserList call. It is null until
        /// then, and PositionChanged checks for that.
        /// </summary>
        private CurrencyManager m_BindingManager;
        /// <summary>
        /// Sign generated for the latest update request. SaveLocalUserInfo(false) copies it onto
        /// the user once the server accepts the update.
        /// </summary>
        private String m_ModifySign;
        #endregion

        #region 属性
        /// <summary>
        /// 表格样式
        /// </summary>
        private DataGridViewStyleConfig UserGridStyle
        {
            get
            {
                // Built once on first access. Later BindUserList calls reuse this configuration
                // and only swap its BindSource.
                if (m_UserGridStyle == null)
                {
                    m_UserGridStyle = new DataGridViewStyleConfig();
                    m_UserGridStyle.EndColumnAutoSize = true;
                    // The State column is a checkbox that is given UserStates.Normal and
                    // UserStates.Disable as its two values.
                    m_UserGridStyle.AddCheckBox("State", Properties.Resources.H_231, 50, UserStates.Normal, UserStates.Disable);
                    m_UserGridStyle.Add("CloudAccount", Properties.Resources.H_233, 100);
                    m_UserGridStyle.Add("UserName", Properties.Resources.H_234, 120);
                    m_UserGridStyle.Add("DepartmentName", Properties.Resources.H_235, 120);
                    m_UserGridStyle.Add("DataAuthorityName", Properties.Resources.H_307, 80);
                    m_UserGridStyle.Add("RoleNameList", Properties.Resources.H_328, 120);
                }
                return m_UserGridStyle;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UecCloudUser()
        {
            // Left null until BindUserList runs from Load, so PositionChanged handling is a no-op
            // before the first bind.
            m_BindingManager = null;

            // Must run before any control is touched, because it creates the controls and attaches
            // every event handler used below.
            InitializeComponent();

            //初始化
            m_UserManage = new BUserManage();
        }
        #endregion

        #region 对外公开方法

        
        /// <summary>
        /// 注销账号
        /// </summary>
        /// <param name="myUser">用户</param>
        private void CancelAuth(MUserDefine myUser)
        {
            // Asks the server to cancel the account's authorization. The response callback may
            // come on another thread, so the work is wrapped for Invoke.
            AccountFactory myAccountFactory = new AccountFactory();
            myAccountFactory.CancelAuthor(myUser.UserAccount, (model) =>
                {
                    //UI线程
                    AnonymityEventHandle myEvent = new AnonymityEventHandle(() =>
                    {
                        // A transport or processing exception is shown and nothing local changes.
                        if (model.IsException)
                        {
                            UMessageBox.Exception(model.ExceptionInfo);
                            return;
                        }

                        // Any result code other than ClientConstant.CompleteCode shows the
                        // server's description, and the local user is kept.
                        if (model.ResultCode != ClientConstant.CompleteCode)
                        {
                            UMessageBox.Waring(model.ResultDesc);
                            return;
                        }

                        //删除下端用户的授权
                        this.DeleteUser(myUser);
                    });

                    //调用UI线程
                    if(this.Created) this.Invoke(myEvent);
                });
        }

        /// <summary>
        /// 远程删除账户
        /// </summary>
        /// <param name="myUser">用户</param>
        private void RemoteLogoutAccount(MUserDefine myUser)
        {
            AccountFactory myAccountFactory = new AccountFactory();

            // Same flow as CancelAuth, but it calls AccountLogout. Only a complete result code
            // reaches DeleteUser.
            myAccountFactory.AccountLogout(myUser.UserAccount, (model) =>
            {
                //UI线程
                AnonymityEventHandle myEvent = new AnonymityEventHandle(() =>
                    {
                        // On exception the local record stays in place.
                        if (model.IsException)
                        {
                            UMessageBox.Exception(model.ExceptionInfo);
                            return;
                        }

                        // A non-complete result only warns, so the grid and the store stay
                        // unchanged.
                        if (model.ResultCode != ClientConstant.CompleteCode)
                        {
                            UMessageBox.Waring(model.ResultDesc);
                            return;
                        }

                        //删除下端用户的授权
                        this.DeleteUser(myUser);
                    });

                //调用UI线程
                if(this.Created) this.Invoke(myEvent);
            });
                
        }
        
        #endregion

        #region UI 事件

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void UecCloudUser_Load(object sender, EventArgs e)
        {
            // Skips data access when the control is hosted in the designer.
            if (this.DesignMode) return;

            try
            {
                // Order matters: the department and data-authority sources must exist before
                // BindUserList, because BindUserList immediately refreshes the edit group and sets
                // SelectedValue on both.
                this.BindDepartmentInfo();
                this.BindDataAuthority();
                this.BindUserList();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 鼠标按下之前事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private bool t_dge_UserList_BeforeMouseDown(object sender, MouseEventArgs e)
        {
            // Returning false swallows the mouse press, so the grid row cannot change while the
            // current record has unsaved edits. True lets it through.
            if (m_CurrentUser == null) return true;

            if (m_CurrentUser.HasChanged)
            {
                UMessageBox.Enter(Properties.Resources.H_338);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 当前行发生变化
        /// </summary>
        /// <param name="sender">绑定数据集</param>
        /// <param name="e">事件参数</param>
        private void BindingManager_PositionChanged(object sender, EventArgs e)
        {
            try
            {
                // Also reached with null arguments from BindUserList and Delete, which call this
                // directly to resync the edit group.
                if (m_BindingManager == null) return;

                // Position is -1 when the bound list is empty, which clears and disables the edit
                // group.
                if (m_BindingManager.Position < 0)
                {
                    this.RefreshCurrentUser(null);
                }
                else
                {
                    MUserDefine myModel = m_BindingManager.Current as MUserDefine;

                    // A current item that is not a MUserDefine leaves the previous m_CurrentUser
                    // in place.
                    if (myModel == null) return;

                    this.RefreshCurrentUser(myModel);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 当当前用户发生变化 表示已更改
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void AfterCurrentUserChanged(object sender, EventArgs e)
        {
            // Shared handler for the text, combo, radio and department-tree change events.
            Control myControl = sender as Control;

            // Changes raised while the control lacks focus, such as values written by
            // RefreshCurrentUser, are ignored so that loading a record does not flag it as edited.
            if (myControl == null || !myControl.Focused) return;

            this.m_CurrentUser.HasChanged = true;
        }
        /// <summary>
        /// 增加用户
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            try
            {
                //判断当前数据是否被修改
                if (this.m_CurrentUser != null && m_CurrentUser.HasChanged)
                {
                    UMessageBox.Enter(Properties.Resources.H_338);
                    return;
                }

                //创建对象
                MUserDefine myModel = new MUserDefine(true);
                // Flagged as changed at once, so the grid cannot be left until this new row is
                // saved or deleted.
                myModel.HasChanged = true;
                myModel.AccountType = BRIRITOR.CysaRel.AuthInfo.AccountTypes.Normal;
                myModel.DataAuthority = DataAuthoritys.All;
                // The local id is generated here and later sent as LocalUserId in the account
                // application.
                myModel.UserId = LocalCodeManage.CreateUUID();
                myModel.State = UserStates.Normal;

                // Appends and moves to the last row. For example, with 3 users the new one lands
                // at index 3, which is Count - 1.
                m_BindingManager.List.Add(myModel);
                m_BindingManager.Position = m_BindingManager.Count - 1;

                // Only one unsaved new row can exist at a time. Add comes back after an apply
                // response or after deleting the new row.
                this.t_btn_Add.Enabled = false;
                // Called explicitly as well, so the edit group shows the new record even if
                // setting Position raised no change.
                this.RefreshCurrentUser(myModel);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 保存用户
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Save_Click(object sender, EventArgs e)
        {
            // Nothing to save without a current record. Save also stops when the group's
            // IsEmptyValue check reports true.
            if (m_CurrentUser == null) return;
            bool result = t_grp_Info.IsEmptyValue(false);
            if (result) return;

            // A new record needs a cloud account applied for. An existing one sends an update
            // instead.
            if (m_CurrentUser.ModelInstance.State == RecordStates.New)
            {
                // Every value comes from the edit controls, and the password is sent as typed.
                MAccountApply myParam = new MAccountApply();
                myParam.AccountName = t_txt_CloudAccount.Text;
                myParam.AccountPassword = t_txt_UserPassword.Text;
                myParam.LocalUserId = m_CurrentUser.UserId;
                myParam.Remark = t_txt_Remark.Text;
                myParam.SoftwareId = FrameRunConfig.SoftwareDefine.SoftwareId;
                myParam.UserName = t_txt_UserName.Text;

                // These stay disabled, with the waiting panel shown, until AfterAccountApply
                // restores them on the UI thread.
                t_btn_Save.Enabled = false;
                t_btn_Delete.Enabled = false;
                t_pp_Waiting.Visible = true;

                AccountFactory factory = new AccountFactory();
                factory.AccountApply(myParam, (model) =>
                {
                    AfterAccountApply(model);
                });
            }
            else
            {
                // A fresh sign for each update. It is kept in the field because the callback only
                // receives the response.
                m_ModifySign = LocalCodeManage.CreateUUID();

                MAccountUpdate myParam = new MAccountUpdate();
                myParam.AccountName = this.m_CurrentUser.CloudAccount;
                myParam.LocalUserId = m_CurrentUser.UserId;
                myParam.UserName = this.t_txt_UserName.Text;
                // The old password comes from the stored record and the new one from the text box.
                // When the box is untouched, both are the same.
                myParam.AccountPassword = this.m_CurrentUser.UserPassword;
                myParam.NewPassword = this.t_txt_UserPassword.Text;
                myParam.ModifySign = m_ModifySign;
                myParam.UpdateType = UpdateTypes.UserUpdate;

                AccountFactory myAccountFactory = new AccountFactory();
                // AfterUpdateAccount re-enables Save and Delete and hides the waiting panel
                // whatever state they are in.
                myAccountFactory.UpdateAccount(myParam, AfterUpdateAccount);
            }
        }



        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_CurrentUser == null) return;

                // A new, unsaved record exists only locally, so it is removed from the list
                // without any server call.
                if (m_CurrentUser.ModelInstance.State == RecordStates.New)
                {
                    t_btn_Add.Enabled = true;
                    m_BindingManager.RemoveAt(m_BindingManager.Position);
                    // Resyncs m_CurrentUser and the edit group to whatever row is now current, or
                    // clears them if the list became empty.
                    BindingManager_PositionChanged(null, null);

                    //选中
                    if (t_dge_UserList.CurrentRow != null) t_dge_UserList.CurrentRow.Selected = true;
                }
                else
                {
                    // Existing accounts are logged out remotely after confirmation. The local row
                    // is removed only when the server reports completion.
                    DialogResult myResult = UMessageBox.Ask(Properties.Resources.H_310, DialogSizes.Standard);
                    if (myResult != DialogResult.Yes) return;

                    this.RemoteLogoutAccount(m_CurrentUser);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 角色设置
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_bte_UserRoles_EditButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives the current record and, on OK, the role text below is
                // rebuilt from its RoleList.
                FrmUserRoleSetting myForm = new FrmUserRoleSetting();
                myForm.CurrentUser = m_CurrentUser;
                myForm.ShowDialog();

                if (myForm.DialogResult != DialogResult.OK) return;

                // Each role name is followed by CysaRelConstant.CHNDot, and TrimEnd then removes
                // trailing ',' characters from the joined text.
                String roleName = string.Empty;
                if (m_CurrentUser.RoleList != null)
                {
                    foreach (MUserRole model in m_CurrentUser.RoleList)
                        roleName = roleName + model.RoleName + CysaRelConstant.CHNDot;
                    roleName = roleName.TrimEnd(new Char[] { ',' });
                }
                t_bte_UserRoles.Text = roleName;
                // The flag is set by hand because this read-only box does not go through
                // AfterCurrentUserChanged.
                m_CurrentUser.HasChanged = true;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 所属机构
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_cmt_Department_AfterLinkClick(object sender, SetClickTypes e)
        {
            try
            {
                // A registered factory delegate supplies the department form. Otherwise the
                // built-in FrmDepartment is used.
                Form myForm;
                if (FormManage.CreateDepartmentForm != null)
                    myForm = FormManage.CreateDepartmentForm(null, null);
                else
                    myForm = new FrmDepartment();

                myForm.ShowDialog();
                // Rebinds before checking the result, so departments edited in the dialog appear
                // even when it closes without OK.
                this.BindDepartmentInfo();
                if (myForm.DialogResult != DialogResult.OK) return;

                // On OK the dialog's Tag carries the chosen department id, which is applied as a
                // string value.
                if (myForm.Tag != null)
                {
                    t_cmt_Department.SelectedValue = myForm.Tag.ToString();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 引入数据库用户
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_tsm_Import_Click(object sender, EventArgs e)
        {
            try
            {
                // Selected users are only appended to the grid's BindingList here. They are not
                // written through m_UserManage in this method.
                FrmImportUser myBrowser = new FrmImportUser();
                myBrowser.ShowDialog();
                if (myBrowser.DialogResult != DialogResult.OK) return;

                BindingList<MUserDefine> bindList = t_dge_UserList.DataSource as BindingList<MUserDefine>;

                //添加数据
                foreach (MUserDefine model in myBrowser.SelectedUsers)
                    bindList.Add(model);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 解除账户授权
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_tsm_Relieve_Click(object sender, EventArgs e)
        {
            try
            {
                // Revokes authorization for the shown record after a wide confirmation dialog.
                // Success removes it locally through CancelAuth.
                if (this.m_CurrentUser == null) return;

                DialogResult myResult = UMessageBox.Ask(Properties.Resources.H_311, DialogSizes.Wide);
                if (myResult != DialogResult.Yes) return;

                this.CancelAuth(m_CurrentUser);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 远程注销账户
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void t_tsm_Logout_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.m_CurrentUser == null) return;

                // Uses the same confirmation text as Delete for existing records and the same
                // RemoteLogoutAccount path.
                DialogResult myResult = UMessageBox.Ask(Properties.Resources.H_310, DialogSizes.Wide);
                if (myResult != DialogResult.Yes) return;

                this.RemoteLogoutAccount(m_CurrentUser);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 右键按钮使能控制
        /// </summary>
        /// <param name="sender">事件元</param>
        /// <param name="e">事件参数</param>
        private void t_cms_Function_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Logout and Revoke are enabled only when a current row exists and its user state
                // is Normal. Import is never changed here.
                bool m_State = false;
                if (t_dge_UserList.CurrentRow != null)
                {
                    MUserDefine myModel = t_dge_UserList.CurrentRow.DataBoundItem as MUserDefine;
                    if (myModel.State == UserStates.Normal) m_State = true;
                }
                t_tsm_Logout.Enabled = m_State;
                t_tsm_Relieve.Enabled = m_State;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 对内辅助方法
        /// <summary>
        /// 绑定机构信息
        /// </summary>
        private void BindDepartmentInfo()
        {
            // Rebuilt at load and after the department dialog, so the tree reflects the store at
            // that moment.
            UTreeViewSource treeSource = new UTreeViewSource();
            treeSource.BindSource = m_UserManage.GetDepartment();
            treeSource.ValueMember = "DepartmentId";
            treeSource.DisplayMember = "DepartmentName";
            treeSource.AutoMatchingCode = true;

            this.t_cmt_Department.ValueMember = "DepartmentId";
            this.t_cmt_Department.DisplayMember = "DepartmentName";
            t_cmt_Department.BindDropTreeStyle<MDepartment>(treeSource);
        }

        /// <summary>
        /// 绑定数据权限
        /// </summary>
        private void BindDataAuthority()
        {
            // Values are shown by "key" and selected by "value". RefreshCurrentUser selects by the
            // DataAuthoritys name, and SaveLocalUserInfo parses the value back with Enum.Parse,
            // ignoring case.
            List<System.Collections.DictionaryEntry> listData = m_UserManage.GetDataPopedom();
            t_cmb_DataAuthority.DisplayMember = "key";
            t_cmb_DataAuthority.ValueMember = "value";
            t_cmb_DataAuthority.DataSource = listData;
        }

        /// <summary>
        /// 绑定用户列表
        /// </summary>
        private void BindUserList()
        {
            // Each call loads a new list. The cached grid style is reused with only its source
            // replaced.
            BindingList<MUserDefine> listData = m_UserManage.GetUsersWithSub();

            this.UserGridStyle.BindSource = listData;
            t_dge_UserList.BindGridStyle = UserGridStyle;

            //选中后执行刷新
            m_BindingManager = (CurrencyManager)this.BindingContext[listData];
            m_BindingManager.PositionChanged += new EventHandler(BindingManager_PositionChanged);
            // The initial position raises no event after subscribing, so the edit group is synced
            // by a direct call.
            BindingManager_PositionChanged(null, null);
        }

        /// <summary>
        /// 刷新当前用户
        /// </summary>
        /// <param name="myModel">当前用户对象</param>
        private void RefreshCurrentUser(MUserDefine myModel)
        {
            // Assigned first, so any change event that fires while the controls are filled refers
            // to this record and not the previous one.
            m_CurrentUser = myModel;

            // With no record, the group is disabled and reset, with Enable checked by default.
            if (myModel == null)
            {
                this.t_grp_Info.Enabled = false;
                this.t_txt_CloudAccount.Text = String.Empty;
                this.t_txt_UserPassword.Text = String.Empty;
                this.t_txt_UserName.Text = String.Empty;
                this.t_cmb_DataAuthority.SelectedIndex = -1;
                this.t_cmt_Department.SelectedValue = null;
                this.t_bte_UserRoles.Text = String.Empty;
                this.t_txt_Remark.Text = String.Empty;
                this.t_rdo_Enable.Checked = true;
            }
            else
            {
                this.t_grp_Info.Enabled = true;
                // The account name is editable only before the account is applied for. Updates
                // send the stored CloudAccount, not the box text.
                if (myModel.ModelInstance.State == RecordStates.New) this.t_txt_CloudAccount.ReadOnly = false;
                else this.t_txt_CloudAccount.ReadOnly = true;
                this.t_txt_CloudAccount.Text = myModel.CloudAccount;
                this.t_txt_UserPassword.Text = myModel.UserPassword;
                this.t_txt_UserName.Text = myModel.UserName;
                // Selects the data-authority entry whose value equals the enum name.
                this.t_cmb_DataAuthority.SelectedValue = myModel.DataAuthority.ToString();
                this.t_txt_UserName.Text = myModel.UserName;

                // A null department clears the tree selection instead of keeping the previous
                // user's department.
                if (myModel.DepartmentId == null) t_cmt_Department.SelectedValue = null;
                else t_cmt_Department.SelectedValue = myModel.DepartmentId;

                // Role text is fetched from the store for this user, not taken from RoleNameList.
                this.t_bte_UserRoles.Text = m_UserManage.GetRoleNames(myModel);
                this.t_txt_Remark.Text = myModel.Remark;

                if (myModel.State == UserStates.Normal) this.t_rdo_Enable.Checked = true;
                else this.t_rdo_Disable.Checked = true;
            }
        }

        /// <summary>
        /// 账户申请后保存到本地
        /// </summary>
        /// <param name="model">应答</param>
        private void AfterAccountApply(MCommResponse model)
        {
            // The buttons and waiting panel are restored before the result is checked, so they
            // come back on failure too.
            AnonymityEventHandle myEvent = new AnonymityEventHandle(() =>
                {
                    t_btn_Add.Enabled = true;
                    t_btn_Save.Enabled = true;
                    t_btn_Delete.Enabled = true;
                    t_pp_Waiting.Visible = false;

                    //判断
                    if (model.IsException)
                    {
                        UMessageBox.Exception(model.ExceptionInfo);
                        return;
                    }

                    if (model.ResultCode != ClientConstant.CompleteCode)
                    {
                        UMessageBox.Waring(model.ResultDesc);
                        return;
                    }

                    // The application succeeded, so the edit values are persisted as a new local
                    // user, without a modify sign.
                    SaveLocalUserInfo(true);
                });

            // Invoke runs the handler on the UI thread and blocks the caller until it finishes. It
            // runs only while the control is created.
            if(this.Created)this.Invoke(myEvent);
        }

        /// <summary>
        /// 更新账户后保存到本地
        /// </summary>
        /// <param name="model">应答</param>
        private void AfterUpdateAccount(MCommResponse model)
        {
            // Mirrors AfterAccountApply, but it leaves Add alone and saves as an update.
            AnonymityEventHandle myEvent = new AnonymityEventHandle(() =>
                {
                    t_btn_Save.Enabled = true;
                    t_btn_Delete.Enabled = true;
                    t_pp_Waiting.Visible = false;

                    //判断
                    if (model.IsException)
                    {
                        UMessageBox.Exception(model.ExceptionInfo);
                        return;
                    }

                    if (model.ResultCode != ClientConstant.CompleteCode)
                    {
                        UMessageBox.Waring(model.ResultDesc);
                        return;
                    }

                    SaveLocalUserInfo(false);
                });

            // The same UI-thread marshalling and Created guard as the apply callback.
            if (this.Created)this.Invoke(myEvent);
        }

        /// <summary>
        /// 保存本地账户信息
        /// </summary>
        /// <param name="isAdd">是否新增</param>
        private void SaveLocalUserInfo(bool isAdd)
        {
            // The record is filled from the edit controls, not from the request that was sent, so
            // the controls must still hold those values when the response arrives.
            if (m_CurrentUser == null) return;

            // Both account fields take the account box text.
            m_CurrentUser.UserAccount = t_txt_CloudAccount.Text;
            m_CurrentUser.CloudAccount = t_txt_CloudAccount.Text;
            m_CurrentUser.UserName = t_txt_UserName.Text;
            // DepartmentId is overwritten only when a department is selected. Otherwise the
            // previous id stays, while the name is still taken from the box text.
            if (t_cmt_Department.SelectedValue != null) m_CurrentUser.DepartmentId = t_cmt_Department.SelectedValue.ToString();
            m_CurrentUser.DepartmentName = t_cmt_Department.Text;
            m_CurrentUser.UserPassword = t_txt_UserPassword.Text;
            m_CurrentUser.DataAuthority = (DataAuthoritys)Enum.Parse(typeof(DataAuthoritys), this.t_cmb_DataAuthority.SelectedValue.ToString(), true);
            m_CurrentUser.Remark = t_txt_Remark.Text;
            m_CurrentUser.State = t_rdo_Enable.Checked ? UserStates.Normal : UserStates.Disable;
            m_CurrentUser.DataAuthorityName = t_cmb_DataAuthority.Text;
            m_CurrentUser.RoleNameList = t_bte_UserRoles.Text;
            // Update saves carry the sign generated in t_btn_Save_Click. New accounts never get
            // one here.
            if (!isAdd) m_CurrentUser.ModifySign = m_ModifySign;

            // After persisting, the grid is rebound from the store, which replaces the bound list
            // and its CurrencyManager and resyncs the edit group.
            m_UserManage.UpdateUser(m_CurrentUser, null);
            BindUserList();
            UMessageBox.Enter(Properties.Resources.H_339);
        }

        /// <summary>
        /// 删除下端用户
        /// </summary>
        /// <param name="myUser">用户</param>
        private void DeleteUser(MUserDefine myUser)
        {
            // Removes the user from the local store and then from the grid's BindingList. The list
            // removal moves the binding position and refreshes the edit group.
            m_UserManage.DeleteUser(myUser);
            BindingList<MUserDefine> list = t_dge_UserList.DataSource as BindingList<MUserDefine>;
            list.Remove(myUser);
        }

        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Container for designer components created with it, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The change-tracking handler is attached to data authority, remark, password, user name,
        /// both radios and the department tree, but not to the account box. Roles are flagged in
        /// their own click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            BRIRITOR.UStyle.ControlEx.TextDisplayFormat textDisplayFormat1 = new BRIRITOR.UStyle.ControlEx.TextDisplayFormat();
            BRIRITOR.UStyle.ControlEx.TextSearchFormat textSearchFormat1 = new BRIRITOR.UStyle.ControlEx.TextSearchFormat();
            BRIRITOR.UStyle.ControlEx.CustomSearch customSearch1 = new BRIRITOR.UStyle.ControlEx.CustomSearch();
            this.t_dge_UserList = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_cms_Function = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.t_tsm_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_Relieve = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tsm_Logout = new System.Windows.Forms.ToolStripMenuItem();
            this.t_btn_Delete = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Add = new BRIRITOR.UStyle.UButton(this.components);
            this.t_cmb_DataAuthority = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_bte_UserRoles = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.uLabel7 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_CloudAccount = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel10 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_Remark = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel9 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_rdo_Disable = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_Enable = new BRIRITOR.UStyle.URadioButton(this.components);
            this.uLabel8 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserPassword = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_grp_Info = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_cmt_Department = new BRIRITOR.UStyle.UComboBoxTree(this.components);
            this.t_btn_Save = new BRIRITOR.UStyle.UButton(this.components);
            this.t_pp_Waiting = new BRIRITOR.UStyle.UProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_UserList)).BeginInit();
            this.t_cms_Function.SuspendLayout();
            this.t_grp_Info.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_dge_UserList
            // 
            this.t_dge_UserList.AllowFilter = false;
            this.t_dge_UserList.AllowMouseWheel = false;
            this.t_dge_UserList.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dge_UserList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dge_UserList.BackgroundColor = System.Drawing.Color.White;
            this.t_dge_UserList.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dge_UserList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dge_UserList.ColumnHeadersHeight = 32;
            this.t_dge_UserList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dge_UserList.ContextMenuStrip = this.t_cms_Function;
            this.t_dge_UserList.ExcelExportConfig = null;
            this.t_dge_UserList.Location = new System.Drawing.Point(12, 14);
            this.t_dge_UserList.MultiSelect = false;
            this.t_dge_UserList.Name = "t_dge_UserList";
            this.t_dge_UserList.RowHeadersWidth = 24;
            this.t_dge_UserList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(157, 218, 255);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dge_UserList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dge_UserList.RowTemplate.Height = 23;
            this.t_dge_UserList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dge_UserList.Size = new System.Drawing.Size(635, 300);
            this.t_dge_UserList.TabIndex = 1;
            this.t_dge_UserList.BeforeMouseDown += new BRIRITOR.UStyle.BeforeMouseDownEventHandler(this.t_dge_UserList_BeforeMouseDown);
            // 
            // t_cms_Function
            // 
            this.t_cms_Function.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_tsm_Import,
            this.t_tsm_Relieve,
            this.t_tsm_Logout});
            this.t_cms_Function.Name = "t_cms_Function";
            this.t_cms_Function.Size = new System.Drawing.Size(125, 70);
            this.t_cms_Function.Opening += new System.ComponentModel.CancelEventHandler(this.t_cms_Function_Opening);
            // 
            // t_tsm_Import
            // 
            this.t_tsm_Import.Name = "t_tsm_Import";
            this.t_tsm_Import.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Import.Text = "Import users";
            this.t_tsm_Import.Click += new System.EventHandler(this.t_tsm_Import_Click);
            // 
            // t_tsm_Relieve
            // 
            this.t_tsm_Relieve.Name = "t_tsm_Relieve";
            this.t_tsm_Relieve.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Relieve.Text = "Revoke authorization";
            this.t_tsm_Relieve.Click += new System.EventHandler(this.t_tsm_Relieve_Click);
            // 
            // t_tsm_Logout
            // 
            this.t_tsm_Logout.Name = "t_tsm_Logout";
            this.t_tsm_Logout.Size = new System.Drawing.Size(124, 22);
            this.t_tsm_Logout.Text = "Remote logout";
            this.t_tsm_Logout.Click += new System.EventHandler(this.t_tsm_Logout_Click);
            // 
            // t_btn_Delete
            // 
            this.t_btn_Delete.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Delete.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Delete.Location = new System.Drawing.Point(578, 477);
            this.t_btn_Delete.Name = "t_btn_Delete";
            this.t_btn_Delete.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Delete.TabIndex = 11;
            this.t_btn_Delete.Text = "Delete";
            this.t_btn_Delete.UseVisualStyleBackColor = false;
            this.t_btn_Delete.Click += new System.EventHandler(this.t_btn_Delete_Click);
            // 
            // t_btn_Add
            // 
            this.t_btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Add.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Add.Location = new System.Drawing.Point(436, 477);
            this.t_btn_Add.Name = "t_btn_Add";
            this.t_btn_Add.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Add.TabIndex = 10;
            this.t_btn_Add.Text = "Add";
            this.t_btn_Add.UseVisualStyleBackColor = false;
            this.t_btn_Add.Click += new System.EventHandler(this.t_btn_Add_Click);
            // 
            // t_cmb_DataAuthority
            // 
            this.t_cmb_DataAuthority.BackColor = System.Drawing.Color.White;
            this.t_cmb_DataAuthority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_DataAuthority.DropMenuHeight = 106;
            this.t_cmb_DataAuthority.FormattingEnabled = true;
            this.t_cmb_DataAuthority.GoToNextControlByEnter = true;
            this.t_cmb_DataAuthority.IntegralHeight = false;
            this.t_cmb_DataAuthority.Location = new System.Drawing.Point(496, 48);
            this.t_cmb_DataAuthority.Name = "t_cmb_DataAuthority";
            this.t_cmb_DataAuthority.SelectedRecord = null;
            this.t_cmb_DataAuthority.Size = new System.Drawing.Size(142, 20);
            this.t_cmb_DataAuthority.TabIndex = 28;
            this.t_cmb_DataAuthority.SelectedIndexChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // t_bte_UserRoles
            // 
            this.t_bte_UserRoles.AutoHideButton = false;
            this.t_bte_UserRoles.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_bte_UserRoles.ExtendControl = null;
            this.t_bte_UserRoles.ExtendSource = null;
            this.t_bte_UserRoles.FormattingEnabled = true;
            this.t_bte_UserRoles.GoToNextControlByEnter = true;
            this.t_bte_UserRoles.IsSyncReadOnly = true;
            this.t_bte_UserRoles.Location = new System.Drawing.Point(496, 76);
            this.t_bte_UserRoles.MaxLength = 32767;
            this.t_bte_UserRoles.Name = "t_bte_UserRoles";
            this.t_bte_UserRoles.ReadOnly = true;
            this.t_bte_UserRoles.ReadOnlyType = BRIRITOR.UStyle.Model.ReadOnlyTypes.ButtonExc;
            this.t_bte_UserRoles.Size = new System.Drawing.Size(142, 20);
            this.t_bte_UserRoles.TabIndex = 29;
            this.t_bte_UserRoles.TextDisplayFormat = null;
            this.t_bte_UserRoles.TextSearchFormat = null;
            this.t_bte_UserRoles.ValidateRecord = false;
            this.t_bte_UserRoles.EditButtonClick += new System.EventHandler(this.t_bte_UserRoles_EditButtonClick);
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(437, 80);
            this.uLabel7.Name = "uLabel7";
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 35;
            this.uLabel7.Text = "Roles";
            // 
            // t_txt_CloudAccount
            // 
            this.t_txt_CloudAccount.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.t_txt_CloudAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CloudAccount.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_CloudAccount.GoToNextControlByEnter = true;
            this.t_txt_CloudAccount.Location = new System.Drawing.Point(45, 48);
            this.t_txt_CloudAccount.MustInput = true;
            this.t_txt_CloudAccount.Name = "t_txt_CloudAccount";
            this.t_txt_CloudAccount.ReadOnly = true;
            this.t_txt_CloudAccount.Size = new System.Drawing.Size(151, 21);
            this.t_txt_CloudAccount.TabIndex = 22;
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(437, 52);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 33;
            this.uLabel6.Text = "Data right";
            // 
            // uLabel10
            // 
            this.uLabel10.AutoSize = true;
            this.uLabel10.BackColor = System.Drawing.Color.Transparent;
            this.uLabel10.Location = new System.Drawing.Point(10, 52);
            this.uLabel10.Name = "uLabel10";
            this.uLabel10.Size = new System.Drawing.Size(29, 12);
            this.uLabel10.TabIndex = 38;
            this.uLabel10.Text = "Account";
            // 
            // t_txt_Remark
            // 
            this.t_txt_Remark.BackColor = System.Drawing.Color.White;
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Remark.GoToNextControlByEnter = true;
            this.t_txt_Remark.Location = new System.Drawing.Point(45, 104);
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.Name = "t_txt_Remark";
            this.t_txt_Remark.Size = new System.Drawing.Size(593, 36);
            this.t_txt_Remark.TabIndex = 30;
            this.t_txt_Remark.TextChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // uLabel9
            // 
            this.uLabel9.AutoSize = true;
            this.uLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uLabel9.Location = new System.Drawing.Point(10, 108);
            this.uLabel9.Name = "uLabel9";
            this.uLabel9.Size = new System.Drawing.Size(29, 12);
            this.uLabel9.TabIndex = 37;
            this.uLabel9.Text = "Remark";
            // 
            // t_rdo_Disable
            // 
            this.t_rdo_Disable.AutoSize = true;
            this.t_rdo_Disable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Disable.Location = new System.Drawing.Point(98, 22);
            this.t_rdo_Disable.Name = "t_rdo_Disable";
            this.t_rdo_Disable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Disable.TabIndex = 34;
            this.t_rdo_Disable.TabStop = true;
            this.t_rdo_Disable.Text = "Disable";
            this.t_rdo_Disable.UseVisualStyleBackColor = false;
            this.t_rdo_Disable.CheckedChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // t_rdo_Enable
            // 
            this.t_rdo_Enable.AutoSize = true;
            this.t_rdo_Enable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Enable.Checked = true;
            this.t_rdo_Enable.Location = new System.Drawing.Point(45, 22);
            this.t_rdo_Enable.Name = "t_rdo_Enable";
            this.t_rdo_Enable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Enable.TabIndex = 32;
            this.t_rdo_Enable.TabStop = true;
            this.t_rdo_Enable.Text = "Enable";
            this.t_rdo_Enable.UseVisualStyleBackColor = false;
            this.t_rdo_Enable.CheckedChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // uLabel8
            // 
            this.uLabel8.AutoSize = true;
            this.uLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uLabel8.Location = new System.Drawing.Point(10, 24);
            this.uLabel8.Name = "uLabel8";
            this.uLabel8.Size = new System.Drawing.Size(29, 12);
            this.uLabel8.TabIndex = 36;
            this.uLabel8.Text = "State";
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(211, 80);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(53, 12);
            this.uLabel5.TabIndex = 31;
            this.uLabel5.Text = "Department";
            // 
            // t_txt_UserPassword
            // 
            this.t_txt_UserPassword.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_txt_UserPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserPassword.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserPassword.GoToNextControlByEnter = true;
            this.t_txt_UserPassword.Location = new System.Drawing.Point(271, 48);
            this.t_txt_UserPassword.MustInput = true;
            this.t_txt_UserPassword.Name = "t_txt_UserPassword";
            this.t_txt_UserPassword.PasswordChar = '*';
            this.t_txt_UserPassword.Size = new System.Drawing.Size(151, 21);
            this.t_txt_UserPassword.TabIndex = 25;
            this.t_txt_UserPassword.TextChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(211, 52);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 27;
            this.uLabel3.Text = "Password";
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(45, 76);
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.Size = new System.Drawing.Size(151, 21);
            this.t_txt_UserName.TabIndex = 23;
            this.t_txt_UserName.TextChanged += new System.EventHandler(this.AfterCurrentUserChanged);
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(10, 80);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(29, 12);
            this.uLabel2.TabIndex = 24;
            this.uLabel2.Text = "Name";
            // 
            // t_grp_Info
            // 
            this.t_grp_Info.CaptionTextFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_Info.Controls.Add(this.t_cmt_Department);
            this.t_grp_Info.Controls.Add(this.t_rdo_Enable);
            this.t_grp_Info.Controls.Add(this.uLabel2);
            this.t_grp_Info.Controls.Add(this.t_cmb_DataAuthority);
            this.t_grp_Info.Controls.Add(this.t_txt_UserName);
            this.t_grp_Info.Controls.Add(this.t_bte_UserRoles);
            this.t_grp_Info.Controls.Add(this.uLabel3);
            this.t_grp_Info.Controls.Add(this.uLabel7);
            this.t_grp_Info.Controls.Add(this.t_txt_UserPassword);
            this.t_grp_Info.Controls.Add(this.t_txt_CloudAccount);
            this.t_grp_Info.Controls.Add(this.uLabel5);
            this.t_grp_Info.Controls.Add(this.uLabel6);
            this.t_grp_Info.Controls.Add(this.uLabel10);
            this.t_grp_Info.Controls.Add(this.uLabel8);
            this.t_grp_Info.Controls.Add(this.t_txt_Remark);
            this.t_grp_Info.Controls.Add(this.t_rdo_Disable);
            this.t_grp_Info.Controls.Add(this.uLabel9);
            this.t_grp_Info.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.TopLine;
            this.t_grp_Info.Location = new System.Drawing.Point(5, 324);
            this.t_grp_Info.Name = "t_grp_Info";
            this.t_grp_Info.Size = new System.Drawing.Size(648, 145);
            this.t_grp_Info.TabIndex = 39;
            this.t_grp_Info.TabStop = false;
            // 
            // t_cmt_Department
            // 
            this.t_cmt_Department.BackColor = System.Drawing.Color.FromArgb(205, 235, 205);
            this.t_cmt_Department.DisplayMember = null;
            this.t_cmt_Department.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmt_Department.DropMenuSetType = BRIRITOR.UStyle.Model.DropMenuSetTypes.Link;
            this.t_cmt_Department.ExContainerLocation = BRIRITOR.UStyle.Model.ExContainerLocations.Bottom;
            this.t_cmt_Department.ExtendContainer = null;
            this.t_cmt_Department.FormattingEnabled = true;
            this.t_cmt_Department.GoToNextControlByEnter = true;
            this.t_cmt_Department.Location = new System.Drawing.Point(271, 76);
            this.t_cmt_Department.MaxLength = 32767;
            this.t_cmt_Department.MustInput = true;
            this.t_cmt_Department.Name = "t_cmt_Department";
            this.t_cmt_Department.Size = new System.Drawing.Size(151, 20);
            this.t_cmt_Department.TabIndex = 26;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmt_Department.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = BRIRITOR.UStyle.Model.TextSearchModes.Include;
            this.t_cmt_Department.TextSearchFormat = textSearchFormat1;
            this.t_cmt_Department.ValueMember = null;
            this.t_cmt_Department.AfterSelectedRecord += new System.EventHandler(this.AfterCurrentUserChanged);
            this.t_cmt_Department.AfterLinkClick += new BRIRITOR.UStyle.AfterClickComboBoxSetEventHandler(this.t_cmt_Department_AfterLinkClick);
            // 
            // t_btn_Save
            // 
            this.t_btn_Save.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Save.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_Save.Location = new System.Drawing.Point(507, 477);
            this.t_btn_Save.Name = "t_btn_Save";
            this.t_btn_Save.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Save.TabIndex = 40;
            this.t_btn_Save.Text = "Save";
            this.t_btn_Save.UseVisualStyleBackColor = false;
            this.t_btn_Save.Click += new System.EventHandler(this.t_btn_Save_Click);
            // 
            // t_pp_Waiting
            // 
            this.t_pp_Waiting.BackColor = System.Drawing.Color.White;
            this.t_pp_Waiting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pp_Waiting.Description = "Please wait...";
            this.t_pp_Waiting.DescriptionFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Location = new System.Drawing.Point(179, 221);
            this.t_pp_Waiting.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pp_Waiting.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pp_Waiting.Name = "t_pp_Waiting";
            this.t_pp_Waiting.Size = new System.Drawing.Size(300, 75);
            this.t_pp_Waiting.TabIndex = 41;
            this.t_pp_Waiting.TitleFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Visible = false;
            // 
            // UecCloudUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_pp_Waiting);
            this.Controls.Add(this.t_btn_Save);
            this.Controls.Add(this.t_grp_Info);
            this.Controls.Add(this.t_btn_Delete);
            this.Controls.Add(this.t_btn_Add);
            this.Controls.Add(this.t_dge_UserList);
            this.Name = "UecCloudUser";
            this.Size = new System.Drawing.Size(658, 516);
            this.Load += new System.EventHandler(this.UecCloudUser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.t_dge_UserList)).EndInit();
            this.t_cms_Function.ResumeLayout(false);
            this.t_grp_Info.ResumeLayout(false);
            this.t_grp_Info.PerformLayout();
            this.ResumeLayout(false);
        }

        private BRIRITOR.UStyle.UDataGridViewExtend t_dge_UserList;
        private BRIRITOR.UStyle.UButton t_btn_Delete;
        private BRIRITOR.UStyle.UButton t_btn_Add;
        private System.Windows.Forms.ContextMenuStrip t_cms_Function;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Import;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Relieve;
        private System.Windows.Forms.ToolStripMenuItem t_tsm_Logout;
        private BRIRITOR.UStyle.UComboBox t_cmb_DataAuthority;
        private BRIRITOR.UStyle.UButtonEdit t_bte_UserRoles;
        private BRIRITOR.UStyle.ULabel uLabel7;
        private BRIRITOR.UStyle.UTextBox t_txt_CloudAccount;
        private BRIRITOR.UStyle.ULabel uLabel6;
        private BRIRITOR.UStyle.ULabel uLabel10;
        private BRIRITOR.UStyle.UTextBox t_txt_Remark;
        private BRIRITOR.UStyle.ULabel uLabel9;
        private BRIRITOR.UStyle.URadioButton t_rdo_Disable;
        private BRIRITOR.UStyle.URadioButton t_rdo_Enable;
        private BRIRITOR.UStyle.ULabel uLabel8;
        private BRIRITOR.UStyle.ULabel uLabel5;
        private BRIRITOR.UStyle.UTextBox t_txt_UserPassword;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.UTextBox t_txt_UserName;
        private BRIRITOR.UStyle.ULabel uLabel2;
        /// <summary>
        /// Holds every edit control. RefreshCurrentUser disables it when there is no current
        /// record.
        /// </summary>
        private BRIRITOR.UStyle.UGroupBox t_grp_Info;
        private BRIRITOR.UStyle.UButton t_btn_Save;
        /// <summary>
        /// Hidden by default and shown only while an account application is pending.
        /// </summary>
        private BRIRITOR.UStyle.UProgressPanel t_pp_Waiting;
        private BRIRITOR.UStyle.UComboBoxTree t_cmt_Department;

        #endregion
    }
}
