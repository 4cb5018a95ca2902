/*
 * Edits one user's display name. The change is sent to the cloud account service first and saved
 * locally only after a successful reply. LoadUser must be called before Enter is clicked, because
 * it sets m_CurrentUser, which both the submit step and the reply step read. Enter checks the
 * group box, shows the wait panel and submits the name with a new modify sign. AfterUpdateAccount
 * hides the panel and either reports the error or stores the name and sign locally and closes with
 * OK.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring.Model.Account;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage
{
    partial class FrmResetName : BRIRITOR.UStyle.UBaseForm
    {
        /// <summary>
        /// 当前修改的用户
        /// 1、在装载使用者信息时进行赋值。
        /// </summary>
        private AuthInfo.MUserDefine m_CurrentUser = null;
        /// <summary>
        /// A new sign is made for each submission and kept here so the reply handler stores the
        /// same value that was sent to the cloud.
        /// </summary>
        private string m_ModifySign;

        /// <summary>
        /// 初始化类<seealso cref="BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom.CloudManage.FrmResetName"/>的新实例
        /// </summary>
        public FrmResetName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 修改使用者名至云端，并接收返回的处理结果。
        /// </summary>
        private void UpdateRemoteUserName()
        {
            m_ModifySign = LocalCodeManage.CreateUUID();
            MAccountUpdate submitModel = new MAccountUpdate();
            submitModel.AccountName = m_CurrentUser.CloudAccount;
            submitModel.LocalUserId = m_CurrentUser.UserId;
            submitModel.UpdateType = UpdateTypes.UserName;

            submitModel.UserName = this.t_txt_UserName.Text;

            // The password comes from the signed-in account, not from the user being edited.
            submitModel.AccountPassword = InitMonitoring.AccountInfo.AccountPassword;
            submitModel.ModifySign = m_ModifySign;
            AccountFactory factory = new AccountFactory();
            factory.UpdateAccount(submitModel, AfterUpdateAccount);
        }

        /// <summary>
        /// 接收云修改使用者名的返回值
        /// </summary>
        private void AfterUpdateAccount(MCommResponse model)
        {
            // Ignores the reply when the form's window is not created, so Invoke is never called
            // without a handle.
            if (!this.Created)
                return;
            // Runs the reply handling on the form's UI thread through Invoke.
            this.Invoke(new Common.AnonymityEventHandle(
            delegate
            {
                this.t_pgp_Wait.Visible = false;

                if (model.IsException)
                {
                    UMessageBox.Exception(model.ExceptionInfo);
                    return;
                }

                // Only "0000" goes on to the local save; any other code shows ResultDesc and
                // leaves the dialog open for another try.
                if (model.ResultCode != "0000")
                {
                    UMessageBox.Waring(model.ResultDesc);
                    return;
                }

                this.m_CurrentUser.UserName = this.t_txt_UserName.Text;//本地的
                this.m_CurrentUser.ModifySign = m_ModifySign;
                BUserManage userManage = new BUserManage();
                userManage.UpdateUserName(m_CurrentUser);      //本地的 
                userManage.UpdateModifySign(m_CurrentUser);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }));
        }
        /// <summary>
        /// 装载使用者的信息。必须装载使用者的用户，对话框才能显示
        /// </summary>
        /// <param name="model"></param>
        public void LoadUser(AuthInfo.MUserDefine model)
        {
            // Stops here because every later step reads m_CurrentUser.
            if (model == null)
                throw new CysaRelException(Common.ExceptionType.SystemError, "无法获取要修改密码的用户。");
            m_CurrentUser = model;
            this.t_txt_UserName.Text = model.UserName;
        }
        /// <summary>
        /// 点击确定时，检查必填项，通过后提交使用者名至云端
        /// </summary>
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // If the group box reports an empty required value, nothing is sent.
                var isEmpty = t_gb_Info.IsEmptyValue();
                if (isEmpty)
                    return;

                t_pgp_Wait.Visible = true;
                UpdateRemoteUserName();

            }
            catch (Exception ex)
            {
                // Catches errors thrown while building or sending the request; cloud-side failures
                // arrive in AfterUpdateAccount instead.
                t_pgp_Wait.Visible = false;
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// The designer also sets this button's DialogResult to Cancel.
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
