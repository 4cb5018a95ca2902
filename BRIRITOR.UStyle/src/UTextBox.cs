/*
 * Extends the WinForms TextBox with skin-driven colors and borders, required-input checking, an
 * empty-text hint, Enter-key navigation and input filtering. Typed keys pass through OnKeyPress,
 * where GetInputText builds the typed value (converting or rejecting full-width characters) and
 * IsAllowInputTextType tests the text that would result against InputValueType. Paste messages go
 * to FormatRightMenuPaste, which rewrites the clipboard before the base control pastes and then
 * puts the original text back. OnTextChanged trims text to MaxLength under a custom character
 * count, and WndProc draws the hint, the border and a subclass hook after the base paint. Coloring
 * and Enter registration do nothing until the control is created, so OnCreateControl applies them
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.Common.Text;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 文本框组件类
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class UTextBox : TextBox, IUStyleText, IUStyleEntering, IUStyleList, IUStyle
    {
        /// <summary> 是否只读 </summary>
        private bool m_ReadOnly = false;

        /// <summary> 是否必输 </summary>
        private bool m_MustInput = false;

        /// <summary> 是否商店回车键跳转到下一个控件 </summary>
        private bool m_IsGotoNext = false;

        /// <summary> 是否开启空文本提示 </summary>
        private bool m_EnableEmptyTextTip = false;

        /// <summary> 是否编辑全选 </summary>
        private bool m_IsSelectedAll = false;

        /// <summary> 空文本提示内容 </summary>
        private string m_EmptyTextTipValue = "请输入...";

        /// <summary> 临时存储剪贴板文本值 </summary>
        private string m_TempClipboardText = string.Empty;

        /// <summary> 边框笔刷实例 </summary>
        private BorderPenManage m_BorderPenInstance = null;

        /// <summary> 必输警告实例 </summary>
        private UMessageHit m_EmptyHitInstance = null;

        /// <summary> 只读状态下的颜色 </summary>
        private ReadOnlyColors m_ReadOnlyColor = ReadOnlyColors.Standard;

        /// <summary> 最大长度控制模式 </summary>
        private MaxLengthControlModes m_MaxLengthControlMode = MaxLengthControlModes.CharNum;

        /// <summary> 全角控制模式 </summary>
        private DoubleByteControlModes m_DoubleByteControlMode = DoubleByteControlModes.None;

        /// <summary> 输入值类型 </summary>
        private InputValueTypes m_InputValueType = InputValueTypes.All;

        /// <summary> 空值格式 </summary>
        private StringFormat m_EmptyFormat = null;

        /// <summary>
        /// 无参的构造函数
        /// </summary>
        public UTextBox()
        {
            // 验证系统授权
            BControlSecurity.ValidateLicense();

            // 组件默认初始化
            InitializeComponent();

            // 初始化本控件风格
            InitControlStyle();
        }

        /// <summary>
        /// 有参的构造函数
        /// </summary>
        public UTextBox(IContainer container)
        {
            // 验证系统授权
            BControlSecurity.ValidateLicense();

            //Required For Windows.Forms Class Composition Designer Support
            container.Add(this);
            // 初始化本控件风格
            InitControlStyle();

            //
            // Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        #region 私有字段

        /// <summary> 空消息提示实例 </summary>
        protected virtual UMessageHit EmptyHitInstance
        {
            get
            {
                // The hint object is created on first use, so controls that never fail a required
                // check never allocate one; Dispose releases it only if it was created.
                if (m_EmptyHitInstance == null)
                {
                    m_EmptyHitInstance = new UMessageHit(this);
                }
                return m_EmptyHitInstance;
            }
        }

        #endregion

        #region 当前控件属性

        /// <summary> 当前控件风格的边框笔刷实例 </summary>
        private BorderPenManage BorderPenInstance
        {
            get
            {
                // The pen manager is also created lazily, on the first border paint or skin
                // change, and is bound to this control.
                if (m_BorderPenInstance == null)
                {
                    m_BorderPenInstance = new BorderPenManage(this);
                }
                return m_BorderPenInstance;
            }
        }

        /// <summary> 风格改变时引发事件 </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Raised by SkinStyleManage when the skin changes; the handler is attached in
            // InitControlStyle and detached in Dispose.
            BorderPenInstance.Invalidate();
        }

        /// <summary> 定义当前组件的类型 </summary>
        [Category("UStyle控件集"), Description("定义当前组件的类型"), Browsable(false)]
        public virtual ControlTypes ControlType
        {
            get { return ControlTypes.UTextBox; }
        }

        /// <summary> 定义当前控件是否进行必输操作和验证 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件是否进行必输操作和验证"), Localizable(true)]
        public bool MustInput
        {
            get { return m_MustInput; }
            set
            {
                // Setting the same value returns here, so MustInputChanged is raised only on a
                // real change and the background is not recolored needlessly.
                if (m_MustInput == value)
                {
                    return;
                }

                m_MustInput = value;
                // 设置控件背景颜色
                ReSetControlBackColor();

                // 引发事件，传递参数
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary> 定义当前控件的内容值是否为只读 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件的内容值是否为只读"), Localizable(true)]
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                // This property hides the base ReadOnly, so the private field and base.ReadOnly
                // must both be written to stay in step.
                if (m_ReadOnly == value)
                {
                    return;
                }

                m_ReadOnly = value;
                // Writing the base property is what raises the base ReadOnlyChanged event, which
                // the IUStyleEntering.ReadOnlyChanged forwarder exposes.
                base.ReadOnly = value;
                // 设置控件背景颜色
                ReSetControlBackColor();
                // 重置当前控件是否回车跳转到下一个控件
                ReSetGoToNextByEnter();
            }
        }

        /// <summary> 定义当前控件只读状态下的颜色 </summary>
        [DefaultValue(ReadOnlyColors.Standard), Category("UStyle控件集"), Description("定义当前控件只读状态下的颜色"), Localizable(true)]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return m_ReadOnlyColor; }
            set
            {
                if (m_ReadOnlyColor == value)
                {
                    return;
                }

                m_ReadOnlyColor = value;
                // 设置控件背景颜色
                ReSetControlBackColor();
            }
        }

        /// <summary> 定义当前控件是否根据回车键光标跳转到下一个控件上 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件是否根据回车键光标跳转到下一个控件上"), Localizable(true)]
        public bool GoToNextControlByEnter
        {
            get { return m_IsGotoNext; }
            set
            {
                if (m_IsGotoNext == value)
                {
                    return;
                }

                m_IsGotoNext = value;
                // BControlAutoFocus keeps the registration; ReSetGoToNextByEnter may later
                // override it for editable multiline boxes.
                if (value) BControlAutoFocus.Instance.StartControlFocusByEnter(this);
                else BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            }
        }

        /// <summary> 定义当前文本框是否启用空文本提示 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前文本框是否启用空文本提示"), Localizable(true)]
        public bool EnableEmptyTextTip
        {
            get { return m_EnableEmptyTextTip; }
            set
            {
                if (m_EnableEmptyTextTip == value)
                {
                    return;
                }

                m_EnableEmptyTextTip = value;
                // A repaint is requested only when the hint would actually be visible, using the
                // same conditions PaintEmptyTextTip checks.
                if (!this.Focused && this.Text == string.Empty && this.Enabled && !this.ReadOnly)
                    this.Invalidate();
            }
        }

        /// <summary> 定义当前文本框的空文本提示内容 </summary>
        [DefaultValue("请输入..."), Category("UStyle控件集"), Description("定义当前文本框的空文本提示内容"), Localizable(true)]
        public string EmptyTextTipValue
        {
            get { return m_EmptyTextTipValue; }
            set
            {
                // There is no equality check here, so assigning the same text still triggers the
                // conditional repaint.
                m_EmptyTextTipValue = value;
                if (!this.Focused && this.Text == string.Empty && this.Enabled && !this.ReadOnly)
                    this.Invalidate();
            }
        }

        /// <summary> 定义当前文本框的输入值最大长度控制模式 </summary>
        [DefaultValue(MaxLengthControlModes.CharNum), Category("UStyle控件集"), Description("定义当前文本框的输入值最大长度控制模式"), Localizable(true)]
        public MaxLengthControlModes MaxLengthControlMode
        {
            get { return m_MaxLengthControlMode; }
            set
            {
                if (m_MaxLengthControlMode == value)
                {
                    return;
                }

                m_MaxLengthControlMode = value;
                // Changing the counting mode clears the text, so content entered under the old
                // rule is not kept under the new one.
                this.Text = string.Empty;
            }
        }

        /// <summary> 定义当前文本框的全角控制模式 </summary>
        [DefaultValue(DoubleByteControlModes.None), Category("UStyle控件集"), Description("定义当前文本框的全角控制模式"), Localizable(true)]
        public DoubleByteControlModes DoubleByteControlMode
        {
            get { return m_DoubleByteControlMode; }
            set
            {
                if (m_DoubleByteControlMode == value)
                {
                    return;
                }

                m_DoubleByteControlMode = value;
                // As with the other input rules, switching the full-width mode clears the current
                // text.
                this.Text = string.Empty;
            }
        }

        /// <summary> 定义当前文本框的输入值类型 </summary>
        [DefaultValue(InputValueTypes.All), Category("UStyle控件集"), Description("定义当前文本框的输入值类型"), Localizable(true)]
        public InputValueTypes InputValueType
        {
            get { return m_InputValueType; }
            set
            {
                if (m_InputValueType == value)
                {
                    return;
                }

                m_InputValueType = value;
                // Clearing the text on a type change means, for example, that "abc" typed under
                // All is not left in a box switched to Int.
                this.Text = string.Empty;
            }
        }

        /// <summary> 控制编辑控件的文本是否能够跨越多行 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("控制编辑控件的文本是否能够跨越多行"), Localizable(true)]
        public override bool Multiline
        {
            get { return base.Multiline; }
            set
            {
                // Switching between single and multiline changes whether Enter should insert a
                // newline, so Enter navigation is reevaluated.
                base.Multiline = value;
                // 重置当前控件是否回车跳转到下一个控件
                ReSetGoToNextByEnter();
            }
        }

        /// <summary> 定义当前控件是否在第一次点击时进行自动全选文本 </summary>
        [DefaultValue(true), Category("UStyle控件集"), Description("定义当前控件是否在第一次点击时进行自动全选文本"), Localizable(true)]
        public bool AutoSelectAll { get; set; }

        /// <summary> 定义当前控件自动全选后光标是否最前 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件自动全选后光标是否最前"), Localizable(true)]
        public bool AutoCursorTop { get; set; }

        /// <summary> 定义当前控件是否禁用粘贴快捷键和菜单 </summary>
        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件是否禁用粘贴快捷键和菜单"), Localizable(true)]
        public bool DisablePaste { get; set; }

        /// <summary> 在 MustInput 属性更改后发生 </summary>
        [Category("UStyle控件集"), Browsable(false), Description("在 MustInput 属性更改后发生"), Localizable(true)]
        public event EventHandler MustInputChanged;

        /// <summary> 框架内部：在进行全局快捷键操作时发生 </summary>
        [Category("UStyle控件集"), Browsable(false), Description("在进行全局快捷键操作时发生"), Localizable(true)]
        internal event CmdKeyEventHandler ProcessNestCmdKey = null;

        #endregion

        #region IUStyleEntering 接口

        /// <summary> 利于外部静态操作的检测当前控件的值为空检测 </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // A disabled, read-only or optional box is never reported empty. A hidden box counts
            // as not empty unless includeHide is true. Whitespace counts as empty: with MustInput
            // set and Text "  ", Trim gives "", and the result is true.
            if (!Enabled || ReadOnly || !MustInput) return false; //快速检验
            //控件不显示时候保存的时候判断是否忽略: includeHide: 忽略 的话直接返回false(判断不空)
            if (!Visible && !includeHide) return false;

            bool isEmpty = string.IsNullOrEmpty(Text.Trim());
            if (!DesignMode && isEmpty)
            {
                // Outside the designer, an empty required box takes focus and shows the hint, so a
                // caller checking several controls in turn leaves the user at the failing one.
                Focus();
                EmptyHitInstance.ShowHit();
            }

            return isEmpty;
        }

        #endregion

        #region 系统视图和重置事件

        /// <summary> 重载窗口函数，主要处理绘制功能 </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsAPI.WM_PAINT:
                    // The base control paints first; the hint, border and hook are then drawn over
                    // its output on a Graphics taken from the window handle.
                    base.WndProc(ref m);
                    // Returning here skips the overlay in the designer, after the base paint has
                    // already run.
                    if (DesignMode) return;
                    using (Graphics g = Graphics.FromHwnd(Handle))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;

                        //绘制空文本提示
                        PaintEmptyTextTip(g);

                        //自定义绘制边框
                        PaintTextBoxBorder(g);

                        //绘制菜单按钮
                        PaintDropMenuButton(g);
                    }
                    break;
                case 0x302: //粘贴
                    // WM_PASTE does not reach base.WndProc here; FormatRightMenuPaste forwards it
                    // itself, and when DisablePaste is set it never forwards it, so nothing is
                    // pasted.
                    FormatRightMenuPaste(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Entering the control arms a one-shot select-all for the next click, only when
            // AutoSelectAll is on.
            m_IsSelectedAll = AutoSelectAll;
        }

        /// <summary> 单击全选 </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Multiline boxes never auto-select, so clicks there always just place the caret.
            if (Multiline) return;

            if (m_IsSelectedAll)
            {
                // When AutoCursorTop is set, an END keystroke is sent in place of selecting all
                // the text.
                if (AutoCursorTop) SendKeys.Send("{END}");
                else this.SelectAll();
                // The flag is disarmed after the first click, so later clicks in the same visit
                // place the caret normally; it is rearmed only by OnEnter.
                m_IsSelectedAll = false;
            }
        }

        /// <summary> 按键输入限制 </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Character codes 8, 3, 22 and 24 are backspace, Ctrl+C, Ctrl+V and Ctrl+X, and are
            // let through unfiltered.
            base.OnKeyPress(e);

            // 允许按键删除,复制或粘贴等
            if (e.KeyChar == 8 || e.KeyChar == 3 || e.KeyChar == 22 ||
                e.KeyChar == 24)
                return;

            // GetInputText may already have replaced KeyChar with a converted character or set
            // Handled; the type check below can only add a rejection.
            string myValue = GetInputText(e);
            // 判断是否符合当前文本类型
            bool isReturn = IsAllowInputTextType(myValue);
            // 处理需要过滤的
            if (!isReturn) e.Handled = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // If a clipboard text was stored during key handling, it is written back to the
            // clipboard after the key is released and the store is emptied.
            base.OnKeyUp(e);

            // 重新写进剪贴板
            if (!string.IsNullOrEmpty(m_TempClipboardText))
            {
                Clipboard.SetText(m_TempClipboardText);
                m_TempClipboardText = string.Empty;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // In Standard mode the base MaxLength alone limits input; every other mode counts with
            // FormatText and truncates here.
            base.OnTextChanged(e);
            // 字符数不会超过最大限制值
            if (MaxLengthControlMode == MaxLengthControlModes.Standard) return;
            int currentIndex = this.SelectionStart; //当前鼠标所在位置索引
            int resuleTotal = FormatText.Instance.GetCharCountByString(this.Text); // 输入后的总数

            // The selection length is subtracted from the count. With MaxLength 10, a count of 12
            // and 3 characters selected, 9 is not above 10 and nothing is cut; with no selection,
            // 12 is above 10 and the text is truncated.
            if (resuleTotal - this.SelectionLength > this.MaxLength)
            {
                // 取得最新结果
                string lastText = FormatText.Instance.GetAppointCharCount(Text, this.MaxLength);
                this.Text = lastText;
                // Assigning Text resets the caret, so the position saved before truncation is put
                // back.
                this.SelectionStart = currentIndex;
            }
        }

        /// <summary> 初始化后处理的设置 </summary>
        protected override void OnCreateControl()
        {
            // Both reset helpers return early until the control is created, so values set earlier
            // through properties are applied here.
            base.OnCreateControl();
            // 设置控件背景颜色
            ReSetControlBackColor();
            // 重置当前控件是否回车跳转到下一个控件
            ReSetGoToNextByEnter();
        }

        protected override void Dispose(bool disposing)
        {
            // The hint object exists only if EmptyHitInstance was ever read, hence the null check.
            if (disposing && m_EmptyHitInstance != null)
            {
                m_EmptyHitInstance.Dispose();
                m_EmptyHitInstance = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaching from SkinStyleManage removes the delegate that refers to this control, so
            // a disposed box no longer receives skin changes.
            if (disposing)
                SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
            base.Dispose(disposing);
        }

        /// <summary> 重写快捷键事件操作 </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Framework code can intercept shortcuts through this internal event; with several
            // handlers, the delegate call returns the last handler's result, and true ends
            // processing.
            if (ProcessNestCmdKey != null)
            {
                bool isReturn = ProcessNestCmdKey(ref msg, keyData);
                if (isReturn)
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region 自定义私有方法

        /// <summary> 初始化当前控件 </summary>
        private void InitControlStyle()
        {
            try
            {
                #region 必要的样式

                // Double buffering together with painting only in WM_PAINT lets the overlay drawn
                // in WndProc appear without separate background erasing.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //双缓冲
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); //忽略窗口消息 

                #endregion

                // 边框为单边框
                this.BorderStyle = BorderStyle.FixedSingle;
                // This matches the DefaultValue(true) on AutoSelectAll, which an auto-property
                // cannot initialize itself.
                AutoSelectAll = true;

                // 替代字段
                m_EmptyFormat = new StringFormat();
                // LineLimit shows only whole lines and EllipsisCharacter ends cut-off hint text
                // with an ellipsis inside the drawing rectangle.
                m_EmptyFormat.FormatFlags = StringFormatFlags.LineLimit;
                m_EmptyFormat.Trimming = StringTrimming.EllipsisCharacter;
                // 风格改变时引发边框变更
                SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
            }
            catch { }
        }

        /// <summary> 处理空提示文字 </summary>
        private void PaintEmptyTextTip(Graphics g)
        {
            // The hint shows only when it is enabled, the box is unfocused, enabled and editable,
            // the text is empty and a hint text exists.
            if (DesignMode || !EnableEmptyTextTip || Focused || !Enabled || ReadOnly) return;
            // 有正常输入值，返回
            if (!string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(EmptyTextTipValue)) return;
            // 求出大小
            var rect = new Rectangle(2, 4, Width, Height);
            //提示文字
            g.DrawString(EmptyTextTipValue, Font, SkinStyleManage.CurrentSkin.EmptyTextTipFontColor, rect, m_EmptyFormat);
        }

        /// <summary> 绘制文本框边框区域 </summary>
        private void PaintTextBoxBorder(Graphics g)
        {
            // 系统主题风格下默认绘制自己的边框
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
                return;

            // 重绘控件单边框
            if (this.BorderStyle != BorderStyle.FixedSingle)
                return;

            // The four lines trace the control's edges; with Width 100 and Height 20 the bottom
            // line is at y 19 and the right line at x 99, so both stay inside the area.
            g.DrawLine(BorderPenInstance.BorderPen, 0, 0, this.Width, 0);
            g.DrawLine(BorderPenInstance.BorderPen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
            g.DrawLine(BorderPenInstance.BorderPen, 0, 0, 0, this.Height - 1);
            g.DrawLine(BorderPenInstance.BorderPen, this.Width - 1, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary> 设置控件背景颜色 </summary>
        private void ReSetControlBackColor()
        {
            // Before creation this returns without coloring; OnCreateControl calls it again once
            // the control exists.
            if (!this.Created) return;
            // Read-only coloring wins only with the Standard read-only color; otherwise a
            // read-only box is colored as required or normal like an editable one.
            if (ReadOnly && ReadOnlyColor == ReadOnlyColors.Standard)
                BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            else
            {
                if (MustInput)
                    BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
                else BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
            }
        }

        /// <summary> 重置当前文本框是否可以回车键跳转到下一个控件 </summary>
        private void ReSetGoToNextByEnter()
        {
            // Like the color reset, this waits for creation and is rerun in OnCreateControl.
            if (!this.Created) return;
            if (!GoToNextControlByEnter) return;
            // An editable multiline box leaves Enter to insert a newline, so it is unregistered; a
            // read-only or single-line box keeps Enter navigation.
            if (Multiline && !ReadOnly)
                BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            else BControlAutoFocus.Instance.StartControlFocusByEnter(this);
        }

        /// <summary> 从键盘获取输入值 </summary>
        private string GetInputText(KeyPressEventArgs e)
        {
            // 替代值
            string myValue = string.Empty;

            // Code 22 is Ctrl+V: the clipboard text becomes the input value and is stored for
            // OnKeyUp to write back.
            if (e.KeyChar == 22)
            {
                myValue = Clipboard.GetText();
                m_TempClipboardText = myValue;
            }
            else
                myValue = e.KeyChar.ToString();

            // 验证全角
            if (DoubleByteControlMode != DoubleByteControlModes.None)
            {
                // Full-width checks run only when a mode other than None is set.
                bool isSBC = TextToCheck.Instance.IsIncludeQuanJiao(myValue);
                if (isSBC)
                {
                    // 是否自动转换全角
                    if (DoubleByteControlMode == DoubleByteControlModes.AutoTransform)
                    {
                        // In AutoTransform mode the full-width text is converted; a typed key is
                        // replaced by its first converted character, and a pasted value is written
                        // back to the clipboard converted.
                        myValue = FormatText.Instance.ToDBC(myValue);
                        if (e.KeyChar != 22 && myValue.Length > 0)
                            e.KeyChar = myValue[0];
                        else
                            Clipboard.SetText(myValue);
                    }
                    else
                        e.Handled = true;
                }
            }

            // The value returned, converted or not, is then tested against InputValueType by the
            // caller.
            return myValue;
        }

        /// <summary> 判断输入值是否允许进行输入 </summary>
        private bool IsAllowInputTextType(string myValue)
        {
            // 替代值
            bool isReturn = true;

            // 取得键盘按键获取虚拟值
            if (this.SelectionLength != 0)
            {
                // 获取字符之前的
                string prefixText = this.Text.Substring(0, this.SelectionStart);
                // With a selection, the text that would result replaces the selected range. Text
                // "12a4" with start 2 and length 1 and typed "3" becomes "12" + "3" + "4" =
                // "1234".
                string suffixText = this.Text.Substring(this.SelectionStart + this.SelectionLength,
                                                        this.Text.Length - this.SelectionStart - this.SelectionLength);

                // 赋值
                myValue = prefixText + myValue + suffixText;
            }
            else
            {
                // With no selection the value is checked as inserted at the caret position.
                myValue = this.Text.Insert(this.SelectionStart, myValue);
            }

            // Types other than Int, Numeric and English, such as All, skip validation and keep the
            // default true.
            switch (InputValueType)
            {
                case InputValueTypes.Int:
                    isReturn = TextToCheck.Instance.IsInt(myValue);
                    break;
                case InputValueTypes.Numeric:
                    isReturn = TextToCheck.Instance.IsNumeric(myValue);
                    break;
                case InputValueTypes.English:
                    isReturn = TextToCheck.Instance.IsEnglish(myValue);
                    break;
            }

            return isReturn;
        }

        /// <summary> 右键菜单粘贴时候处理 </summary>
        private void FormatRightMenuPaste(ref Message m)
        {
            // 不允许粘贴，就不允许进行启动，效率更高
            if (DisablePaste) return;
            // Clipboard failures and any others in this block are caught, and the paste is then
            // skipped.
            try
            {
                bool isSBC = false;
                string text = Clipboard.GetText();
                // The untouched clipboard text is kept so it can be restored once the filtered
                // paste is done.
                string currentText = text;

                // 全/角处理
                if (DoubleByteControlMode != DoubleByteControlModes.None)
                {
                    isSBC = TextToCheck.Instance.IsIncludeQuanJiao(text);
                    // Full-width clipboard text is converted in AutoTransform mode; in any other
                    // non-None mode it is replaced with an empty string.
                    if (isSBC)
                    {
                        // 是否自动转换全角
                        if (DoubleByteControlMode == DoubleByteControlModes.AutoTransform)
                            text = FormatText.Instance.ToDBC(text);
                        else
                            text = string.Empty;
                        Clipboard.SetText(text);
                    }
                }

                // 其他类型处理
                string result = string.Empty;
                if (InputValueType != InputValueTypes.All)
                {
                    switch (InputValueType)
                    {
                        case InputValueTypes.Int:
                            // Int keeps only digits, "/" and "-", so "a-12b" becomes "-12".
                            result = Regex.Replace(text, "[^0-9/-]", "");
                            break;
                        case InputValueTypes.Numeric:
                            // Numeric keeps digits, "/", "." and "-"; the next step strips a
                            // leading run of ".", "|", "-" or "/". For "-3.5kg" the first step
                            // gives "-3.5" and the second gives "3.5".
                            result = Regex.Replace(text, "[^0-9/./-]", "");
                            // 必须确保结果出现的数字
                            result = Regex.Replace(result, @"^[\.|\-|/.]+", "");
                            break;
                        case InputValueTypes.English:
                            // English keeps only digits, "/" and ASCII letters, so "ab c!" becomes
                            // "abc".
                            result = Regex.Replace(text, "[^0-9/a-zA-Z]", "");
                            break;
                    }
                    // When filtering leaves nothing, the clipboard is cleared, so the following
                    // paste inserts nothing.
                    if (string.IsNullOrEmpty(result)) Clipboard.Clear();
                    else Clipboard.SetText(result);
                }

                // The base paste runs against the altered clipboard, and the original text is then
                // written back so the user's clipboard is unchanged afterwards.
                base.WndProc(ref m);
                Clipboard.SetText(currentText);
            }
            catch { }
        }

        /// <summary> 处理下拉式菜单的按钮重绘制 </summary>
        protected virtual void PaintDropMenuButton(Graphics g) { }

        #endregion

        #region 组件设计代码

        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Required method for Designer support - do not modify the contents of this method with the source code editor. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region 显式接口实现

        #region IUStyleText 接口

        /// <summary>
        /// The explicit interface members below forward straight to the inherited TextBox members.
        /// </summary>
        int IUStyleText.SelectionStart { get { return this.SelectionStart; } set { this.SelectionStart = value; } }

        event KeyEventHandler IUStyleText.KeyDown { add { this.KeyDown += value; } remove { this.KeyDown -= value; } }

        #endregion

        #region IUStyleEntering 接口

        bool IUStyleEntering.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }

        bool IUStyleEntering.Visible { get { return this.Visible; } set { this.Visible = value; } }


        /// <summary>
        /// Works because the ReadOnly setter writes base.ReadOnly, which raises the base event.
        /// </summary>
        event EventHandler IUStyleEntering.ReadOnlyChanged { add { this.ReadOnlyChanged += value; } remove { this.ReadOnlyChanged -= value; } }

        #endregion

        #region IUStyle 接口

        /// <summary>
        /// Returns the inherited Focus result, reporting whether focus was taken.
        /// </summary>
        bool IUStyle.Focus() => Focus();

        #endregion

        #endregion
    }
}
