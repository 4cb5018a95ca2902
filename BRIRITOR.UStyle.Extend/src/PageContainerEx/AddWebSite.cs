/*
 * Dialog that asks for a web address and, when the auto option is checked, fetches the page's
 * title and icon on a background thread before closing with OK. On Enter, the typed text is stored
 * in WebSite. The dialog then either closes at once or queues ReadTitleAndLogo through delegate
 * BeginInvoke. That worker fills PageTitle and PageIcon, then marshals OnPageInfoLoaded back to
 * the UI thread, which restores the cursor and closes the form. A caller reads the three
 * properties after DialogResult.OK; a failed fetch leaves the title empty and the icon null.
 */
namespace BRIRITOR.UStyle.PageContainerEx
{
    using BRIRITOR.Common;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.Properties;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    internal class AddWebSite : UBaseForm
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string webSite;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pageTitle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Bitmap pageIcon;
        private IContainer components;
        private ULabel uLabel1;
        private UTextBox t_txtAddress;
        private UButton t_btnEnter;
        private UButton t_btnCancel;
        private ULabel t_lblHint;
        private UCheckBox t_ckbAuto;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AddWebSite()
        {
            this.components = null;
            this.InitializeComponent();
        }

        private void ReadTitleAndLogo()
        {
            // 0x1388 is 5000, so the page request times out after 5 seconds; UTF-8 is only the
            // first guess at decoding.
            string msg = this.GetHtmlInfo(this.WebSite, 0x1388, Encoding.UTF8);
            this.PageTitle = this.GetTitle(msg);
            this.PageIcon = this.GetPageLogo(this.WebSite);
            AnonymityEventHandle method = new AnonymityEventHandle(this.OnPageInfoLoaded);
            // Runs on a thread-pool thread, so the cursor, DialogResult and Close must be reached
            // through Invoke on the UI thread; if the form is not Created, the callback is skipped
            // and the dialog stays open.
            if (base.Created)
            {
                base.Invoke(method);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BindSource(string msg)
        {
            this.t_txtAddress.Text = msg;
        }

        private string GetHtmlInfo(string url, int timeout, Encoding enCodeType)
        {
            // The scheme prefix is added to this local copy only, so WebSite keeps exactly what
            // the user typed.
            if (!url.StartsWith("http://") && !url.StartsWith(ResourcesEx.H_039))
            {
                url = "http://" + url;
            }
            string html = "";
            StreamReader str = null;
            HttpWebResponse HttpWResp = null;
            try
            {
                HttpWebRequest myReq = (HttpWebRequest) WebRequest.Create(url);
                myReq.Timeout = timeout;
                myReq.UserAgent = ResourcesEx.H_040;
                myReq.Accept = ResourcesEx.H_041;
                myReq.KeepAlive = true;
                myReq.Headers.Add(ResourcesEx.H_042, ResourcesEx.H_043);
                HttpWResp = (HttpWebResponse) myReq.GetResponse();
                if (HttpWResp.StatusCode != HttpStatusCode.OK)
                {
                    return string.Empty;
                }
                // Only one Read into a 500-byte buffer is made, so the title has to appear near
                // the start of the page; bytes the read does not fill stay zero and are decoded
                // too.
                byte[] buffer = new byte[500];
                Stream receiveStream = HttpWResp.GetResponseStream();
                receiveStream.Read(buffer, 0, buffer.Length);
                html = enCodeType.GetString(buffer);
                // The same bytes are decoded a second time when the encoding named in the first
                // decode differs from the guess; any exception in this block is swallowed and
                // gives string.Empty.
                Encoding codeType = this.GetEncodingCode(html);
                if (codeType != enCodeType)
                {
                    html = codeType.GetString(buffer);
                }
                return html;
            }
            catch
            {
            }
            finally
            {
                if (str != null)
                {
                    str.Close();
                }
                if (HttpWResp != null)
                {
                    HttpWResp.Close();
                }
            }
            return string.Empty;
        }

        private Encoding GetEncodingCode(string msg)
        {
            string pat = ResourcesEx.H_044;
            // The named group's text is handed straight to Encoding.GetEncoding, which throws on a
            // name it does not know; the caller's catch absorbs that.
            string charset = Regex.Match(msg, pat).Groups[ResourcesEx.H_045].Value;
            Encoding codeType = Encoding.GetEncoding(charset);
            return codeType;
        }

        private Bitmap GetPageLogo(string url)
        {
            string iconUrl = string.Empty;
            if (url.IndexOf("http://", StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                iconUrl = url + "/favicon.ico";
            }
            else
            {
                iconUrl = string.Format(ResourcesEx.H_046, url);
            }
            Stream responseStream = null;
            HttpWebResponse resp = null;
            try
            {
                HttpWebRequest req = (HttpWebRequest) WebRequest.Create(iconUrl);
                resp = (HttpWebResponse) req.GetResponse();
                responseStream = resp.GetResponseStream();
                Bitmap bmp;
                // GDI+ needs a stream-backed Bitmap's stream to stay open, so the image is copied
                // into an independent Bitmap before the stream is closed in finally.
                using (Bitmap tmp = new Bitmap(responseStream))
                {
                    bmp = new Bitmap(tmp);
                }
                resp.Close();
                return bmp;
            }
            catch
            {
            }
            finally
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                    responseStream.Dispose();
                }
                if (resp != null)
                {
                    resp.Close();
                }
            }
            return null;
        }

        private string GetTitle(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            string pattern = ResourcesEx.H_047;
            Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
            // The whole regex match is returned, not a group, and no match yields an empty string.
            return re.Match(html).Value.Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.uLabel1 = new ULabel(this.components);
            this.t_txtAddress = new UTextBox(this.components);
            this.t_btnEnter = new UButton(this.components);
            this.t_btnCancel = new UButton(this.components);
            this.t_lblHint = new ULabel(this.components);
            this.t_ckbAuto = new UCheckBox(this.components);
            base.SuspendLayout();
            this.uLabel1.AutoSize = true;
            this.uLabel1.BackColor = Color.Transparent;
            this.uLabel1.Location = new Point(0x1a, 50);
            this.uLabel1.Name = ResourcesEx.H_048;
            this.uLabel1.Size = new Size(0x1d, 12);
            this.uLabel1.TabIndex = 0;
            this.uLabel1.Text = ResourcesEx.H_049;
            this.t_txtAddress.BackColor = Color.FromArgb(0xcd, 0xeb, 0xcd);
            this.t_txtAddress.BorderStyle = BorderStyle.FixedSingle;
            this.t_txtAddress.DoubleByteControlMode = DoubleByteControlModes.None;
            this.t_txtAddress.Location = new Point(0x3d, 0x30);
            this.t_txtAddress.MustInput = true;
            this.t_txtAddress.Name = ResourcesEx.H_050;
            this.t_txtAddress.Size = new Size(0x169, 0x15);
            this.t_txtAddress.TabIndex = 1;
            this.t_btnEnter.BackColor = Color.Transparent;
            this.t_btnEnter.Location = new Point(0x11e, 100);
            this.t_btnEnter.Name = ResourcesEx.H_051;
            this.t_btnEnter.Size = new Size(0x41, 0x17);
            this.t_btnEnter.TabIndex = 2;
            this.t_btnEnter.Text = ResourcesEx.H_052;
            this.t_btnEnter.UseVisualStyleBackColor = false;
            this.t_btnEnter.Click += new EventHandler(this.t_btnEnter_Click);
            this.t_btnCancel.BackColor = Color.Transparent;
            this.t_btnCancel.DialogResult = DialogResult.Cancel;
            this.t_btnCancel.Location = new Point(0x165, 100);
            this.t_btnCancel.Name = ResourcesEx.H_053;
            this.t_btnCancel.Size = new Size(0x41, 0x17);
            this.t_btnCancel.TabIndex = 3;
            this.t_btnCancel.Text = ResourcesEx.H_054;
            this.t_btnCancel.UseVisualStyleBackColor = false;
            this.t_btnCancel.Click += new EventHandler(this.t_btnCancel_Click);
            this.t_lblHint.AutoSize = true;
            this.t_lblHint.BackColor = Color.Transparent;
            this.t_lblHint.Font = new Font(ResourcesEx.H_055, 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.t_lblHint.ForeColor = Color.White;
            this.t_lblHint.Location = new Point(0x88, 7);
            this.t_lblHint.Name = ResourcesEx.H_056;
            this.t_lblHint.Size = new Size(0xac, 20);
            this.t_lblHint.TabIndex = 4;
            this.t_lblHint.Text = ResourcesEx.H_057;
            this.t_lblHint.Visible = false;
            this.t_ckbAuto.AutoSize = true;
            this.t_ckbAuto.BackColor = Color.Transparent;
            this.t_ckbAuto.Checked = true;
            this.t_ckbAuto.CheckState = CheckState.Checked;
            this.t_ckbAuto.Location = new Point(0x3d, 0x4b);
            this.t_ckbAuto.Name = ResourcesEx.H_058;
            this.t_ckbAuto.ReadOnlyColor = ReadOnlyColors.Standard;
            this.t_ckbAuto.Size = new Size(0x9c, 0x10);
            this.t_ckbAuto.TabIndex = 5;
            this.t_ckbAuto.Text = ResourcesEx.H_059;
            this.t_ckbAuto.UseVisualStyleBackColor = false;
            base.AcceptButton = this.t_btnEnter;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.t_btnCancel;
            base.CanResize = false;
            base.ClientSize = new Size(0x1bc, 0x88);
            base.Controls.Add(this.t_ckbAuto);
            base.Controls.Add(this.t_lblHint);
            base.Controls.Add(this.t_btnCancel);
            base.Controls.Add(this.t_btnEnter);
            base.Controls.Add(this.t_txtAddress);
            base.Controls.Add(this.uLabel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = ResourcesEx.H_060;
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourcesEx.H_061;
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void OnPageInfoLoaded()
        {
            this.Cursor = Cursors.Default;
            // Setting DialogResult before Close lets a ShowDialog caller see OK and read PageTitle
            // and PageIcon.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void t_btnEnter_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.t_txtAddress.Text))
            {
                UMessageBox.Waring(ResourcesEx.H_048, DialogSizes.Wide);
                this.t_txtAddress.Focus();
            }
            else
            {
                try
                {
                    this.WebSite = this.t_txtAddress.Text;
                    if (this.t_ckbAuto.Checked)
                    {
                        // Disabling Enter keeps a second fetch from being queued while one is
                        // pending; the hint label and wait cursor stay until OnPageInfoLoaded
                        // resets the cursor and closes.
                        this.t_btnEnter.Enabled = false;
                        this.t_lblHint.Visible = true;
                        this.Cursor = Cursors.WaitCursor;
                        new AnonymityEventHandle(this.ReadTitleAndLogo).BeginInvoke(null, null);
                    }
                    else
                    {
                        // Without the auto option no request is made, so PageTitle and PageIcon
                        // stay null.
                        base.DialogResult = DialogResult.OK;
                        base.Close();
                    }
                }
                catch
                {
                }
            }
        }

        public string WebSite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.webSite;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.webSite = value;
            }
        }

        /// <summary>
        /// Empty when the page could not be read or no title matched; null when no fetch was made.
        /// </summary>
        public string PageTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pageTitle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.pageTitle = value;
            }
        }

        /// <summary>
        /// Null when the icon request or image decoding fails, or when no fetch was made; the
        /// bitmap is a copy not tied to any network stream.
        /// </summary>
        public Bitmap PageIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pageIcon;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.pageIcon = value;
            }
        }
    }
}
