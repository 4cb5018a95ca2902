/*
 * Gates use of the software behind a local certificate. LocalCertAuth first checks server
 * activation and opens the activation dialog when server info is missing or expired. It then
 * checks the client, and finally offers renewal as expiry nears. ImportAuthCert, called from that
 * dialog, reads a GZip-compressed serialized certificate and checks it against this machine,
 * software and activation kind. It then imports either the certificate's XML configuration
 * (server) or the current client record (client). Both collaborators are created on first use and
 * kept for the life of the instance.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;
using BRIRITOR.Monitoring;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
    internal class BLocalCertManage
    {
        #region  Field Define
        /// <summary>
        /// Null until first read through CertActivateManager; use the property, not the field.
        /// </summary>
        private CertActivateManage m_CertActivateManager;
        private BizDataManage m_DataManager;
        #endregion

        #region  Constructor
        public BLocalCertManage()
        {
        }
        #endregion

        #region  Private Method

        /// <summary>
        /// Cert Activate Manager
        /// </summary>
        private CertActivateManage CertActivateManager
        {
            get
            {
                if (m_CertActivateManager == null)
                    m_CertActivateManager = new CertActivateManage();
                return m_CertActivateManager;
            }
        }

        /// <summary>
        /// Cert 数据管理器
        /// </summary>
        private BizDataManage DataManager
        {
            get
            {
                if (m_DataManager == null)
                    m_DataManager = new BizDataManage();
                return m_DataManager; 
            }
        }


        /// <summary>
        /// Determine whether validated cert
        /// </summary>
        /// <param name="myModel">cert model</param>
        /// <param name="isServerActivate">是否需求是服务器激活</param>
        /// <returns>true:cert info is valided;false:cert info is invalide;</returns>
        private bool IsValidatedCert(MLocalCert myModel, bool isServerActivate)
        {
            // Checks run in a fixed order and the first failure shows its own warning and returns
            // false, so at most one warning appears per call.
            if (InitMonitoring.MachineCode != myModel.MachineCode)
            {
                UMessageBox.Waring(Properties.Resources.H_341);
                return false;
            }
            if (FrameRunConfig.SoftwareDefine.SoftwareId != myModel.SoftwareId)
            {
                UMessageBox.Waring(Properties.Resources.H_342);
                return false;
            }

            // Server activation accepts any certificate type except Client, while client
            // activation accepts only Client, so a Centralized certificate can pass the server
            // path but never the client path.
            if (isServerActivate)
            {
                if (myModel.CertType == LocalCertTypes.Client)
                {
                    UMessageBox.Waring(Properties.Resources.H_343);
                    return false;
                }
            }
            else
            {
                if (myModel.CertType != LocalCertTypes.Client)
                {
                    UMessageBox.Waring(Properties.Resources.H_345);
                    return false;
                }
            }

            // Only the date parts are compared against the local clock, so a certificate whose
            // StartTime and EndTime both fall on today passes for the whole day.
            DateTime serverTime = System.DateTime.Now;
            if (myModel.StartTime.Date > serverTime.Date || myModel.EndTime.Date < serverTime.Date)
            {
                UMessageBox.Waring(Properties.Resources.H_344);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Create Cert Info
        /// </summary>
        /// <param name="myCertPath">cert file path</param>
        private MLocalCert CreateCertInfo(string myCertPath)
        {
            try
            {
                byte[] bits = System.IO.File.ReadAllBytes(myCertPath);
                // The file must hold GZip-compressed bytes of a serialized MLocalCert;
                // decompression has to precede deserialization.
                Common.Compress.ICompressor compressor = Common.Compress.CompressorFactory.GetCompressor(Common.Compress.CompressorType.GZip);
                byte[] b1 = compressor.DeCompress(bits);
                MLocalCert cert = Common.IO.Serializer.DeserializeObject(b1) as MLocalCert;
                return cert;
            }
            catch (Exception ex)
            {
                // Any read, decompress or deserialize failure is rethrown as a UIException-typed
                // CysaRelException carrying the H_202 text plus the original message.
                string error = Properties.Resources.H_202+"!" + ex.Message;
                throw new CysaRelException(error, Common.ExceptionType.UIException);
            }
        }


        /// <summary>
        /// 授权Cert激活
        /// </summary>
        /// <param name="isServerActivate">是否需求是服务器激活</param>
        /// <returns>true:激活成功;false:激活失败或用户取消激活</returns>
        private bool AuthCertActivated(bool isServerActivate)
        {
            // The dialog's Activate button calls ImportAuthCert on a new instance of this class;
            // true only when the dialog closed with OK, which it sets after a successful import,
            // so Cancel or closing the window yields false.
            FrmLocalActivae frm = new FrmLocalActivae();
            frm.IsServerActivate = isServerActivate;
            frm.ShowDialog();
            if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                return true;
            return false;
        }

        /// <summary>
        /// 服务器激活验证
        /// </summary>
        /// <returns>true:激活验证正常;false:激活验证不通过</returns>
        private bool ServerValidated()
        {
            // Passes without prompting when server info exists and its ExpirationDate is now or
            // later; otherwise the user must activate the server through the dialog.
            if (InitMonitoring.ServerInfo != null &&
                InitMonitoring.ServerInfo.ExpirationDate >= System.DateTime.Now)
            {
                return true;
            }

            bool result = AuthCertActivated(true);
            return result;
        }

        /// <summary>
        /// 客户端激活验证
        /// </summary>
        /// <returns>true:激活验证通过;false:激活验证不通过</returns>
        private bool ClientValidated()
        {
            //判断当前客户端是否已经激活
            if (!string.IsNullOrEmpty(InitMonitoring.ClientId))
                return true;
            // An unactivated client may proceed only while the count of Mon_ClientInfo rows is
            // below the LocalCert_ClientLimit platform parameter.
            bool result = JudgeEnableActivateClient();
            if (!result)
                return false;

            LocalCertTypes certType = GetServerCertType();
            // With a Centralized server certificate the client registers itself without a
            // certificate file; any other type sends the user to the client activation dialog.
            if (certType == LocalCertTypes.Centralized)
            {
                CertActivateManager.ImportCurrentClient();
                InitMonitoring.RefreshControlInfo();
            }
            else
            {
                result = AuthCertActivated(false);
                return result;
            }
            return true;
        }

        /// <summary>
        /// 判断允许是否激活客户端
        /// </summary>
        /// <returns>true允许激活</returns>
        private bool JudgeEnableActivateClient()
        {
            string strClientLimit = DataManager.GetPlatformParamsValue("LocalCert_ClientLimit");
            // int.Parse throws on a non-numeric value and the exception propagates to the caller.
            int nClientLimit = int.Parse(strClientLimit);
            
            string sql = "select count(*) from Mon_ClientInfo";

            string strClientActivatedCnt = DataAccess.BizEntityHelper.DbHelper.GetObject(sql).ToString();
            int nClientActivatedCnt = int.Parse(strClientActivatedCnt);

            // Example: limit 5 with 5 clients registered gives 5 < 5 false, so the H_340 warning
            // is shown and activation is refused.
            if (nClientActivatedCnt < nClientLimit)
                return true;

            UMessageBox.Waring(Properties.Resources.H_340);
            return false;
        }

        /// <summary>
        /// 获取服务器端的Cert类型
        /// </summary>
        /// <returns>获取服务器端的Cert类型</returns>
        private LocalCertTypes GetServerCertType()
        {
            string strCertType = DataManager.GetPlatformParamsValue("LocalCert_Type");
            // Enum.Parse throws when the stored text is not a LocalCertTypes name.
            LocalCertTypes certType = (LocalCertTypes)Enum.Parse(typeof(LocalCertTypes), strCertType);
            return certType;
        }


        /// <summary>
        /// 到期提醒
        /// </summary>
        private void BegforCertExpireRemind()
        {
            //业务参数设置不提醒情况
            if (ManageConfig.FlowParam.LocalCertRemindDays == 0)
                return;
            // TimeSpan.Days truncates: with 3 days 20 hours left Days is 3, and with
            // LocalCertRemindDays 3 the test 3 > 3 is false, so the prompt is shown; past expiry
            // Days is negative and the prompt also shows.
            TimeSpan tspan = InitMonitoring.ServerInfo.ExpirationDate - System.DateTime.Now;
            if (tspan.Days>ManageConfig.FlowParam.LocalCertRemindDays)
                return;

            string info = string.Format(Properties.Resources.H_203, InitMonitoring.ServerInfo.ExpirationDate);
            // Only a Yes answer opens the server activation dialog, and its result is ignored, so
            // LocalCertAuth still returns true either way.
            if (UMessageBox.Ask(info,DialogSizes.Wide) != System.Windows.Forms.DialogResult.Yes)
                return;
            AuthCertActivated(true);
        }
        #endregion


        #region  Public Method

        /// <summary>
        /// Import Cert Info
        /// </summary>
        /// <param name="myCertPath">cert file path</param>
        /// <param name="isServerActivate">是否需求是服务器激活</param>
        /// <returns>true:cert info is valided;false:cert info is invalide;</returns>
        public bool ImportAuthCert(string myCertPath, bool isServerActivate)
        {
            //创建cert档案信息
            MLocalCert cert = CreateCertInfo(myCertPath);
            //validated cert info
            bool result = IsValidatedCert(cert, isServerActivate);
            // IsValidatedCert has already shown the reason; nothing is imported.
            if (!result)
                return false;

            if (isServerActivate)
            {
                //激活服务器
                using (StringReader ss = new StringReader(cert.BizConfigData))
                {
                    // BizConfigData is XML loaded into a DataSet with DTD processing prohibited
                    // and no resolver, so DTDs and external entities are not processed.
                    DataSet ds = new DataSet();
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(ss, settings))
                    {
                        ds.ReadXml(reader);
                    }
                    CertActivateManager.ImportActivateInfo(ds);
                }
            }
            else
            {
                CertActivateManager.ImportCurrentClient();
            }

            // Runs after either import path so InitMonitoring reflects the newly imported state.
            InitMonitoring.RefreshControlInfo();
            return true;
        }


        /// <summary>
        /// 软件授权认证
        /// </summary>
        /// <returns>true:激活验证正常;false:激活验证不通过</returns>
        public bool LocalCertAuth()
        {
            //服务器激活验证
            bool result = ServerValidated();
            // The server check must pass before the client check runs, and the expiry reminder
            // runs only when both have passed.
            if (!result)
                return false;

            //客户端激活验证
            result = ClientValidated();
            if (!result)
                return false;

            //到期前提醒
            BegforCertExpireRemind();
            return true;
        }

        #endregion


    }
}
