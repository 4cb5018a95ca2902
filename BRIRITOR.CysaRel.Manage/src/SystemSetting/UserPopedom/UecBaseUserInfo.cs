/*
 * A WinForms user control that shows one user record in editable fields and writes the edits back
 * into the same model object. SetUserInfo binds a model to the controls, or clears and disables
 * them when the model is null. SaveChanged copies the control values back into that model. Dialogs
 * for the head portrait, the roles and the departments refresh only the fields they affect. On
 * Load the department grid and the data-authority list are bound through BUserManage; SetUserInfo
 * selects values from these lists and SaveChanged reads them back.
 */
using BRIRITOR.CysaRel.AuthInfo;
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.UStyle.ControlEx;


namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 用户基本信息
    /// </summary>
    internal class UecBaseUserInfo : UUserControl
    {
        /// <summary>
        /// 当前用户
        /// </summary>
        MUserDefine m_CurrentUser;
        /// <summary>
        /// 用户管理类
        /// </summary>
        BUserManage m_UserManager;
        /// <summary>
        /// 实例化
        /// </summary>
        /// <LastUpdateTime>2015-11-09</LastUpdateTime>
        public UecBaseUserInfo()
        {
            // InitializeComponent creates the controls and attaches the Load, Click,
            // EditButtonClick and AfterLinkClick handlers; m_UserManager is created afterwards and
            // is used by the binding helpers and by SetUserInfo.
            InitializeComponent();
            m_UserManager = new BUserManage();
        }

        /// <summary>
        /// 控件加载完成
        /// </summary>
        /// <LastUpdateTime>2016-06-06</LastUpdateTime>
        private void BaseUserInfo_Load(object sender, EventArgs e)
        {
            // In the designer no binding is done, so BUserManage is never called there.
            if (DesignMode)
                return;
            // A failure in either binding step is shown through UMessageBox instead of escaping
            // the Load event; if department binding throws, data authority is not bound.
            try
            {
                //绑定部门
                BindDepartmentInfo();
                //绑定数据权限
                BindDataAuthority();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);

            }
        }

        /// <summary>
        /// 编辑头像
        /// </summary>
        /// <LastUpdateTime>2016-08-18</LastUpdateTime>
        private void t_btn_EditHead_Click(object sender, EventArgs e)
        {
            try
            {
                // When no user is shown there is nothing to edit.
                if (m_CurrentUser == null)
                    return;
                var frm = new FrmHeadPortrait();
                frm.LoadUser(m_CurrentUser);
                frm.ShowDialog();
                // The picture box is refreshed only when the dialog returns OK; cancelling leaves
                // the current image.
                if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                    return;
                RefreshHeadPortraits(m_CurrentUser);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 设置角色
        /// </summary>
        /// <LastUpdateTime>2015-11-13</LastUpdateTime>
        private void t_txt_UserRoles_EditButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives the same m_CurrentUser object, so after OK the role text is
                // rebuilt from that object's RoleList.
                var frm = new FrmUserRoleSetting();
                frm.CurrentUser = m_CurrentUser;
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.OK)
                    return;
                string sText = string.Empty;
                if (m_CurrentUser.RoleList != null)
                {
                    //存在时为控件赋值
                    foreach (MUserRole roleModel in m_CurrentUser.RoleList)
                    {
                        // For roles named A and B this builds "A,B," and TrimEnd then gives "A,B";
                        // a null RoleList leaves the text empty.
                        sText += roleModel.RoleName + ",";
                    }
                    sText = sText.TrimEnd(',');
                }
                t_bte_UserRoles.Text = sText;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 部门录入
        /// </summary>
        /// <LastUpdateTime>2015-11-06</LastUpdateTime>
        private void t_cmg_Department_AfterLinkClick(object sender, SetClickTypes clickType)
        {
            try
            {
                Form formShow;
                // A factory set on FormManage supplies the department form when present; otherwise
                // a plain FrmDepartment is used.
                if (FormManage.CreateDepartmentForm != null)
                    formShow = FormManage.CreateDepartmentForm(null, null);
                else
                    formShow = new FrmDepartment();
                // The department list is rebound whatever the dialog result, so entries changed
                // before a cancel still show. A selection is made only on OK with a Tag, whose
                // string is matched against the combo's ValueMember.
                formShow.ShowDialog();
                //刷新
                BindDepartmentInfo();
                //选择
                if (formShow.DialogResult != DialogResult.OK)
                    return;
                if (formShow.Tag != null)
                {
                    this.t_cmg_Department.SelectedValue = formShow.Tag.ToString();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }


        /// <summary>
        /// 保存改变
        /// </summary>
        /// <LastUpdateTime>2015-11-06</LastUpdateTime>
        public void SaveChanged()
        {
            // Each control value is written back into the bound model; with no user this does
            // nothing.
            if (m_CurrentUser == null)
                return;
            m_CurrentUser.UserAccount = t_txt_UserAccount.Text;
            m_CurrentUser.CloudAccount = t_txt_CloudAccount.Text;
            m_CurrentUser.UserName = t_txt_UserName.Text;
            // With no selection the previous DepartmentId is kept, but DepartmentName always takes
            // the combo text.
            if (t_cmg_Department.SelectedValue != null)
            {
                m_CurrentUser.DepartmentId = t_cmg_Department.SelectedValue.ToString();
            }
            m_CurrentUser.DepartmentName = this.t_cmg_Department.Text;
            m_CurrentUser.UserPassword = t_txt_UserPassword.Text;
            // The reverse of SetUserInfo, which selects by DataAuthority.ToString(); the selected
            // value string is parsed back case-insensitively into the enum.
            m_CurrentUser.DataAuthority = (DataAuthoritys)Enum.Parse
                (typeof(DataAuthoritys),
                t_cmb_DataAuthority.SelectedValue.ToString(), true);
            m_CurrentUser.Remark = t_txt_Remark.Text;
            // Any state other than the Enable radio being checked is stored as Disable.
            m_CurrentUser.State = t_rdo_Enable.Checked ? UserStates.Normal : UserStates.Disable;
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        public void SetUserInfo(MUserDefine myModel)
        {
            // The model is stored even when null, so later handlers and SaveChanged see that no
            // user is shown.
            m_CurrentUser = myModel;

            if (myModel == null)
            {
                t_grp_UserInfo.Enabled = false;
                t_txt_UserAccount.Text = string.Empty;
                t_txt_CloudAccount.Text = string.Empty;
                t_txt_UserName.Text = string.Empty;
                t_cmg_Department.SelectedIndex = -1;
                t_txt_UserPassword.Text = string.Empty;
                t_cmb_DataAuthority.SelectedIndex = -1;
                t_txt_Remark.Text = string.Empty;
                t_bte_UserRoles.Text = string.Empty;
                t_pb_HeadPortraits.Image = null;
            }
            else
            {
                // A new record keeps its account editable; an existing record's account is
                // editable only when IsImport is true.
                t_grp_UserInfo.Enabled = true;
                /* 用户账户输入框是否只读 */
                if (myModel.ModelInstance.State == BRIRITOR.Common.DBUtility.RJEntity.RecordStates.New)
                    this.t_txt_UserAccount.ReadOnly = false;
                else
                    this.t_txt_UserAccount.ReadOnly = !myModel.IsImport;

                t_txt_UserAccount.Text = myModel.UserAccount;
                t_txt_CloudAccount.Text = myModel.CloudAccount;
                t_txt_UserName.Text = myModel.UserName;
                // A null DepartmentId clears the selection instead of looking up a value.
                if (myModel.DepartmentId == null)
                    t_cmg_Department.SelectedIndex = -1;
                else
                    t_cmg_Department.SelectedValue = myModel.DepartmentId;
                t_txt_UserPassword.Text = myModel.UserPassword;
                t_cmb_DataAuthority.SelectedValue = myModel.DataAuthority.ToString();
                t_txt_Remark.Text = myModel.Remark;
                // Any state other than Normal checks the Disable radio.
                if (myModel.State == UserStates.Normal)
                    t_rdo_Enable.Checked = true;
                else
                    t_rdo_Disable.Checked = true;
                // A missing portrait is replaced by the default image, and that image is also
                // stored back on the model.
                if (myModel.HeadPortrait == null)
                    myModel.HeadPortrait = StyleManage.GetImage(StringTable.Get(2122));
                t_pb_HeadPortraits.Image = myModel.HeadPortrait;
                // Here the role text comes from GetRoleNames, while the role dialog handler builds
                // it from RoleList.
                t_bte_UserRoles.Text = m_UserManager.GetRoleNames(myModel);
            }

        }

        /// <summary>
        /// 设置头像显示
        /// </summary>
        /// <LastUpdateTime>2016-08-18</LastUpdateTime>
        private void RefreshHeadPortraits(MUserDefine model)
        {
            // With a cloud account the image is read from the local config entry keyed by the
            // current login id from ManageConfig, not by the model. Without a cloud account the
            // model's own HeadPortrait is shown.
            if (!string.IsNullOrEmpty(model.CloudAccount))
            {
                string m = ManageConfig.GetUserLoginId();
                var mode = DataAccess.LocalConfigHelper.GetModel<MUserHeadPortrait>(m);
                // No stored entry, or an entry with no image, falls back to the default image also
                // used in SetUserInfo.
                if (mode == null || mode.HeadPortrait==null)
                    t_pb_HeadPortraits.Image = StyleManage.GetImage(StringTable.Get(2122));
                else
                    t_pb_HeadPortraits.Image = mode.HeadPortrait;
            }
            else
            {
                t_pb_HeadPortraits.Image = model.HeadPortrait;
            }
        }

        /// <summary>
        /// 绑定部门信息
        /// </summary>
        /// <LastUpdateTime>2015-11-06</LastUpdateTime>
        private void BindDepartmentInfo()
        {
            
            // Two visible columns, 140 and 200 wide, and one hidden column. The first visible
            // column supplies the display text and the hidden column supplies the value used by
            // SelectedValue.
            var style = new DataGridViewStyleConfig();
            style.Add(StringTable.Get(11484), Resources.H_253, 140);
            style.Add(StringTable.Get(10790), Resources.H_246, 200);
            style.AddHide(StringTable.Get(11670)); 


            // The department list is set on the style, and the style is assigned to the combo
            // last, after both members are named.
            style.BindSource = m_UserManager.GetDepartment();
            this.t_cmg_Department.ValueMember = StringTable.Get(11670);
            this.t_cmg_Department.DisplayMember = StringTable.Get(11484);
            this.t_cmg_Department.DropGridStyle = style;
        }

        /// <summary>
        /// 绑定数据权限
        /// </summary>
        /// <LastUpdateTime>2015-11-06</LastUpdateTime>
        private void BindDataAuthority()
        {
            // DisplayMember and ValueMember are set before DataSource, so the list binds with the
            // right members from the start.
            var popedomList = m_UserManager.GetDataPopedom();
            t_cmb_DataAuthority.DisplayMember = StringTable.Get(11698);
            t_cmb_DataAuthority.ValueMember = StringTable.Get(11712);
            t_cmb_DataAuthority.DataSource = popedomList;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container holds the components created in InitializeComponent and is disposed
            // only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            this.t_cmb_DataAuthority = new BRIRITOR.UStyle.UComboBox(this.components);
            this.t_txt_CloudAccount = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel10 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_Remark = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel9 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_rdo_Disable = new BRIRITOR.UStyle.URadioButton(this.components);
            this.t_rdo_Enable = new BRIRITOR.UStyle.URadioButton(this.components);
            this.uLabel8 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_bte_UserRoles = new BRIRITOR.UStyle.UButtonEdit(this.components);
            this.uLabel7 = new BRIRITOR.UStyle.ULabel(this.components);
            this.uLabel6 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_cmg_Department = new BRIRITOR.UStyle.UComboBoxGrid(this.components);
            this.uLabel5 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserPassword = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel3 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_btn_EditHead = new BRIRITOR.UStyle.UButton(this.components);
            this.t_txt_UserName = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel2 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_txt_UserAccount = new BRIRITOR.UStyle.UTextBox(this.components);
            this.uLabel1 = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_pb_HeadPortraits = new System.Windows.Forms.PictureBox();
            this.t_grp_UserInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_HeadPortraits)).BeginInit();
            this.SuspendLayout();

            this.t_grp_UserInfo.CaptionTextFont = new System.Drawing.Font(StringTable.Get(556), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_grp_UserInfo.Controls.Add(this.t_cmb_DataAuthority);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_CloudAccount);
            this.t_grp_UserInfo.Controls.Add(this.uLabel10);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_Remark);
            this.t_grp_UserInfo.Controls.Add(this.uLabel9);
            this.t_grp_UserInfo.Controls.Add(this.t_rdo_Disable);
            this.t_grp_UserInfo.Controls.Add(this.t_rdo_Enable);
            this.t_grp_UserInfo.Controls.Add(this.uLabel8);
            this.t_grp_UserInfo.Controls.Add(this.t_bte_UserRoles);
            this.t_grp_UserInfo.Controls.Add(this.uLabel7);
            this.t_grp_UserInfo.Controls.Add(this.uLabel6);
            this.t_grp_UserInfo.Controls.Add(this.t_cmg_Department);
            this.t_grp_UserInfo.Controls.Add(this.uLabel5);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserPassword);
            this.t_grp_UserInfo.Controls.Add(this.uLabel3);
            this.t_grp_UserInfo.Controls.Add(this.t_btn_EditHead);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserName);
            this.t_grp_UserInfo.Controls.Add(this.uLabel2);
            this.t_grp_UserInfo.Controls.Add(this.t_txt_UserAccount);
            this.t_grp_UserInfo.Controls.Add(this.uLabel1);
            this.t_grp_UserInfo.Controls.Add(this.t_pb_HeadPortraits);
            this.t_grp_UserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_grp_UserInfo.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_grp_UserInfo.Location = new System.Drawing.Point(0, 0);
            this.t_grp_UserInfo.Name = StringTable.Get(11722);
            this.t_grp_UserInfo.Size = new System.Drawing.Size(639, 207);
            this.t_grp_UserInfo.TabIndex = 18;
            this.t_grp_UserInfo.TabStop = false;
            this.t_grp_UserInfo.Text = StringTable.Get(11532);
    
            this.t_cmb_DataAuthority.BackColor = System.Drawing.Color.White;
            this.t_cmb_DataAuthority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.t_cmb_DataAuthority.DropMenuHeight = 106;
            this.t_cmb_DataAuthority.FormattingEnabled = true;
            this.t_cmb_DataAuthority.GoToNextControlByEnter = true;
            this.t_cmb_DataAuthority.IntegralHeight = false;
            this.t_cmb_DataAuthority.Location = new System.Drawing.Point(82, 115);
            this.t_cmb_DataAuthority.Name = StringTable.Get(11754);
            this.t_cmb_DataAuthority.SelectedRecord = null;
            this.t_cmb_DataAuthority.Size = new System.Drawing.Size(164, 20);
            this.t_cmb_DataAuthority.TabIndex = 7;
            
            this.t_txt_CloudAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_CloudAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CloudAccount.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_CloudAccount.GoToNextControlByEnter = true;
            this.t_txt_CloudAccount.Location = new System.Drawing.Point(332, 25);
            this.t_txt_CloudAccount.Name = StringTable.Get(11796);
            this.t_txt_CloudAccount.ReadOnly = true;
            this.t_txt_CloudAccount.Size = new System.Drawing.Size(164, 21);
            this.t_txt_CloudAccount.TabIndex = 1;
            this.uLabel10.AutoSize = true;
            this.uLabel10.BackColor = System.Drawing.Color.Transparent;
            this.uLabel10.Location = new System.Drawing.Point(273, 29);
            this.uLabel10.Name = StringTable.Get(11836);
            this.uLabel10.Size = new System.Drawing.Size(53, 12);
            this.uLabel10.TabIndex = 21;
            this.uLabel10.Text = StringTable.Get(11856);
          
            this.t_txt_Remark.BackColor = System.Drawing.Color.White;
            this.t_txt_Remark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_Remark.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_Remark.GoToNextControlByEnter = true;
            this.t_txt_Remark.Location = new System.Drawing.Point(82, 149);
            this.t_txt_Remark.Multiline = true;
            this.t_txt_Remark.Name = StringTable.Get(9742);
            this.t_txt_Remark.Size = new System.Drawing.Size(414, 50);
            this.t_txt_Remark.TabIndex = 8;
            this.uLabel9.AutoSize = true;
            this.uLabel9.BackColor = System.Drawing.Color.Transparent;
            this.uLabel9.Location = new System.Drawing.Point(23, 149);
            this.uLabel9.Name = StringTable.Get(11868);
            this.uLabel9.Size = new System.Drawing.Size(53, 12);
            this.uLabel9.TabIndex = 19;
            this.uLabel9.Text = StringTable.Get(11886);
            
            this.t_rdo_Disable.AutoSize = true;
            this.t_rdo_Disable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Disable.Location = new System.Drawing.Point(387, 117);
            this.t_rdo_Disable.Name = StringTable.Get(11898);
            this.t_rdo_Disable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Disable.TabIndex = 13;
            this.t_rdo_Disable.TabStop = true;
            this.t_rdo_Disable.Text = StringTable.Get(11928);
            this.t_rdo_Disable.UseVisualStyleBackColor = false;
            
            this.t_rdo_Enable.AutoSize = true;
            this.t_rdo_Enable.BackColor = System.Drawing.Color.Transparent;
            this.t_rdo_Enable.Checked = true;
            this.t_rdo_Enable.Location = new System.Drawing.Point(334, 117);
            this.t_rdo_Enable.Name = StringTable.Get(11936);
            this.t_rdo_Enable.Size = new System.Drawing.Size(47, 16);
            this.t_rdo_Enable.TabIndex = 12;
            this.t_rdo_Enable.TabStop = true;
            this.t_rdo_Enable.Text = StringTable.Get(11964);
            this.t_rdo_Enable.UseVisualStyleBackColor = false;
           
            this.uLabel8.AutoSize = true;
            this.uLabel8.BackColor = System.Drawing.Color.Transparent;
            this.uLabel8.Location = new System.Drawing.Point(273, 119);
            this.uLabel8.Name = StringTable.Get(11972);
            this.uLabel8.Size = new System.Drawing.Size(53, 12);
            this.uLabel8.TabIndex = 16;
            this.uLabel8.Text = StringTable.Get(11990);
            
            this.t_bte_UserRoles.AutoHideButton = false;
            this.t_bte_UserRoles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_bte_UserRoles.ExtendControl = null;
            this.t_bte_UserRoles.ExtendSource = null;
            this.t_bte_UserRoles.FormattingEnabled = true;
            this.t_bte_UserRoles.GoToNextControlByEnter = true;
            this.t_bte_UserRoles.IsSyncReadOnly = true;
            this.t_bte_UserRoles.Location = new System.Drawing.Point(332, 85);
            this.t_bte_UserRoles.MaxLength = 32767;
            this.t_bte_UserRoles.Name = StringTable.Get(12002);
            this.t_bte_UserRoles.ReadOnly = true;
            this.t_bte_UserRoles.ReadOnlyType = BRIRITOR.UStyle.Model.ReadOnlyTypes.Standard;
            this.t_bte_UserRoles.Size = new System.Drawing.Size(164, 20);
            this.t_bte_UserRoles.TabIndex = 6;
            this.t_bte_UserRoles.TextDisplayFormat = null;
            this.t_bte_UserRoles.TextSearchFormat = null;
            this.t_bte_UserRoles.ValidateRecord = false;
            this.t_bte_UserRoles.EditButtonClick += new System.EventHandler(this.t_txt_UserRoles_EditButtonClick);
            
            this.uLabel7.AutoSize = true;
            this.uLabel7.BackColor = System.Drawing.Color.Transparent;
            this.uLabel7.Location = new System.Drawing.Point(273, 89);
            this.uLabel7.Name = StringTable.Get(12036);
            this.uLabel7.Size = new System.Drawing.Size(53, 12);
            this.uLabel7.TabIndex = 14;
            this.uLabel7.Text = StringTable.Get(12054);
            
            this.uLabel6.AutoSize = true;
            this.uLabel6.BackColor = System.Drawing.Color.Transparent;
            this.uLabel6.Location = new System.Drawing.Point(23, 119);
            this.uLabel6.Name = StringTable.Get(12066);
            this.uLabel6.Size = new System.Drawing.Size(53, 12);
            this.uLabel6.TabIndex = 12;
            this.uLabel6.Text = StringTable.Get(12084);
            
            this.t_cmg_Department.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_cmg_Department.DisplayMember = null;
            this.t_cmg_Department.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.t_cmg_Department.DropGridStyle = null;
            this.t_cmg_Department.DropMenuSetType = BRIRITOR.UStyle.Model.DropMenuSetTypes.Link;
            this.t_cmg_Department.ExContainerLocation = BRIRITOR.UStyle.Model.ExContainerLocations.Bottom;
            this.t_cmg_Department.ExtendContainer = null;
            this.t_cmg_Department.FormattingEnabled = true;
            this.t_cmg_Department.GoToNextControlByEnter = true;
            this.t_cmg_Department.Location = new System.Drawing.Point(332, 55);
            this.t_cmg_Department.MaxLength = 32767;
            this.t_cmg_Department.MustInput = true;
            this.t_cmg_Department.Name = StringTable.Get(12096);
            this.t_cmg_Department.Size = new System.Drawing.Size(164, 20);
            this.t_cmg_Department.TabIndex = 3;
            textDisplayFormat1.EndChar = ' ';
            textDisplayFormat1.FormatString = null;
            textDisplayFormat1.StartChar = ' ';
            this.t_cmg_Department.TextDisplayFormat = textDisplayFormat1;
            customSearch1.IncludeSearchFields = null;
            customSearch1.LeftIncludeSearchFields = null;
            textSearchFormat1.CustomSearchMode = customSearch1;
            textSearchFormat1.SearchFields = null;
            textSearchFormat1.TextSearchMode = BRIRITOR.UStyle.Model.TextSearchModes.Custom;
            this.t_cmg_Department.TextSearchFormat = textSearchFormat1;
            this.t_cmg_Department.ValueMember = null;
            this.t_cmg_Department.AfterLinkClick += new BRIRITOR.UStyle.AfterClickComboBoxSetEventHandler(this.t_cmg_Department_AfterLinkClick);
            this.uLabel5.AutoSize = true;
            this.uLabel5.BackColor = System.Drawing.Color.Transparent;
            this.uLabel5.Location = new System.Drawing.Point(273, 59);
            this.uLabel5.Name = StringTable.Get(12132);
            this.uLabel5.Size = new System.Drawing.Size(53, 12);
            this.uLabel5.TabIndex = 10;
            this.uLabel5.Text = StringTable.Get(11580);
            
            this.t_txt_UserPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_UserPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserPassword.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserPassword.GoToNextControlByEnter = true;
            this.t_txt_UserPassword.Location = new System.Drawing.Point(82, 85);
            this.t_txt_UserPassword.MustInput = true;
            this.t_txt_UserPassword.Name = StringTable.Get(12150);
            this.t_txt_UserPassword.PasswordChar = '*';
            this.t_txt_UserPassword.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserPassword.TabIndex = 4;
            this.uLabel3.AutoSize = true;
            this.uLabel3.BackColor = System.Drawing.Color.Transparent;
            this.uLabel3.Location = new System.Drawing.Point(23, 89);
            this.uLabel3.Name = StringTable.Get(9122);
            this.uLabel3.Size = new System.Drawing.Size(53, 12);
            this.uLabel3.TabIndex = 6;
            this.uLabel3.Text = StringTable.Get(12190);
     
            this.t_btn_EditHead.BackColor = System.Drawing.Color.Transparent;
            this.t_btn_EditHead.ImageOffset = new System.Drawing.Point(0, 0);
            this.t_btn_EditHead.Location = new System.Drawing.Point(536, 129);
            this.t_btn_EditHead.Name = StringTable.Get(12202);
            this.t_btn_EditHead.Size = new System.Drawing.Size(65, 23);
            this.t_btn_EditHead.TabIndex = 11;
            this.t_btn_EditHead.Text = StringTable.Get(12234);
            this.t_btn_EditHead.UseVisualStyleBackColor = false;
            this.t_btn_EditHead.Click += new System.EventHandler(this.t_btn_EditHead_Click);

            this.t_txt_UserName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(235)))), ((int)(((byte)(205)))));
            this.t_txt_UserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserName.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserName.GoToNextControlByEnter = true;
            this.t_txt_UserName.Location = new System.Drawing.Point(82, 56);
            this.t_txt_UserName.MustInput = true;
            this.t_txt_UserName.Name = StringTable.Get(12246);
            this.t_txt_UserName.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserName.TabIndex = 2;
            this.uLabel2.AutoSize = true;
            this.uLabel2.BackColor = System.Drawing.Color.Transparent;
            this.uLabel2.Location = new System.Drawing.Point(23, 59);
            this.uLabel2.Name = StringTable.Get(632);
            this.uLabel2.Size = new System.Drawing.Size(53, 12);
            this.uLabel2.TabIndex = 3;
            this.uLabel2.Text = StringTable.Get(12278);
         
            this.t_txt_UserAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.t_txt_UserAccount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_UserAccount.DoubleByteControlMode = BRIRITOR.UStyle.Model.DoubleByteControlModes.None;
            this.t_txt_UserAccount.GoToNextControlByEnter = true;
            this.t_txt_UserAccount.Location = new System.Drawing.Point(82, 25);
            this.t_txt_UserAccount.MustInput = true;
            this.t_txt_UserAccount.Name = StringTable.Get(12290);
            this.t_txt_UserAccount.ReadOnly = true;
            this.t_txt_UserAccount.Size = new System.Drawing.Size(164, 21);
            this.t_txt_UserAccount.TabIndex = 0;
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = System.Drawing.Color.Transparent;
            this.uLabel1.Location = new System.Drawing.Point(23, 29);
            this.uLabel1.Name = StringTable.Get(700);
            this.uLabel1.Size = new System.Drawing.Size(53, 12);
            this.uLabel1.TabIndex = 1;
            this.uLabel1.Text = StringTable.Get(12328);
          
            this.t_pb_HeadPortraits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_pb_HeadPortraits.Location = new System.Drawing.Point(520, 25);
            this.t_pb_HeadPortraits.Name = StringTable.Get(12340);
            this.t_pb_HeadPortraits.Size = new System.Drawing.Size(96, 96);
            this.t_pb_HeadPortraits.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.t_pb_HeadPortraits.TabIndex = 0;
            this.t_pb_HeadPortraits.TabStop = false;
         
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_grp_UserInfo);
            this.Name = StringTable.Get(12380);
            this.Size = new System.Drawing.Size(639, 207);
            this.Load += new System.EventHandler(this.BaseUserInfo_Load);
            this.t_grp_UserInfo.ResumeLayout(false);
            this.t_grp_UserInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_pb_HeadPortraits)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The group box fills the control and holds every input, so setting its Enabled in
        /// SetUserInfo switches all of them at once.
        /// </summary>
        private BRIRITOR.UStyle.UGroupBox t_grp_UserInfo;
        private BRIRITOR.UStyle.UTextBox t_txt_UserName;
        private BRIRITOR.UStyle.ULabel uLabel2;
        private BRIRITOR.UStyle.UTextBox t_txt_UserAccount;
        private BRIRITOR.UStyle.ULabel uLabel1;
        /// <summary>
        /// The head portrait is stretched to a 96 by 96 box, whatever the image size.
        /// </summary>
        private System.Windows.Forms.PictureBox t_pb_HeadPortraits;
        private BRIRITOR.UStyle.UButton t_btn_EditHead;
        private BRIRITOR.UStyle.UTextBox t_txt_UserPassword;
        private BRIRITOR.UStyle.ULabel uLabel3;
        private BRIRITOR.UStyle.ULabel uLabel5;
        private BRIRITOR.UStyle.UComboBox t_cmb_DataAuthority;
        private BRIRITOR.UStyle.ULabel uLabel6;
        private BRIRITOR.UStyle.UComboBoxGrid t_cmg_Department;
        private BRIRITOR.UStyle.ULabel uLabel7;
        private BRIRITOR.UStyle.UButtonEdit t_bte_UserRoles;
        private BRIRITOR.UStyle.ULabel uLabel8;
        private BRIRITOR.UStyle.ULabel uLabel9;
        private BRIRITOR.UStyle.UTextBox t_txt_Remark;
        private BRIRITOR.UStyle.UTextBox t_txt_CloudAccount;
        private BRIRITOR.UStyle.ULabel uLabel10;
        private BRIRITOR.UStyle.URadioButton t_rdo_Disable;
        private BRIRITOR.UStyle.URadioButton t_rdo_Enable;
    }
}
