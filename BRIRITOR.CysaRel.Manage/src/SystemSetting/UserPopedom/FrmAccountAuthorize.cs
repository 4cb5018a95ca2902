/*
 * Takes an account name and password, runs the group box's required-input check, then shows a wait
 * panel and sends an authorization request tagged with the current local user's id through an
 * account factory. The factory reports back through AfterAccountOperator, which runs its UI work
 * on the form's thread and hides the panel. It then either shows an error or, when the result code
 * matches, saves the account on the local user and closes the form with OK.
 */
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.UserPopedom
{
    /// <summary>
    /// 账号授权窗体
    /// </summary>
    internal partial class FrmAccountAuthorize : UBaseForm
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public FrmAccountAuthorize()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 授权
        /// </summary>
        private void t_btn_Authorize_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool b_Ret = t_grp_Account.IsEmptyValue(false);
                // A true result from IsEmptyValue means the inputs failed the check, so no request
                // is sent and the panel stays hidden.
                if (b_Ret) return;

                // The panel stays shown until the callback or the catch below hides it.
                t_pgp_Wait.Visible = true;
                var model = new BRIRITOR.Monitoring.Model.Account.MAccountAuthor();
                model.AccountName = this.t_txt_Account.Text;
                model.AccountPassword = t_txt_Password.Text;
                model.LocalUserId = UserPersonalize.UserInfo.UserId;
                model.AuthorType = Monitoring.Model.AuthorTypes.OrdinaryUser;
                Monitoring.AccountFactory factory = new Monitoring.AccountFactory();
                // The outcome is handled in AfterAccountOperator rather than returned here.
                factory.AccountAuthor(model, this.AfterAccountOperator);
            }
            catch (System.Exception ex)
            {
                t_pgp_Wait.Visible = false;
                UMessageBox.Exception(ex);
            }
        }


        /// <summary>
        /// 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult lets a ShowDialog caller tell cancel apart from a successful
            // authorization.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }



        /// <summary>
        /// 授权完成
        /// </summary>
        private void AfterAccountOperator(BRIRITOR.Monitoring.Model.FlowControl.MCommResponse model)
        {
            // Invoke needs a created form, so a callback that arrives without one is dropped.
            if (!this.Created) return;
            this.Invoke(new BRIRITOR.Common.AnonymityEventHandle(() =>
            {
                t_pgp_Wait.Visible = false;
                if (model.IsException)
                {
                    // Exceptions and failure descriptions share the H_287 message format.
                    UMessageBox.Error(string.Format(Properties.Resources.H_287, model.ExceptionInfo.Message));
                    return;
                }
                string s_hallodel = "hallodel";

                if (model.ResultCode.Substring(0, 2) == s_hallodel)
                {
                    AfterAuthorizeSuccess();
                    UMessageBox.Enter(model.ResultDesc);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                    return;
                }
                UMessageBox.Error(string.Format(Properties.Resources.H_287, model.ResultDesc));
            }));
        }


        /// <summary>
        /// 操作完成后，同步本地数据
        /// </summary>
        private void AfterAuthorizeSuccess()
        {
            BUserManage bUser = new BUserManage();
            bUser.ClearCloudUser(this.t_txt_Account.Text);
            UserPersonalize.UserInfo.CloudAccount = this.t_txt_Account.Text;
            // UpdateUser saves the CloudAccount value set on the line above.
            bUser.UpdateUser(UserPersonalize.UserInfo, null);
            UserPersonalize.UserConfig.AccountName = this.t_txt_Account.Text;
        }
    }
}
