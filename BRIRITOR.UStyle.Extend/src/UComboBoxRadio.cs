/*
 * Shows a drop-down combo box whose list is a panel of radio buttons (one choice) or check boxes
 * (several), with an optional "other" entry backed by a free-text box. BindRadioItems stores the
 * URadioItem list and configures the host panel. CreateBindControl builds the table panel, which
 * creates one button or box per item and links it back to that item. The SelectedValue setter
 * pushes a value into the buttons or boxes, and the CheckedChanged handlers write Text and
 * SelectedValue back. In check-box mode ReSetCounter joins the checked keys with commas.
 * m_IsChanged marks edits to the "other" entry or user clicks on boxes; DropMenu_Closed consumes
 * it and raises AfterCheckRadioButton.
 */
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 定义一个单选框选择控件
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class UComboBoxRadio : UComboBoxExclude
    {
        #region 构造函数

        /// <summary>
        /// Initializes a new instance of the <see cref="UComboBoxRadio" /> class.
        /// </summary> 
        public UComboBoxRadio()
        {
            m_ReadOnly = false;
            m_IsChanged = false;
            // components starts null and is replaced by InitializeComponent; Dispose only touches
            // it when it is non-null.
            this.components = null;

            InitializeComponent();
            // InitControlStyle runs last, so its defaults (Standard function, radio items,
            // read-only) are in place before any items are bound.
            InitControlStyle();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UComboBoxRadio" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public UComboBoxRadio(IContainer container)
        {
            m_ReadOnly = false;
            m_IsChanged = false;
            this.components = null;

            // Adding to the supplied container lets that container dispose this control together
            // with its other components.
            container.Add(this);

            InitializeComponent();
            InitControlStyle();
        }

        #endregion       

        #region 属性

        /// <summary>
        /// 返回其他项  
        /// </summary>
        private UTextBox OtherTextBox
        {
            get
            {
                // The text box is created lazily on first access and then reused, so its Enabled
                // state is only derived from the "other" button or box at that moment.
                if (this.m_OtherTextBox == null)
                {
                    this.m_OtherTextBox = new UTextBox();
                    this.m_OtherTextBox.Left = 20;
                    this.m_OtherTextBox.Text = this.OtherItemContent;
                    // Indented 20 pixels past the "other" button and narrowed by 29; for a control
                    // 200 wide the box is 171 wide. DropMenu_Opened later refits it to the
                    // drop-down width.
                    this.m_OtherTextBox.Width = this.Width - 29;
                    this.m_OtherTextBox.KeyDown += this.OtherTextBox_KeyDown;

                    // Requires the matching "other" control for the current RadioItemType to exist
                    // already; it is read here without a null check.
                    if (this.RadioItemType == RadioItemTypes.RadioButton)
                        this.m_OtherTextBox.Enabled = this.m_OtherRadioButton.Checked;
                    else
                        this.m_OtherTextBox.Enabled = this.m_OtherCheckBox.Checked;
                }

                return this.m_OtherTextBox;
            }
        }

        /// <summary>
        /// 定义当前组件的类型
        /// </summary>  
        [Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        [Browsable(false)]
        public override ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UComboBoxRadio;
            }
        }

        /// <summary>
        /// 定义当前控件的内容值是否为只读
        /// </summary>        
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Browsable(true)]
        [Description("定义当前控件的内容值是否为只读")]
        public override bool ReadOnly
        {
            get { return this.m_ReadOnly; }
            set
            {
                // ReadOnly only switches the read-only mode: true maps to Standard, false to
                // ButtonExc, where the drop button stays usable.
                this.m_ReadOnly = value;
                if (value)
                    this.ReadOnlyType = ReadOnlyTypes.Standard;
                else
                    this.ReadOnlyType = ReadOnlyTypes.ButtonExc;
            }
        }

        /// <summary>
        /// 定义下拉菜单的扩展容器
        /// </summary>        
        [Category("UStyle控件集")]
        [Description("定义下拉菜单的扩展容器")]
        [Localizable(true)]
        [Browsable(false)]
        public Control ExtendContainer { get; set; }

        /// <summary>
        /// 定义下拉菜单的扩展容器相对主容器的位置
        /// </summary>          
        [Category("UStyle控件集")]
        [Description("定义下拉菜单的扩展容器相对主容器的位置")]
        [Localizable(true)]
        [Browsable(false)]
        public ExContainerLocations ExContainerLocation { get; set; }

        /// <summary>
        /// 定义当前组合框选中的单选框记录值
        /// </summary>        
        [Category("UStyle控件集")]
        [Description("定义当前组合框选中的单选框记录值")]
        [Localizable(true)]
        [Browsable(false)]
        public object SelectedValue
        {
            get { return this.m_SelectedValue; }
            set
            {
                // The value is always stored. The buttons are only synchronised once the panel
                // exists and the control is created; before that, the Create* methods read
                // SelectedValue when they build the items.
                this.m_SelectedValue = value;
                if (this.m_CurrentPanel == null)
                    return;
                if (!this.Created)
                    return;

                // In radio mode the value is a single key; in check-box mode it is a
                // comma-separated list of keys.
                if (this.RadioItemType == RadioItemTypes.RadioButton)
                    this.ReSetRadioBySelectedValue(value);
                else
                    this.ReSetCheckBySelectedValue(value);
            }
        }

        /// <summary>
        /// 定义当前组合框的功能类型
        /// </summary> 
        [Category("UStyle控件集")]
        [Description("定义当前组合框的功能类型")]
        [DefaultValue(RadioFunctions.Standard)]
        [Localizable(true)]
        public RadioFunctions RadioFunction { get; set; }

        /// <summary>
        /// 定义当前组合框的内容项类型
        /// </summary>        
        [Category("UStyle控件集")]
        [Description("定义当前组合框的内容项类型")]
        [DefaultValue(RadioItemTypes.RadioButton)]
        [Localizable(true)]
        public RadioItemTypes RadioItemType { get; set; }

        /// <summary>
        /// 定义标准其他项的显示文本
        /// </summary>        
        [Category("UStyle控件集")]
        [Description("定义标准其他项的显示文本")]
        [DefaultValue("其他")]
        [Localizable(true)]
        public string OtherItemText { get; set; }

        /// <summary>
        /// 定义标准其他项的关联值
        /// </summary>        
        [Category("UStyle控件集")]
        [Description("定义标准其他项的关联值")]
        [DefaultValue("Other")]
        [Localizable(true)]
        public string OtherItemValue { get; set; }

        /// <summary>
        /// 定义标准其他项的内容文本
        /// </summary> 
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义标准其他项的内容文本")]
        [Localizable(true)]
        public string OtherItemContent
        {
            get
            {
                return this.m_OtherItemContent;
            }
            set
            {
                // The text box and display text are only updated once the text box exists; before
                // that only the stored string changes.
                this.m_OtherItemContent = value;
                if (this.m_OtherTextBox != null)
                {
                    this.m_OtherTextBox.Text = value;

                    if (this.RadioItemType == RadioItemTypes.RadioButton)
                    {
                        this.ResetTextOfRadio(value);
                    }
                    else
                    {
                        // In check-box mode ReSetCounter rebuilds Text and SelectedValue, and it
                        // reads the text box just updated above.
                        this.ReSetCounter();
                    }
                }
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 在选择了某个单选框后发生
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("在选择了某个单选框后发生")]
        public event EventHandler AfterCheckRadioButton;

        #endregion

        #region 公共方法

        /// <summary>
        /// 创建当前可供装载的控件, 用于替代下拉菜单的容器(一般为Panel)
        /// </summary>  
        protected override Control CreateBindControl()
        {
            // The table panel is kept in the master panel's Tag, which BindRadioItems reads back
            // to find it. CreateTableLayoutPanel reads m_ItemCollection, so that list must be set
            // before this runs.
            UComboBoxPanel masterPanel = new UComboBoxPanel();
            //创建当前DropMenu的容器
            UTableLayoutPanel currentPanel = CreateTableLayoutPanel();
            masterPanel.Tag = currentPanel;

            return masterPanel;
        }

        /// <summary>
        /// 当下拉菜单关闭后发生
        /// </summary>        
        protected override void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            base.DropMenu_Closed(sender, e);

            //如果内容当前组合框的内容未改变
            if (!this.m_IsChanged)
                return;

            // The flag is cleared first, so each batch of changes is committed once, even if later
            // steps set it again.
            this.m_IsChanged = false;

            if (this.RadioItemType == RadioItemTypes.RadioButton)
            {

                //处理标准其他项
                if (this.m_OtherRadioButton != null && this.m_OtherRadioButton.Checked == true)
                {
                    this.OtherItemContent = this.OtherTextBox.Text;
                    this.Text = this.OtherTextBox.Text;
                    // The backing field is written instead of SelectedValue, so the setter does
                    // not run ReSetRadioBySelectedValue and recheck the buttons.
                    this.m_SelectedValue = this.OtherItemValue;
                    if (this.AfterCheckRadioButton != null)
                        this.AfterCheckRadioButton(this.OtherItemValue, null);
                }
            }
            else
            {
                // The sender passed to listeners is OtherItemValue; the combined keys of all
                // checked boxes are in SelectedValue once ReSetCounter has run.
                this.ReSetCounter();
                if (this.AfterCheckRadioButton != null)
                    this.AfterCheckRadioButton(this.OtherItemValue, null);
            }
        }

        /// <summary>
        /// 当下拉菜单打开后发生
        /// </summary>        
        protected override void DropMenu_Opened(object sender, EventArgs e)
        {
            base.DropMenu_Opened(sender, e);

            // The 29-pixel margin matches the one used when the text box is created, now measured
            // against the open drop-down's width.
            if (this.m_OtherTextBox != null)
                this.m_OtherTextBox.Width = this.DropMenu.Width - 29;
        }

        /// <summary>
        /// 重新设置只读状态样式
        /// </summary>
        protected override void ReSetReadOnlyStyle()
        {
            // The edit handle is zero until the native edit part exists, so nothing can be made
            // read-only yet.
            if (this.m_EditHandle == IntPtr.Zero)
                return;

            // The edit part is always made read-only, whatever ReadOnly says; text changes come
            // only from the drop-down items.
            WindowsAPI.SetControlReadOnly(this.m_EditHandle, true);
            if (base.ReadOnlyType == ReadOnlyTypes.ButtonExc)
            {
                this.m_DropButtonStatus = DropButtonStatuses.Normal;
            }

            // Only the button area is repainted, since only the drop button's state can have
            // changed here.
            this.Invalidate(this.ButtonRect);
        }

        /// <summary>
        /// 重新设置控件的背景色
        /// </summary>        
        protected override void ReSetControlBackColor()
        {
            if (!this.Created) return;

            // With Unchanged the read-only background is used; otherwise the color depends on
            // MustInput, a required field getting MustInputBackColor.
            if (base.ReadOnlyColor == ReadOnlyColors.Unchanged)
            {
                this.BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            }
            else
            {
                if (this.MustInput)
                    this.BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
                else
                    this.BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
            }

            this.m_BackColorBrush = null;
        }

        /// <summary>
        /// 按照指定集合加载数据
        /// </summary>  
        public void BindRadioItems(List<URadioItem> myCollect)
        {
            // The list is stored before the host panel is read, because building the table panel
            // reads m_ItemCollection.
            this.m_ItemCollection = myCollect;

            //每次装载数据项, 都需要创建一个新容器
            UComboBoxPanel bindPanel = this.DropHostContainer.Control as UComboBoxPanel;
            if (bindPanel != null)
            {
                UTableLayoutPanel currentPanel = bindPanel.Tag as UTableLayoutPanel;
                // The list is never narrower than the combo box; wider content keeps its measured
                // width.
                if (currentPanel.Width < this.Width)
                    currentPanel.Width = this.Width;

                // None shows only the items. Standard appends the "other" text box below them.
                // Custom places the caller's ExtendContainer at ExContainerLocation.
                switch (this.RadioFunction)
                {
                    case RadioFunctions.None:
                        bindPanel.InitInterface(currentPanel, null, ExContainerLocations.Bottom);
                        break;
                    case RadioFunctions.Standard:
                        bindPanel.InitInterface(currentPanel, this.OtherTextBox, ExContainerLocations.Bottom);
                        break;
                    case RadioFunctions.Custom:
                        bindPanel.InitInterface(currentPanel, this.ExtendContainer, this.ExContainerLocation);
                        break;
                }
            }
            // If the menu was open, closing it runs DropMenu_Closed, which commits any change
            // flagged by m_IsChanged.
            this.DropMenu.Close();
        }

        /// <summary>
        /// 重新设置下拉菜单区域最小宽度
        /// </summary>        
        public void ResetDropWidth(int myMinWidth)
        {
            // Does nothing before the panel exists. Afterwards it only widens the drop area, never
            // narrows it: a minimum of 150 on a 120-wide host gives 150, on a 180-wide host it
            // stays 180.
            if (m_CurrentPanel == null)
                return;
            if (this.DropHostContainer.Width < myMinWidth)
                this.DropHostContainer.Width = myMinWidth;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化控件样式
        /// </summary>        
        private void InitControlStyle()
        {
            try
            {
                // Any exception thrown by these setters is swallowed, so construction goes on with
                // whichever values were already applied.
                this.RadioFunction = RadioFunctions.Standard;
                this.RadioItemType = RadioItemTypes.RadioButton;
                this.ReadOnlyColor = ReadOnlyColors.Standard;
                this.ReadOnlyType = ReadOnlyTypes.ButtonExc;

                this.AutoHideButton = false;
                // Setting ReadOnly to true switches ReadOnlyType to Standard, overriding the
                // ButtonExc assignment just above.
                this.ReadOnly = true;
                this.OtherItemText = "其他";
                this.OtherItemValue = "Other";
            }
            catch { }
        }

        /// <summary>
        /// 创建一个当前单选框的容器
        /// </summary>        
        private UTableLayoutPanel CreateTableLayoutPanel()
        {
            // Each call replaces m_CurrentPanel, so the SelectedValue setter and ResetDropWidth
            // always act on the newest panel.
            this.m_CurrentPanel = new UTableLayoutPanel();
            this.m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            this.m_CurrentPanel.ColumnCount = 1;

            //行数由单选框数量+标准其他项决定
            int rowCount = this.m_ItemCollection.Count;
            // Example: three items with the Standard function give four rows, the last one holding
            // the "other" entry, so the panel is 4 × 22 = 88 pixels high.
            if (this.RadioFunction == RadioFunctions.Standard) rowCount++;

            this.m_CurrentPanel.RowCount = rowCount;
            this.m_CurrentPanel.Height = this.m_CurrentPanel.RowCount * 22;

            //根据类型创建控件
            if (this.RadioItemType == RadioItemTypes.RadioButton)
            {
                // The custom items are created before the "other" entry, so the panel width is
                // measured from the custom items' text only.
                this.CreateCustomRadioButton();
                this.CreateOtherRadioButton();
            }
            else
            {
                this.CreateCustomCheckBox();
                this.CreateOtherCheckBox();
                // The boxes start checked from SelectedValue, so ReSetCounter is run once to build
                // the display text from them.
                this.ReSetCounter();
            }

            return this.m_CurrentPanel;
        }

        #region RadioButton方式

        /// <summary>
        /// 创建定义的单选框
        /// </summary>
        private void CreateCustomRadioButton()
        {
            Graphics backGIS = this.CreateGraphics();
            int maxTextWidth = 0;

            // The loop index doubles as the row, so item n goes into row n and the list order is
            // kept.
            int count = 0;
            while (count < this.m_ItemCollection.Count)
            {
                URadioItem item = this.m_ItemCollection[count];

                URadioButton currentRadioBtn = new URadioButton();
                currentRadioBtn.AutoSize = true;
                currentRadioBtn.Name = item.KeyWord;
                currentRadioBtn.Height = 16;
                currentRadioBtn.Text = item.Text;
                currentRadioBtn.CheckedChanged += this.RadioButton_CheckedChanged;

                //获取文本占用宽度
                SizeF textF = backGIS.MeasureString(currentRadioBtn.Text, currentRadioBtn.Font);
                // Each width is the measured text plus 30 pixels for the glyph and padding, and
                // the widest one is kept; a text measuring 57.6 gives 87.
                maxTextWidth = Math.Max(maxTextWidth, (int)textF.Width + 30);

                //将当前单选框装载到容器中
                this.m_CurrentPanel.Controls.Add(currentRadioBtn, 1, count);
                // The item keeps a link to its button, which ReSetRadioBySelectedValue and
                // ResetTextOfRadio use later.
                item.BindRadioButton = currentRadioBtn;

                //设置选中项 
                if (this.SelectedValue != null && this.SelectedValue.ToString() == item.KeyWord)
                    currentRadioBtn.Checked = true;

                count++;                
            }

            // The panel width is the widest item; BindRadioItems may widen it further to the
            // control's width.
            this.m_CurrentPanel.Width = maxTextWidth;
        }

        /// <summary>
        /// 创建标准其他项
        /// </summary>
        private void CreateOtherRadioButton()
        {
            //非标准功能不需处理其他项
            if (this.RadioFunction != RadioFunctions.Standard)
                return;

            this.m_OtherRadioButton = new URadioButton();
            this.m_OtherRadioButton.AutoSize = true;
            // The button's Name carries OtherItemValue, just as custom buttons carry their
            // KeyWord, so Name can be compared with SelectedValue.
            this.m_OtherRadioButton.Name = this.OtherItemValue;
            this.m_OtherRadioButton.Height = 16;
            this.m_OtherRadioButton.Text = this.OtherItemText;
            this.m_OtherRadioButton.CheckedChanged += this.OtherRadio_CheckedChanged;

            // The "other" entry goes into the last row, the one added for it in
            // CreateTableLayoutPanel.
            this.m_CurrentPanel.Controls.Add(this.m_OtherRadioButton, 1, this.m_CurrentPanel.RowCount - 1);

            if (this.SelectedValue == null)
                return;

            // Checking here fires OtherRadio_CheckedChanged, which returns early because the text
            // box has not been created yet; the display text is therefore set directly.
            if (this.SelectedValue.ToString() == this.m_OtherRadioButton.Name)
            {
                this.m_OtherRadioButton.Checked = true;
                this.Text = this.OtherItemContent;
            }
        }

        /// <summary>
        /// 重置选中项状态
        /// </summary> 
        private void ReSetRadioBySelectedValue(object mySelectedValue)
        {
            // A null value leaves every button as it is; it does not clear the selection.
            if (mySelectedValue == null)
                return;

            // Checking a button runs RadioButton_CheckedChanged when its event fires, which also
            // sets Text, raises AfterCheckRadioButton and closes the menu.
            foreach (URadioItem currentItem in this.m_ItemCollection)
            {
                if (currentItem.KeyWord == mySelectedValue.ToString())
                    currentItem.BindRadioButton.Checked = true;
                else
                {
                    //重置选中项
                    if (currentItem.BindRadioButton.Checked)
                    {
                        currentItem.BindRadioButton.Checked = false;
                        // The display text is cleared whenever a previously checked item is
                        // unchecked here.
                        this.Text = string.Empty;
                    }
                }
            }

            if (this.m_OtherRadioButton != null)
            {
                #region 判断是否需要选中其他项

                // This is a substring test: with OtherItemValue "Other", both "Other" and
                // "a,Other" check the "other" entry.
                if (mySelectedValue.ToString().Contains(this.OtherItemValue))
                    this.m_OtherRadioButton.Checked = true;
                else
                    this.m_OtherRadioButton.Checked = false;

                #endregion
            }
        }

        /// <summary>
        /// 掩盖下单选框选中状态发生改变后，重新设置组合框选中值
        /// </summary> 
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            URadioButton currentRadio = sender as URadioButton;
            // CheckedChanged fires for both checking and unchecking; only the button that became
            // checked updates the value.
            if (currentRadio.Checked)
            {
                this.Text = currentRadio.Text;
                // Name holds the item's KeyWord, so SelectedValue becomes the key and Text the
                // shown caption.
                this.m_SelectedValue = currentRadio.Name;

                if (this.AfterCheckRadioButton != null)
                    this.AfterCheckRadioButton(currentRadio.Name, null);

                //关闭下拉菜单               
                this.DropMenu.Close();
            }
        }

        /// <summary>
        /// 当其他单选框选中状态发生改变后
        /// </summary>        
        private void OtherRadio_CheckedChanged(object sender, EventArgs e)
        {
            // This returns early before the text box exists, for example while
            // CreateOtherRadioButton applies the initial selection.
            if (this.m_OtherTextBox == null)
                return;

            // The flag is set for both checking and unchecking, so DropMenu_Closed re-evaluates
            // the "other" entry either way.
            this.m_IsChanged = true;
            this.m_OtherTextBox.Enabled = this.m_OtherRadioButton.Checked;
            // Routing through OtherItemContent also runs ResetTextOfRadio, which may clear Text
            // when no button is checked; the next line then sets Text to the box's text.
            this.OtherItemContent = this.m_OtherTextBox.Text;
            this.Text = this.m_OtherTextBox.Text;

            if (this.m_OtherRadioButton.Checked)
                this.m_OtherTextBox.Focus();
        }

        /// <summary>
        /// 当其他项文本发生改变
        /// </summary>        
        private void OtherTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, even one that changes nothing, marks the selection as changed, so closing
            // the menu commits the text box's content.
            this.m_IsChanged = true;

            // Enter closes the menu, which runs DropMenu_Closed and applies the typed text.
            if (e.KeyCode == Keys.Enter)
                this.DropMenu.Close();
        }

        /// <summary>
        /// 重置组合框显示文本
        /// </summary>           
        private void ResetTextOfRadio(string myValue)
        {
            // Without an "other" button this does nothing, so Text keeps its current value.
            if (this.m_OtherRadioButton != null)
            {
                if (this.m_OtherRadioButton.Checked)
                    this.Text = myValue;
                else
                {
                    //还需检测是否还有其他单选框项选中
                    bool isExists = this.m_ItemCollection.Exists(item => item.BindRadioButton.Checked == true);
                    // Text is cleared only when neither the "other" entry nor any item is checked;
                    // otherwise the checked item's text stays.
                    if (!isExists)
                        this.Text = string.Empty;
                }
            }
        }

        #endregion

        #region CheckBox方式

        /// <summary>
        /// 创建定义的多选框
        /// </summary>
        private void CreateCustomCheckBox()
        {
            Graphics backGIS = this.CreateGraphics();
            // An empty array means nothing is initially checked when SelectedValue is null.
            // Otherwise "a,c" checks the items keyed "a" and "c".
            string[] checkedValues = new string[] { };
            if (this.SelectedValue != null)
                checkedValues = this.SelectedValue.ToString().Split(',');

            int maxTextWidth = 0;
            for (int count = 0; count < this.m_ItemCollection.Count; count++)
            {
                URadioItem item = this.m_ItemCollection[count];

                UCheckBox currentRadioBtn = new UCheckBox();
                currentRadioBtn.AutoSize = true;
                currentRadioBtn.Name = item.KeyWord;
                currentRadioBtn.Height = 16;
                currentRadioBtn.Text = item.Text;
                currentRadioBtn.CheckedChanged += this.CheckBox_CheckedChanged;

                //获取文本占用宽度
                SizeF textF = backGIS.MeasureString(currentRadioBtn.Text, currentRadioBtn.Font);
                maxTextWidth = Math.Max(maxTextWidth, (int)textF.Width + 30);

                //将当前单选框装载到容器中
                this.m_CurrentPanel.Controls.Add(currentRadioBtn, 1, count);
                item.BindCheckBox = currentRadioBtn;

                // Keys are compared exactly after splitting, with no trimming, so " c" does not
                // match key "c".
                foreach (string currentValue in checkedValues)
                {
                    if (currentValue == item.KeyWord)
                    {
                        currentRadioBtn.Checked = true;
                        break;
                    }
                }
            }

            this.m_CurrentPanel.Width = maxTextWidth;
        }

        /// <summary>
        /// 创建标准其他项
        /// </summary>
        private void CreateOtherCheckBox()
        {
            //非标准功能不需处理其他项
            if (this.RadioFunction != RadioFunctions.Standard)
                return;

            // Checking this box below fires OtherCheck_CheckedChanged, which returns early because
            // the text box does not exist yet.
            this.m_OtherCheckBox = new UCheckBox();
            this.m_OtherCheckBox.AutoSize = true;
            this.m_OtherCheckBox.Name = this.OtherItemValue;
            this.m_OtherCheckBox.Height = 16;
            this.m_OtherCheckBox.Text = this.OtherItemText;
            this.m_OtherCheckBox.CheckedChanged += this.OtherCheck_CheckedChanged;

            this.m_CurrentPanel.Controls.Add(this.m_OtherCheckBox, 1, this.m_CurrentPanel.RowCount - 1);

            if (this.SelectedValue != null)
            {
                // As in radio mode, this is a substring test on the whole value, so "a,Other"
                // checks the "other" box.
                if (this.SelectedValue.ToString().Contains(this.OtherItemValue))
                {
                    this.m_OtherCheckBox.Checked = true;
                    // This first access to OtherTextBox creates the box, enabled because the
                    // "other" box is already checked, and fills it with the stored content.
                    this.OtherTextBox.Text = this.OtherItemContent;
                }
            }
        }

        /// <summary>
        /// 重置选中项状态
        /// </summary> 
        private void ReSetCheckBySelectedValue(object mySelectedValue)
        {
            if (mySelectedValue == null)
                return;

            //先重置选中状态
            this.m_ItemCollection.ForEach(mySub => mySub.BindCheckBox.Checked = false);
            // Every box is unchecked first, so only keys present in the new value end up checked.
            string[] selectedItems = mySelectedValue.ToString().Split(',');

            foreach (string myValue in selectedItems)
            {
                // Find returns the first item with that key; unknown keys are skipped.
                URadioItem currentItem = this.m_ItemCollection.Find(mySub => mySub.KeyWord == myValue);
                if (currentItem != null)
                    currentItem.BindCheckBox.Checked = true;
            }

            if (this.m_OtherCheckBox != null)
            {
                #region 判断是否需要选中其他项

                if (mySelectedValue.ToString().Contains(this.OtherItemValue))
                    this.m_OtherCheckBox.Checked = true;
                else
                    this.m_OtherCheckBox.Checked = false;

                #endregion
            }

            // SelectedValue and Text are rebuilt from the boxes in list order, so setting "c,x,a"
            // with keys a, b, c stores "a,c".
            this.ReSetCounter();
        }

        /// <summary>
        /// 掩盖下单选框选中状态发生改变后，重新设置组合框选中值
        /// </summary> 
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UCheckBox currentCheck = sender as UCheckBox;
            // Only a box the user has focused counts as a user change; programmatic changes from
            // ReSetCheckBySelectedValue leave m_IsChanged untouched.
            if (currentCheck.Focused)
            {
                this.m_IsChanged = true;
                this.ReSetCounter();
            }
        }

        /// <summary>
        /// 当其他单选框选中状态发生改变后
        /// </summary>        
        private void OtherCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_OtherTextBox == null)
                return;

            // The focus test separates user clicks from programmatic checks, as in
            // CheckBox_CheckedChanged.
            if (this.m_OtherCheckBox.Focused)
            {
                this.m_IsChanged = true;
                this.ReSetCounter();
            }

            this.m_OtherTextBox.Enabled = this.m_OtherCheckBox.Checked;
            // Once the text box exists, the OtherItemContent setter runs ReSetCounter, so the
            // counter is rebuilt even when the box was not focused.
            this.OtherItemContent = this.m_OtherTextBox.Text;
        }

        /// <summary>
        /// 重置组合框选中内容
        /// </summary>        
        private void ReSetCounter()
        {
            // Both strings are built in parallel, one from captions and one from keys, in list
            // order.
            string displayCount = string.Empty;
            string valueCount = string.Empty;

            foreach (URadioItem item in this.m_ItemCollection)
            {
                if (!item.BindCheckBox.Checked)
                    continue;

                displayCount = displayCount + item.Text + ",";
                valueCount = valueCount + item.KeyWord + ",";
            }

            // Example: items "Apple"/a and "Pear"/p checked and "other" checked with text "misc"
            // give Text "Apple,Pear,misc" and value "a,p,Other".
            if (this.m_OtherCheckBox != null && this.m_OtherCheckBox.Checked)
            {
                displayCount += this.m_OtherTextBox.Text;
                valueCount += this.OtherItemValue;
                // The backing field is written directly; going through OtherItemContent would call
                // ReSetCounter again from inside itself.
                this.m_OtherItemContent = this.m_OtherTextBox.Text;
            }

            //要去掉末尾多余的逗号
            this.Text = displayCount.TrimEnd(',');
            // TrimEnd drops the trailing comma left when the "other" entry is not checked:
            // "Apple,Pear," becomes "Apple,Pear". With nothing checked both strings are empty.
            this.m_SelectedValue = valueCount.TrimEnd(',');
        }
        #endregion

        #endregion

        #region 组件设计

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the managed component container is disposed here; the base class handles the
            // rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #region 私有变量

        private bool m_ReadOnly;        //只读状态
        /// <summary>
        /// Holds a single key in radio mode and comma-joined keys in check-box mode; some paths
        /// write it directly to skip the setter's resynchronisation.
        /// </summary>
        private object m_SelectedValue; //选中项

        private UTableLayoutPanel m_CurrentPanel;                      //当前单选框所在容器
        /// <summary>
        /// Each item links to the button or box created for it, which the rest of the class reads
        /// through the item.
        /// </summary>
        private List<URadioItem> m_ItemCollection;                     //当前集合项     
        private UTextBox m_OtherTextBox;                               //其他项占用之文本框
        private URadioButton m_OtherRadioButton;                       //其他项占用之单选框
        private UCheckBox m_OtherCheckBox;                             //其他项占用之多选框
        /// <summary>
        /// Set by edits to the "other" entry and by user clicks on boxes; only DropMenu_Closed
        /// reads and clears it.
        /// </summary>
        private bool m_IsChanged;                                      //选中状态是否已发生改变
        /// <summary>
        /// Written by the OtherItemContent setter and, directly, by ReSetCounter.
        /// </summary>
        private string m_OtherItemContent;                             //其他项的内容文本值
        private System.ComponentModel.IContainer components;           //组件容器
        #endregion
    }
}
