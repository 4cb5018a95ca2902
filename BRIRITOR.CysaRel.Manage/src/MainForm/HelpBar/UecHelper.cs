/*
 * A strip along the bottom edge shows the website link, the client telephone, the t_lbl_QQ link
 * and a connection-status icon with a tooltip. It also hosts custom buttons laid out right-to-left
 * from that icon. RefreshConnectStatus stores the latest MValidateResult and updates the icon on
 * the UI thread. Double-clicking the icon opens FrmConnectRetry, and choosing Retry raises
 * OnRetryValidate. MSuperiorLabel entries are painted over their bound labels, with a rounded
 * count badge, on every Paint.
 */
using BRIRITOR.Common;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.Manage.SoftwareAuth;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Manage.MainForm.HelpBar
{
    internal class UecHelper : UUserControl
    {
        
        /// <summary>
        /// The last non-null result given to RefreshConnectStatus. Until one arrives, double-click
        /// retry and the icon refresh in RefreshCurrentStyle do nothing.
        /// </summary>
        private MValidateResult m_ValidateReulst;
        /// <summary>
        /// Set when the user confirms a retry and cleared on every RefreshConnectStatus call. While
        /// it is set, further double-clicks are ignored.
        /// </summary>
        private bool m_IsRetry;
        /// <summary>
        /// Left edge of the most recently added custom button. Point.Empty means none has been
        /// added yet, so the next button is placed relative to t_lbl_Connect.
        /// </summary>
        private Point m_LatestPoint; 

        /// <summary>
        /// Painted in list order by DrawCustomLabels, on top of the control's own surface.
        /// </summary>
        private List<MSuperiorLabel> m_DrawLabels; 

        private IContainer components = null;
        private ULabel t_lbl_ClientTel;
        private LinkLabel t_lbl_WebSite;
        private ULabel t_lbl_Connect;
        private ToolTip t_Tip;
        private LinkLabel t_lbl_QQ;

        public UecHelper()
        {
            m_IsRetry = false;
            m_LatestPoint = Point.Empty;
            InitializeComponent();
            m_DrawLabels = new List<MSuperiorLabel>();
        }

        /// <summary>
        /// Read only in Load, and only for Trial and LocalAccount licenses. RemoteAccount always
        /// shows the icon, and any other type hides it.
        /// </summary>
        public bool ShowConnectionStatus { get; set; }

        #region 自定义事件

        /// <summary>
        /// Raised with null sender and null args. The icon stays neutral until RefreshConnectStatus
        /// is called again.
        /// </summary>
        public event EventHandler OnRetryValidate = null;

        #endregion 

        #region Private Func

        private void UecHelper_Load(object sender, EventArgs e)
        {
            // In the designer, no config, helper info or style lookups are attempted.
            if (DesignMode) return;
            try
            {
                InitHeplerInfo();

                switch (ManageConfig.FlowParam.LicenseType)
                {
                    case ClientLicenseTypes.Trial:
                    case ClientLicenseTypes.LocalAccount:
                        t_lbl_Connect.Visible = ShowConnectionStatus;
                        break;

                    case ClientLicenseTypes.RemoteAccount:
                        t_lbl_Connect.Visible = true;
                        break;

                    default:
                        t_lbl_Connect.Visible = false;
                        break;
                }

                // Every license type starts with the neutral icon until a status is pushed in.
                t_lbl_Connect.Image = StyleManage.GetImage("flag_null.png"); 
                BackColor = StyleManage.GetColor("dfa_client_normal");
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void UecHelper_Paint(object sender, PaintEventArgs e)
        {
            if (DesignMode) return;
            try
            {
                // Draws a one-pixel grey separator across the top edge, then the custom label
                // images. Any exception while painting is discarded without a message.
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                Pen pen = new Pen(Color.FromArgb(180, 185, 189));
                e.Graphics.DrawLine(pen, new Point(0, 0), new Point(Width, 0)); 

                //叠加其他按钮 
                DrawCustomLabels(e.Graphics); 
            }
            catch
            { 
            }
        }

        private void t_lbl_WebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Tag holds the bare website from InitHeplerInfo, while Text carries a resource
                // prefix, so Tag is what gets opened.
                string url = t_lbl_WebSite.Tag.ToString();
                Process.Start(url);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void t_lbl_QQ_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Tag holds the bare value set in InitHeplerInfo, which is formatted into a
                // custom-scheme URI and handed to the shell.
                string url = string.Format("tencent://message/?uin={0}&amp;Site=Brarelix.cn&amp;Menu=yes", t_lbl_QQ.Tag.ToString());
                Process.Start(url);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 重连接服务
        /// </summary>
        private void t_lbl_Connect_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_ValidateReulst == null) return;

            //如果正在重试或者正在连接，则不处理
            if (m_IsRetry || m_ValidateReulst.ConnectStatus == ConnectStatus.Connecting) return;

            try
            {
                FrmConnectRetry frm = new FrmConnectRetry();
                frm.ValidateResult = m_ValidateReulst;

                frm.ShowDialog();

                // Any result other than Retry leaves the icon, the tooltip and m_IsRetry
                // unchanged.
                if (frm.DialogResult == DialogResult.Retry)
                {
                    // The flag is set before the event is raised, so a double-click during the
                    // retry is ignored.
                    m_IsRetry = true;
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_null.png");
                    t_Tip.SetToolTip(t_lbl_Connect, Properties.Resources.H_261);

                    if (OnRetryValidate != null) OnRetryValidate(null, null);
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void InitHeplerInfo()
        {
            BHelperManage helperManage = new BHelperManage();
            MHelperInfo info = helperManage.GetHelperInfo();

            t_lbl_WebSite.Tag = info.WebSite;
            t_lbl_WebSite.Text = Properties.Resources.H_264 + info.WebSite;
            t_lbl_ClientTel.Text = Properties.Resources.H_265 + info.ClientTel;
            t_lbl_QQ.Tag = info.QQ;
            t_lbl_QQ.Text = Properties.Resources.H_266 + info.QQ;

            // The labels are AutoSize, so their widths follow the new text. The chain keeps 30 px
            // gaps: a website label at Left 12 with width 150 puts ClientTel at 192.
            t_lbl_ClientTel.Left = t_lbl_WebSite.Left + t_lbl_WebSite.Width + 30;
            t_lbl_QQ.Left = t_lbl_ClientTel.Left + t_lbl_ClientTel.Width + 30;
        }

        /// <summary>
        /// Must run on the UI thread, which is why RefreshConnectStatus calls it through Invoke.
        /// For Failed and Success, the tooltip shows ExceInfo; any other status leaves the image
        /// alone and sets an empty tooltip.
        /// </summary>
        private void SubRefreshConnectStatus(MValidateResult model)
        {
            string tip = string.Empty; 

            switch (model.ConnectStatus)
            {
                case ConnectStatus.Beginning: 
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_null.png");
                    tip = Properties.Resources.H_262;
                    break;

                case ConnectStatus.Connecting: 
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_ing.png");
                    tip = Properties.Resources.H_263;
                    break;

                case ConnectStatus.Failed: 
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_error.png");
                    tip = model.ExceInfo;
                    break;

                case ConnectStatus.Success: 
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_success.png");
                    tip = model.ExceInfo;
                    break;
            }

            //提示
            t_Tip.SetToolTip(t_lbl_Connect, tip);
        }

        private void DrawCustomLabels(Graphics g)
        {
            foreach (MSuperiorLabel model in m_DrawLabels)
            {
                // The image is stretched to the bound label's bounds, and its badge is drawn above
                // it.
                g.DrawImage(model.LabelImage, model.BindLabel.Bounds);
                DrawSuperiorCount(g, model);
            }
        }

        /// <summary>
        /// 绘制应用提示
        /// </summary>
        private void DrawSuperiorCount(Graphics g, MSuperiorLabel myModel)
        {
            // A zero count draws no badge. Counts above 99 are written back into the model as 99,
            // so at most two digits are shown.
            if (myModel.Count == 0) return;
            if (myModel.Count > 99) myModel.Count = 99;

            if (myModel.Count < 10)
            {

                // One digit: a 16×11 badge 8 px in from the label's left and 5 px above it, with
                // text offset 4 px.
                Rectangle tip = new Rectangle(myModel.BindLabel.Left + 8, myModel.BindLabel.Top - 5, 16, 11);

                GraphicsPath pathBack = BRIRITOR.UStyle.StyleManage.SkinDrawManage.CreateRoundPath(
                                                tip, 10, BorderRoundTypes.BottomLeft 
                                                                | BorderRoundTypes.BottomRight 
                                                                | BorderRoundTypes.TopLeft 
                                                                | BorderRoundTypes.TopRight, 
                                                false); 

                g.FillPath(myModel.DrawBrush, pathBack);
                g.DrawString(myModel.Count.ToString(), Font, Brushes.White, tip.X + 4, tip.Y);

            }
            else
            {
                // Two digits: the badge is 2 px wider and starts 3 px further left, and the text
                // offset shrinks to 2 px to fit both digits.
                Rectangle tip = new Rectangle(myModel.BindLabel.Left + 5, myModel.BindLabel.Top - 5, 18, 11);

                GraphicsPath pathBack = BRIRITOR.UStyle.StyleManage.SkinDrawManage.CreateRoundPath(
                                                tip, 10, BorderRoundTypes.BottomLeft
                                                                | BorderRoundTypes.BottomRight
                                                                | BorderRoundTypes.TopLeft
                                                                | BorderRoundTypes.TopRight,
                                                false); 

                g.FillPath(myModel.DrawBrush, pathBack);
                g.DrawString(myModel.Count.ToString(), Font, Brushes.White, tip.X + 2, tip.Y); 
            }
        }

        private void SetButtonToolTip(MSuperiorLabel model, int myCount)
        {
            // The tooltip follows the count passed in, not model.Count, so the callback can use
            // the new value.
            if (myCount == 0)
                t_Tip.SetToolTip(model.BindLabel, model.EmptyToolTip);
            else
                t_Tip.SetToolTip(model.BindLabel, model.NormalToolTip);
        }

        #endregion

        #region Public Func

        /// <summary>
        /// 刷新连接状态
        /// </summary>
        public void RefreshConnectStatus(MValidateResult model)
        {
            // Passing null keeps the stored result, which re-displays the current status and still
            // clears the retry flag.
            if (model != null) m_ValidateReulst = model; 
            m_IsRetry = false;
             
            if (m_ValidateReulst == null) return;
            AnonymityEventHandle anonyEvent = new AnonymityEventHandle(() => SubRefreshConnectStatus(m_ValidateReulst));
            // Invoke marshals the update to the UI thread. Before the handle exists, the update is
            // skipped, but the result stays stored for RefreshCurrentStyle.
            if (Created) Invoke(anonyEvent);
        }

        /// <summary>
        /// Reapplies theme colours and status images after a style change. Tooltips are left as
        /// they are.
        /// </summary>
        public void RefreshCurrentStyle()
        {
            BackColor = StyleManage.GetColor("dfa_client_normal");

            if (m_ValidateReulst == null) return;

            switch (m_ValidateReulst.ConnectStatus)
            {
                case ConnectStatus.Beginning:
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_null.png");
                    break;

                case ConnectStatus.Connecting:
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_ing.png");
                    break;

                case ConnectStatus.Failed:
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_error.png");
                    break;

                case ConnectStatus.Success:
                    t_lbl_Connect.Image = StyleManage.GetImage("flag_success.png");
                    break;
            }
        }

        /// <summary>
        /// 设置异常状态标记
        /// </summary>
        public void SetExceptionState(string exceptionInfo)
        {
            // Does not change m_ValidateReulst, so a later RefreshCurrentStyle redraws the icon
            // from the stored status.
            t_lbl_Connect.Image = StyleManage.GetImage("flag_error.png");
            t_Tip.SetToolTip(t_lbl_Connect, exceptionInfo);
        }

        /// <summary>
        /// 右向左添加按钮
        /// </summary>
        public void AddCustomButton(Control myButton)
        {
            // Buttons stack leftwards with 10 px gaps: with t_lbl_Connect at (739,7), a 20 px
            // button lands at 709, then a 30 px button at 669.
            if (m_LatestPoint == Point.Empty) m_LatestPoint = t_lbl_Connect.Location; 
            int left = m_LatestPoint.X - myButton.Width - 10;
            myButton.Location = new Point(left, m_LatestPoint.Y);
            // The right anchor keeps added buttons beside the status icon when the strip is
            // resized.
            myButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.Controls.Add(myButton);

            m_LatestPoint = new Point(myButton.Left, m_LatestPoint.Y);
        }

        public void AddCustomButton(MSuperiorLabel model)
        {
            // On each count change, the tooltip is updated through Invoke and Invalidate repaints
            // the badge.
            model.AfterCountChanged = (myCount) =>
                {
                    AnonymityEventHandle anonyEvent = new AnonymityEventHandle(() => SetButtonToolTip(model, myCount));
                    if (Created) Invoke(anonyEvent);

                    Invalidate(); 
                };

            // The label is positioned before it is registered for painting, so Paint uses its
            // final bounds.
            AddCustomButton(model.BindLabel);
            m_DrawLabels.Add(model);

            //提示
            this.SetButtonToolTip(model, model.Count);
        }

        #endregion

        #region 组件设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. InitHeplerInfo later overwrites the texts, the Tags and the Left
        /// positions of t_lbl_ClientTel and t_lbl_QQ.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.t_lbl_ClientTel = new ULabel(this.components);
            this.t_lbl_WebSite = new LinkLabel();
            this.t_lbl_Connect = new ULabel(this.components);
            this.t_Tip = new ToolTip(this.components);
            this.t_lbl_QQ = new LinkLabel();
            this.SuspendLayout();
            // 
            // t_lbl_ClientTel
            // 
            this.t_lbl_ClientTel.AutoSize = true;
            this.t_lbl_ClientTel.BackColor = Color.Transparent;
            this.t_lbl_ClientTel.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_ClientTel.ForeColor = Color.FromArgb(103, 103, 103);
            this.t_lbl_ClientTel.Location = new Point(252, 8);
            this.t_lbl_ClientTel.Name = "t_lbl_ClientTel";
            this.t_lbl_ClientTel.Size = new Size(215, 12);
            this.t_lbl_ClientTel.TabIndex = 11;
            this.t_lbl_ClientTel.Text = "ClientTel";
            // 
            // t_lbl_WebSite
            // 
            this.t_lbl_WebSite.AutoSize = true;
            this.t_lbl_WebSite.BackColor = Color.Transparent;
            this.t_lbl_WebSite.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_WebSite.LinkBehavior = LinkBehavior.HoverUnderline;
            this.t_lbl_WebSite.LinkColor = Color.FromArgb(103, 103, 103);
            this.t_lbl_WebSite.Location = new Point(12, 8);
            this.t_lbl_WebSite.Name = "t_lbl_WebSite";
            this.t_lbl_WebSite.Size = new Size(215, 12);
            this.t_lbl_WebSite.TabIndex = 10;
            this.t_lbl_WebSite.TabStop = true;
            this.t_lbl_WebSite.Tag = "";
            this.t_lbl_WebSite.Text = "WebSite";
            this.t_lbl_WebSite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.t_lbl_WebSite_LinkClicked);
            // 
            // t_lbl_Connect
            // 
            this.t_lbl_Connect.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.t_lbl_Connect.BackColor = Color.Transparent;
            this.t_lbl_Connect.Cursor = Cursors.Default;
            this.t_lbl_Connect.Location = new Point(739, 7);
            this.t_lbl_Connect.Name = "t_lbl_Connect";
            this.t_lbl_Connect.Size = new Size(16, 20);
            this.t_lbl_Connect.TabIndex = 15;
            this.t_lbl_Connect.MouseDoubleClick += new MouseEventHandler(this.t_lbl_Connect_MouseDoubleClick);
            // 
            // t_lbl_QQ
            // 
            this.t_lbl_QQ.AutoSize = true;
            this.t_lbl_QQ.BackColor = Color.Transparent;
            this.t_lbl_QQ.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.t_lbl_QQ.LinkBehavior = LinkBehavior.HoverUnderline;
            this.t_lbl_QQ.LinkColor = Color.FromArgb(103, 103, 103);
            this.t_lbl_QQ.Location = new Point(490, 8);
            this.t_lbl_QQ.Name = "t_lbl_QQ";
            this.t_lbl_QQ.Size = new Size(113, 12);
            this.t_lbl_QQ.TabIndex = 17;
            this.t_lbl_QQ.TabStop = true;
            this.t_lbl_QQ.Tag = "";
            this.t_lbl_QQ.Text = "QQ";
            this.t_lbl_QQ.LinkClicked += new LinkLabelLinkClickedEventHandler(this.t_lbl_QQ_LinkClicked);
            // 
            // UecHelper
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.t_lbl_QQ);
            this.Controls.Add(this.t_lbl_Connect);
            this.Controls.Add(this.t_lbl_ClientTel);
            this.Controls.Add(this.t_lbl_WebSite);
            this.Name = "UecHelper";
            this.Size = new Size(775, 29);
            this.Load += new EventHandler(this.UecHelper_Load);
            this.Paint += new PaintEventHandler(this.UecHelper_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
