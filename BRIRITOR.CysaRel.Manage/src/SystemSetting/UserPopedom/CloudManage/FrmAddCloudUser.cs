/*
 * A WinForms dialog that creates or edits one local user bound to a cloud account. The caller must
 * call LoadUser before showing it; the Load handler fills the department grid and data-authority
 * list, then copies m_CurrentUser into the controls. Pressing Enter takes one of three paths. An
 * account in the error state is deleted after confirmation. A new record is sent as an
 * asynchronous account application whose callback saves on success. An existing record is saved at
 * once. Every path writes into the same m_CurrentUser instance, which the role dialog also edits
 * and callers read back through CurrentUser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model.Account;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage
{
    internal class FrmAddCloudUser : UBaseForm
    {
        /// <summary>
        /// 用户管理器
        /// </summary>
        private BUserManage m_UserManager;
        /// <summary>
        /// 当前操作的用户
        /// </summary>
        private MUserDefine m_CurrentUser;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmAddCloudUser()
        {
            InitializeComponent();
            // One manager per dialog, used for lookups, role names, update and delete.
            m_UserManager = new BUserManage();
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public MUserDefine CurrentUser
        {
            // Returns the same instance given to or built by LoadUser, so after DialogResult.OK it
            // holds the values written by SaveChanged.
            get { return m_CurrentUser; }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定组织机构信息
        /// </summary>
        private void BindDepartmentInfo()
        {
            // Shows the name and code columns and keeps the id hidden, so SelectedValue yields
            // DepartmentId while the box displays DepartmentName.
            DataGridViewStyleConfig tmpStyle = new DataGridViewStyleConfig();
            tmpStyle.Add("DepartmentName", Resources.H_253, 140);
            tmpStyle.Add("DepartmentCode", Resources.H_246, 200);
            tmpStyle.AddHide("DepartmentId");

            // Re-querying here lets the department link handler call this method again to pick up
            // departments added in that dialog.
            tmpStyle.BindSource = m_UserManager.GetDepartment();
            t_cmg_Department.ValueMember = "DepartmentId";
            t_cmg_Department.DisplayMember = "DepartmentName";
            t_cmg_Department.DropGridStyle = tmpStyle;          
        }

        /// <summary>
        /// 绑定数据权限
        /// </summary>
        private void BindDataAuthority()
        {
            // Each entry's Key must be a DataAuthoritys name: ShowUserInfo selects it with
            // DataAuthority.ToString() and SaveChanged parses it back with Enum.Parse.
            List<System.Collections.DictionaryEntry> dataSource = m_UserManager.GetDataPopedom();
            t_cmb_DataAuthority.DisplayMember = "Value";
            t_cmb_DataAuthority.ValueMember = "Key";
            t_cmb_DataAuthority.DataSource = dataSource;
        } 
        #endregion

        #region 操作数据
        /// <summary>
        /// 显示用户数据
        /// </summary>
        private void ShowUserInfo(MUserDefine myModel)
        {
            // Only new records unlock account, name and password and retitle the form. For
            // existing ones the account is editable only for imported users, and name and password
            // keep their designer read-only state.
            if (myModel.ModelInstance.State == RecordStates.New)
            {
                t_txt_CloudAccount.ReadOnly = false;
                t_txt_UserName.ReadOnly = false;
                t_txt_UserPassword.ReadOnly = false;
                this.Text = Resources.H_312;
            }
            else
            {
                t_txt_CloudAccount.ReadOnly = !myModel.IsImport;
            }

            t_txt_CloudAccount.Text = myModel.CloudAccount;
            t_txt_UserName.Text = myModel.UserName;

            // A null department clears the selection instead of looking up a null value.
            if (myModel.DepartmentId == null) t_cmg_Department.SelectedIndex = -1;
            else t_cmg_Department.SelectedValue = myModel.DepartmentId;

            t_txt_UserPassword.Text = myModel.UserPassword;
            t_cmb_DataAuthority.SelectedValue = myModel.DataAuthority.ToString();
            t_txt_Remark.Text = myModel.Remark;
            if (myModel.State == UserStates.Normal)
                t_rdo_Enable.Checked = true;
            else
                t_rdo_Disable.Checked = true;
            // Writes the default portrait into the model itself, not only into the view.
            if (myModel.HeadPortrait == null)
                myModel.HeadPortrait = StyleManage.GetImage("H_062");

            t_bte_UserRoles.Text = m_UserManager.GetRoleNames(myModel);

            // 异常账户处理
            if (myModel.State == UserStates.CloudAccountError)
            {
                // For an account in the error state, the form becomes view-only and the Enter
                // button is relabelled; t_btn_Enter_Click then deletes the user instead of saving.
                t_lbl_Warning.Visible = true;
                t_grp_UserInfo.ReadOnly = true;
                t_rdo_Enable.Enabled = false;
                t_rdo_Disable.Enabled = false;
                t_bte_UserRoles.Enabled = false;
                t_btn_Enter.Text = Resources.H_334;
            }
        }

        /// <summary>
        /// 保存用户变化
        /// </summary>
        private void SaveChanged()
        {
            // Without a loaded user there is nothing to write back.
            if (m_CurrentUser == null) return;

            // 刷新用户列表
            m_CurrentUser.UserAccount = t_txt_CloudAccount.Text;
            // Both the local account and the cloud account take the same text-box value.
            m_CurrentUser.CloudAccount = t_txt_CloudAccount.Text;
            m_CurrentUser.UserName = t_txt_UserName.Text;
            // With no department selected, DepartmentId keeps its old value while DepartmentName
            // still takes the combo text.
            if (t_cmg_Department.SelectedValue != null)
            {
                m_CurrentUser.DepartmentId = t_cmg_Department.SelectedValue.ToString();
            }
            m_CurrentUser.DepartmentName = t_cmg_Department.Text;
            m_CurrentUser.UserPassword = t_txt_UserPassword.Text;
            // Case-insensitive parse of the selected Key; it needs an item to be selected, since
            // SelectedValue is dereferenced.
            m_CurrentUser.DataAuthority = (DataAuthoritys)Enum.Parse(typeof(DataAuthoritys), t_cmb_DataAuthority.SelectedValue.ToString(), true);
            m_CurrentUser.Remark = t_txt_Remark.Text;
            // Any state other than Enabled is stored as Disable, so a CloudAccountError state is
            // replaced if this runs.
            m_CurrentUser.State = t_rdo_Enable.Checked ? UserStates.Normal : UserStates.Disable;
            m_CurrentUser.DataAuthorityName = t_cmb_DataAuthority.Text;
            // Stores the comma-joined text shown in the role box, not a rebuilt list.
            m_CurrentUser.RoleNameList = t_bte_UserRoles.Text;

            m_UserManager.UpdateUser(m_CurrentUser, null);
        }

        /// <summary>
        /// 创建个人账户
        /// </summary>
        private void CreatePersonAccount()
        {
            // Builds the application from the form fields; LocalUserId ties the cloud account to
            // this local user's UUID.
            MAccountApply tmpModel = new MAccountApply();
            tmpModel.AccountName = t_txt_CloudAccount.Text;
            tmpModel.AccountPassword = t_txt_UserPassword.Text;
            tmpModel.LocalUserId = m_CurrentUser.UserId;           
            tmpModel.Remark = t_txt_Remark.Text;
            tmpModel.SoftwareId = FrameRunConfig.SoftwareDefine.SoftwareId;
            tmpModel.UserName = t_txt_UserName.Text;
            // The waiting panel stays up until AfterAccountApply hides it.
            t_pp_Waiting.Visible = true;
            AccountFactory factory = new AccountFactory();
            factory.AccountApply(tmpModel, AfterAccountApply);
        }

        /// <summary>
        /// 账户创建之后
        /// </summary>
        /// <param name="model"></param>
        private void AfterAccountApply(MCommResponse model)
        {
            // Runs on the UI thread through Invoke, because it touches controls and closes the
            // form.
            AnonymityEventHandle afterHandle = delegate
            {
                t_pp_Waiting.Visible = false;
                if (model.IsException)
                    UMessageBox.Exception(model.ExceptionInfo);
                else
                {
                    // Only result code "001" leads to saving and closing; any other code shows
                    // ResultDesc and leaves the dialog open so the user can correct and retry.
                    if (model.ResultCode != "001") UMessageBox.Waring(model.ResultDesc, DialogSizes.Standard);
                    else
                    {
                        SaveChanged();
                        this.DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            };
            // When Created is false the response is dropped: nothing is shown or saved.
            if (this.Created) this.Invoke(afterHandle);
        }

        /// <summary>
        /// 删除异常账户
        /// </summary>
        private void DeleteExceptionUser()
        {
            if (m_CurrentUser == null) return;
            // Answering No leaves the form open; Abort tells the caller the record was removed
            // rather than saved.
            if (UMessageBox.Ask(Resources.H_335, DialogSizes.Standard) == DialogResult.No) return;

            m_UserManager.DeleteUser(m_CurrentUser);
            DialogResult = DialogResult.Abort;
            Close();
        } 

        #endregion

        #region 加载数据
        /// <summary>
        /// 加载用户数据
        /// </summary>
        public void LoadUser(MUserDefine model)
        {
            // A null model starts a new user: Normal account type, Personal data authority, Normal
            // state and a fresh UUID as UserId.
            if (model == null)
            {
                model = new MUserDefine(true);
                model.AccountType = AccountTypes.Normal;
                model.DataAuthority = DataAuthoritys.Personal;
                model.UserId = LocalCodeManage.CreateUUID();
                model.State = UserStates.Normal;
            }
            // Must run before the form loads, because FrmAddCloudUser_Load passes m_CurrentUser
            // straight to ShowUserInfo.
            m_CurrentUser = model;
        }
        #endregion

        #region 事件
        private void FrmAddCloudUser_Load(object sender, EventArgs e)
        {
            // Skips binding in the designer, where no manager data is available.
            if (DesignMode) return;
            try
            {
                BindDepartmentInfo();
                BindDataAuthority();
                ShowUserInfo(m_CurrentUser);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_cmg_Department_AfterLinkClick(object sender, SetClickTypes clickType)
        {
            try
            {
                Form tmpForm;
                // A registered factory delegate replaces the default FrmDepartment.
                if (FormManage.CreateDepartmentForm != null)
                    tmpForm = FormManage.CreateDepartmentForm.Invoke(null, null);
                else
                    tmpForm = new FrmDepartment();

                tmpForm.ShowDialog();

                // 刷新组织机构
                BindDepartmentInfo();

                // The list is refreshed before this check, so departments added in a cancelled
                // dialog still appear.
                if (tmpForm.DialogResult != DialogResult.OK) return;

                // The department dialog's Tag carries the id to select after OK.
                if (tmpForm.Tag != null)
                {
                    t_cmg_Department.SelectedValue = tmpForm.Tag.ToString();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }                    
        }

        /// <summary>
        /// 角色
        /// </summary>
        private void t_bte_UserRoles_EditButtonClick(object sender, EventArgs e)
        {
            try
            {
                FrmUserRoleSetting tmpForm = new FrmUserRoleSetting();
                // The role dialog gets this same instance; after OK the displayed names are
                // rebuilt from m_CurrentUser.RoleList.
                tmpForm.CurrentUser = m_CurrentUser;
                tmpForm.ShowDialog();

                if (tmpForm.DialogResult != DialogResult.OK) return;

                string userRoleName = string.Empty;
                if (m_CurrentUser.RoleList != null)
                {
                    foreach (MUserRole role in m_CurrentUser.RoleList)
                        userRoleName += role.RoleName + ",";

                    // Example: roles "Admin" and "Audit" give "Admin,Audit," and then
                    // "Admin,Audit"; a null RoleList leaves an empty string.
                    userRoleName = userRoleName.TrimEnd(',');
                }

                t_bte_UserRoles.Text = userRoleName;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }     
        }

        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // 异常账户，删除
                if (m_CurrentUser.State == UserStates.CloudAccountError)
                {
                    DeleteExceptionUser();
                    return;
                }

                // 验证数据不为空
                bool isEmpty = t_grp_UserInfo.IsEmptyValue(false);
                // Stops when a required field in the group is empty; account, name, password and
                // department are marked MustInput.
                if (isEmpty) return;

                // 新建账户
                if (m_CurrentUser.ModelInstance.State == RecordStates.New)
                {
                    // Returns at once; the save and close happen later in AfterAccountApply.
                    CreatePersonAccount();
                }
                else
                {
                    SaveChanged();
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc ends here too.
            Close();
        } 
        #endregion


        #region 窗体设计器生成代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes only the designer container; controls added to the form are released by
            // base.Dispose.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BRIRITOR.UStyle.ControlEx.TextDisplayFormat textDisplayFormat1 = new BRIRITOR.UStyle.ControlEx.TextDisplayFormat();
            BRIRITOR.UStyle.ControlEx.TextSearchFormat textSearchFormat1 = new BRIRITOR.UStyle.ControlEx.TextSearchFormat();
            BRIRITOR.UStyle.ControlEx.CustomSearch customSearch1 = new BRIRITOR.UStyle.ControlEx.CustomSearch();
            this.t_grp_UserInfo = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_pp_Waiting = new BRIRITOR.UStyle.UProgressPanel();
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
            this.t_cmg_Department = new BRIRITOR.UStyle.UComboBoxGrid(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserPassword = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_Cancel = new BRIRITOR.UStyle.UButton(this.components);
            this.t_btn_Enter = new BRIRITOR.UStyle.UButton(this.components);
            this.t_lbl_Warning = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_grp_UserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_grp_UserInfo
            // 
            this.t_grp_UserInfo.CaptionTextFont = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_UserInfo.Controls.Add(this.t_pp_Waiting);
            this.t_grp_UserInfo.Controls.Add(this.t_cmb_DataAuthority);
            this.t_grp_UserInfo.Controls.Add(this.t_bte_UserRoles);
            this.t_grp_UserInfo.Controls.Add(this.uLabel7);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_CloudAccount);
            this.t_grp_UserInfo.Controls.Add(this.uLabel6);
            this.t_grp_UserInfo.Controls.Add(this.uLabel10);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_Remark);
            this.t_grp_UserInfo.Controls.Add(this.uLabel9);
            this.t_grp_UserInfo.Controls.Add(this.t_rdo_Disable);
            this.t_grp_UserInfo.Controls.Add(this.t_rdo_Enable);
            this.t_grp_UserInfo.Controls.Add(this.uLabel8);
            this.t_grp_UserInfo.Controls.Add(this.t_cmg_Department);
            this.t_grp_UserInfo.Controls.Add(this.uLabel5);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserPassword);
            this.t_grp_UserInfo.Controls.Add(this.uLabel3);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserName);
            this.t_grp_UserInfo.Controls.Add(this.uLabel2);
            this.t_grp_UserInfo.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grp_UserInfo.Location = new System.Drawing.Point(9, 41);
            this.t_grp_UserInfo.Name = "t_grp_UserInfo";
            this.t_grp_UserInfo.Size = new System.Drawing.Size(519, 189);
            this.t_grp_UserInfo.TabIndex = 1;
            this.t_grp_UserInfo.TabStop = false;
            // 
            // t_pp_Waiting
            // 
            this.t_pp_Waiting.BackColor = System.Drawing.Color.White;
            this.t_pp_Waiting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pp_Waiting.Description = "账户正在处理，如果网络不通畅，这个过程可能要花费一些时间，请你耐心等候！";
            this.t_pp_Waiting.DescriptionFont = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Location = new System.Drawing.Point(117, 52);
            this.t_pp_Waiting.MaximumSize = new System.Drawing.Size(600, 86);
            this.t_pp_Waiting.MinimumSize = new System.Drawing.Size(260, 64);
            this.t_pp_Waiting.Name = "t_pp_Waiting";
            this.t_pp_Waiting.Size = new System.Drawing.Size(315, 79);
            this.t_pp_Waiting.TabIndex = 22;
            this.t_pp_Waiting.Title = "";
            this.t_pp_Waiting.TitleFont = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_pp_Waiting.Visible = false;
            // 
            // t_cmb_DataAuthority
            // 
            this.t_cmb_DataAuthority.BackColor = System.Drawing.Color.White;
            this.t_cmb_DataAuthority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_DataAuthority.DropMenuHeight = 106;
            this.t_cmb_DataAuthority.FormattingEnabled = true;
            this.t_cmb_DataAuthority.GoToNextControlByEnter = true;
            this.t_cmb_DataAuthority.IntegralHeight = false;
            this.t_cmb_DataAuthority.Location = new System.Drawing.Point(332, 81);
            this.t_cmb_DataAuthority.Name = "t_cmb_DataAuthority";
            this.t_cmb_DataAuthority.SelectedRecord = null;
            this.t_cmb_DataAuthority.Size = new System.Drawing.Size(164, 20);
            this.t_cmb_DataAuthority.TabIndex = 7;
            // 
            // t_bte_UserRoles
            // 
            this.t_bte_UserRoles.AutoHideButton = false;
            this.t_bte_UserRoles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_bte_UserRoles.ExtendControl = null;
            this.t_bte_UserRoles.ExtendSource = null;
            this.t_bte_UserRoles.FormattingEnabled = true;
            this.t_bte_UserRoles.GoToNextControlByEnter = true;
            this.t_bte_UserRoles.IsSyncReadOnly = true;
            this.t_bte_UserRoles.Location = new System.Drawing.Point(82, 106);
            this.t_bte_UserRoles.MaxLength = 32767;
            this.t_bte_UserRoles.Name = "t_bte_UserRoles";
            this.t_bte_UserRoles.ReadOnly = true;
            this.t_bte_UserRoles.ReadOnlyType = BRIRITOR.UStyle.Model.ReadOnlyTypes.ButtonExc;
            this.t_bte_UserRoles.Size = new System.Drawing.Size(414, 20);
            this.t_bte_UserRoles.TabIndex = 8;
            this.t_bte_UserRoles.TextDisplayFormat = null;
            this.t_bte_UserRoles.TextSearchFormat = null;
            this.t_bte_UserRoles.ValidateRecord = false;
            this.t_bte_UserRoles.EditButtonClick += new System.EventHandler(this.t_bte_UserRoles_EditButtonClick);
            // 
            // uLabel7
            // 
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(23, 110);
            this.uLabel7.Name = "uLabel7";
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 14;
            this.uLabel7.Text = "用户角色";
            // 
            // t_txt_CloudAccount
            // 
            this.t_txt_CloudAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_CloudAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CloudAccount.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.AutoTransform;
            this.t_txt_CloudAccount.GoToNextControlByEnter = true;
            this.t_txt_CloudAccount.Location = new System.Drawing.Point(82, 25);
            this.t_txt_CloudAccount.MustInput = true;
            this.t_txt_CloudAccount.Name = "t_txt_CloudAccount";
            this.t_txt_CloudAccount.ReadOnly = true;
            this.t_txt_CloudAccount.Size = new System.Drawing.Size(164, 21);
            this.t_txt_CloudAccount.TabIndex = 1;
            // 
            // uLabel6
            // 
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(273, 87);
            this.uLabel6.Name = "uLabel6";
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 12;
            this.uLabel6.Text = "数据权限";
            // 
            // uLabel10
            // 
            this.uLabel10.AutoSize = true;
            this.uLabel10.BackColor = System.Drawing.Color.Transparent;
            this.uLabel10.Location = new System.Drawing.Point(23, 29);
            this.uLabel10.Name = "uLabel10";
            this.uLabel10.Size = new System.Drawing.Size(53, 12);
            this.uLabel10.TabIndex = 21;
            this.uLabel10.Text = "用户Account";
            // 
            // t_txt_Remark
            // 
            this.t_txt_Remark.BackColor = System.Drawing.Color.White;
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.AutoTransform;
            this.t_txt_Remark.GoToNextControlByEnter = true;
            this.t_txt_Remark.Location = new System.Drawing.Point(82, 132);
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.Name = "t_txt_Remark";
            this.t_txt_Remark.Size = new System.Drawing.Size(414, 50);
            this.t_txt_Remark.TabIndex = 9;
            // 
            // uLabel9
            // 
            this.uLabel9.AutoSize = true;
            this.uLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uLabel9.Location = new System.Drawing.Point(47, 132);
            this.uLabel9.Name = "uLabel9";
            this.uLabel9.Size = new System.Drawing.Size(29, 12);
            this.uLabel9.TabIndex = 19;
            this.uLabel9.Text = "备注";
            // 
            // t_rdo_Disable
            // 
            this.t_rdo_Disable.AutoSize = true;
            this.t_rdo_Disable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Disable.Location = new System.Drawing.Point(385, 27);
            this.t_rdo_Disable.Name = "t_rdo_Disable";
            this.t_rdo_Disable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Disable.TabIndex = 13;
            this.t_rdo_Disable.TabStop = true;
            this.t_rdo_Disable.Text = "停用";
            this.t_rdo_Disable.UseVisualStyleBackColor = false;
            // 
            // t_rdo_Enable
            // 
            this.t_rdo_Enable.AutoSize = true;
            this.t_rdo_Enable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Enable.Checked = true;
            this.t_rdo_Enable.Location = new System.Drawing.Point(332, 27);
            this.t_rdo_Enable.Name = "t_rdo_Enable";
            this.t_rdo_Enable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Enable.TabIndex = 12;
            this.t_rdo_Enable.TabStop = true;
            this.t_rdo_Enable.Text = "启用";
            this.t_rdo_Enable.UseVisualStyleBackColor = false;
            // 
            // uLabel8
            // 
            this.uLabel8.AutoSize = true;
            this.uLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uLabel8.Location = new System.Drawing.Point(271, 29);
            this.uLabel8.Name = "uLabel8";
            this.uLabel8.Size = new System.Drawing.Size(53, 12);
            this.uLabel8.TabIndex = 16;
            this.uLabel8.Text = "用户状态";
            // 
            // t_cmg_Department
            // 
            this.t_cmg_Department.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_cmg_Department.DisplayMember = null;
            this.t_cmg_Department.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmg_Department.DropGridStyle = null;
            this.t_cmg_Department.DropMenuSetType = BRIRITOR.UStyle.Model.DropMenuSetTypes.Link;
            this.t_cmg_Department.ExContainerLocation = BRIRITOR.UStyle.Model.ExContainerLocations.Top;
            this.t_cmg_Department.ExtendContainer = null;
            this.t_cmg_Department.FormattingEnabled = true;
            this.t_cmg_Department.GoToNextControlByEnter = true;
            this.t_cmg_Department.Location = new System.Drawing.Point(82, 79);
            this.t_cmg_Department.MaxLength = 32767;
            this.t_cmg_Department.MustInput = true;
            this.t_cmg_Department.Name = "t_cmg_Department";
            this.t_cmg_Department.Size = new System.Drawing.Size(164, 20);
            this.t_cmg_Department.TabIndex = 4;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmg_Department.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = BRIRITOR.UStyle.Model.TextSearchModes.LeftInclude;
            this.t_cmg_Department.TextSearchFormat = textSearchFormat1;
            this.t_cmg_Department.ValueMember = null;
            this.t_cmg_Department.AfterLinkClick += new BRIRITOR.UStyle.AfterClickComboBoxSetEventHandler(this.t_cmg_Department_AfterLinkClick);
            // 
            // uLabel5
            // 
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(23, 85);
            this.uLabel5.Name = "uLabel5";
            this.uLabel5.Size = new System.Drawing.Size(53, 12);
            this.uLabel5.TabIndex = 10;
            this.uLabel5.Text = "所属部门";
            // 
            // t_txt_UserPassword
            // 
            this.t_txt_UserPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_UserPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserPassword.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.AutoTransform;
            this.t_txt_UserPassword.GoToNextControlByEnter = true;
            this.t_txt_UserPassword.Location = new System.Drawing.Point(332, 54);
            this.t_txt_UserPassword.MustInput = true;
            this.t_txt_UserPassword.Name = "t_txt_UserPassword";
            this.t_txt_UserPassword.PasswordChar = '*';
            this.t_txt_UserPassword.ReadOnly = true;
            this.t_txt_UserPassword.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserPassword.TabIndex = 3;
            // 
            // uLabel3
            // 
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(273, 58);
            this.uLabel3.Name = "uLabel3";
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 6;
            this.uLabel3.Text = "用户密码";
            // 
            // t_txt_UserName
            // 
            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.AutoTransform;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(82, 52);
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = "t_txt_UserName";
            this.t_txt_UserName.ReadOnly = true;
            this.t_txt_UserName.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserName.TabIndex = 2;
            // 
            // uLabel2
            // 
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(23, 55);
            this.uLabel2.Name = "uLabel2";
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 3;
            this.uLabel2.Text = "用户姓名";
            // 
            // t_btn_Cancel
            // 
            this.t_btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.t_btn_Cancel.Location = new System.Drawing.Point(457, 236);
            this.t_btn_Cancel.Name = "t_btn_Cancel";
            this.t_btn_Cancel.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Cancel.TabIndex = 21;
            this.t_btn_Cancel.Text = "取消";
            this.t_btn_Cancel.UseVisualStyleBackColor = false;
            this.t_btn_Cancel.Click += new System.EventHandler(this.t_btn_Cancel_Click);
            // 
            // t_btn_Enter
            // 
            this.t_btn_Enter.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_Enter.Location = new System.Drawing.Point(386, 236);
            this.t_btn_Enter.Name = "t_btn_Enter";
            this.t_btn_Enter.Size = new System.Drawing.Size(65, 23);
            this.t_btn_Enter.TabIndex = 20;
            this.t_btn_Enter.Text = "确定";
            this.t_btn_Enter.UseVisualStyleBackColor = false;
            this.t_btn_Enter.Click += new System.EventHandler(this.t_btn_Enter_Click);
            // 
            // t_lbl_Warning
            // 
            this.t_lbl_Warning.AutoSize = true;
            this.t_lbl_Warning.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Warning.ForeColor = System.Drawing.Color.Red;
            this.t_lbl_Warning.Location = new System.Drawing.Point(32, 247);
            this.t_lbl_Warning.Name = "t_lbl_Warning";
            this.t_lbl_Warning.Size = new System.Drawing.Size(245, 12);
            this.t_lbl_Warning.TabIndex = 22;
            this.t_lbl_Warning.Text = "此账户异常已停用，请确认是否真的要删除该账户？";
            this.t_lbl_Warning.Visible = false;
            // 
            // FrmAddCloudUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.t_btn_Cancel;
            this.ClientSize = new System.Drawing.Size(537, 274);
            this.Controls.Add(this.t_lbl_Warning);
            this.Controls.Add(this.t_btn_Cancel);
            this.Controls.Add(this.t_btn_Enter);
            this.Controls.Add(this.t_grp_UserInfo);
            this.Name = "FrmAddCloudUser";
            this.Text = "用户";
            this.Load += new System.EventHandler(this.FrmAddCloudUser_Load);
            this.t_grp_UserInfo.ResumeLayout(false);
            this.t_grp_UserInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private UGroupBox t_grp_UserInfo;
        private UComboBox t_cmb_DataAuthority;
        private UTextBox t_txt_CloudAccount;
        private ULabel uLabel10;
        private UTextBox t_txt_Remark;
        private ULabel uLabel9;
        private URadioButton t_rdo_Disable;
        private URadioButton t_rdo_Enable;
        private ULabel uLabel8;
        private UButtonEdit t_bte_UserRoles;
        private ULabel uLabel7;
        private ULabel uLabel6;
        private UComboBoxGrid t_cmg_Department;
        private ULabel uLabel5;
        private UTextBox t_txt_UserPassword;
        private ULabel uLabel3;
        private UTextBox t_txt_UserName;
        private ULabel uLabel2;
        private UButton t_btn_Cancel;
        private UButton t_btn_Enter;
        /// <summary>
        /// 登录账户等待处理组件
        /// </summary>
        private UProgressPanel t_pp_Waiting;		
        /// <summary>
        /// Red notice shown only for accounts in the CloudAccountError state, next to the
        /// relabelled Enter button.
        /// </summary>
        private ULabel t_lbl_Warning;

        #endregion       
    }
}
