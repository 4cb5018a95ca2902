/*
 * Shows a loading label, then loads a page into a WebBrowser created on demand. BindData stores
 * either a URL or a byte body. The control's Load event starts a timer, and its first tick builds
 * a hidden browser, starts loading the stored source and adds the browser to the control. When the
 * document completes, the label is hidden, the browser is shown and AfterLoadComplated is called.
 * BindData must run before that tick, because the stored fields are read only then.
 */
using BRIRITOR.UStyle;
using System;
using System.IO;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.WebForm
{
    /// <summary>
    /// WebBrowser控件
    /// </summary>
    internal partial class UecWebBrowser : UserControl
    {
        private String m_PageUrl;
        private Byte[] m_PageBody;
        /// <summary>
        /// True when the last BindData call supplied a body, which the tick loads in place of the
        /// URL.
        /// </summary>
        private Boolean m_IsLoadBody;
        /// <summary>
        /// Read only when the browser is created, to set ScrollBarsEnabled.
        /// </summary>
        private Boolean m_IsOverflow;

        public UecWebBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载完成后触发
        /// </summary>
        public WebBrowserEventHandler AfterLoadComplated { get; set; }

        /// <summary>
        /// 控件加载事件
        /// </summary>
        private void UecWebBrowser_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            try
            {
                // Loading is put off to the first tick; no Interval is set, so the WinForms timer
                // default of 100 ms applies.
                t_ti_Page.Enabled = true;

                // Centers the label horizontally: a width of 612 and a label width of 399 give
                // Left 106.
                t_lbl_Loading.Left = (Width - t_lbl_Loading.Width) / 2;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 延时加载Page
        /// </summary>
        private void t_ti_Page_Tick(object sender, EventArgs e)
        {
            //webbrowser延时加载
            try
            {
                var t_Browser = CreateWebBrowser();
                if (m_IsLoadBody)
                    t_Browser.DocumentStream = new MemoryStream(m_PageBody);
                else
                    t_Browser.Navigate(m_PageUrl);
                this.Controls.Add(t_Browser);
                // Cleared last, so if any step above throws, the timer keeps running and the next
                // tick builds another browser.
                t_ti_Page.Enabled = false;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Web加载完成
        /// </summary>
        private void myPageBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // DocumentCompleted can fire more than once for a page with frames, so these steps
                // and the callback may repeat.
                t_lbl_Loading.Visible = false;
                // The sender is the browser built by CreateWebBrowser, which is the only place
                // this handler is attached.
                var t_Browser = sender as WebBrowser;
                t_Browser.Visible = true;

                if (AfterLoadComplated != null)
                    AfterLoadComplated(t_Browser);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 创建WebBrowser
        /// </summary>
        private WebBrowser CreateWebBrowser()
        {
            var t_Browser = new WebBrowser();
            t_Browser.AllowWebBrowserDrop = false;
            t_Browser.IsWebBrowserContextMenuEnabled = false;
            // Location and Size have no effect once Dock is set to Fill below.
            t_Browser.Location = new System.Drawing.Point(14, 372);
            t_Browser.MinimumSize = new System.Drawing.Size(20, 20);
            t_Browser.Name = "t_Browser";
            t_Browser.ScrollBarsEnabled = m_IsOverflow;
            t_Browser.Size = new System.Drawing.Size(712, 260);
            t_Browser.TabIndex = 4;
            t_Browser.TabStop = false;
            t_Browser.Dock = DockStyle.Fill;
            t_Browser.WebBrowserShortcutsEnabled = true;
            // Script errors on the page raise no dialogs.
            t_Browser.ScriptErrorsSuppressed = true;
            t_Browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(myPageBrowser_DocumentCompleted);
            //未完成加载前隐藏
            t_Browser.Visible = false;

            return t_Browser;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="myUrl">转向</param>
        /// <param name="isOverflow">是否溢出</param>
        public void BindData(String myUrl, Boolean isOverflow)
        {
            // A null or empty URL is refused, while the body overload refuses only null, so an
            // empty byte array is accepted.
            if (String.IsNullOrEmpty(myUrl))
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.RefuseOperate, "要加载的网页地址不可为空");
            m_PageUrl = myUrl;
            m_IsLoadBody = false;
            m_IsOverflow = isOverflow;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="myBody">文档体</param>
        public void BindData(Byte[] myBody)
        {
            if (myBody == null)
                throw new CysaRelException(BRIRITOR.Common.ExceptionType.RefuseOperate, "文档体");
            m_PageBody = myBody;
            // m_IsOverflow is left as it was, so the scroll bars keep the setting from the last
            // URL binding, or false if there was none.
            m_IsLoadBody = true;
        }
    }
}
