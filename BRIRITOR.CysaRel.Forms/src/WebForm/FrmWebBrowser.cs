/*
 * Window that hosts a UecWebBrowser filling its client area. It sets the window title, then hands
 * the browser either a URL or a page body to show.
 */
using System;
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.WebForm
{
    /// <summary>
    /// WebBrowser窗口
    /// </summary>
    internal partial class FrmWebBrowser : BRIRITOR.UStyle.UBaseForm
    {
        public FrmWebBrowser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定数据转向地址
        /// </summary>
        /// <param name="myTitle">窗口标题</param>
        /// <param name="myUrl">转向地址</param>
        public void BindSource(String myTitle, String myUrl)
        {
            this.Text = myTitle;
            t_uec_WebBrowser.BindData(myUrl, false);
        }

        /// <summary>
        /// 绑定数据转向地址
        /// </summary>
        /// <param name="myTitle">窗口标题</param>
        /// <param name="myUrl">转向地址</param>
        /// <param name="mySize">窗口大小</param>
        public void BindSource(String myTitle, String myUrl,System.Drawing.Size mySize)
        {
            this.Text = myTitle;

            // Each dimension is clamped to the primary monitor on its own: 2000×800 on a 1920×1080
            // screen becomes 1920×800. Any clamping sets t_IsOverflow, which the browser uses to
            // turn scroll bars on.
            Boolean t_IsOverflow = false;
            if (mySize.Width > System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width)
            {
                mySize.Width = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
                t_IsOverflow = true;
            }

            if (mySize.Height > System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height)
            {
                mySize.Height = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
                t_IsOverflow = true;
            }
            // base.Size sets the size of the whole window, borders included, not of the client
            // area.
            base.Size = mySize;
            t_uec_WebBrowser.BindData(myUrl, t_IsOverflow);
        }

        /// <summary>
        /// 绑定页面内容
        /// </summary>
        /// <param name="myTitle">窗口标题</param>
        /// <param name="myPageBody">页面内容</param>
        public void BindSource(String myTitle, byte[] myPageBody)
        {
            this.Text = myTitle;
            // No overflow flag is passed on this path, so the browser keeps its earlier scroll-bar
            // setting.
            t_uec_WebBrowser.BindData(myPageBody);
        }
    }
}
