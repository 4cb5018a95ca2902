/*
 * UButtonEdit is an edit box whose side button does one of three things, chosen by ButtonFunction:
 * it raises EditButtonClick, drops down a caller-supplied UserControl, or drops down a grid panel
 * built from the items in ExtendSource. The overrides of CreateBindControl and
 * DropDownButtonFunction connect this choice to the inherited drop-down. The grid puts a title
 * label and an input control side by side for each item. Tab order is wired so that Tab or Enter
 * moves through the items and closes the popup after the last one. IsEmptyValue checks the box's
 * own text and then the popup content, and SyncReadOnly passes ReadOnly on to every item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using BRIRITOR.Common;
using BRIRITOR.Common.Text;

using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle
{
	/// <summary> 
	/// UButtonEdit
	/// 
	/// 自定义编辑框，带上下拉框和弹出自定义容器功能
	/// </summary>
	[ToolboxBitmap(typeof(TextBox))]
	public partial class UButtonEdit : UComboBoxExclude
	{
	    /// <summary>
	    /// Holds the grid built by the last CreateTableLayoutPanel call. It stays null until the
	    /// panel is first built, and ReSetPanelItemText uses that to tell whether the title labels
	    /// exist yet.
	    /// </summary>
	    private UTableLayoutPanel m_CurrentPanel;
        /// <summary>
        /// The name of this enum value is added to the skin node key when the button image is
        /// looked up.
        /// </summary>
        private ButtonStyles m_ButtonType;
        #region 定义事件和相关属性
        /// <summary>
		/// 定义当前组件的类型
		/// </summary>
		[Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        [Browsable(false)]
        public override ControlTypes ControlType
        {
            get { return ControlTypes.UButtonEdit; }
        }
        /// <summary>
        /// 定义编辑框内容是否为只读属性
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的内容值是否为只读")]
        [DefaultValue(false)]   
        [Localizable(true)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                // Runs after the base setter so the items follow the box; it does nothing when
                // IsSyncReadOnly is false or ExtendSource is null.
                SyncReadOnly(value);
            }
        }
        /// <summary>
        /// 获取或设置一个值，该值指示该控件是否可响应用户交互
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件是否可以对用户交互作出响应")]
        [DefaultValue(true), Localizable(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                // Only enabling resets the button to Normal. Disabling leaves the status alone,
                // because painting while disabled forces Deny.
                if (value)
                {
                    m_DropButtonStatus = DropButtonStatuses.Normal;
                    this.Invalidate(ButtonRect);
                }
            }
        }
        /// <summary>
        /// 定义按钮显示类型的属性
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的按钮显示类型")]
        [DefaultValue(ButtonStyles.Ellipsis)]
        [Localizable(true)]
        public ButtonStyles ButtonStyle
        {
            get
            {
                return m_ButtonType;
            }
            set
            {
                // Skips the repaint when the style is unchanged.
                if (m_ButtonType == value) return;

                m_ButtonType = value;
                this.Invalidate(ButtonRect);
            }
        }
        /// <summary>
        /// 定义按钮功能类型的属性
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件的按钮功能类型")]
        [DefaultValue(ButtonFunctions.ExecEvent)]
        [Localizable(true)]
        public ButtonFunctions ButtonFunction
        { get; set; }
        /// <summary>
        /// 定义弹出的扩展容器
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前控件弹出的扩展容器")]
        [Browsable(false)]
        [Localizable(true)]
        public UserControl ExtendControl
        { get; set; }
        /// <summary>
        /// 定义弹出的列表容器
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义弹出的自定义网格面板的数据源")]
        [Browsable(false)]
        [Localizable(true)]
        public UTableLayoutSource ExtendSource
        { get; set; }
        /// <summary>
        /// 定义组件在只读状态时，是否同步所有面板子项为只读
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义设置为只读状态时是否同步修改面板内控件")]
        [Browsable(true)]
        [Localizable(true)]
        public bool IsSyncReadOnly
        { get; set; }
        /// <summary>
        /// 定义编辑框点击编辑按钮事件
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在点击了编辑按钮后发生")]
        [Localizable(true)]
        public event EventHandler EditButtonClick;
        /// <summary>
        /// 定义按钮校验自定义容器的属性
        /// </summary>
        [Category("UStyle控件集")]
        [Description("在进行校验自定义控件容器时发生")]
        [Localizable(true)]
        public event ValidateExtendControlEventHandler ValidateExtendControl;
        #endregion
        #region 控件构造函数部分
        /// <summary>
        /// 构造函数
        /// </summary>
        public UButtonEdit()
        {
            // Set before InitializeComponent so the field matches the Ellipsis DefaultValue shown
            // in the designer.
            m_ButtonType = ButtonStyles.Ellipsis;

            InitializeComponent();
            // Turns AutoHideButton off and IsSyncReadOnly on; without this call the auto-property
            // IsSyncReadOnly would start as false.
            InitControlStyle();
        }

        /// <summary>
        /// 虚拟构造函数
        /// </summary>
        public UButtonEdit(System.ComponentModel.IContainer container)
        {
            m_ButtonType = ButtonStyles.Ellipsis;

            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            InitControlStyle();
        }
        /// <summary>
        /// 设定键盘按键重定义
        /// </summary>
        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Tab and Enter move focus between the popup's item controls in TabIndex order.
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                // Item controls get TabIndex 1..N in CreateTableLayoutPanel. With 3 items, a key
                // pressed on TabIndex 3 gives 4 == 3 + 1, so the popup closes and focus returns to
                // the edit box.
                int myNext = (sender as Control).TabIndex + 1;
                if (myNext == this.ExtendSource.Items.Count + 1)
                {
                    DropMenu.Close();
                    this.Focus();
                    return;
                }
                // Finds the item whose control holds the next index. Labels have TabIndex 0, so
                // they are never picked.
                var myItem = this.ExtendSource.Items.Find(delegate(UTableLayoutItem mySub) { return mySub.ItemControl.TabIndex == myNext; });
                if (myItem != null) myItem.ItemControl.Focus();
            }

        }
        #endregion
        #region 重写方法和响应事件
        /// <summary>
        /// 判断必填项
        /// </summary>
        public override bool IsEmptyValue(bool includeHide = false)
        {
            //公共项
            bool isEmpty = false;
            // This block runs when the box is visible, or when it is hidden and includeHide is
            // true.
            if (this.MustInput && this.Enabled && (this.Visible || (!this.Visible && includeHide)))
            {
                // Text made only of whitespace counts as empty.
                isEmpty = string.IsNullOrEmpty(this.Text.Trim());
                if (!this.DesignMode && isEmpty)
                {
                    // At run time an empty box takes focus and shows its hint, and the method
                    // returns at once without checking the popup content.
                    this.Focus();
                    this.EmptyHitInstance.ShowHit();
                    return true;
                }
            }
            //各种类型是否为空
            switch (ButtonFunction)
            {
                case ButtonFunctions.UserControl:
                    isEmpty = IsEmptyOfUserControl();
                    break;
                case ButtonFunctions.TableLayoutPanel:
                    isEmpty = IsEmptyOfTableLayoutPanel(includeHide);
                    break;
                default:
                    return false;
            }
            return isEmpty;
        }
        private bool IsEmptyOfUserControl()
        {
            bool isEmpty = false;
            // With no handler attached, the extended control is treated as filled.
            if (this.ValidateExtendControl != null)
                isEmpty = this.ValidateExtendControl(this.ExtendControl);
            return isEmpty;
        }
        private bool IsEmptyOfTableLayoutPanel(bool includeHide)
        {
            bool isEmpty = false;
            // Stops at the first empty item. It opens the popup so the item is on screen, then
            // checks that item again with includeHide left at its default.
            foreach (var myItem in this.ExtendSource.Items)
            {
                var mySub = myItem.ItemControl as IUStyleEntering;
                // Items whose control does not implement IUStyleEntering are skipped.
                if (mySub == null) continue;
                isEmpty = mySub.IsEmptyValue(includeHide);
                if (isEmpty)
                {
                    this.ShowDropMenu();
                    mySub.IsEmptyValue();
                    break;
                }
            }
            return isEmpty;
        }
        /// <summary>
        /// 初始化一个TableLayoutPanel，作为编辑框的弹出面板
        /// </summary>
        protected override Control CreateBindControl()
        {
            // UserControl returns the caller's own control; any other function builds a grid from
            // ExtendSource.
            if (this.ButtonFunction == ButtonFunctions.UserControl)
            {

                if (this.ExtendControl == null)
                    throw new UStyleException(Resources.H_020, ExceptionType.TargetNull);

                return this.ExtendControl;
            }
            else
            {

                if (this.ExtendSource == null)
                    throw new UStyleException(Resources.H_021, ExceptionType.TargetNull);

                // Each call builds a new panel and replaces m_CurrentPanel.
                var myPanel = CreateTableLayoutPanel();
                return myPanel;
            }
        }
        /// <summary>
        /// 激活编辑框的文本改变事件
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Standard mode leaves length limits to the base class. Other modes enforce MaxLength
            // using the character count from FormatText.
            if (this.MaxLengthControlMode == MaxLengthControlModes.Standard)
                return;

            int currLength = FormatText.Instance.GetCharCountByString(this.Text);
            // Example: MaxLength 10, a count of 12 and SelectionLength 0 gives 12 > 10, so the
            // text is cut to 10 with GetAppointCharCount.
            if (currLength - SelectionLength > MaxLength)
            {
                string newText = FormatText.Instance.GetAppointCharCount(this.Text, MaxLength);

                // Setting Text moves the caret, so the old SelectionStart is saved here and
                // restored afterwards.
                int start = this.SelectionStart;
                this.Text = newText;
                this.SelectionStart = start;
            }
        }
        /// <summary>
        /// 激活编辑框的焦点获取事件
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Gaining focus clears any leftover Down or Deny state on the button.
            if (m_DropButtonStatus != DropButtonStatuses.Normal)
            {
                m_DropButtonStatus = DropButtonStatuses.Normal;
                this.Invalidate(ButtonRect);
            }
        }
        /// <summary>
        /// 绘制编辑框的上下拉按钮
        /// </summary>
        protected override void PaintComboBoxDropDownButton(Graphics g)
        {
            // The Simple style draws no button.
            if (this.DropDownStyle == ComboBoxStyle.Simple) return;

            Rectangle Rect = this.ButtonRect;
            // Shrinks the button area by 1 px at the top and bottom.
            Rect.Inflate(0, -1);

            // Deny is forced while the box is disabled or read-only in Standard mode. It is not
            // undone here; the Enabled setter and OnGotFocus reset it.
            if (!this.Enabled || (this.ReadOnly && this.ReadOnlyType == ReadOnlyTypes.Standard))
                m_DropButtonStatus = DropButtonStatuses.Deny;

            // The image node is ButtonEditImage followed by the style name, for example
            // ButtonEditImage plus "Ellipsis".
            var myImage = SkinStyleManage.CurrentSkin.ReadImageObject(SkinStyleNodes.ButtonEditImage + m_ButtonType.ToString(), 4);
            SkinDrawManage.DrawImageByOriginal(g, myImage, Rect, m_DropButtonStatus);
        }

        /// <summary>
        /// 定义编辑框的上下拉按钮的按钮点击后的功能
        /// </summary>
        protected override void DropDownButtonFunction()
        {
            // Uses the current mouse position, so clicks outside the button rectangle do nothing.
            Point ptMouse = this.PointToClient(Control.MousePosition);
            if (!this.ButtonRect.Contains(ptMouse)) return;

            // Only the Standard read-only type blocks the button; other read-only types still
            // allow it.
            if (this.ReadOnly && this.ReadOnlyType == ReadOnlyTypes.Standard) return;

            if (this.ButtonFunction == ButtonFunctions.ExecEvent)
            {
                m_DropButtonStatus = DropButtonStatuses.Down;
                this.Invalidate(ButtonRect);

                // Handlers receive null instead of an EventArgs instance.
                if (this.EditButtonClick != null)
                    this.EditButtonClick(this, null);

                m_DropButtonStatus = DropButtonStatuses.Normal;
                this.Invalidate(ButtonRect);
            }
            else
                base.DropDownButtonFunction();
        }
        #endregion
        #region 公共方法，用于修改控件样式
        /// <summary>
        /// 重新更改TableLayoutPanel控件中的Label文本内容
        /// 注意，TableLayoutPanel控件的生成是延时加载的
        /// 只有在执行到DropDownButtonFunction()时方生成TableLayoutPanel控件
        /// </summary>
        /// <param name="myIndex">要更改的索引号</param>
        /// <param name="myText">要更改的文本</param>
        public void ReSetPanelItemText(int myIndex, string myText)
        {
            // Only a TableLayoutPanel popup has titles to change.
            if (this.ButtonFunction != ButtonFunctions.TableLayoutPanel)
                return;

            // The title is stored on the item, so a panel built later uses it. The live label is
            // changed only once a panel exists.
            var myItem = this.ExtendSource.Items[myIndex];
            myItem.Title = myText;
            if (this.m_CurrentPanel != null)
            {
                myItem.TitleControl.Text = myText;
                ReSetLabelTextAlign(myItem.TitleControl);
            }
        }
        #endregion
        #region 私有方法，用于捆绑默认数据和创建TableLayoutPanel
        /// <summary>
        /// 初始化控件的默认数据
        /// </summary>
        private void InitControlStyle()
        {
            // Any error while setting these defaults is swallowed, as the inner comment allows.
            try
            {
                this.AutoHideButton = false;
                this.IsSyncReadOnly = true;
            }
            catch
            {
                //控件预度错误，可忽略。
            }
        }
        /// <summary>
        /// 开始扫描TableLayoutPanel控件，初始化各种数据
        /// </summary>
        private UTableLayoutPanel CreateTableLayoutPanel()
        {
            this.m_CurrentPanel = new UTableLayoutPanel();
            this.m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;

            //计算列数
            this.m_CurrentPanel.ColumnCount = ExtendSource.ColumnNum * 2;
            //计算行数
            this.m_CurrentPanel.RowCount = ExtendSource.Items.Count / ExtendSource.ColumnNum;
            if (ExtendSource.Items.Count % ExtendSource.ColumnNum != 0) this.m_CurrentPanel.RowCount += 1;

            this.DropMenuHeight = this.m_CurrentPanel.RowCount * 27;
            this.m_CurrentPanel.Width = (this.ExtendSource.TitleWidth + this.ExtendSource.ControlWidth) * this.ExtendSource.ColumnNum + 30;

            for (int i = 0; i < this.m_CurrentPanel.ColumnCount; i++)
            {
                ColumnStyle myCStyle = new ColumnStyle();
                myCStyle.SizeType = SizeType.Absolute;
                // Even grid columns get TitleWidth and odd ones get ControlWidth, matching the
                // label/control pairs.
                if (i % 2 == 0)
                    myCStyle.Width = this.ExtendSource.TitleWidth;
                else
                    myCStyle.Width = this.ExtendSource.ControlWidth;
                this.m_CurrentPanel.ColumnStyles.Add(myCStyle);
            }

            int nextRowIndex = 0;  //下一个元素的行号
            int nextColIndex = 0;  //下一个元素的列号
            int myIndex = 1;     //Tab跳跃引用

            foreach (var myItem in this.ExtendSource.Items)
            {
                #region 新一行的开始，同时判定是否跳行。如当前15列，则PANEL添加至14列时，进行新一行的第一列的确定

                // Wraps to the next row when the column reaches ColumnCount. With ColumnNum 3 the
                // ColumnCount is 6, so after the third item nextColIndex is 6 and placement moves
                // to row 1, column 0.
                if (nextColIndex == this.m_CurrentPanel.ColumnCount)
                {
                    nextRowIndex++;
                    nextColIndex = 0;
                }

                #endregion

                #region 添加一列0:ULabel，同时增加列号

                ULabel myLabel = new ULabel();
                // Giving every label TabIndex 0 leaves the sequence 1..N to the item controls,
                // which is what Control_PreviewKeyDown relies on.
                myLabel.TabIndex = 0;
                myLabel.Text = myItem.Title;

                // Kept on the item so ReSetPanelItemText can reach the label later.
                myItem.TitleControl = myLabel;
                ReSetLabelTextAlign(myLabel);

                this.m_CurrentPanel.Controls.Add(myLabel, nextColIndex, nextRowIndex);
                nextColIndex++;

                #endregion

                #region 添加一列1，相对应左右列

                Control myControl = myItem.ItemControl;
                myControl.Dock = DockStyle.Fill;
                // Numbers run 1..N in the order of ExtendSource.Items.
                myControl.TabIndex = myIndex;
                myControl.PreviewKeyDown += new PreviewKeyDownEventHandler(Control_PreviewKeyDown);

                this.m_CurrentPanel.Controls.Add(myControl, nextColIndex, nextRowIndex);
                nextColIndex++;

                #endregion

                myIndex++;
            }

            return this.m_CurrentPanel;
        }
        /// <summary>
        /// 设定Label的文字对齐方式
        /// 如果Label的文本内容超过显示宽度，则将其高度加大并上移文字
        /// 文字始终靠右上对齐
        /// </summary>
        /// <param name="myLabel"></param>
        private void ReSetLabelTextAlign(ULabel myLabel)
        {
            // Measures with this control's Graphics and compares the width against TitleWidth
            // minus a 5 px margin.
            Graphics graphics = this.CreateGraphics();
            //如果标题的文字长度大于显示宽度
            if (graphics.MeasureString(myLabel.Text, myLabel.Font).Width > (ExtendSource.TitleWidth - 5))
            {
                // A long title gets the 27 px row height and 2 px of top padding so it can wrap. A
                // short one gets 7 px so it sits lower beside its control.
                myLabel.Height = 27;
                myLabel.Padding = new Padding(0, 2, 0, 0);
            }
            else
            {
                myLabel.Padding = new Padding(0, 7, 0, 0);
            }
            myLabel.TextAlign = ContentAlignment.TopRight;
        }
        /// <summary>
        /// 设定扩展容器的所有子元素为ReadOnly
        /// </summary>
        /// <param name="isReadOnly"></param>
        private void SyncReadOnly(bool isReadOnly)
        {
            if (!this.IsSyncReadOnly || this.ExtendSource == null) return;

            foreach (var myItem in this.ExtendSource.Items)
            {
                // Items whose control does not implement IUStyleEntering keep their own ReadOnly
                // state.
                var tempControl = myItem.ItemControl as IUStyleEntering;
                if (tempControl == null) continue;

                tempControl.ReadOnly = isReadOnly;
            }
        }
        #endregion
    }
}
