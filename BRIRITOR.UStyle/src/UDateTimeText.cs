/*
 * Keeps a TextBox's text in a fixed date or date-and-minute layout, and turns typed keys into
 * in-place digit overwrites rather than insertions. OnKeyDown catches Ctrl+C and Delete, and
 * OnKeyPress hands every other key to DealKeyPress. DealKeyPress copies the text into a char
 * array, sets any selected digits to '0', treats Backspace and Ctrl+V specially, and sends digits
 * to a per-field routine chosen from the caret index. Text captured in OnLostFocus or OnValidating
 * is parsed during validation, and a successful parse is written back through Value, which
 * reformats the text and raises ValueChanged. MustInput, ReadOnly and ReadOnlyColor all feed
 * ReSetControlBackColor, which only acts once the control has been created.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Common;

#endregion

namespace BRIRITOR.UStyle
{
	/// <summary>
	/// UDateTimeText控件,提供默认值和必输项
	/// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class UDateTimeText : TextBox, IUStyleText, IUStyleEntering, IUStyleList, IUStyle
	{
        #region Filed       
        /// <summary>
        /// Mirrors base.ReadOnly because the property hides TextBox.ReadOnly; every key, validation
        /// and color check reads this field.
        /// </summary>
        private bool         m_ReadOnly;
        /// <summary>
        /// Read by IsEmptyValue and ReSetControlBackColor; changed only through MustInput so the
        /// background and MustInputChanged stay in step.
        /// </summary>
        private bool         m_MustInput;
        private bool         m_IsGotoNext;
        /// <summary>
        /// Null until the first hint is needed, then created once by EmptyHitInstance and reused.
        /// </summary>
        private UMessageHit       m_EmptyHitInstance;
        private ReadOnlyColors m_ReadOnlyColor;
        /// <summary>
        /// Holds DateTime's default until Value or SetEmptyValue first assigns it; SetEmptyValue
        /// stores 1900-01-01 as the empty value.
        /// </summary>
        private DateTime      m_Value;

        /// <summary>
        /// Set by OnKeyDown for Ctrl+C and cleared by any other key, so the following OnKeyPress
        /// knows to leave that character to the TextBox.
        /// </summary>
        private bool       m_IsCopy;      //是否粘贴标识
        /// <summary>
        /// Text as it stood when the current key press began (saved in GetSelectionDate); a failed
        /// clipboard paste restores it.
        /// </summary>
        private string     m_OldDateValue;//原日期值
        /// <summary>
        /// Last text captured by OnLostFocus or OnValidating; while it is null, OnValidating skips
        /// parsing.
        /// </summary>
        private string     m_TmpDateValue;//更改后的日期值

        private string     m_EmptyTip; //空文本框的提示
        private DateFormats m_DateFormat; //日期格式
        /// <summary>
        /// Checked in two places: SpecialKeyControl for the Ctrl+V character and WndProc for
        /// message 770.
        /// </summary>
        private bool m_DisablePaste;//禁用粘贴

        /// <summary>
        /// Backing delegates for the custom event accessors; null while no handler is attached, so
        /// each raise checks for null first.
        /// </summary>
        private EventHandler MustInputChangedEventHandler;   //MustInput属性的更改事件
        private EventHandler ValueChangedEventHandler;//当值更改了后

        /// <summary> 必须的容器变量。 </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Structure

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public UDateTimeText()
        {
            // Matches the DefaultValue of ReadOnlyColor, so the designer sees a new control as
            // unchanged.
            m_ReadOnlyColor   = ReadOnlyColors.Standard;
            m_IsCopy          = false;
			
			//用于初始化非ActiveX控件
			InitializeComponent();
            //先启动样式再启动安全认证
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();

        }

        /// <summary>
        /// 自定义构造函数
        /// </summary>
	   public UDateTimeText(System.ComponentModel.IContainer container)
        {
            m_ReadOnlyColor   = ReadOnlyColors.Standard;
            m_IsCopy          = false;

			// Windows 窗体设计器支持所必需的
			container.Add(this);
			// The control is added to the passed container before InitializeComponent creates its
			// own components container.
			InitializeComponent();
        
			//先启动样式再启动安全认证
			this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        #endregion
        #region Property
      
        /// <summary>
        /// 空文本提示信息框
        /// </summary>
        private UMessageHit EmptyHitInstance
        {
            get
            {
                // The first access creates the hint bound to this control; later hints reuse the
                // same instance.
                if(m_EmptyHitInstance == null)
                {
                    m_EmptyHitInstance = new UMessageHit(this);
                }
                return m_EmptyHitInstance;
            }
        }
        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get
            {
                // Constant whatever the control's state, so callers holding only an interface can
                // tell which control this is.
                return 	ControlTypes.UDateTimeText;
            }
        }

        /// <summary>
        /// 定义当前控件是否内容是否必输,默认值为False
        /// </summary>
        [DefaultValue(false)]
        [Description("定义当前控件是否进行必输操作和验证")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public bool MustInput
        {
            get {return m_MustInput; }
            set
            {
                // Assigning the current value returns here, so MustInputChanged fires only on a
                // real change.
                if(m_MustInput == value)
                    return;
                m_MustInput = value;

                // The color is updated before the event, so handlers already see the new
                // background.
                ReSetControlBackColor();

                if (MustInputChangedEventHandler != null)
                {
                    MustInputChangedEventHandler(this, EventArgs.Empty);
                }

            }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读,默认值为False
        /// </summary>
        [Description("定义当前控件的内容值是否为只读")]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        public new bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                // The early return skips both the base call and the color reset when nothing
                // changes.
                if (m_ReadOnly == value)
                    return;

                m_ReadOnly = value;

                // Passing the value on makes the native edit box read-only as well, and
                // TextBoxBase raises ReadOnlyChanged, which the IUStyleEntering.ReadOnlyChanged
                // forwarder exposes.
                base.ReadOnly = value;

                ReSetControlBackColor();
       
            }
        }

        /// <summary>
        /// 定义当前控件只读状态下的颜色,默认值为默认模式
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件只读状态下的颜色")]
        [DefaultValue(ReadOnlyColors.Standard)]
        [Localizable(true )]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return m_ReadOnlyColor; }
            set
            {
                // ReadOnlyColor only changes the background while ReadOnly is true; see
                // ReSetControlBackColor.
                if(m_ReadOnlyColor == value)
                    return;
                m_ReadOnlyColor = value;
                ReSetControlBackColor();
            }
        }


        /// <summary>
        /// 定义当前控件是否根据回车键光标跳转到下一个控件上
        /// </summary>
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        [Localizable(true)]
        public bool GoToNextControlByEnter
        {
            get { return m_IsGotoNext; }
            set
            {
                // The early return keeps the control from being registered twice with, or removed
                // twice from, the shared BControlAutoFocus instance.
                if (m_IsGotoNext == value)
                    return; 
                m_IsGotoNext = value; 
                
                
                if (value)
                    BControlAutoFocus.Instance.StartControlFocusByEnter(this);
                else
                    BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            }
        }

        /// <summary>
        /// 定义当前文本框是否启用空文本提示
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前文本框是否启用空文本提示")]
        public bool EnableEmptyTextTip
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// 定义当前文本框的空文本提示内容
        /// </summary>
        [Localizable(true)]
        [DefaultValue("请输入...")]
        [Description("定义当前文本框的空文本提示内容")]
        [Category("UStyle控件集")]
        public string EmptyTextTipValue
        {
            get { return m_EmptyTip; }
            set { m_EmptyTip = value; }
        }

        /// <summary>
        /// 定义当前日期控件的日期
        /// </summary>
        [Description("定义当前日期控件的日期")]
        [Localizable(true)]
        [Category("UStyle控件集")]
        public DateTime Value
        {
            get { return m_Value; }
            set
            {
                // Any year of 1900 or earlier becomes the empty mask. For example, new
                // DateTime(1900, 12, 31) and default(DateTime), whose year is 1, both go to
                // SetEmptyValue and return without formatting.
                if (value.Year <= 1900)
                {
                    SetEmptyValue();

                    return;
                }

                if (value > DateTime.MaxValue)
                    m_Value = DateTime.MaxValue;
                else
                    m_Value = value;

                // Any DateFormat other than Date uses the minute layout.
                if(DateFormat ==  DateFormats.Date)
                    this.Text = m_Value.ToString(ControlConst.DATE_FORMAT);
                else
                    this.Text = m_Value.ToString(ControlConst.TAKE_MINUTE_FORMAT);

                // The caret goes back to the start, so the next digit typed overwrites the first
                // year digit.
                this.SelectionStart = 0;

                // Raised on every set that reaches this point, even when the date is unchanged,
                // and with null event args.
                if (ValueChangedEventHandler != null)
                    ValueChangedEventHandler(this, null);
            }
        }

        /// <summary>
        /// 定义当前控件的时间操作格式
        /// </summary>
        [DefaultValue(DateFormats.Date)]
        [Description("定义当前控件的时间操作格式")]
        [Localizable(true)]
        [Category("UStyle控件集")]
        public DateFormats DateFormat
        {
            get { return m_DateFormat; }
            // Setting this does not reformat the current text; the new layout appears only at the
            // next Value or SetEmptyValue.
            set { m_DateFormat = value; }
        }


        /// <summary>
        /// 定义当前控件是否禁用粘贴快捷键和菜单
        /// </summary>
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否禁用粘贴快捷键和菜单")]
        [Localizable(true)]
        public bool DisablePaste
        {
            get { return m_DisablePaste; }
            // Read only when a paste happens, so a change takes effect from the next paste.
            set { m_DisablePaste = value; }
        }
        #endregion
        #region Event
        /// <summary>
        /// 在 MustInput 属性更改后发生
        /// </summary>
        [Description("在 MustInput 属性更改后发生")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public event EventHandler MustInputChanged
        {
            add
            {
                // Delegate.Combine appends the handler; Delegate.Remove drops its last matching
                // subscription and leaves the field null once the final handler is gone.
                this.MustInputChangedEventHandler = (EventHandler)
                    System.Delegate.Combine(this.MustInputChangedEventHandler, value);
            }
            remove
            {
                this.MustInputChangedEventHandler = (EventHandler)
                    System.Delegate.Remove(this.MustInputChangedEventHandler, value);
            }
        }

        /// <summary>
        /// 当日期值变化后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("当日期值变化后发生")]
        public event EventHandler ValueChanged
        {
            add
            {
                // Same combine and remove pattern as MustInputChanged, backing the event raised by
                // Value and SetEmptyValue.
                this.ValueChangedEventHandler = (EventHandler)
                    System.Delegate.Combine(this.ValueChangedEventHandler, value);
            }
            remove
            {
                this.ValueChangedEventHandler = (EventHandler)
                    System.Delegate.Remove(this.ValueChangedEventHandler, value);
            }
        }

        #endregion
        #region Override

        /// <summary>
        /// 是否文本是否为空值
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyValue(bool includeHide=false)
        {
            // Only an enabled, editable and required field can count as empty; anything else
            // returns false and shows no hint.
            if (!(this.Enabled && !ReadOnly && MustInput)) return false;

            // A hidden control counts as not empty unless includeHide is true.
            if (!this.Visible && !includeHide)
                return false;

            // Empty means the text equals either empty mask, whichever DateFormat is set; partly
            // typed or unparsable text is not treated as empty here.
            bool isEmpty = this.Text == ControlConst.DATE_EMPTY| this.Text == ControlConst.TAKE_MINUTE_EMPTY;

            // Outside design mode, an empty field takes the focus and shows the hint. If a caller
            // checks several fields in turn, the focus ends on the last empty one checked.
            if(!this.DesignMode && isEmpty)
            {
                this.Focus();
                this.EmptyHitInstance.ShowHit();
            }

            return isEmpty; 
        }

        /// <summary>
        /// KeyDown事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Base runs first, so KeyDown handlers still fire when the control is read-only or in
            // design mode.
            base.OnKeyDown(e);
            if (ReadOnly || this.DesignMode)
                return;

            if (e.Control && e.KeyCode == Keys.C)
            {
                m_IsCopy = true;
            }
            else
            {
                m_IsCopy = false;

                // Marking Delete as handled stops the TextBox from removing a character, which
                // would shift the fixed layout; DealDeletePress writes '0' in place instead.
                if (e.KeyCode == Keys.Delete)
                {
                    e.Handled = true;
                    DealDeletePress();
                }
            }
          
        }

        /// <summary>
        /// KeyPress事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
           
            if (ReadOnly || this.DesignMode)
                return;

            // Leaving the Ctrl+C character unhandled lets the TextBox carry out its normal copy of
            // the selection.
            if (m_IsCopy)
                return;

            DealKeyPress(e.KeyChar);
            // Every other character is marked handled, so the TextBox never inserts text itself.
            // Digits, Backspace and Ctrl+V change the text only through DealKeyPress, and other
            // keys do nothing.
            e.Handled = true;
        }

        /// <summary>
        /// OnValidating事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);

            if (ReadOnly || this.DesignMode)
                return;

            // A disposed control, or one whose handle is not yet created, has nothing to validate.
            if (this.IsDisposed)
                return;

            if (!this.Created)
                return;

            // A move by keyboard (Tab, or Enter with GoToNextControlByEnter) validates before
            // LostFocus, so a box that still has the focus and holds a text captures it here.
            // Checking only happens once the text has been captured; an empty mask passes without a parse.
            if (this.Focused && this.Text.Length > 0)
                m_TmpDateValue = this.Text;

            if (m_TmpDateValue == null)
                return;

            // The empty mask passes validation as a blank value; IsEmptyValue is what rejects it
            // for MustInput fields.
            if (m_TmpDateValue.Equals(ControlConst.DATE_EMPTY) || m_TmpDateValue.Equals(ControlConst.TAKE_MINUTE_EMPTY))
                return;

            DateTime dt;
            // DateTime.TryParse applies the current culture's date rules, so text that parses
            // depends on that culture.
            bool result = DateTime.TryParse(m_TmpDateValue, out dt);

            if (result)
                Value = dt;
            else
            {
                this.EmptyHitInstance.ShowHit(BRIRITOR.UStyle.Properties.Resources.H_023);
                // Cancelling keeps the focus in the box until its text parses or is cleared to the
                // mask.
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// OnLostFocus事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            
            if (ReadOnly || this.DesignMode)
                return;

            if (this.IsDisposed)
                return;

            if (!this.Created)
                return;

            // Captured so that OnValidating can parse this text when validation runs after the
            // focus has already left.
            m_TmpDateValue = this.Text;
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            // A captured empty mask writes 1900-01-01 through Value, which routes it to
            // SetEmptyValue before base handling runs. Otherwise, when the text still equals the
            // captured text, the method returns without calling base.OnBindingContextChanged.
            if (m_TmpDateValue != null && (m_TmpDateValue.Equals(ControlConst.DATE_EMPTY) || m_TmpDateValue.Equals(ControlConst.TAKE_MINUTE_EMPTY)))
                Value = new DateTime(1900, 1, 1, 0, 0, 0);
            else if(this.Text == m_TmpDateValue)
                return;

            base.OnBindingContextChanged(e);
        }

        /// <summary>
        /// OnCreateControl事件
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // ReSetControlBackColor ignores property changes made before the control exists, so
            // the color is applied here once creation completes.
            ReSetControlBackColor();

        }

        /// <summary>
        /// Message 770 reaches the base TextBox only while DisablePaste is false; every other
        /// message passes through unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //控制禁用粘贴
            if (m.Msg == 770)
            {
                if(!DisablePaste)
                    base.WndProc(ref m);
            }
            else
                base.WndProc(ref m);
        }

        #endregion

        private void InitControlStyle()
        {
            // Any exception from SetStyle is swallowed, so a failure leaves the default styles and
            // never stops construction.
            try
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            }
            catch { }
        }

        /// <summary>
        /// 当设置相应属性发生变化后,调用该方法重新初始化背景色
        /// </summary>
        private void ReSetControlBackColor()
        {
            // Before creation this is a no-op; OnCreateControl calls it again afterwards.
            if(!this.Created)
                return;
            
            // ReadOnly with any ReadOnlyColor other than Standard falls through to the other
            // colors, and MustInput wins over the normal color. For example, ReadOnly true, a
            // non-Standard color and MustInput true give MustInputBackColor.
            if (ReadOnly && ReadOnlyColor == ReadOnlyColors.Standard)
                this.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            else
            {
                if (MustInput)
                    this.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.MustInputBackColor;
                else
                    this.BackColor = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.NormalBackColor;
            }
        }

        /// <summary>
        /// 设置空值
        /// </summary>
        public void SetEmptyValue()
        {
            // The mask matches the layout DateFormat selects, so keyed digits land on the same
            // positions as in formatted values.
            if (DateFormat == DateFormats.Date)
                this.Text = ControlConst.DATE_EMPTY;
            else
                this.Text = ControlConst.TAKE_MINUTE_EMPTY;

            // 1900-01-01 is the stored empty value; Value's year check sends it back here, so it
            // round-trips as empty.
            this.m_Value = new DateTime(1900, 1, 1, 0, 0, 0);

            // Raised even when the control was already empty.
            if (ValueChangedEventHandler != null)
                ValueChangedEventHandler(this, null);
        }

        #region Deal Key

        /// <summary>
        /// 处理Delete事件
        /// </summary>
        private void DealDeletePress()
        {
            // The caret index doubles as the array index of the character Delete acts on.
            int arrValueLenth = this.SelectionStart;
         
            char[] arrText = this.Text.ToCharArray();

            // With the caret at or past the end, there is no character to clear and nothing
            // changes.
            if (arrText.Length <= arrValueLenth)
                return;

            if (this.SelectionLength > 0)
            {
                // Each selected character other than '-', ' ' or ':' becomes '0' and separators
                // stay, so the length and layout of the text never change.
                for (int i = arrValueLenth; i < arrValueLenth + this.SelectionLength; i++)
                {
                    if (arrText[i] == '-' || arrText[i] == ' ' || arrText[i] == ':')
                    {
                    }
                    else
                        arrText[i] = '0';
                }
            }
            else
            {

                if (arrText[arrValueLenth] != '-' && arrText[arrValueLenth] != ' ' && arrText[arrValueLenth] != ':')
                    arrText[arrValueLenth] = '0';
            }

            // With no selection, the caret steps right past the cleared character (caret 5 becomes
            // 6); with a selection, it stays at the selection start.
            if (!(this.SelectionLength > 0))
                arrValueLenth++;

            string newVlue = this.PackageArrayText(arrText);

            // Assigning Text moves the caret, so the computed position is restored right after.
            this.Text = newVlue;
            this.SelectionStart = arrValueLenth;
            this.SelectionLength = 0;
        }

        /// <summary>
        /// 处理按下键盘事件
        /// </summary>
        /// <param name="keyChar"></param>
        private void DealKeyPress(char keyChar)
        {
            //判断是否有选择数值,根据选择的新
            char[] arrText = this.GetSelectionDate();

            //先处理特殊按键事件
            bool isNumeric = this.SpecialKeyControl(keyChar, arrText);

            //判断事件是否为非法值
            if (!isNumeric)
                return;

            //按照当前选择的数值,进行具体替换操作
            this.NumericKeyControl(keyChar, arrText);
        }

        /// <summary>
        /// 根据选择数值,判断当前选择的数值是否包含日期操作符(空格,'-')
        /// </summary>
        /// <returns></returns>
        private char[] GetSelectionDate()
        {
            // The text before the key is saved so that a paste that fails to parse can restore it.
            m_OldDateValue = this.Text;
            char[] arrText = this.Text.ToCharArray();
            // The selection is cleared the same way as Delete. For a non-digit key the array is
            // discarded unused, so the selection survives.
            if (this.SelectionLength > 0)
            {
                for (int i = this.SelectionStart; i < this.SelectionStart + this.SelectionLength; i++)
                {
                    if (arrText[i] == '-' || arrText[i] == ' ' || arrText[i] == ':')
                    {
                    }
                    else
                        arrText[i] = '0';
                }
            }

            return arrText;
        }

        /// <summary>
        /// 控制特殊按键的操作(BackSpace,Ctrl+V)
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <returns></returns>
        private bool SpecialKeyControl(char keyChar, char[] arrText)
        {
            int arrValueLenth = this.SelectionStart;

            bool isNumeric = true;
            // Character codes are compared as numbers: 8 is Backspace, 22 is Ctrl+V, and 48 to 57
            // are the digits '0' to '9'.
            int asicode = Convert.ToInt32(keyChar);

            //判断键值是否为BackSpace
            if (asicode == 8)
            {
                // Backspace works on the array in which the selection is already set to '0's, and
                // moves arrValueLenth to the new caret.
                this.Text = this.GetBeforeDeleteText(arrText, ref arrValueLenth);

                isNumeric = false;
            }
            else if (asicode == 22)
            {
                // With DisablePaste, Ctrl+V is dropped like any other non-digit key: the clipboard
                // is not read and the text and caret stay as they were.
                if (DisablePaste)
                    return false;

                // After a paste attempt, the caret is placed at the start, as Value also does.
                arrValueLenth = 0;
                this.GetTextFromClipboard();

                isNumeric = false;
            }
            else
            {
                // Any other non-digit, such as a letter or '-', returns before Text or the caret
                // is touched.
                if (asicode < 48 || asicode > 57)
                    return false;
            }

            // Only Backspace and a permitted paste reach here with false; both clear the selection
            // and place the caret.
            if (!isNumeric)
            {
                this.SelectionLength = 0;
                this.SelectionStart = arrValueLenth;
            }

            return isNumeric;
        }

        /// <summary>
        /// 处理数字键操作事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        private void NumericKeyControl(char keyChar, char[] arrText)
        {
            int arrValueLenth = this.SelectionStart;

            // A digit typed at or past the end of the text does nothing, as Delete does: an empty
            // text, or the caret after the day of a date-only text, has no place for it.
            if (arrText.Length <= arrValueLenth)
                return;
         
            //年份替换操作
            if (this.SelectionStart < 4)
            {
                // Year digits overwrite positions 0 to 3 one at a time. Typing at position 3
                // leaves the caret at 4, which the next digit treats as month input.
                arrText[arrValueLenth] = keyChar;
                arrValueLenth += 1;
            }
            else
            {
                // Positions 4 and 5 both feed the month's first digit, 7 and 8 the day's, 10 and
                // 11 the hour's, and 13 and 14 the minute's, so a caret just before a field still
                // types into it. A caret past 15 matches no case, and the text is rewritten with
                // only the selection cleared.
                switch (this.SelectionStart)
                {
                    case 4:
                    case 5:
                        this.DealMonthFirstText(keyChar, ref arrText, ref arrValueLenth);
                        break;

                    case 6:
                        this.DealMonthSecondText(keyChar, ref arrText, ref arrValueLenth);
                        break;

                    case 7:
                    case 8:
                        this.DealDayFirstText(keyChar, ref arrText, ref arrValueLenth);
                        break;
                    case 9:
                        this.DealDaySecondText(keyChar, ref arrText, ref arrValueLenth);
                        break;
                    case 10:
                    case 11:
                        this.DealHourFirstText(keyChar, ref arrText, ref arrValueLenth);
                        break;

                    case 12:
                        DealHourSecondText(keyChar, ref arrText, ref arrValueLenth);
                        break;

                    case 13:
                    case 14:
                        DealMinuteFirstText(keyChar, ref arrText, ref arrValueLenth);
                        break;

                    case 15:
                        DealMinuteSecondText(keyChar, ref arrText, ref arrValueLenth);
                        break;
                }
            }

            // The text is rewritten even when a routine rejected the key, so a selection still
            // becomes '0's and the caret lands where the routine left arrValueLenth.
            string newVlue = this.PackageArrayText(arrText);

            //操作完成后,更新数值并且需要重新定位光标的位置且光标移到最右边
            this.Text = newVlue;
            this.SelectionLength = 0;
            this.SelectionStart = arrValueLenth;
        }

        /// <summary>
        /// 处理月份第一位数值事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealMonthFirstText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            //月份的第一位只会出现1或者0
            if (keyChar == '1' || keyChar == '0')
            {
                // A '0' or '1' becomes the month's tens digit and the caret moves to the units
                // digit at 6.
                arrText[5] = keyChar;

                if (Convert.ToInt32(arrText[6]) > 2)
                    arrText[6] = '0';

                arrValueLenth = 6;
            }
            else
            {
                // A digit from 2 to 9 cannot start a month, so it becomes the units digit: '5' at
                // caret 4 or 5 gives "05" and the caret jumps to 7.
                arrText[5] = '0';
                arrText[6] = keyChar;
                arrValueLenth = 7;
            }

        }

        /// <summary>
        /// 处理月份第二位数值事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealMonthSecondText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            //当月份在1,3,4,5,6,7.8,9,10的时候,一般情况下都是0X的显示方式,这里控制只有月份值为0的情况下,才可以输入非法值
            if (Convert.ToInt32(keyChar.ToString()) > 2)
            {
                // With a tens digit of '1', digits 3 to 9 are dropped and the caret stays at 6,
                // because arrValueLenth still holds SelectionStart. With a tens digit of '0', '5'
                // gives "05".
                if (arrText[5] == '0')
                {
                    arrText[6] = keyChar;
                    arrValueLenth = 7;
                }
            }
            else
            {
                arrText[6] = keyChar;
                arrValueLenth = 7;
            }
        }

        /// <summary>
        /// 处理1号前两位的日期数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealDayFirstText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            //判断当前年份是不是闰年,并且月份是不是为2月,当月份为2月的时候,最大日期只能为29号
            //首先天数操作的时候必须为1和0,当当前月份为2的时候,天数只能输入2,不能输入3
            if (this.IsLeapYear(arrText) && arrText[5] == '0' && arrText[6] == '2')
            {
                // For February of a leap year, only 0 to 2 may start the day; a rejected key
                // leaves the caret where it was.
                if (keyChar != '0' && keyChar != '1' && keyChar != '2')
                    return;
            }
            else
            {
                //当天数为3的时候,只能输入0和1,不可以输入2
                if (keyChar != '0' && keyChar != '1' && keyChar != '2' && keyChar != '3')
                    return;
            }

            // A first day digit of '3' forces the units digit to '0', so a day of "39" becomes
            // "30" with the caret on the units digit.
            arrText[8] = keyChar;
            arrValueLenth = 9; if (keyChar == '3' && keyChar != '0' && keyChar != '1')
                arrText[9] = '0';
        }

        /// <summary>
        /// 处理1号后一位的日期数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealDaySecondText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            //当天数首位是3的时候,那后面一位,只能为0和1,不能为2-9,其他的情况可以是0和9
            //但是这个操作不必控制,会在验证的时候控制
            if (arrText[8] == '3')
            {
                // After a '3', only '0' or '1' is written; any other digit leaves the units
                // unchanged, but the caret still moves to 10.
                if (keyChar == '0' || keyChar == '1')
                    arrText[9] = keyChar;
            }
            else
                arrText[9] = keyChar;

            arrValueLenth = 10;
        }

        /// <summary>
        /// 处理小时首位数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealHourFirstText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            //当小时的第一位只会是0或者1和2
            if (keyChar == '0' || keyChar == '1' || keyChar == '2')
            {
                arrText[11] = keyChar;
                // A first hour digit of 2 resets the second digit to '0' when it is above 3 or not
                // yet typed ('_'), so 29 becomes 20.
                if (keyChar == '2' && arrText[12] > '3')
                    arrText[12] = '0';

                // The caret moves to the hour's units digit.
                arrValueLenth = 12;
            }
            else
            {
                // A digit from 3 to 9 cannot start an hour, so '7' gives "07" and the caret jumps
                // to 13.
                arrText[11] = '0';
                arrText[12] = keyChar;
                arrValueLenth = 13;
            }

        }

        /// <summary>
        /// 处理小时末尾位数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealHourSecondText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            // With an hour tens digit of '2', digits 4 to 9 are rejected and the caret stays at
            // 12.
            if (arrText[11] == '2' && Convert.ToInt32(keyChar.ToString()) > 3)
                return;

            arrText[12] = keyChar;
            arrValueLenth = 13;
        }

        /// <summary>
        /// 处理分钟首位数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealMinuteFirstText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            // A minute cannot start with 6 to 9, so '8' gives "08" with the caret at 16; digits 0
            // to 5 fill the tens digit and the caret moves to 15.
            if (Convert.ToInt32(keyChar.ToString()) > 5)
            {
                arrText[14] = '0';
                arrText[15] = keyChar;
                arrValueLenth = 16;
            }
            else
            {
                arrText[14] = keyChar;
                arrValueLenth = 15;
            }

        }

        /// <summary>
        /// 处理分钟末尾数字事件
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        private void DealMinuteSecondText(char keyChar, ref char[] arrText, ref int arrValueLenth)
        {
            // Any digit is accepted as the minute's units digit, and the caret then sits at the
            // end of the minute field.
            arrText[15] = keyChar;
            arrValueLenth = 16;
        }

        /// <summary>
        /// 处理BackSpace事件
        /// </summary>
        /// <param name="arrText"></param>
        /// <param name="arrValueLenth"></param>
        /// <returns></returns>
        private string GetBeforeDeleteText(char[] arrText, ref int arrValueLenth)
        {

            // With nothing selected, Backspace puts '0' on the character before the caret unless it
            // is a separator ('-', ' ' or ':', as for Delete), so the text keeps its fixed layout;
            // a selection clears only itself (in GetSelectionDate).
            if (arrValueLenth > 0 && !(this.SelectionLength > 0) && (arrText[arrValueLenth - 1] != '-' && arrText[arrValueLenth - 1] != ' ' && arrText[arrValueLenth - 1] != ':'))
                arrText[arrValueLenth - 1] = '0';

            // The caret moves one left unless it is already at 0; with a selection, it stays at
            // the selection start.
            if (!(this.SelectionLength > 0))
                arrValueLenth = arrValueLenth == 0 ? 0 : arrValueLenth - 1;

            string newVlue = this.PackageArrayText(arrText);

            return newVlue;
        }

        /// <summary>
        /// 处理粘贴事件
        /// </summary>
        private void GetTextFromClipboard()
        {
            string clipboard = Clipboard.GetText();

            DateTime copyDateTime;
            // The clipboard text is parsed with the current culture's rules, the same as in
            // OnValidating.
            bool isDate = DateTime.TryParse(clipboard, out copyDateTime);
            if (!isDate)
            {
                this.EmptyHitInstance.ShowHit(BRIRITOR.UStyle.Properties.Resources.H_022);
                // If the clipboard text is not a date, the text held before the key press is put
                // back as it was; it may be empty or the empty mask, which parse as no date.
                this.Text = m_OldDateValue;
            }
            else
            {
                // Value formats the pasted date into the layout and raises ValueChanged; a pasted
                // year of 1900 or earlier shows as the empty mask.
                Value = copyDateTime;
            }
                
        }
        /// <summary>
        /// 把数组对象重新转成字符串
        /// </summary>
        /// <param name="arrValue"></param>
        /// <returns></returns>
        private string PackageArrayText(char[] arrValue)
        {
            string newValue = string.Empty;

            // Builds a string with the same characters in array order, so the text keeps the
            // array's length.
            foreach (char item in arrValue)
            {
                newValue += item.ToString();
            }

            return newValue;
        }

        /// <summary>
        /// 判断是否为闰年
        /// </summary>
        /// <param name="arrText"></param>
        /// <returns></returns>
        private bool IsLeapYear(char[] arrText)
        {
            //闰年简化的计算方式为：年分除以400余0，或年分能被4整除但不能被100整除，则为闰年。
            string strYear = string.Empty;

            // The first four characters are read as the year.
            for (int i = 0; i < 4; i++)
                strYear += arrText[i].ToString();

            // A year not yet typed in full (the '_' of the empty mask) is taken as no leap year.
            int year;
            if (!int.TryParse(strYear, out year)) return false;
            // Gregorian rule: 2000 and 2024 are leap years, 1900 and 2023 are not.
            if ((year % 400 == 0) || (year % 4 == 0 && year % 100 != 0))
            {
                // Returns true only for a leap year whose month units digit is '2';
                // DealDayFirstText separately requires the tens digit to be '0'.
                if (arrText[6] == '2')
                    return true;
            }

            return false;
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container created in InitializeComponent along with anything added to
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}

        #endregion

        #region UStyle接口非公共实现方法
        /// <summary>
        /// The explicit interface members below forward directly to the inherited TextBox members
        /// of the same name.
        /// </summary>
        int IUStyleText.SelectionStart
        {
            get { return this.SelectionStart; }
            set { this.SelectionStart = value; }
        }
        #endregion
        #region UStyle接口共公实现方法
        event KeyEventHandler IUStyleText.KeyDown
        {
            add{this.KeyDown +=value;}
            remove { this.KeyDown -= value; }
        }
        bool IUStyleEntering.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }
        bool IUStyleEntering.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }
        event EventHandler IUStyleEntering.ReadOnlyChanged
        {
            add{this.ReadOnlyChanged +=value;}
            remove{this.ReadOnlyChanged -=value;}
        }
        /// <summary>
        /// Returns the result of Control.Focus, which is false when the control cannot take the
        /// focus.
        /// </summary>
        bool IUStyle.Focus()
        {
            return this.Focus();
        }
        #endregion
    }
}
