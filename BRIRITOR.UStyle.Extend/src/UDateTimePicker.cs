/*
 * Provides a date (or date-and-minute) entry box built on the combo-box base. The text is edited
 * in place as a fixed-length digit mask, and a drop-down panel offers selection with the mouse.
 * Key presses go from OnKeyDown/OnKeyPress into the Deal* helpers; these edit a char-array copy of
 * Text, then write back the text and the caret. Validating parses the text and either commits it
 * to Value or keeps focus. The Value setter and SubmitEmptyValue store the date and raise
 * ValueChanged, with 1900-01-01 standing for an empty date. A static helper at the end shows a
 * multi-select grid dialog whose width is the sum of its column widths.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.BaseForm;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 日期操作控件
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class UDateTimePicker : UComboBoxExclude
    {
        /// <summary>
        /// Raised only from DateTimePanel_AfterValueChanged, after a pick in the drop-down panel;
        /// typing or assigning Value does not raise it.
        /// </summary>
        [Localizable(true), Description("当通过鼠标进行日期选择后发生"), Category("UStyle控件集")]
        public event ObjectParamVoidDelegate AfterDateTimeSelect;
        /// <summary>
        /// Raised by the Value setter when a non-empty date is stored, and by SubmitEmptyValue when
        /// the empty date is stored; the event args are always null.
        /// </summary>
        [Localizable(true), Description("当日期值变化后发生"), Category("UStyle控件集")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Stored date; 1900-01-01 00:00 is the marker for an empty value.
        /// </summary>
        private DateTime m_Value;
        /// <summary>
        /// Set by Ctrl+C in OnKeyDown so that the KeyPress which follows is left to the base text
        /// box; any other key clears it.
        /// </summary>
        private bool m_IsCopy;
        /// <summary>
        /// Text as it was before the current key press was applied; the paste handler restores it
        /// when clipboard text does not parse.
        /// </summary>
        private string m_OldDateValue;
        /// <summary>
        /// Last text captured by the Value setter, Validating or LostFocus; OnBindingContextChanged
        /// compares it with the live text.
        /// </summary>
        private string m_TmpDateValue;
        /// <summary>
        /// False until the first drop-down opening builds the panel interface through
        /// InitMonthCalendar.
        /// </summary>
        private bool m_IsInit;
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// 构造控件实例
        /// </summary>
        public UDateTimePicker()
        {
            m_IsCopy = false;
            this.m_IsInit = false;
            this.components = null;
            InitializeComponent();
        }
        /// <summary>
        /// 根据指定的容器构建实例
        /// </summary>
        /// <param name="container"></param>
        public UDateTimePicker(IContainer container)
        {
            m_IsCopy = false;
            m_IsInit = false;
            components = null;
            // The control is registered with the supplied container before its own components are
            // created.
            container.Add(this);
            InitializeComponent();
        }
        /// <summary>
        /// 当前控件绑定的面板
        /// </summary>
        protected UDateTimePanel BindDateTimePanel
        {
            // CreateBindControl stores the date panel in the Tag of the drop-down host control;
            // the result is null if that Tag holds anything else.
            get { return DropHostContainer.Control.Tag as UDateTimePanel; }
        }
        /// <summary>
        /// 获取当前控件的类型
        /// </summary>
        [Browsable(false), Category("UStyle控件集"), Description("定义当前组件的类型")]
        public override ControlTypes ControlType
        {
            // Identifies this control to code that dispatches on ControlTypes.
            get { return ControlTypes.UDateTimePicker; }
        }
        /// <summary>
        /// 定义当前组合框选定记录对应的集合
        /// </summary>
        [Browsable(false), Category("UStyle控件集"), Description("定义当前组合框选定记录对应的集合"), Localizable(true), EditorBrowsable(EditorBrowsableState.Never)]
        public override object SelectedRecord
        {
            // Returns the boxed Value, so an empty control yields the 1900-01-01 marker rather
            // than null.
            get { return this.Value; }
        }
        /// <summary>
        /// 定义当前日期控件的日期
        /// </summary>
        [Localizable(true), Description("定义当前日期控件的日期"), Category("UStyle控件集")]
        public DateTime Value
        {
            get { return this.m_Value; }
            set
            {
                // Assigning the stored date again does nothing, so ValueChanged is not raised
                // twice and Text is not reformatted.
                if (this.m_Value == value) return;
                // Any date in 1900 or earlier, including default(DateTime) and the empty marker,
                // is sent to SetEmptyValue, which handles the text and the event itself.
                if (value <= DateTime.MinValue || value.Year <= 1900) this.SetEmptyValue();
                else
                {
                    if (value > DateTime.MaxValue) this.m_Value = DateTime.MaxValue;
                    else this.m_Value = value;
                    // DateFormats.Date uses the date-only format; every other DateFormat value
                    // uses the minute format.
                    if (DateFormat == DateFormats.Date) this.Text = this.m_Value.ToString(ControlConst.DATE_FORMAT);
                    else this.Text = this.m_Value.ToString(ControlConst.TAKE_MINUTE_FORMAT);
                    // Recording the formatted text lets OnBindingContextChanged see it as
                    // unchanged.
                    m_TmpDateValue = this.Text;
                    base.SelectionStart = 0;
                    // A committed date clears any failed-validation state left by OnValidating.
                    base.IsValidatePass = true;
                    if (this.ValueChanged != null) this.ValueChanged(this, null);
                }
            }
        }
        /// <summary>
        /// 定义当前时间控件的类型，以何种方式呈现
        /// </summary>
        [DefaultValue(DateFormats.Date), Category("UStyle控件集"), Localizable(true), Description("定义当前控件的时间操作格式")]
        public DateFormats DateFormat { get; set; }
        /// <summary>
        /// 判断控件是否输入为空
        /// </summary>
        /// <param name="includeHide">对隐藏的控件是否进行判定</param>
        /// <returns></returns>
        public override bool IsEmptyValue(bool includeHide = false)
        {
            // Disabled, read-only or optional controls, and hidden ones unless includeHide is
            // true, never count as empty, so they never block the caller's check.
            if (!this.Enabled || base.ReadOnly) return false;
            else if (!base.MustInput) return false;
            else if (!this.Visible && !includeHide) return false;
            else
            {
                bool isEmpty = false;
                // Only the two exact empty masks count as empty; a partly zeroed text is not empty
                // here.
                if (this.Text == ControlConst.DATE_EMPTY || this.Text == ControlConst.TAKE_MINUTE_EMPTY) isEmpty = true;

                // At run time, an empty result also moves focus here and shows the empty-input
                // hint.
                if (!this.DesignMode && isEmpty)
                {
                    this.Focus();
                    EmptyHitInstance.ShowHit();
                }
                return isEmpty;
            }
        }
        /// <summary>
        /// 创建可进行绑定的容器控件
        /// </summary>
        /// <returns></returns>
        protected override Control CreateBindControl()
        {
            // The returned host is a plain combo panel that carries the date panel in its Tag;
            // InitMonthCalendar attaches the two on the first opening.
            UComboBoxPanel comPanel = new UComboBoxPanel();
            UDateTimePanel dtPanel = new UDateTimePanel(this);
            // Selections made in the panel come back through DateTimePanel_AfterValueChanged.
            dtPanel.AfterValueChanged += new ObjectParamVoidDelegate(DateTimePanel_AfterValueChanged);
            dtPanel.InitPanel();
            comPanel.Tag = dtPanel;
            return comPanel;
        }
        /// <summary>
        /// 对键盘按下进行处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Read-only and designer instances keep only the base behaviour.
            if (base.ReadOnly || this.DesignMode) return;
            // Ctrl+C only sets the flag and leaves the key unhandled, so the base text box still
            // performs the copy.
            if (e.Control && e.KeyCode == Keys.C)
            {
                this.m_IsCopy = true;
            }
            else
            {
                this.m_IsCopy = false;
                // Delete is handled here so digits are zeroed instead of removed, keeping every
                // character at its position.
                if (e.KeyCode == Keys.Delete)
                {
                    e.Handled = true;
                    this.DealDeletePress();
                }
            }
        }
        /// <summary>
        /// 对键盘按键进行处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (base.ReadOnly || this.DesignMode) return;
            // The KeyPress that follows Ctrl+C is not marked handled, so the native copy is not
            // disturbed.
            if (m_IsCopy) return;
            // Every other character, including rejected ones, is marked handled, so only
            // DealKeyPress can change the text.
            this.DealKeyPress(e.KeyChar);
            e.Handled = true;
        }
        /// <summary>
        /// 对失去焦点事件进行处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            if (base.ReadOnly || this.DesignMode) return;
            // Skips validation while the control is being disposed or before its handle exists.
            if (this.IsDisposed || !this.Created) return;
            // Validation takes a snapshot of the live text and parses it. If parsing fails, focus is
            // kept in the control and a hint is shown.
            m_TmpDateValue = this.Text;
            // The three recognised empty forms commit the empty value instead of being parsed.
            if (m_TmpDateValue.Equals("'  '") || m_TmpDateValue.Equals(ControlConst.DATE_EMPTY) || 
                m_TmpDateValue.Equals(ControlConst.TAKE_MINUTE_EMPTY))
            {
                SetEmptyValue();
            }
            else
            {
                DateTime dtTemp;
                // TryParse uses the current culture; a text left with an impossible field, such as
                // zeroed month digits, fails here.
                bool isSuccess = DateTime.TryParse(m_TmpDateValue, out dtTemp);
                // Going through the setter reformats the text and raises ValueChanged if the date
                // differs.
                if (isSuccess) this.Value = dtTemp;
                else
                {
                    base.IsValidatePass = false;
                    EmptyHitInstance.ShowHit(ResourcesEx.H_010);
                    // Cancelling the event keeps focus in the control until the text parses or is
                    // emptied.
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// 对下拉菜单的打开事件进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void DropMenu_Opened(object sender, EventArgs e)
        {
            // The panel interface is built lazily, on the first opening only.
            if (!this.m_IsInit)
            {
                InitMonthCalendar();
                this.m_IsInit = true;
            }
            // An empty control opens on the current time and also commits it to Value, so the text
            // stays filled even if the drop-down closes without a pick.
            if (this.Text == ControlConst.DATE_EMPTY || this.Text == ControlConst.TAKE_MINUTE_EMPTY)
            {
                this.Value = DateTime.Now;
                BindDateTimePanel.Value = DateTime.Now;
            }
            else
            {
                if (!this.Focused) this.Focus();
                DateTime dtTemp;
                bool isSucessd = DateTime.TryParse(this.Text, out dtTemp);
                // Unparseable text falls back to the current time, which is committed to Value
                // before the panel shows it.
                if (!isSucessd || dtTemp < DateTime.MinValue || dtTemp > DateTime.MaxValue) dtTemp = DateTime.Now;

                this.Value = dtTemp;
                BindDateTimePanel.Value = dtTemp;
            }
        }
        /// <summary>
        /// 对下拉菜单的关闭事件进行处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            base.DropMenu_Closed(sender, e);
            // Clears any selection left in the text after the drop-down closes.
            this.SelectionLength = 0;
        }
        /// <summary>
        /// 对失去焦点事件进行处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (base.ReadOnly || this.DesignMode) return;
            if (this.IsDisposed || !this.Created) return;
            m_TmpDateValue = this.Text;
        }
        /// <summary>
        /// 对上下文变化事件进行处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            // If the text matches the last snapshot, nothing needs committing.
            if (this.Text == m_TmpDateValue) { base.OnBindingContextChanged(e); return; }
            // A snapshot that was an empty mask is committed as the 1900 marker, which the setter
            // routes to SetEmptyValue; if m_Value already equals it, the setter does nothing.
            if (m_TmpDateValue != null && (m_TmpDateValue.Equals(ControlConst.DATE_EMPTY) || m_TmpDateValue.Equals(ControlConst.TAKE_MINUTE_EMPTY)))
                this.Value = new DateTime(1900, 1, 1, 0, 0, 0);
            base.OnBindingContextChanged(e);
        }
        /// <summary>
        /// 处理代理数据周期值变化后发生
        /// </summary>
        /// <param name="sender"></param>
        private void DateTimePanel_AfterValueChanged(object sender)
        {
            // The date is stored before the drop-down closes, so Text already shows it when
            // AfterDateTimeSelect fires.
            this.Value = BindDateTimePanel.Value;
            base.DropMenu.Close();
            base.SelectionLength = 0;
            if (this.AfterDateTimeSelect != null) this.AfterDateTimeSelect(this);
        }
        /// <summary>
        /// 设置为空值
        /// </summary>
        public void SetEmptyValue()
        {
            // The early exit covers only the date-only mask; an empty minute-format control is
            // submitted again and raises ValueChanged again.
            if (this.Text == ControlConst.DATE_EMPTY && m_Value.Year == 1900) return;
            if (DateFormat == DateFormats.Date) this.Text = ControlConst.DATE_EMPTY;
            else this.Text = ControlConst.TAKE_MINUTE_EMPTY;
            // SubmitEmptyValue accepts only the two empty masks, so this always commits the empty
            // marker.
            this.SubmitEmptyValue(this.Text);
        }
        /// <summary>
        /// 为空值
        /// </summary>
        /// <param name="newValue"></param>
        private void SubmitEmptyValue(string newValue)
        {
            // Any text other than the two empty masks is ignored, so editing helpers can pass
            // every result and only a fully empty mask commits.
            if (newValue != ControlConst.DATE_EMPTY && newValue != ControlConst.TAKE_MINUTE_EMPTY) return;
            // Writes the field directly rather than using the setter, so Text is left as the
            // caller set it.
            m_Value = new DateTime(1900, 1, 1, 0, 0, 0);
            IsValidatePass = true;
            // Raised on every accepted call, even if the stored value was already the empty
            // marker.
            if (ValueChanged != null) ValueChanged(this, null);
        }
        /// <summary>
        /// 初始化日期界面
        /// </summary>
        private void InitMonthCalendar()
        {
            // If the host control is not a UComboBoxPanel, initialisation is skipped.
            UComboBoxPanel comPanel = DropHostContainer.Control as UComboBoxPanel;
            if (comPanel != null)
            {
                UDateTimePanel dtPanel = comPanel.Tag as UDateTimePanel;
                comPanel.InitInterface(dtPanel);
            }
        }
        #region 键盘输入处理
        /// <summary>
        /// 键盘删除键处理
        /// </summary>
        private void DealDeletePress()
        {
            // Digits under the selection, or the one digit at the caret, become '0'; the
            // separators '-', ' ' and ':' are kept.
            int selectionStart = this.SelectionStart;
            char[] arrText = this.Text.ToCharArray();
            // With the caret at or past the end there is nothing to zero.
            if (arrText.Length <= selectionStart) return;
            if (this.SelectionLength > 0)
            {
                // For example, text "2012-06-04" with selection start 5 and length 2 becomes
                // "2012-00-04".
                for (int i = selectionStart; i < selectionStart + this.SelectionLength; i++)
                {
                    if (arrText[i] == '-' || arrText[i] == ' ' || (arrText[i] == ':')) continue;
                    else arrText[i] = '0';
                }
            }
            else
            {
                if (arrText[selectionStart] != '-' && arrText[selectionStart] != ' ' && !(arrText[selectionStart] == ':')) arrText[selectionStart] = '0';
            }
            // With no selection the caret moves forward one place, as with a normal forward
            // delete; with a selection it stays at the selection start.
            if (this.SelectionLength <= 0) selectionStart++;
            string value = this.PackageArrayText(arrText);
            this.Text = value;
            this.SelectionStart = selectionStart;
            this.SelectionLength = 0;
            // Zeroing never produces an empty mask of spaces, so only a text that already matched
            // a mask commits the empty value.
            this.SubmitEmptyValue(this.Text);
        }
        /// <summary>
        /// 处理按键字符
        /// </summary>
        /// <param name="keyChar"></param>
        private void DealKeyPress(char keyChar)
        {
            // Selected digits are zeroed in the working array first, so a typed digit replaces the
            // selection.
            char[] arrText = GetSelectionDate();
            // Backspace, paste and non-digit keys stop here; only '0'–'9' reach NumericKeyControl.
            if (!SpecialKeyControl(keyChar, arrText)) return;
            NumericKeyControl(keyChar, arrText);
        }
        /// <summary>
        /// 提取被选中的日期
        /// </summary>
        /// <returns></returns>
        private char[] GetSelectionDate()
        {
            // Snapshot taken before any change so a failed paste can restore it.
            this.m_OldDateValue = this.Text;
            char[] arrText = this.Text.ToCharArray();
            if (this.SelectionLength > 0)
            {
                for (int i = this.SelectionStart; i < this.SelectionStart + this.SelectionLength; i++)
                {
                    if (arrText[i] == '-' || arrText[i] == ' ' || (arrText[i] == ':')) continue;
                    else arrText[i] = '0';
                }
            }
            return arrText;
        }
        /// <summary>
        /// 特殊的键盘控制
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <returns></returns>
        private bool SpecialKeyControl(char keyChar, char[] arrText)
        {
            int selectionStart = this.SelectionStart;
            bool continueHandling = true;
            // Character code 8 is backspace, 22 is the Ctrl+V control character, and 48–57 are the
            // digits '0'–'9'.
            int keyValueCode = Convert.ToInt32(keyChar);
            if (keyValueCode == 8)
            {
                // Backspace writes the text back at once, with the selection already zeroed and
                // the character before the caret zeroed too.
                this.Text = GetBeforeDeleteText(arrText, ref selectionStart);
                continueHandling = false;
            }
            else if (keyValueCode == 22)
            {
                // After a paste the caret returns to the start.
                selectionStart = 0;
                GetTextFromClipboard();
                continueHandling = false;
            }
            else if (keyValueCode < 48 || keyValueCode > 57) return false;

            // Only backspace and paste reposition the caret here; digits set it in
            // NumericKeyControl.
            if (!continueHandling)
            {
                this.SelectionLength = 0;
                this.SelectionStart = selectionStart;
            }
            return continueHandling;
        }
        /// <summary>
        /// 用于控制进行数字按键的控制  2012-06-04
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        private void NumericKeyControl(char keyChar, char[] arrText)
        {
            int selectionStart = this.SelectionStart;
            // Caret positions 0–3 hold year digits, which are accepted as typed and advance the
            // caret by one, e.g. '2' at 0 moves the caret to 1.
            if (this.SelectionStart < 4)
            {
                arrText[selectionStart] = keyChar;
                selectionStart = selectionStart + 1;
            }
            else
            {
                // A caret on a separator position (4, 7, 10, 13) is treated as the start of the
                // next field; at 16 or beyond no case matches and the text is only rewritten.
                switch (this.SelectionStart)
                {
                    case 4:
                    case 5:
                        DealMonthFirstText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 6:
                        DealMonthSecondText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 7:
                    case 8:
                        DealDayFirstText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 9:
                        DealDaySecondText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 10:
                    case 11:
                        DealHourFirstText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 12:
                        DealHourSecondText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 13:
                    case 14:
                        DealMinuteFirstText(keyChar, ref arrText, ref selectionStart);
                        break;
                    case 15:
                        DealMinuteSecondText(keyChar, ref arrText, ref selectionStart);
                        break;
                }
            }
            // The text is rewritten even when a helper rejected the digit, which still applies the
            // selection zeroing.
            string value = this.PackageArrayText(arrText);
            this.Text = value;
            this.SelectionLength = 0;
            this.SelectionStart = selectionStart;
        }

        #region 不同方式的键盘情况处理
        /// <summary>
        /// 月的第一个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealMonthFirstText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // '0' or '1' become the first month digit; any other digit d is written as "0d" and
            // the caret jumps to the day field, so typing '7' gives month 07.
            if (keyChar == '1' || keyChar == '0')
            {
                arrText[5] = keyChar;
                if (Convert.ToInt32(arrText[6]) > 2) arrText[6] = '0';
                selectionStart = 6;
            }
            else
            {
                arrText[5] = '0';
                arrText[6] = keyChar;
                selectionStart = 7;
            }
        }
        /// <summary>
        /// 月的第二个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealMonthSecondText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // A digit above 2 is accepted only after a leading '0' (months 03–09); after '1' it is
            // ignored and the caret stays, so 15 cannot be typed.
            if (Convert.ToInt32(keyChar.ToString()) > 2)
            {
                if (arrText[5] == '0')
                {
                    arrText[6] = keyChar;
                    selectionStart = 7;
                }
            }
            else
            {
                arrText[6] = keyChar;
                selectionStart = 7;
            }
        }
        /// <summary>
        /// 日的第一个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealDayFirstText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // In a leap-year February the first day digit is limited to 0–2; every other case
            // allows 0–3.
            if (IsLeapYear(arrText) && arrText[5] == '0' && arrText[6] == '2')// 闰年的2月30的情形
            {
                if (keyChar != '0' && keyChar != '1' && keyChar != '2') return;
            }
            else
            {
                if (keyChar != '0' && keyChar != '1' && keyChar != '2' && keyChar != '3') return;
            }

            arrText[8] = keyChar;
            selectionStart = 9;
            // Typing '3' resets the second day digit to '0', so day 39 becomes 30.
            if (keyChar == '3' && keyChar != '0' && keyChar != '1') arrText[9] = '0';
        }
        /// <summary>
        /// 日的第二个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealDaySecondText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // After a leading '3' only 0 or 1 are written, but the caret still moves to 10 when
            // another digit is rejected.
            if (arrText[8] == '3')
            {
                if (keyChar == '0' || keyChar == '1') arrText[9] = keyChar;
            }
            else arrText[9] = keyChar;
            selectionStart = 10;
        }
        /// <summary>
        /// 小时的第一个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealHourFirstText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // An hour starting with '2' whose second digit is above 3 has that digit reset, e.g.
            // 28 becomes 20; digits 3–9 are written as "0d" with the caret at 13.
            if (keyChar == '0' || keyChar == '1' || keyChar == '2')
            {
                arrText[11] = keyChar;
                if (keyChar == '2' && Convert.ToInt32(arrText[12].ToString()) > 3) arrText[12] = '0';
                selectionStart = 12;
            }
            else
            {
                arrText[11] = '0';
                arrText[12] = keyChar;
                selectionStart = 13;
            }
        }
        /// <summary>
        /// 小时的第二个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealHourSecondText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // Keeps the hour at 23 or below; a rejected digit leaves the text and the caret
            // unchanged.
            if (arrText[11] == '2' && Convert.ToInt32(keyChar.ToString()) > 3) return;
            arrText[12] = keyChar;
            selectionStart = 13;
        }
        /// <summary>
        /// 分钟的第一个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealMinuteFirstText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // Digits 6–9 cannot start a minute, so '7' becomes "07" and the caret moves past the
            // field.
            if (Convert.ToInt32(keyChar.ToString()) > 5)
            {
                arrText[14] = '0';
                arrText[15] = keyChar;
                selectionStart = 16;
            }
            else
            {
                arrText[14] = keyChar;
                selectionStart = 15;
            }
        }
        /// <summary>
        /// 分钟的第二个字符处理
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="arrText"></param>
        /// <param name="selectionStart"></param>
        private void DealMinuteSecondText(char keyChar, ref char[] arrText, ref int selectionStart)
        {
            // Any digit is a valid second minute digit.
            arrText[15] = keyChar;
            selectionStart = 16;
        }
        #endregion

        /// <summary>
        /// 获取删除后的字符串
        /// </summary>
        /// <param name="arrText"></param>
        /// <returns></returns>
        private string GetBeforeDeleteText(char[] arrText, ref int selectionStart)
        {
            // The character before the caret is zeroed unless it is a separator; with no selection
            // the caret moves back one place, never below 0.
            if (selectionStart > 0 && arrText[selectionStart - 1] != '-' && arrText[selectionStart - 1] != ' ' && !(arrText[selectionStart - 1] == ':')) arrText[selectionStart - 1] = '0';
            if (this.SelectionLength <= 0) selectionStart = (selectionStart == 0) ? 0 : selectionStart - 1;
            string value = this.PackageArrayText(arrText);
            // An edit that leaves an empty mask commits the empty value.
            this.SubmitEmptyValue(value);
            return value;
        }
        /// <summary>
        /// 从剪贴板中读取数据
        /// </summary>
        private void GetTextFromClipboard()
        {
            // The whole clipboard text must parse as one date; on success the setter reformats it
            // into the mask.
            string value = Clipboard.GetText();
            DateTime dtTemp;
            bool isSucessd = DateTime.TryParse(value, out dtTemp);
            if (!isSucessd)
            {
                EmptyHitInstance.ShowHit(ResourcesEx.H_011);
                DateTime dtOld;
                // On failure the earlier text is restored through Value when it parses, otherwise
                // it is written back as raw text.
                if (DateTime.TryParse(this.m_OldDateValue, out dtOld)) this.Value = dtOld;
                else this.Text = this.m_OldDateValue;
            }
            else this.Value = dtTemp;
        }
        /// <summary>
        /// 将数据组包成字符串
        /// </summary>
        /// <param name="arrValue"></param>
        /// <returns></returns>
        private string PackageArrayText(char[] arrValue)
        {
            string dateValue = string.Empty;
            // Joins the characters in order, giving the same result as new string(arrValue).
            foreach (char value in arrValue)
            {
                dateValue = dateValue + value.ToString();
            }
            return dateValue;
        }
        /// <summary>
        /// 是否为闰年
        /// </summary>
        /// <param name="arrText"></param>
        /// <returns></returns>
        private bool IsLeapYear(char[] arrText)
        {
            // The first four characters are read as the year; Convert.ToInt32 throws a
            // FormatException if they are not all digits.
            string strYear = string.Empty;
            for (int i = 0; i < 4; i++)
                strYear = strYear + arrText[i];
            int year = Convert.ToInt32(strYear);
            // Gregorian rule: 2012 and 2000 are leap years, 1900 is not; true is returned only if
            // the second month digit is also '2'.
            if ((year % 400 == 0) || (year % 4 == 0 && year % 100 != 0))
                if (arrText[6] == '2') return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
    /// <summary>
    /// UDialogForm for CLR
    /// </summary>
    public static class UDialogForm
    {
        /// <summary>
        /// 根据数据的列计算表格宽度
        /// </summary>
        /// <param name="myStyle"></param>
        /// <returns></returns>
        private static int GetGridWidth(DataGridViewStyleConfig myStyle)
        {
            // Adds up the Width of every column in the style, e.g. 80 + 120 gives 200; a style
            // with no columns gives 0.
            int ret = 0;
            foreach (DataGridViewColumn col in myStyle.Items)
            {
                ret += col.Width;
            }

            return ret;
        }

        #region 添加通过指定列和指定列属性设置的对话框
        /// <summary>
        /// 按指定的样式弹出多选对话框，返回选定的记录
        /// </summary>
        /// <param name="myStyle">要显示的样式</param>
        /// <returns></returns>
        public static object SelectedRecord(DataGridViewStyleConfig myStyle)
        {
            // A null style is reported as a configuration error instead of opening an empty
            // dialog.
            if (myStyle == null) throw new UStyleException(ExceptionType.ConfigError, "当前选择的Grid为空！");

            // The shared dialog instance is reconfigured on each call, so its width and style are
            // those from the latest call.
            UMultiSelectForm.Instance.GridWidth = GetGridWidth(myStyle);
            UMultiSelectForm.Instance.GridStyle = myStyle;

            // Shown modally; the result is read from the same instance after it closes.
            UMultiSelectForm.Instance.ShowDialog();
            object tmp = null;
            // Only an OK result returns SelectedResult; any other result returns null.
            if (UMultiSelectForm.Instance.DialogResult == DialogResult.OK)
                tmp = UMultiSelectForm.Instance.SelectedResult;
            return tmp;
        }
        #endregion
    }
}
