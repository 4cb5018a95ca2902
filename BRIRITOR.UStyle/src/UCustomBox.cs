using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.BaseForm;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 自定义提示消息框，功能类似于Warning弹出框
    /// 相关样式--UCustomBox
    /// </summary>
    public sealed class UCustomBox
    {
        /// <summary>
        /// UTip定位帮助类
        /// </summary>
        private UTipPostition m_UTipPostition;

        /// <summary>
        /// 消息框
        /// </summary>
        private UStateMessageBox m_MessageBox;

        /// <summary>
        /// UTip定位帮助类,单例模式
        /// </summary>
        private UTipPostition UTipPostitionInstance 
        {
            get 
            {
                // Created on first use and reused for every later Show.
                if (m_UTipPostition == null) 
                {
                    m_UTipPostition = new UTipPostition();
                }

                return m_UTipPostition;
            }
        }

        #region  显示方法

        /// <summary>
        /// 自动以控件内容大小显示，该方法和ShowDefaultBoxSize作用相同，都会自动调整弹出窗体的大小
        /// </summary>
        /// <param name="myTitle">提示框标题</param>
        /// <param name="myControl">提示框显示组件</param>
        /// <param name="myLocation">提示框显示位置</param>
        /// <returns>无</returns>
        public void ShowAutoSize(string myTitle, UserControl myControl, FormLocations myLocation = FormLocations.RightBottom)
        {
            ShowAutoSize(myTitle,myControl,null,myLocation);
        }

        /// <summary>
        /// 自动以控件内容大小显示，该方法和ShowDefaultBoxSize作用相同，都会自动调整弹出窗体的大小
        /// </summary>
        /// <param name="myTitle">提示框标题</param>
        /// <param name="myControl">提示框显示组件</param>
        /// <param name="parentForm">父窗体<para>如果说明参数值，则UCustomBox会定位到父窗体的位置显示，如果不指定则会在屏幕的右下角显示</para></param>
        /// <param name="myLocation">提示框显示位置</param>
        /// <returns>无</returns>
        public void ShowAutoSize(string myTitle, UserControl myControl,Form parentForm, FormLocations myLocation = FormLocations.RightBottom) 
        {
            //计算消息窗体的大小
            Size formSize = new Size();
            formSize.Width = myControl.Width + myControl.Margin.Horizontal + 5;
            formSize.Height = myControl.Height + myControl.Margin.Vertical + 47;

            // The size passed on is the panel's own size plus its margins, with a fixed 5 pixels
            // more in width and 47 more in height; a 300x200 panel with 3-pixel margins gives a
            // 311x253 window.
            Show(myTitle,myControl,parentForm,myLocation,formSize);
        }

        /// <summary>
        /// 指定提示窗口的显示大小
        /// </summary>
        /// <param name="myTitle">提示框标题</param>
        /// <param name="myControl">提示框显示组件</param>
        /// <param name="parentForm">父窗体<para>如果说明参数值，则UCustomBox会定位到父窗体的位置显示，如果不指定则会在屏幕的右下角显示</para></param>
        /// <param name="myLocation">提示框显示位置</param>
        /// <param name="mySize">窗体的大小</param>
        /// <returns>无</returns>
        public void Show(string myTitle, UserControl myControl, Form parentForm, FormLocations myLocation, Size mySize) {
            // Each call makes a new window and overwrites the field, so Close only ever reaches the
            // most recently shown window.
            m_MessageBox = new UStateMessageBox();
            m_MessageBox.IsShowCloseButton = true;
            // This callback lets the box dispose its own window once it closes, and clear the field
            // when it is still the current one, so Close after that point does nothing.
            UStateMessageBox box = m_MessageBox;
            m_MessageBox.AfterClose = () =>
            {
                if (box == m_MessageBox)
                    AfterMessageBoxClose();
                else
                    box.Dispose();
            };

            m_MessageBox.AddNestingControl(myControl);
            m_MessageBox.Text = myTitle;
            m_MessageBox.Size = mySize;

            //显示消息框
            UTipPostitionInstance.SetFormShowPostition(m_MessageBox, parentForm, myLocation);
            // With a parent the window is shown as owned by it, so it stays above that form;
            // without one it is shown unowned.
            if(parentForm != null)
                m_MessageBox.Show(parentForm);
            else
                m_MessageBox.Show();
        }

        /// <summary>
        /// 关闭已经打开的显示框,如果没有打开的显示框则什么也不做
        /// </summary>
        /// <returns>无</returns>
        public void Close() {
            // Safe to call before any Show or after the window has already closed, since the field
            // is then null.
            if (m_MessageBox == null) return ;
            m_MessageBox.Close();
        }

        #endregion

        /// <summary>
        /// 提示框关闭后做的事情
        /// </summary>
        /// <returns>无</returns>
        private void AfterMessageBoxClose()
        {
            if (m_MessageBox != null) {
                m_MessageBox.Dispose();
                m_MessageBox = null;
            }
        }
    }
}
