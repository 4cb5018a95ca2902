/*
 * Modal dialog that shows this machine's code and lets the user pick a certificate file, then
 * imports it through BLocalCertManage.ImportAuthCert. Server or client mode comes from
 * IsServerActivate, set before showing. DialogResult becomes OK only after a successful import,
 * which is how callers learn the outcome.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel;
using BRIRITOR.Common.Security;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.Monitoring;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    internal partial class FrmLocalActivae : UBaseForm
    {
        #region  Field Define
        private OpenFileDialog t_ofd_Cert;
        #endregion

        #region  Proprerty
        /// <summary>
        /// Must be set before ShowDialog; passed unchanged to ImportAuthCert.
        /// </summary>
        public bool IsServerActivate { get; set; } 
        #endregion

        #region  Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmLocalActivae()
        {
            InitializeComponent();
        }
        #endregion

        #region  Event Method
        /// <summary>
        /// 取消
        /// </summary>
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult, so the caller sees a non-OK result.
            Close();
        }


        /// <summary>
        /// 选择Cert文件
        /// </summary>
        private void t_btn_Select_Click(object sender, EventArgs e)
        {
            if (t_ofd_Cert.ShowDialog() != DialogResult.OK)
                return;
            t_txt_CertPath.Text = t_ofd_Cert.FileName;
        }


        /// <summary>
        /// 激活
        /// </summary>
        private void t_btn_Activate_Click(object sender, EventArgs e)
        {
            try
            {
                BLocalCertManage localCertManage = new BLocalCertManage();
                // With no file chosen the path is empty, the read in CreateCertInfo fails, and the
                // exception is shown by the catch below while the dialog stays open.
                bool result = localCertManage.ImportAuthCert(t_txt_CertPath.Text, IsServerActivate);
                if (!result)
                    return;

                // Reached only after a successful import; a false result above leaves the dialog
                // open for another attempt.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void FrmLocalActivae_Load(object sender, EventArgs e)
        {
            try
            {
                t_txt_MachineCode.Text = InitMonitoring.MachineCode;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        #endregion
    }
}
