/*
 * Turns a single-line skinned text box into one that, on focus, click or key press, opens a taller
 * multi-line editor over itself in a ToolStripDropDown. The popup is built lazily on first show
 * and reused afterwards. Text is copied into the editor whenever it opens and copied back when the
 * dropdown closes. Three flags coordinate the focus, mouse and keyboard handlers: one requests a
 * popup, one marks a click still in progress, and one remembers a Tab pressed in the editor. Alt
 * key combinations typed in the editor are re-posted to the form as a series of character
 * messages.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// RJCP.DLL Framework UStyle控件集 【UI部分】 弹出式多功能文本框
    /// </summary>
    [ToolboxBitmap(typeof(UTextBoxPopup), "Extend.CustomIcon.UTextBoxPopup.png")]
    public class UTextBoxPopup : UTextBox
    {
        /// <summary>
        /// Popup request flag: OnEnter, OnMouseDown and OnKeyDown set it, and PopUpMultiTextBox
        /// clears it after showing, so a single request opens the popup once.
        /// </summary>
        private bool m_IsShowMultiTextBox;
        private bool m_IsAutoPopUp;
        /// <summary>
        /// Set by OnMouseDown and cleared by PopUpMultiTextBox; while set, the dropdown's LostFocus
        /// handler does not close it.
        /// </summary>
        private bool m_IsClickText;
        /// <summary>
        /// Set when Tab is pressed inside the editor, so that closing the dropdown can pass the Tab
        /// on and move focus onward.
        /// </summary>
        private bool m_IsSendTabKey;
        /// <summary>
        /// Popup height as a multiple of this control's height; the setter keeps it at 2 or more.
        /// </summary>
        private int m_PopUpMultiple;
        private ToolStripDropDown m_DropDownList;
        private ToolStripControlHost m_MultiTextHost;
        private UTextBox m_DropDownMultiTextBox;
        /// <summary>
        /// Plain control hosted in the dropdown that sizes the docked editor; it is disposed
        /// together with the dropdown.
        /// </summary>
        private Control m_Container;

        private UMessageHit m_EmptyHitInstance;

        #region IDisposable 成员

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (m_DropDownList != null))
            {
                m_DropDownList.Dispose();
                // m_Container is created in InitMultiTextBox together with m_DropDownList, so a
                // non-null dropdown means the container exists too.
                m_Container.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region IUStyle 成员

        /// <summary>
        /// 
        /// </summary>
        public UTextBoxPopup()
        {
            // Defaults match the DefaultValue attributes below: auto popup on, and a popup three
            // times the control's height.
            m_IsAutoPopUp = true;
            m_IsSendTabKey = false;
            m_PopUpMultiple = 3;
            components = null;

            InitializeComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="container"></param>
        public UTextBoxPopup(System.ComponentModel.IContainer container)
        {
            m_IsAutoPopUp = true;
            m_IsSendTabKey = false;
            m_PopUpMultiple = 3;
            components = null;

            // Registering with the container lets the designer-supplied container dispose this
            // control.
            container.Add(this);
            
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        protected override UMessageHit EmptyHitInstance
        {
            get
            {
                // Built once and cached, so the target is chosen by IsAutoPopUp at the time of
                // first access; later changes to IsAutoPopUp do not rebuild it.
                if (m_EmptyHitInstance == null)
                {
                    if (IsAutoPopUp)
                        m_EmptyHitInstance = new UMessageHit(m_DropDownMultiTextBox);
                    else
                        m_EmptyHitInstance = new UMessageHit(this);
                }

                return m_EmptyHitInstance;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Description("定义当前组件的类型"), Browsable(false), Category("UStyle控件集")]
        public override ControlTypes ControlType
        {
            get { return ControlTypes.UTextBoxPopup; }
        }

        /// <summary>
        /// 
        /// </summary>
        [DefaultValue(true), Category("UStyle控件集"), Description("定义当前控件是否自动弹出多行文本框"),Localizable(true)]
        public bool IsAutoPopUp
        {
            get
            {
                return m_IsAutoPopUp;
            }
            set
            {
                m_IsAutoPopUp = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前控件自动弹出多行文本框是原始控件的倍数"), DefaultValue(3), Localizable(true)]
        public int PopUpMultiple
        {
            get
            {
                return m_PopUpMultiple;
            }
            set
            {
                // The equality check runs before clamping, so any value below 2 is still stored as
                // 2. For example, assigning 1 stores 2, and with Height 21 an existing container
                // becomes 42 high.
                if (m_PopUpMultiple == value)
                    return;

                if (value < 2)
                    value = 2;

                m_PopUpMultiple = value;

                if (m_Container != null)
                    m_Container.Height = Height * value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_DropDownMultiTextBox_PreviewKeyDown(object sender,PreviewKeyDownEventArgs e)
        {
            // PreviewKeyDown fires before the editor handles the key, so a Tab is recorded here
            // even though the editor may not raise KeyDown for it.
            if(e.KeyCode == Keys.Tab)
                m_IsSendTabKey = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownMultiTextBox_KeyDown(object sender,KeyEventArgs e)
        {
            if(e.Alt)
            {
                // The key code is cast straight to a char, so Alt+A yields "A".
                string keyValue = ((char)e.KeyCode).ToString();
                SendAsyncMessage(keyValue);
            }

            // Forwards the key to this control's OnKeyDown. That calls PopUpMultiTextBox again,
            // but the popup is not re-shown while the dropdown is visible, because the request
            // flag is only set when the dropdown is hidden.
            OnKeyDown(e);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownMultiTextBox_LostFocus(object sender,EventArgs e)
        {
            // The dropdown has AutoClose off, so the editor losing focus is what closes it.
            m_DropDownList.Close();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownMultiTextBox_DoubleClick(object sender,EventArgs e)
        {
            OnDoubleClick(e);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownMultiTextBox_MouseDoubleClick(object sender,MouseEventArgs e)
        {
            OnMouseDoubleClick(e);

            // Raising the event may change this control's Text, so the editor is refreshed from it
            // afterwards.
            if (m_DropDownMultiTextBox != null)
                m_DropDownMultiTextBox.Text = Text;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        bool m_DropDownMultiTextBox_ProcessNestCmdKey(ref Message msg,Keys keyData)
        {
            // Command keys pressed in the editor are handled through this control's base
            // ProcessCmdKey, so shortcuts act as if typed here.
            return base.ProcessCmdKey(ref msg,keyData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownList_Closing(object sender,ToolStripDropDownClosingEventArgs e)
        {
            // Writes the edited text back and restores TabStop, which OnEnter and OnMouseDown
            // turned off.
            this.Text = m_DropDownMultiTextBox.Text;
            base.TabStop = true;

            if (m_IsSendTabKey)
            {
                m_IsSendTabKey = false;
                // SendKeys is used so that the Tab is processed after the dropdown closes and
                // moves focus from this control to the next one.
                SendKeys.Send("{Tab}");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownList_Enter(object sender,EventArgs e)
        {
            m_DropDownMultiTextBox.Text = this.Text;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownList_LostFocus(object sender,EventArgs e)
        {
            // The close is skipped while a popup request or a click is still pending, so a show
            // that is under way is not cancelled.
            if (m_IsShowMultiTextBox)
                return;

            if (m_IsClickText)
                return;

            m_DropDownList.Close();

            this.Focus();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DropDownList_Paint(object sender,PaintEventArgs e)
        {
            Rectangle _rect = e.ClipRectangle;
            // Shrinking by one pixel keeps the right and bottom edges inside the area. For
            // example, a 100×60 clip rectangle becomes 99×59, which DrawRectangle outlines over
            // pixels 0 to 99 and 0 to 59.
            _rect.Width = _rect.Width - 1;
            _rect.Height = _rect.Height - 1;
            e.Graphics.DrawRectangle(SkinStyleManage.CurrentSkin.BoderOnFousedColor, _rect);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Enter fires before GotFocus, so the request flag set in OnEnter is already true here
            // and the popup opens when the control is focused.
            PopUpMultiTextBox();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            base.TabStop = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Marks the click so that the dropdown's LostFocus handler does not close the popup
            // while it is being opened.
            m_IsClickText = true;

            if (m_DropDownList != null)
            {
                if (!m_DropDownList.Visible)
                {
                    if (!m_IsShowMultiTextBox)
                        m_IsShowMultiTextBox = true;
                }
            }

            PopUpMultiTextBox();

            // TabStop stays off while the popup is active, so tabbing does not cycle back into
            // this control; the closing and LostFocus handlers turn it back on.
            base.TabStop = false;

            if (m_DropDownMultiTextBox != null)
            {
                m_DropDownMultiTextBox.Text = this.Text;
                m_DropDownMultiTextBox.Focus();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            base.TabStop = false;

            m_IsShowMultiTextBox = true;

            // Places the caret at the end with nothing selected instead of selecting the whole
            // text.
            if (Text.Length > 0)
            {
                SelectionLength = 0;
                SelectionStart = this.TextLength;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (m_DropDownList != null)
            {
                if (!m_DropDownList.Visible) 
                {
                    if (!m_IsShowMultiTextBox)
                        m_IsShowMultiTextBox = true;
                }
            }

            PopUpMultiTextBox();
        }
        #endregion

        /// <summary>
        /// 
        /// </summary>
        private void PopUpMultiTextBox()
        {
            // No popup appears when auto popup is off or when nothing has requested one.
            if (!IsAutoPopUp)
                return;
            if (!m_IsShowMultiTextBox)
                return;

            if (m_DropDownList == null)
                InitMultiTextBox();
            
            // Editing rules and look are copied from this control on every show, so later changes
            // to its properties reach the editor.
            m_DropDownMultiTextBox.BackColor = BackColor;

            m_DropDownMultiTextBox.ReadOnly = ReadOnly;
            m_DropDownMultiTextBox.MaxLength = MaxLength;
            m_DropDownMultiTextBox.CharacterCasing = CharacterCasing;
            m_DropDownMultiTextBox.MaxLengthControlMode = MaxLengthControlMode;
            m_DropDownMultiTextBox.InputValueType = InputValueType;
            m_DropDownMultiTextBox.DoubleByteControlMode = DoubleByteControlMode;
            m_DropDownMultiTextBox.DisablePaste = DisablePaste;

            m_DropDownMultiTextBox.Text = this.Text;

            m_DropDownList.BackColor = BackColor;
            // The point is relative to this control, so the dropdown opens at its top-left corner
            // and covers it.
            m_DropDownList.Show(this, new Point(0, 0));

            m_DropDownMultiTextBox.Focus();
            m_DropDownMultiTextBox.SelectionLength = 0;
            if (m_DropDownMultiTextBox.Text.Length > 0)
                m_DropDownMultiTextBox.SelectionStart = m_DropDownMultiTextBox.Text.Length;

            // Both flags are cleared only after the editor has focus, so focus changes during the
            // show do not close the dropdown.
            m_IsShowMultiTextBox = false;
            m_IsClickText = false;
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitMultiTextBox()
        {
            //m_DropDownList
            m_DropDownList = new ToolStripDropDown();
            m_DropDownList.TabStop = false;
            // With AutoClose off the dropdown stays open until Close is called, which happens only
            // in the LostFocus handlers.
            m_DropDownList.AutoClose = false;
            m_DropDownList.DropShadowEnabled = false;
            m_DropDownList.Paint += new PaintEventHandler(m_DropDownList_Paint);

            //m_DropDownMultiTextBox
            m_DropDownMultiTextBox = new UTextBox();
            m_DropDownMultiTextBox.ScrollBars = ScrollBars.Vertical;
            m_DropDownMultiTextBox.ReadOnly = ReadOnly;
            m_DropDownMultiTextBox.BackColor = this.BackColor;
            
            // The editor takes this control's TabIndex, so tab order stays consistent inside the
            // popup.
            m_DropDownMultiTextBox.TabIndex = this.TabIndex;
            m_DropDownMultiTextBox.Text = this.Text;
            m_DropDownMultiTextBox.Multiline = true;
            m_DropDownMultiTextBox.Dock = DockStyle.Fill;
            m_DropDownMultiTextBox.CausesValidation = true;
            m_DropDownMultiTextBox.BorderStyle = BorderStyle.None;

            m_DropDownMultiTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(m_DropDownMultiTextBox_PreviewKeyDown);
            m_DropDownMultiTextBox.KeyDown += new KeyEventHandler(m_DropDownMultiTextBox_KeyDown);
            m_DropDownMultiTextBox.LostFocus += new EventHandler(m_DropDownMultiTextBox_LostFocus);
            m_DropDownMultiTextBox.DoubleClick += new EventHandler(m_DropDownMultiTextBox_DoubleClick);
            m_DropDownMultiTextBox.MouseDoubleClick+=new MouseEventHandler(m_DropDownMultiTextBox_MouseDoubleClick);
            m_DropDownMultiTextBox.ProcessNestCmdKey += new CmdKeyEventHandler(m_DropDownMultiTextBox_ProcessNestCmdKey);

            m_Container = new Control();
            m_Container.TabStop = false;
            // The container is 2 pixels narrower than the control and PopUpMultiple times its
            // height. For example, with 120×21 and multiple 3 it is 118×63.
            m_Container.Width = Width - 2;
            m_Container.Height = Height * m_PopUpMultiple;
            m_Container.Controls.Add(m_DropDownMultiTextBox);

            // ToolStripControlHost is what lets an ordinary control sit inside a
            // ToolStripDropDown.
            m_MultiTextHost = new ToolStripControlHost(m_Container);

            m_DropDownList.Items.Add(m_MultiTextHost);
            m_DropDownList.Closing += new ToolStripDropDownClosingEventHandler(m_DropDownList_Closing);
            m_DropDownList.Enter += new EventHandler(m_DropDownList_Enter);
            m_DropDownList.LostFocus += new EventHandler(m_DropDownList_LostFocus);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="keyValue"></param>
        private void SendAsyncMessage(string keyValue)
        {
            IntPtr myForm = FindForm().Handle;
            // Both handles are taken from the form, so each posted message is addressed to the
            // form window.
            IntPtr hwndControl = FindForm().Handle;

            //模拟产生字符串
            string str = "consolas27738797:tttt:输入法;" + keyValue + ";consolas37285732";

            //将字符串分解后产生消息
            //这样做的目的在于，我可以模拟连续按键操作
            UnicodeEncoding Encoding = new UnicodeEncoding();
            // Each character of the built string, including keyValue embedded between fixed text,
            // is posted separately as WM_CHAR. PostMessage only queues the messages, so they are
            // handled after this method returns.
            char[] keys = Encoding.GetChars(Encoding.GetBytes(str));
            foreach (char key in keys)
            {
                Message msg = Message.Create(hwndControl,WindowsAPI.WM_CHAR,new IntPtr(key),new IntPtr(0));
                WindowsAPI.PostMessage(msg.HWnd,msg.Msg,msg.WParam,msg.LParam);
            }
        }
    }
}
