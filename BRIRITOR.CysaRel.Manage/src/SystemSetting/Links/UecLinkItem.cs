/*
 * Shows one link as a clickable image with a centred title, and opens the link's command text when
 * the image is clicked. BindSource must run first. It stores the link, fills in the image and
 * title, and centres the title by measuring its text. On click, GetFormatUrl fills the
 * placeholders listed in ParamsNames into CmdText, and Process.Start launches the result. Any
 * exception is shown through UMessageBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;
using BRIRITOR.Monitoring;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    /// <summary>
    /// 菜单链接项自定义控件
    /// </summary>
    partial class UecLinkItem : UUserControl
    {

        MLinks m_CurrentLink;
        #region 构造方法

        /// <summary>
        /// 初始化 <see cref="UecLinkItem"/> 类的新实例
        /// </summary>
        public UecLinkItem()
        {
            InitializeComponent();
        }

        #endregion

        #region 窗体事件
        /// <summary>
        /// 项单击
        /// </summary>
        void t_pic_Image_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {



                string formatUrl = this.GetFormatUrl(m_CurrentLink);
                System.Diagnostics.Process.Start(formatUrl);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex); ;
            }
        }
        #endregion

        #region 外部接口
        /// <summary>
        /// 绑定菜单链接信息
        /// </summary>
        /// <param name="myLink"></param>
        public void BindSource(MLinks myLink)
        {
            m_CurrentLink = myLink;
            t_lbl_Title.Text = myLink.Title;
            t_pic_Image.Image = myLink.ItemImage;

            Graphics myGraphics = CreateGraphics();
            SizeF mySize = myGraphics.MeasureString(myLink.Title, t_lbl_Title.Font);
            // Centres the title across the control. With the 125-pixel width and a 68-pixel title,
            // left = (125 - 68) / 2 = 28.
            int myLeft = (this.Width - (int)mySize.Width) / 2;
            t_lbl_Title.Location = new Point(myLeft, t_lbl_Title.Location.Y);
        }
        #endregion

        #region 内部接呀
        private string GetFormatUrl(MLinks myItem)
        {
            if (string.IsNullOrEmpty(myItem.ParamsNames)) return myItem.CmdText;
            // The names are split on commas without trimming, so " %SoftAccount%" with a leading
            // space matches no case.
            string[] myPar = myItem.ParamsNames.Split(new char[]{','});
            string myUrl = myItem.CmdText;
            foreach (string item in myPar)
            {
                switch (item)
                {
                    // Only %SoftAccount% is replaced, with the registered software account. Other
                    // names are left in the URL as written.
                    case "%SoftAccount%":
                        myUrl = myUrl.Replace(item, InitMonitoring.RegisterInfo.SoftwareAccount);
                        break;
                    default:
                        break;
                }
            }
            return myUrl;
        }
        #endregion
    }
}
