/*
 * Lazily builds the OK, Cancel, Yes and No buttons of a message dialog and wires all four to one
 * click handler. Each button carries a string Tag, which the handler maps to the form's
 * DialogResult before closing the form. One SetButtonLocation overload centres the chosen buttons
 * in a row near the container's bottom edge. The other lines the buttons up from a given left edge
 * and returns where the row ends.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BRIRITOR.UStyle.ControlEx
{
    internal class UMessageButton
    {
        #region 变量
        //按钮集合
        private UButton m_EnterButton;
        private UButton m_CancelButton;
        private UButton m_YesButton;
        private UButton m_NoButton;
        /// <summary>
        /// Horizontal gap between neighbouring buttons, in pixels.
        /// </summary>
        private int m_ButtonMargin = 7;
        //按钮的底部边距
        private int m_BottonBottomMargin = 8;
        #endregion
        #region 属性
        public UButton EnterButton
        {
            get
            {
                // Created on first access and reused afterwards; every read also sets Visible to
                // true, so reading the property is enough to show the button.
                if (m_EnterButton == null)
                {
                    m_EnterButton = new UButton();
                    m_EnterButton.BackColor = Color.Transparent;
                    m_EnterButton.Text = "确定";
                    m_EnterButton.Tag = "Enter";
                    // Button_Click identifies the button by its Tag, not its text, so the text can
                    // change without changing the result.
                    m_EnterButton.Click += new EventHandler(Button_Click);
                }
                 m_EnterButton.Visible = true;
                return m_EnterButton;
            }
        }
        public UButton CancelButton
        {
            get
            {
                if (m_CancelButton == null)
                {
                    m_CancelButton = new UButton();
                    m_CancelButton.BackColor = Color.Transparent;
                    m_CancelButton.Text = "取消";
                    m_CancelButton.Tag = "Cancel";
                    m_CancelButton.Click += new EventHandler(Button_Click);
                }
                m_CancelButton.Visible = true;
                return m_CancelButton;

            }
        }
        public UButton YesButton
        {
            get
            {
                if (m_YesButton == null)
                {
                    m_YesButton = new UButton();
                    m_YesButton.BackColor = Color.Transparent;
                    m_YesButton.Text = "是";
                    m_YesButton.Tag = "Yes";
                    m_YesButton.Click += new EventHandler(Button_Click);
                }
                m_YesButton.Visible = true;
                return m_YesButton; 
            }
        }
        public UButton NoButton
        {
            get
            {
                if (m_NoButton == null)
                {
                    m_NoButton = new UButton();
                    m_NoButton.BackColor = Color.Transparent;
                    m_NoButton.Text = "否";
                    m_NoButton.Tag = "No";
                    m_NoButton.Click += new EventHandler(Button_Click);
                }
                m_NoButton.Visible = true;
                return m_NoButton;
                
            }
        }
        #endregion
        #region 事件处理方法
        private void Button_Click(object sender,EventArgs e)
        {
            //获取发送的按钮对象
            Button myButton = sender as Button;
            // A sender that is not a Button, or a button not placed on a form, is ignored.
            if(myButton == null)
                return;
            //获取当前的form对象
            Form form = myButton.FindForm();
            if (form == null)
                return;
            //设置返回值
            string tag = myButton.Tag as string;
            // An unknown or missing tag leaves DialogResult as it is, but the form is still
            // closed.
            switch (tag)
            {
                case "No":
                    form.DialogResult = DialogResult.No;
                    break;
                case "Yes":
                    form.DialogResult = DialogResult.Yes;
                    break;
                case "Enter":
                    form.DialogResult = DialogResult.OK;
                    break;
                case "Cancel":
                    form.DialogResult = DialogResult.Cancel;
                    break;
            }
            form.Close();
        }
        #endregion
        #region Public方法
        /// <summary>
        /// 设置按钮位置
        /// </summary>
        /// <param name="showContainer"></param>
        /// <param name="showButtons"></param>
        public void SetButtonLocation(Control showContainer,params UButton[] showButtons)
        {
            if(showContainer == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ArgumentNull,
                               "showContainer");
            // An empty list changes nothing; this check also keeps GetStartButtonLocal from
            // reading showButtons[0].
            if(showButtons == null || showButtons.Length == 0)
                return;
            //按钮起始位置
            Point startLocalButton = GetStartButtonLocal(showContainer, showButtons);
            int currLeft = startLocalButton.X;

            // Example: two 75-pixel buttons in a container 300 wide get X values 71 and 153, both
            // at the same Y.
            for(int i=0;i<showButtons.Length;i++)
            {
                //设置button的位置
                Point myButtonLocal = new Point(currLeft, startLocalButton.Y);
                showButtons[i].Location = myButtonLocal;
                currLeft += showButtons[i].Width + m_ButtonMargin;
                //置前
                showButtons[i].BringToFront();
            }
        }
        /// <summary>
        /// 设置button的位置
        /// </summary>
        /// <param name="myRight"></param>
        /// <param name="showButtons"></param>
        /// <returns></returns>
        public int SetButtonLocation(int myRight,params UButton[] showButtons)
        {

            // A null array returns 0; an empty array returns myRight.
            if (showButtons == null)
                return 0;
            int currLeft = myRight;
            int startLocal = 0;
            // Example: myRight 10 and two 75-pixel buttons give Left values 10 and 92 and a return
            // of 174, which is one gap past the last button's right edge at 167.
            for(int i=0;i<showButtons.Length;i++)
            {
                showButtons[i].Left = currLeft;
                currLeft += showButtons[i].Width + m_ButtonMargin;
                startLocal += showButtons[i].Width + m_ButtonMargin;
            }
            startLocal += myRight;
            return startLocal;
        }
        #endregion
        #region Private方法
        /// <summary>
        /// 取得按钮的初始Localtion
        /// </summary>
        /// <returns></returns>
        private Point GetStartButtonLocal(Control showContainer,params UButton[] showButtons)
        {
            // The row width is the button widths plus one margin between each pair: two 75-pixel
            // buttons give 150 + 7 = 157, so in a container 300 wide X = (300 - 157) / 2 = 71. Y
            // puts the bottom edge 8 pixels above the container's bottom, using the first button's
            // height for the whole row.
            var btnSumWidth = 0;
            for (int i = 0; i < showButtons.Length; i++)
            {
                btnSumWidth+=showButtons[i].Width;
            }
            //得到所有button的宽度
            btnSumWidth += m_ButtonMargin * (showButtons.Length - 1);
            //初始按钮位置
           return new Point
                        {
                            X = (showContainer.Width - btnSumWidth) / 2,
                            Y = showContainer.Height - showButtons[0].Height - m_BottonBottomMargin
                        };
        }
        #endregion
    }
}
