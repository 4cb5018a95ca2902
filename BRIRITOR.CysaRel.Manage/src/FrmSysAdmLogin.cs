/*
 * Admin login dialog. On load it creates a BAuthorizationManage and puts its generated code into
 * the read-only machine-code box. Enter validates that code together with the typed password. On
 * success it sets FrameRunConfig.SysAdm and closes the form. On failure it shows an error and
 * leaves the form open. Cancel closes the form without setting the flag.
 */
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.Manage.MainForm;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using System;
using System.Windows.Forms;
using WinSkin = BRIRITOR.CysaRel.Manage.Properties.Resources;

namespace BRIRITOR.CysaRel.Manage
{
    internal partial class FrmSysAdmLogin : UBaseForm
    {
        /// <summary>
        /// Created in the Load handler. If creation fails there, it stays null, and Enter then
        /// throws; that exception is caught and shown to the user.
        /// </summary>
        private BAuthorizationManage m_AuthManager;

        public FrmSysAdmLogin()
        {
            InitializeComponent();
        }

        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            try
            {
                // The same code that Load displayed is validated here, because the machine-code
                // box is read-only.
                var val = m_AuthManager.ValidateAuthPassword(t_txt_MachineCode.Text, t_txt_Password.Text);
                if (!val)
                {
                    UMessageBox.Error(WinSkin.H_212);
                    return;
                }

                // The flag is set before Close so that it is already true when whoever shows this
                // dialog regains control.
                FrameRunConfig.SysAdm = true;
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void FrmSysAdmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                m_AuthManager = new BAuthorizationManage();

                t_txt_MachineCode.Text = m_AuthManager.CreateAuthCode();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
    }
}
