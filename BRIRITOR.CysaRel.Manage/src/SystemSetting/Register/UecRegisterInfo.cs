/*
 * Fills the read-only fields of a registration screen from the static registration and server
 * records held by InitMonitoring, once when the control loads. ShowAccountInfo picks labels and
 * panel sizes by account type before copying the account fields. ShowSoftwareInfo then copies the
 * charge mode, codes, dates and contact details.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.Log;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.CysaRel.Manage.Properties;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Register
{
    partial class UecRegisterInfo : UUserControl
    {
        #region 构造

        public UecRegisterInfo()
        {
            // InitializeComponent assigns a new container to components, so this null lasts only
            // until the next line.
            components = null;
            InitializeComponent();
        }

        #endregion        
        
        #region 显示账户信息

        /// <summary>
        /// 显示客户信息
        /// </summary>
        private void ShowAccountInfo()
        {
            // With no registration record, every field keeps its designer value.
            if (InitMonitoring.RegisterInfo == null) return;

            // A software user account hides the client-id panel and keeps the main panel at its
            // designer height of 82. Any type other than the two named here also uses a height of
            // 82.
            if (InitMonitoring.RegisterInfo.AccountType == AccountTypes.SoftwareUserAccount)
            {
                t_pl_ClientId.Visible = false;
                t_lbl_CName.Text = Resources.H_325;
            }
            else if(InitMonitoring.RegisterInfo.AccountType== AccountTypes.RegisterUserAccount)
            {
                // At 56 pixels the main panel cuts off its third row, which starts at y=58, so the
                // English name field is hidden.
                t_pl_Main.Height = 56;
                t_lbl_CName.Text = Resources.H_326;
                t_lbl_ClientId.Text = Resources.H_327;
            }
            else
                t_pl_Main.Height = 82;
                      
            t_txt_TechRegCode.Text = InitMonitoring.RegisterInfo.CustomerCode;
            t_txt_Account.Text = InitMonitoring.RegisterInfo.SoftwareAccount;
            t_txt_CName.Text = InitMonitoring.RegisterInfo.RegisterCName;
            t_txt_EName.Text = InitMonitoring.RegisterInfo.RegisterEName;
            t_txt_Remark.Text = InitMonitoring.RegisterInfo.Remark;

        }
        
        #endregion

        #region 显示系统信息
        
        /// <summary>
        /// 显示系统信息
        /// </summary>
        private void ShowSoftwareInfo()
        {
            if (InitMonitoring.ServerInfo == null) return;

            // A charge mode outside these three cases leaves the text box unchanged.
            switch (InitMonitoring.ServerInfo.ChargeMode)
            {
                case ChargeModes.ByTime:t_txt_ChargeMode.Text = Resources.H_379; break;
                case ChargeModes.ByVerion: t_txt_ChargeMode.Text = Resources.H_380; break;
                case ChargeModes.ByPermanent:t_txt_ChargeMode.Text = Resources.H_381; break;
            }
            t_txt_AreaCode.Text = InitMonitoring.ServerInfo.AreaCode;
            t_txt_OrgCode.Text = InitMonitoring.ServerInfo.OrgCode;
            // ToShortDateString formats each date in the current culture.
            t_txt_Date.Text = InitMonitoring.ServerInfo.RegisterDate.ToShortDateString();
            t_txt_ActivateDate.Text = InitMonitoring.ServerInfo.ActivationDate.ToShortDateString();
            t_txt_ExpirationDate.Text = InitMonitoring.ServerInfo.ExpirationDate.ToShortDateString();
            t_txt_Email.Text = InitMonitoring.ServerInfo.Email;
            t_txt_Linkman.Text = InitMonitoring.ServerInfo.Linkman;
            t_txt_Tel.Text = InitMonitoring.ServerInfo.Tel;
            t_txt_Fax.Text = InitMonitoring.ServerInfo.Fax;
            t_txt_Address.Text = InitMonitoring.ServerInfo.Address;
        }

        #endregion

        #region UecRegisterInfo_Load
        /// <summary>
        /// The designer attaches this handler to Load. An exception in either Show method skips the
        /// later steps, including setting focus, and is shown in a message box.
        /// </summary>
        private void UecRegisterInfo_Load(object sender, EventArgs e)
        {
            try
            {   
                ShowAccountInfo();//显示客户信息
                ShowSoftwareInfo();//显示系统信息                 
                t_txt_TechRegCode.Focus();//设置焦点
            }
            catch (Exception err)
            {
                UMessageBox.Exception(err);
            }
        }
        #endregion

       
    }
}
