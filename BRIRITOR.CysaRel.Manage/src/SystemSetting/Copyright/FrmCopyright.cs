using System;
using System.Windows.Forms;

using System.Drawing;

using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.Log;
using BRIRITOR.Common;
using BRIRITOR.Monitoring;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Copyright
{
    /// <summary>
    /// 程序版权
    /// </summary>
    /// <seealso cref="BRIRITOR.CysaRel.Forms.BaseForm" />
    partial class FrmCopyright : UBaseForm
    {
        /// <summary>
        /// 正常高度
        /// </summary>
        private int m_NormalHeight;

        /// <summary>
        /// 初始化 <see cref="FrmCopyright"/> 类的新实例。
        /// </summary>
        public FrmCopyright()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示软件标题
        /// </summary>
        /// <param name="myModel">版权模型</param>
        private void ShowSoftwareTitle(MCopyright myModel)
        {
            // Version normalises the product version, so "4.01.0" is shown as "4.1.0". A
            // non-numeric ProductVersion throws here, and the Load handler's catch reports it.
            string tempVersion = GetCurrentVersionNo();

            if (InitMonitoring.ServerInfo != null && ManageConfig.CopyrightDetail)
            {
                t_lbl_Title.Text = string.Format("{0}\r\n版本:{1} {2}", myModel.SoftwareName, InitMonitoring.ServerInfo.RegisterEditionName, tempVersion);
            }
            else
            {
                t_lbl_Title.Text = string.Format("{0}\r\n版本:{1}", myModel.SoftwareName, tempVersion);
            }
        }        

        /// <summary>
        /// 获取当前版本号
        /// </summary>
        /// <returns>当前版本号</returns>
        private string GetCurrentVersionNo()
        {
            Version tempVersion = new Version(Application.ProductVersion);
            string tempVersionNo = tempVersion.ToString();

            return tempVersionNo;
        }

        /// <summary>
        /// Handles the Load event of the FrmCopyright control.
        /// FrmCopyright加载事件
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void FrmCopyright_Load(object sender, EventArgs e)
        {
            t_txt_Copyright.BackColor = Color.White;
            try
            {
                BCopyright bllCopyright = new BCopyright();
                MCopyright model = bllCopyright.ReadCopyright();

                t_pb_Image.Image = model.CopyrightImage;
                t_txt_Copyright.Text = model.CopyrightText;
                t_lbl_Declare.Text = model.CopyrightDeclare;
                t_lbl_WebSite.Text = model.WebSite;

                ShowSoftwareTitle(model);

                // The declaration label auto-sizes, so the link row is placed from its actual
                // height. With the designer values, 191 + 36 + 14 gives 241.
                t_lbl_WebSite.Top = t_lbl_Declare.Top + t_lbl_Declare.Height + 14;
                t_lbl_Protocol.Top = t_lbl_WebSite.Top;
                t_txt_Copyright.Top = t_lbl_WebSite.Top + t_lbl_WebSite.Height + 8;

                // The collapsed height ends 18 pixels below the link row (241 + 12 + 18 = 271). It
                // is kept so that hiding the licence text can restore it.
                m_NormalHeight = t_lbl_WebSite.Top + t_lbl_WebSite.Height + 18;
                this.Height = m_NormalHeight;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the t_lbl_WebSite control.
        /// 访问软件官网
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs" /> instance containing the event data.</param>
        private void t_lbl_WebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(t_lbl_WebSite.Text);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Handles the LinkClicked event of the t_lbl_Protocol control.
        /// 开启协议
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="LinkLabelLinkClickedEventArgs" /> instance containing the event data.</param>
        private void t_lbl_Protocol_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            t_txt_Copyright.Visible = !t_txt_Copyright.Visible;
            if (t_txt_Copyright.Visible)
            {
                // The expanded height is fixed, and the text box fills to 8 pixels above the
                // bottom, e.g. 485 - 261 - 8 = 216.
                this.Height = 485;
                t_txt_Copyright.Height = this.Height - t_txt_Copyright.Top - 8;
            }
            else
            {
                this.Height = m_NormalHeight;
            }
        }

    }
}
