/*
 * A strip with a link and OK/Cancel buttons, shown under a combo box list. Each click records its
 * action in SetClickType and raises AfterLinkClick, with the control given to the constructor as
 * the sender. OnLoad reads the show flags once to hide parts, so they must be set before the
 * control loads. By default the link shows and the buttons are hidden.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.BaseControl
{
    internal partial class UComboBoxSet : UUserControl
    {
        #region 构造函数

        public UComboBoxSet(Control previousControl)
        {
            InitializeComponent();
            // This control is passed as the sender of every AfterLinkClick and takes focus when Up
            // is pressed on the link.
            m_PreviousControl = previousControl;
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// One flag governs both the OK and Cancel buttons. It defaults to false.
        /// </summary>
        public bool ShowEnterButton
        {
            get { return m_ShowEnterButton; }
            set { m_ShowEnterButton = value; }
        }

        /// <summary>
        /// 设置“快速设置”连接按钮的显示
        /// </summary>
        public bool ShowSetLink
        {
            get { return m_ShowSetLink; }
            set { m_ShowSetLink = value; }
        }

        /// <summary>
        /// Holds the kind of the last click. Before any click it is the enum's default value.
        /// </summary>
        public SetClickTypes SetClickType
        {
            get { return m_SetClickType; }
            private set { m_SetClickType = value; }
        }

        /// <summary>
        /// 设置链接的显示文字
        /// </summary>
        public string SetLinkText
        {
            get { return t_lblSet.Text; }
            set { t_lblSet.Text = value; }
        }

        #endregion 属性
        #region 事件
        //定义了类的公共事件 AfterLinkClick
        public event AfterClickComboBoxSetEventHandler AfterLinkClick;

        #endregion 事件

        #region 重写Form的事件

        /// <summary>
        /// 重写OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The flags only hide parts here and are not read anywhere else in this class, so
            // changing them after load has no effect through it.
            if (!ShowEnterButton)
            {
                t_btn_Enter.Visible = false;
                t_btn_Cancel.Visible = false;
            }
            if (!ShowSetLink)
                t_lblSet.Visible = false;

        }

        #endregion 重写Form的事件
        #region 组件方法
        //快速设置
        private void t_lblSet_Click(object sender,EventArgs e)
        {
            SetClickType = SetClickTypes.Set;
            // With no subscriber, the click only records the type.
            if (AfterLinkClick != null)
                AfterLinkClick(m_PreviousControl, SetClickType);
        }
        //热键快速设置
        private void t_lblSet_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only the Up key is handled: it returns focus to the control above the strip.
            if (e.KeyCode == Keys.Up)
                m_PreviousControl.Focus();
        }
        //确定按钮
        private void t_btn_Enter_Click(object sender, EventArgs e)
        {
            SetClickType = SetClickTypes.Enter;
            if (AfterLinkClick != null)
                AfterLinkClick(m_PreviousControl, SetClickType);
        }

        //取消按钮
        private void t_btn_Cancel_Click(object sender, EventArgs e)
        {
            SetClickType = SetClickTypes.Cancel;
            if (AfterLinkClick != null)
                AfterLinkClick(m_PreviousControl, SetClickType);
        }
        #endregion 组件方法

        #region Fields

        private SetClickTypes m_SetClickType;
        private Control m_PreviousControl;

        /// <summary>
        /// The link is shown by default, while the buttons stay hidden unless ShowEnterButton is
        /// set.
        /// </summary>
        private bool m_ShowSetLink = true;
        private bool m_ShowEnterButton;

        #endregion Fields
    }
}
