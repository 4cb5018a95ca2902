/*
 * Shows a user's profile in read-only boxes (account, name, department, data scope, roles,
 * portrait) and opens the password and portrait dialogs from its two buttons. LoadData must run
 * first: it stores the user that the portrait button and RefreshHeadPortraits use. The portrait
 * comes from the user model in plain sessions, or from a local config record keyed by login ID
 * when InitMonitoring.AccountInfo marks a cloud or auto-changed admin session. IsUpdatePortrait
 * tells the caller whether a portrait change was confirmed.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.Monitoring;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.CysaRel.UserLogin;
using BRIRITOR.CysaRel.Forms;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    internal partial class FrmPersonInfo2 : UBaseForm, IPersonInfo
    {
        /// <summary>
        /// Set only by LoadData; the portrait button hands it to the portrait dialog and then
        /// reloads its image.
        /// </summary>
        MUserDefine m_CurrentUser;
        BUserManage m_UserManager;
        public FrmPersonInfo2()
        {
            InitializeComponent();
            m_UserManager = new BUserManage();
        }
        /// <summary>
        /// Becomes true after a portrait dialog closes with OK and is never reset here.
        /// </summary>
        public bool IsUpdatePortrait
        {
            get;
            private set;
        }
        void t_btn_ModifyPw_Click(object sender, EventArgs e)
        {
            try
            {
                FrmChangePassword info = new FrmChangePassword();
                info.ShowDialog();
            }
            catch (Exception ex)
            {

                UMessageBox.Exception(ex);
            }
        }

        void t_btn_ModifyHead_Click(object sender, EventArgs e)
        {
            try
            {
                // Auto-changed admin sessions get a warning and no portrait dialog.
                if (InitMonitoring.AccountInfo != null && InitMonitoring.AccountInfo.AutoChangeAdmin)
                {
                    UMessageBox.Waring(Resources.H_402);
                    return;
                }

                FrmHeadPortrait info = new FrmHeadPortrait();
                info.LoadUser(m_CurrentUser);
                info.ShowDialog();
                // A closed or cancelled dialog leaves both the image and IsUpdatePortrait
                // unchanged.
                if (info.DialogResult != DialogResult.OK)
                    return;

                RefreshHeadPortraits(m_CurrentUser);
                IsUpdatePortrait = true;
            }
            catch (Exception ex)
            {

                UMessageBox.Exception(ex);
            }
        }
        public void LoadData(MUserDefine model)
        {
            if (model == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.Arg, "H_10114");
            m_CurrentUser = model;
            m_CurrentUser.ModelInstance.EndInit();
            t_txt_UserName.Text = model.UserName;
            t_txt_Department.Text = model.DepartmentName;
            t_txt_DataPopedom.Text = m_UserManager.GetDataPopedomName(model.DataAuthority);
            t_txt_Role.Text = m_UserManager.GetRoleNames(model);
            // An empty role list shows a fixed resource text for super accounts only; other
            // accounts keep the box empty.
            if (string.IsNullOrEmpty(t_txt_Role.Text))
            {
                if (m_CurrentUser.AccountType == AccountTypes.Super)
                    t_txt_Role.Text = Resources.H_333;
            }
            // The account name from InitMonitoring wins over the model's own account.
            if (InitMonitoring.AccountInfo != null)
                t_txt_CloudAccount.Text = InitMonitoring.AccountInfo.AccountName;
            else
                t_txt_CloudAccount.Text = model.UserAccount;

            RefreshHeadPortraits(model);
        }
        public void RefreshHeadPortraits(MUserDefine model)
        {
            // The model's image is used when there is no account info, or when it is neither cloud
            // nor auto-changed admin.
            if (InitMonitoring.AccountInfo == null
                || (!InitMonitoring.AccountInfo.IsCloudAccount
                    && !InitMonitoring.AccountInfo.AutoChangeAdmin))
                t_pb_HeadPortraits.Image = model.HeadPortrait;
            else
            {
                string loginID = ManageConfig.GetUserLoginId();
                if (InitMonitoring.AccountInfo.AutoChangeAdmin)
                    loginID = loginID.Remove(loginID.Length - 1) + "0";
                MUserHeadPortrait headModel = DataAccess.LocalConfigHelper.GetModel<MUserHeadPortrait>(loginID);
                // A missing record or image falls back to the style's default portrait.
                if (headModel == null || headModel.HeadPortrait == null)
                    t_pb_HeadPortraits.Image = StyleManage.GetImage("Default.Portrait");
                else
                    t_pb_HeadPortraits.Image = headModel.HeadPortrait;
            }
        }
    }
}
