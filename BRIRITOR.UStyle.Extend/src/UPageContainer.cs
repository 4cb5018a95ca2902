/*
 * Shows the items of an MPageSource as paged panels inside a group box, with page-turn buttons and
 * a settings entry that opens an item-editing dialog. BindSource drives everything: it clears the
 * panels, writes the row and column counts into the model, and has BCreatePageItem build one
 * PagePanel per page. When page buttons are shown and there is more than one page, it also creates
 * a BCreateButton at the bottom or top right. The panels call back into this control to add items,
 * feed pages and reorder items by drag, and each of those paths ends in another BindSource. Page
 * turning by wheel or method goes through m_CreateButton, so it does nothing until a bind has
 * created it.
 */
#pragma warning disable 1591
namespace BRIRITOR.UStyle
{
    using BRIRITOR.Common;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.PageContainerEx;
    using BRIRITOR.UStyle.Properties;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Implements IUStyle; ControlType hides the base member and always reports UPageContainer.
    /// </summary>
    public class UPageContainer : UUserControl, IUStyle
    {
        /// <summary>
        /// 定义当前重力感应是否处于切换的操作
        /// </summary>
        internal bool IsSwitch { get; set; }

        /// <summary>
        /// Copied into the bound model only inside BindSource, so a later change shows only after
        /// the next bind.
        /// </summary>
        private int m_RowCount = 2;
        private int m_ColumnCount = 4;
        /// <summary>
        /// Null until BindSource gets a non-null model; the settings dialog and drag reorder both
        /// read it without a null check.
        /// </summary>
        private MPageSource m_DataSource;
        /// <summary>
        /// Kept so the rebinds after editing or dragging reuse the size the caller first passed.
        /// </summary>
        private Size m_ItemSize = Size.Empty;
        /// <summary>
        /// Created once, on the first CreateSettingButton call in the bottom, non-simple layout,
        /// and reused after that.
        /// </summary>
        private UButton m_SettingButton = null;
        /// <summary>
        /// Created in BindSource only when ShowPageButton is on and there are at least two pages;
        /// every page-turn and visibility call checks it for null first.
        /// </summary>
        private BCreateButton m_CreateButton = null;
        /// <summary>
        /// Tag of the last bound model, put back onto a model returned from a settings dialog
        /// before it is rebound.
        /// </summary>
        private object m_SourceTag = null;
        private bool m_ShowPageButton = false;
        private bool m_ShowSettingButton = false;
        /// <summary>
        /// Set by the page panels through PagePanelMouseEvent.
        /// </summary>
        private bool m_IsMouseInPanel = false;
        /// <summary>
        /// Set while the pointer is over t_plButton; when the pointer leaves the panels, the page
        /// buttons stay visible if this is true.
        /// </summary>
        private bool m_IsMouseInPage = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public UPageContainer()
        {
            // InitializeComponent must run before InitControlStyle, because the ShowPageButton
            // setter called there touches t_plButton.
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // A style change only repaints the page buttons, and only once a bind has created
            // them.
            if (this.m_CreateButton != null)
                this.m_CreateButton.Invalidate();
        }

        /// <summary>
        /// 获取当前控件的类型标识
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义当前组件的类型")]
        [Browsable(false)]
        public new ControlTypes ControlType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return ControlTypes.UPageContainer;
            }
        }

        /// <summary>
        /// 定义表格的行数
        /// </summary>
        [DefaultValue(2)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义表格的行数")]
        public int RowCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_RowCount; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Values below 1 throw; a valid value does not rebuild the layout until BindSource
                // runs again.
                if (value < 1)
                    throw new UStyleException(ExceptionType.UStyleException, "当前属性值不允许设置为小于1的整形数字");
                m_RowCount = value;
            }
        }

        /// <summary>
        /// 定义表格的列数
        /// </summary>
        [Description("定义表格的列数")]
        [DefaultValue(4)]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public int ColumnCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_ColumnCount; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (value < 1)
                    throw new UStyleException(ExceptionType.UStyleException, "当前属性值不允许设置为小于1的整形数字");
                m_ColumnCount = value;
            }
        }

        /// <summary>
        /// 表示当前分页表格的页数
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        [Description("表示当前分页表格的页数")]
        [Category("UStyle控件集")]
        public int PageCount { get; private set; } = 0;

        /// <summary>
        /// 定义当前容器的标题信息
        /// </summary>
        [Description("定义当前容器的标题信息")]
        [Category("UStyle控件集")]
        [DefaultValue("")]
        [Localizable(true)]
        public string Caption
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Caption, CaptionTextFont and DrawType are not stored here; they read and write
                // the group box directly.
                return this.t_gbList.Text;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.t_gbList.Text = value;
            }
        }

        /// <summary>
        /// 定义当前控件标题文字的字体
        /// </summary>
        [Localizable(true)]
        [Description("定义当前控件标题文字的字体")]
        [Category("UStyle控件集")]
        public Font CaptionTextFont
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.t_gbList.CaptionTextFont; }
            [System.Diagnostics.DebuggerStepThrough]
            set { this.t_gbList.CaptionTextFont = value; }
        }

        /// <summary>
        /// 定义当前内容项标题文字的字体
        /// </summary>
        [Localizable(true)]
        [Description("定义当前内容项标题文字的字体")]
        [Category("UStyle控件集")]
        public Font ItemTextFont { get; set; } = null;

        /// <summary>
        /// 定义当前容器的图片显示模式
        /// </summary>
        [Localizable(true)]
        [DefaultValue("Zoom")]
        [Description("定义当前容器的标题信息")]
        [Category("UStyle控件集")]
        public PictureBoxSizeMode SizeMode { get; set; }

        /// <summary>
        /// 定义当前容器是否显示页面项的维护按钮
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false)]
        [Description("定义当前容器是否显示页面项的维护按钮")]
        [Category("UStyle控件集")]
        public bool ShowSettingButton
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.m_ShowSettingButton;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Visibility is worked out from IsSimpleSetting as it is at the time of this set,
                // so changing IsSimpleSetting afterwards does not update it. In simple mode only
                // the label is shown; otherwise only the button, if it exists yet.
                this.m_ShowSettingButton = value;
                if (this.IsSimpleSetting)
                {
                    this.t_lbl_Setting.Visible = value;
                    if (this.m_SettingButton != null)
                        this.m_SettingButton.Visible = false;
                }
                else
                {
                    this.t_lbl_Setting.Visible = false;
                    if (this.m_SettingButton != null)
                        this.m_SettingButton.Visible = value;
                }
            }
        }

        /// <summary>
        /// 定义当前容器是否显示添加项按钮
        /// </summary>
        [Localizable(true)]
        [DefaultValue(true)]
        [Description("定义当前容器是否显示添加项按钮")]
        [Category("UStyle控件集")]
        public bool ShowAddButton { get; set; } = false;

        /// <summary>
        /// 定义当前容器是否显示分页按钮区域
        /// </summary>
        [Localizable(true)]
        [DefaultValue(true)]
        [Description("定义当前容器是否显示分页按钮区域")]
        [Category("UStyle控件集")]
        public bool ShowPageButton
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.m_ShowPageButton;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.m_ShowPageButton = value;
                // Hides or shows the whole bottom strip at once, including any setting button
                // placed in it.
                this.t_plButton.Visible = value;
            }
        }

        /// <summary>
        /// 定义当前分页按钮的样式
        /// </summary>
        [DefaultValue(PageButtonStyles.Button)]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义当前分页按钮的样式")]
        public PageButtonStyles PageButtonStyle { get; set; }

        /// <summary>
        /// 定义当前分页按钮的显示位置
        /// </summary>
        [DefaultValue(PageButtonLocations.Bottom)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前分页按钮的显示位置")]
        public PageButtonLocations PageButtonLocation { get; set; }

        /// <summary>
        /// 定义当前分页按钮的偏移量
        /// </summary>
        [Description("定义当前分页按钮的偏移量")]
        [Localizable(true)]
        [DefaultValue(true)]
        [Category("UStyle控件集")]
        public Point PageButtonOffset { get; set; }

        /// <summary>
        /// 定义当前内容项的偏移量
        /// </summary>
        [Localizable(true)]
        [DefaultValue(true)]
        [Description("定义当前内容项的偏移量")]
        [Category("UStyle控件集")]
        public Point ItemOffset { get; set; }

        /// <summary>
        /// 定义当前容器是否为自定义的容器
        /// </summary>
        [Description("定义当前容器是否为自定义的容器")]
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        public bool IsCustomMode { get; set; } = false;

        /// <summary>
        /// 定义表格的数据来源
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        public MPageSource DataSource
        {
            // Read-only; only BindSource replaces the model.
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_DataSource; }
        }

        /// <summary>
        /// 定义当前容器是否允许分组
        /// </summary>
        [Description("定义当前容器是否允许分组")]
        [Category("UStyle控件集")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool AllowGroup { get; set; } = false;

        /// <summary>
        /// 定义当前控件的绘制类型
        /// </summary>
        [Description("定义当前控件的绘制类型")]
        [DefaultValue(UGroupBoxDrawTypes.LineBorder)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        public UGroupBoxDrawTypes DrawType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.t_gbList.DrawType;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                this.t_gbList.DrawType = value;
            }
        }

        /// <summary>
        /// 定义当前控件是否显示简单的设置按钮
        /// </summary>
        [Localizable(true)]
        [Description("定义当前控件是否显示简单的设置按钮")]
        [DefaultValue(true)]
        [Category("UStyle控件集")]
        public bool IsSimpleSetting { get; set; } = false;

        /// <summary>
        /// 定义当前控件的页面项的类型
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [DefaultValue(PageItemTypes.Button)]
        [Description("定义当前控件的页面项的类型")]
        public PageItemTypes PageItemType { get; set; } = PageItemTypes.Button;

        /// <summary>
        /// 定义当前控件标题文本的对齐方式
        /// </summary>
        [Description("定义当前控件标题文本的对齐方式")]
        [DefaultValue(TextAligns.Middle)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        public TextAligns TitleTextAlign { get; set; } = TextAligns.Middle;

        /// <summary>
        /// 定义当前控件容器项是否允许拖放操作
        /// </summary>
        [DefaultValue(true)]
        [Description("定义当前控件容器项是否允许拖放操作")]
        [Localizable(true)]
        [Category("UStyle控件集")]
        public new bool AllowDrop { get; set; }

        /// <summary>
        /// 定义在无分页按钮的情况下是否始终显示添加按钮
        /// </summary>
        [DefaultValue(false)]
        [Localizable(true)]
        [Description("定义在无分页按钮的情况下是否始终显示添加按钮")]
        [Category("UStyle控件集")]
        public bool AlwaysDisplayAdd { get; set; } = false;

        /// <summary>
        /// 单击页面项时发生
        /// </summary>
        [Localizable(true)]
        [Description("单击页面项时发生")]
        [Category("UStyle控件集")]
        public event PageItemClickEventHandle AfterClickPageItem;

        /// <summary>
        /// 单击页面项调用的异步方法时发生
        /// </summary>
        [Localizable(true)]
        [Description("单击页面项调用的异步方法时发生")]
        [Category("UStyle控件集")]
        public event PageItemClickEventHandle AfterClickPageItemAsync;

        /// <summary>
        /// 保存页面项时发生
        /// </summary>
        [Localizable(true)]
        [Description("更新页面项时发生")]
        [Category("UStyle控件集")]
        public event PageSaveEventHandle AfterUpdatePageItem;

        /// <summary>
        /// 加载默认分组时发生
        /// </summary>
        [Localizable(true)]
        [Description("加载默认的固定分组对象时发生")]
        [Category("UStyle控件集")]
        public new event PageDefaultGroupEventHandle OnLoadDefaultGroup;

        /// <summary>
        /// 加载默认项
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("加载默认项时发生")]
        public event PageDefaultItemEventHandle OnLoadDefaultPageItem;

        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnSizeChanged(EventArgs e)
        {
            // The top panel always takes the right third of the width: at width 476 it becomes 158
            // wide with Left 316.
            base.OnSizeChanged(e);
            this.t_pl_Top.Width = this.Width / 3;
            this.t_pl_Top.Left = this.t_pl_Top.Width * 2;
        }

        /// <summary>
        /// 处理滚动数据
        /// </summary>
        /// <param name="e"></param>
        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A positive delta (wheel up) goes back one page; zero or a negative delta goes
            // forward.
            if (e.Delta > 0)
                this.TurnToPrevious();
            else
                this.TurnToNext();
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="model"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public void BindSource(MPageSource model)
        {
            // Binds with Size.Empty as the item size, which is also remembered for later rebinds.
            this.BindSource(model, Size.Empty);
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pageItemSize"></param>
        [System.Diagnostics.DebuggerStepThrough]
        public void BindSource(MPageSource model, Size pageItemSize)
        {
            // The panels are cleared before the null check, so binding null empties the display
            // but keeps the previous m_DataSource and tag.
            this.InitInterface();
            if (model == null)
                return;
            this.m_DataSource = model;
            this.m_ItemSize = pageItemSize;
            // The control's counts are written into the caller's model, so the model carries this
            // layout into the page builder.
            this.m_DataSource.ColumnCount = this.ColumnCount;
            this.m_DataSource.RowCount = this.RowCount;
            if (this.m_DataSource != null)
                this.m_SourceTag = this.m_DataSource.Tag;
            // With grouping disallowed, grouping is switched off on the model itself, not just for
            // this display.
            if (!this.AllowGroup)
                this.m_DataSource.IsGroup = false;
            var list = this.CreatePagePanelList(pageItemSize);
            // Each returned panel is one page, so the list length is the page count.
            this.PageCount = list.Count;
            foreach (var item in list)
                this.t_plPages.Controls.Add(item);
            // A single page gets no page buttons; bottom placement uses t_plButton, any other
            // location uses t_pl_Top.
            if (this.ShowPageButton && this.PageCount > 1)
            {
                if (this.PageButtonLocation == PageButtonLocations.Bottom)
                {
                    this.m_CreateButton = new BCreateButton(this.t_plButton, this);
                    this.m_CreateButton.CreateBottom(list);
                }
                else
                {
                    this.m_CreateButton = new BCreateButton(this.t_pl_Top, this);
                    this.m_CreateButton.CreateTopRight(list);
                }
            }
            // Runs after InitInterface has emptied the panels, so the settings entry is re-added
            // on every bind.
            this.CreateSettingButton();
        }

        /// <summary>
        /// 展现至上一页
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void TurnToPrevious()
        {
            // Does nothing unless a bind has created page buttons.
            if (this.m_CreateButton == null)
                return;
            this.m_CreateButton.TurnToPrevious();
        }

        /// <summary>
        /// 展现至下一页
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void TurnToNext()
        {
            if (this.m_CreateButton == null)
                return;
            this.m_CreateButton.TurnToNext();
        }

        /// <summary>
        /// 自适应宿主容器高度
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public void AutoResetRowCount()
        {
            // The page-button offset is added only while page buttons are shown.
            var bH = 0;
            if (this.ShowPageButton)
                bH = this.PageButtonOffset.Y;
            // Integer division by 25 truncates: height 231 with both offsets at 0 gives 9 rows. A
            // sum under 25 gives 0, which the RowCount setter rejects with an exception.
            this.RowCount = (this.t_plPages.Height + bH + this.ItemOffset.Y) / 25;
        }

        //==================================================================================================
        /// <summary>
        /// 初始化定义控件类型的UI效果
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitControlStyle()
        {
            // These defaults replace the property initializers and override several DefaultValue
            // attributes.
            this.SizeMode = PictureBoxSizeMode.Zoom;
            this.PageItemType = PageItemTypes.Button;
            this.TitleTextAlign = TextAligns.Middle;
            this.ItemTextFont = new Font("宋体", 9);
            this.AllowGroup = true;
            this.AllowDrop = true;
            this.AlwaysDisplayAdd = false;
            this.ShowAddButton = true;
            this.ShowPageButton = true;
            // IsSimpleSetting is set before ShowSettingButton, so that setter takes the simple
            // branch and hides the label.
            this.IsSimpleSetting = true;
            this.ShowSettingButton = false;
            // Subscribes to a static event, which keeps this control reachable until Dispose
            // removes the handler.
            StyleManage.SkinStyleManage.AfterStyleModeChanged += this.SkinStyleManage_AfterStyleModeChanged;
        }

        /// <summary>
        /// 初始化UI界面
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitInterface()
        {
            // Clearing t_pl_Top also removes the settings label, which CreateSettingButton puts
            // back only when the setting entry is enabled.
            this.t_plPages.Controls.Clear();
            this.t_plButton.Controls.Clear();
            this.t_pl_Top.Controls.Clear();
            // The strip height shrinks by the vertical page-button offset: an offset Y of 10 gives
            // 28.
            this.t_plButton.Height = 38 - this.PageButtonOffset.Y;
        }

        /// <summary>
        /// 创建设置按钮
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void CreateSettingButton()
        {
            // When the entry is off nothing is added, so turning ShowSettingButton on later shows
            // the entry only after the next bind.
            if (!this.ShowSettingButton)
                return;
            if (this.PageButtonLocation == PageButtonLocations.Bottom)
            {
                if (this.IsSimpleSetting)
                {
                    // Bottom placement in simple mode still puts the small label in the top panel,
                    // not in the bottom strip.
                    this.t_pl_Top.Controls.Add(this.t_lbl_Setting);
                    return;
                }
                if (this.m_SettingButton == null)
                {
                    this.m_SettingButton = new UButton();
                    this.m_SettingButton.Visible = this.ShowSettingButton;
                    this.m_SettingButton.Name = "t_btnSetting";
                    this.m_SettingButton.Text = ResourcesEx.H_050;
                    this.m_SettingButton.Click += this.t_btnSetting_Click;
                    this.m_SettingButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    this.m_SettingButton.Top = 4;
                    this.m_SettingButton.Size = new Size(65, 24);
                    // Right-aligned in the bottom strip with a 20-pixel margin: a strip 470 wide
                    // gives Left 470 - 65 - 20 = 385.
                    this.m_SettingButton.Left = this.t_plButton.Width - this.m_SettingButton.Width - 20;
                }
                this.t_plButton.Controls.Add(this.m_SettingButton);
            }
            else
            {
                // Top placement always uses the label and forces it visible, whatever
                // IsSimpleSetting says.
                this.t_lbl_Setting.Visible = true;
                this.t_pl_Top.Controls.Add(this.t_lbl_Setting);
            }
        }

        /// <summary>
        /// 打开页面项设置窗口
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void OpenPageItemSettingForm(string groupId)
        {
            // groupId is null from the settings entries and comes from the page builder's add-item
            // callback otherwise.
            MPageSource source = null;
            if (!this.IsCustomMode)
            {
                // With m_DataSource still null this throws; the settings click handlers catch it
                // and show a message box.
                var groups = this.m_DataSource.GroupCollection;
                if (this.OnLoadDefaultGroup != null)
                    groups = this.OnLoadDefaultGroup();
                var frm = new PageItemSettingForm();
                frm.GroupId = groupId;
                frm.AllowGroup = this.AllowGroup;
                frm.BindSource(this.m_DataSource, groups);
                frm.ShowDialog();
                // A dialog closed with anything other than OK leaves the model and the display
                // unchanged.
                if (frm.DialogResult != DialogResult.OK)
                    return;
                source = frm.Result;
            }
            else
            {
                // Custom mode uses a different dialog, which receives the default-item handler
                // instead of a group list.
                var frm = new AddCustomItemForm();
                frm.GroupId = groupId;
                frm.AllowGroup = this.AllowGroup;
                frm.OnLoadDefaultPageItem = this.OnLoadDefaultPageItem;
                frm.BindSource(this.m_DataSource);
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.OK)
                    return;
                source = frm.Result;
            }
            if (source != null)
                source.Tag = this.m_SourceTag;
            if (this.AfterUpdatePageItem != null)
                this.AfterUpdatePageItem(source);
            this.BindSource(source, this.m_ItemSize);
        }

        /// <summary>
        /// 跳转至指定页面分页完成后发生
        /// </summary>
        /// <param name="myPageNo"></param>
        /// <param name="myParam"></param>
        [System.Diagnostics.DebuggerStepThrough]
        private void AfterFeedPage(int myPageNo, MPagingParam myParam)
        {
            if (this.m_CreateButton == null)
                return;
            // Called by the page panels once a page has been fed; passes the page number and
            // paging data on with the flag set to true.
            this.m_CreateButton.TurnOverPage(myPageNo, myParam, true);
        }

        /// <summary>
        /// 拖放完成时发生
        /// </summary>
        /// <param name="mySource"></param>
        /// <param name="myTarget"></param>
        [System.Diagnostics.DebuggerStepThrough]
        private void AfterItemIndexChanged(DrawItemAbstract mySource, DrawItemAbstract myTarget)
        {
            /// 更新位置
            var list = this.m_DataSource.GetPageItems();
            // Reorders by renumbering Index values, not by moving items in a list.
            var source = mySource.PageItem;
            var target = myTarget.PageItem;
            // The target index is saved first, because the loops below also shift the target's own
            // Index.
            var index = target.Index;
            // Dragging backwards: with items 0 to 4, dropping index 4 onto index 1 moves 1, 2 and
            // 3 up to 2, 3 and 4, and the dragged item takes 1.
            if (source.Index > target.Index)
            {
                foreach (var item in list)
                {
                    if (item.Index >= index && item.Index < source.Index)
                        item.Index++;
                }
                source.Index = index;
            }
            else
            {
                // Dragging forwards: dropping index 1 onto index 3 moves 2 and 3 down to 1 and 2,
                // and the dragged item takes 3. Equal indices match no item, so nothing moves.
                foreach (var item in list)
                {
                    if (item.Index > source.Index && item.Index <= target.Index)
                        item.Index--;
                }
                source.Index = index;
            }
            // Rebuilds every panel from the renumbered model; the target's BindPanel is one of the
            // panels just removed, but it still holds its page number.
            this.BindSource(this.m_DataSource, this.m_ItemSize);
            /// 调转至当前页码
            if (myTarget.BindPanel.PageNo != 0 && this.m_CreateButton != null)
                this.m_CreateButton.TurnOverPage(myTarget.BindPanel.PageNo, null, false);
            // Subscribers are told after the rebind, with the same model object, now renumbered.
            if (this.AfterUpdatePageItem != null)
                this.AfterUpdatePageItem(this.m_DataSource);
        }

        /// <summary>
        /// 创建显示面板
        /// </summary>
        /// <param name="pageItemSize"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerStepThrough]
        private System.Collections.Generic.List<PagePanel> CreatePagePanelList(Size pageItemSize)
        {
            var options = new BCreatePageItem();
            options.PageSource = this.m_DataSource;
            options.Owner = this.t_plPages;
            options.MainControl = this;
            // The event delegates are copied as they are now, so handlers added after a bind take
            // effect only on the next bind.
            options.AfterClickPageItem = this.AfterClickPageItem;
            options.AfterClickPageItemAsync = this.AfterClickPageItemAsync;
            // The add-item and drag callbacks lead back into this control and end in a rebind.
            options.AfterClickAddPageItem = this.OpenPageItemSettingForm;
            options.AfterFeedPage = this.AfterFeedPage;
            options.AfterItemIndexChanged = this.AfterItemIndexChanged;
            options.SizeMode = this.SizeMode;
            options.PageItemType = this.PageItemType;
            options.TitleTextAlign = this.TitleTextAlign;
            // Group titles get 20 pixels only when grouping is allowed.
            options.GroupTitleHeight = this.AllowGroup ? 20 : 0;
            // Init takes the item size and add-button flag and must run before Create builds the
            // panels.
            options.Init(pageItemSize, this.ShowAddButton);
            var rlt = options.Create();
            return rlt;
        }

        /// <summary>
        /// 鼠标进入或离开事件
        /// </summary>
        /// <param name="isEnter"></param>
        [System.Diagnostics.DebuggerStepThrough]
        internal void PagePanelMouseEvent(bool isEnter)
        {
            // Entering a panel always shows the page buttons; leaving hides them only if the
            // pointer is not over the button strip.
            this.m_IsMouseInPanel = isEnter;
            if (this.m_CreateButton == null)
                return;
            if (this.m_IsMouseInPanel)
                this.m_CreateButton.SetPageButtonVisible(true);
            else
            {
                if (!this.m_IsMouseInPage)
                    this.m_CreateButton.SetPageButtonVisible(false);
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void t_plButton_MouseEnter(object sender, EventArgs e)
        {
            // Entering the button strip shows the page buttons and records that the pointer is
            // there.
            this.m_IsMouseInPage = true;
            if (this.m_CreateButton != null)
                this.m_CreateButton.SetPageButtonVisible(true);
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        internal void t_plButton_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control inside the strip,
            // so the real pointer position is checked and the state kept while it is still inside.
            if (this.t_plButton.RectangleToScreen(this.t_plButton.ClientRectangle).Contains(Control.MousePosition))
                return;
            this.m_IsMouseInPage = false;
            if (!this.m_IsMouseInPage && this.m_CreateButton != null)
                this.m_CreateButton.SetPageButtonVisible(false);
        }

        /// <summary>
        /// 单击了设置按钮
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void t_btnSetting_Click(object sender, EventArgs e)
        {
            /// Zh-CN:打开设置页面
            try
            {
                // Opens the dialog with no group; any exception goes to a message box instead of
                // escaping the click event.
                this.OpenPageItemSettingForm(null);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 单击了简单设置按钮
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void t_lbl_Setting_Click(object sender, EventArgs e)
        {
            try
            {
                // Same handling as the button version, for the small label used in simple mode and
                // top placement.
                this.OpenPageItemSettingForm(null);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 鼠标进入简单设置按钮
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void t_lbl_Setting_MouseEnter(object sender, EventArgs e)
        {
            // Nudges the label one pixel up and left while hovered; the leave handler below undoes
            // exactly this.
            this.t_lbl_Setting.Left--;
            this.t_lbl_Setting.Top--;
        }

        /// <summary>
        /// 鼠标离开简单设置按钮
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void t_lbl_Setting_MouseLeave(object sender, EventArgs e)
        {
            // Reverses the hover nudge, so enter and leave must stay paired to keep the label in
            // place.
            this.t_lbl_Setting.Left++;
            this.t_lbl_Setting.Top++;
        }

        #region  Windows 窗体设计器生成的代码  

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
#pragma warning disable 0169
        private System.ComponentModel.IContainer components = null;
#pragma warning restore 0169

        /// <summary>
        /// The group box fills the control and hosts the top, page and bottom panels.
        /// </summary>
        private BRIRITOR.UStyle.UGroupBox t_gbList;
        /// <summary>
        /// Filled with one PagePanel per page on each bind.
        /// </summary>
        private BRIRITOR.UStyle.UPanel t_plPages;
        /// <summary>
        /// Docked at the bottom; holds the bottom page buttons and, in non-simple mode, the setting
        /// button.
        /// </summary>
        private BRIRITOR.UStyle.UPanel t_plButton;
        private BRIRITOR.UStyle.ULabel t_lbl_Setting;
        /// <summary>
        /// Holds the settings label and, for top placement, the page buttons; OnSizeChanged keeps
        /// it in the right third.
        /// </summary>
        private BRIRITOR.UStyle.UPanel t_pl_Top;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Removes the handler from the static style event so the disposed control is no longer
            // referenced there.
            if (disposing)
                StyleManage.SkinStyleManage.AfterStyleModeChanged -= this.SkinStyleManage_AfterStyleModeChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UPageContainer));
            this.t_gbList = new BRIRITOR.UStyle.UGroupBox(this.components);
            this.t_pl_Top = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_lbl_Setting = new BRIRITOR.UStyle.ULabel(this.components);
            this.t_plPages = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_plButton = new BRIRITOR.UStyle.UPanel(this.components);
            this.t_gbList.SuspendLayout();
            this.t_pl_Top.SuspendLayout();
            this.SuspendLayout();
            // 
            // t_gbList
            // 
            this.t_gbList.CaptionTextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_gbList.Controls.Add(this.t_pl_Top);
            this.t_gbList.Controls.Add(this.t_plPages);
            this.t_gbList.Controls.Add(this.t_plButton);
            this.t_gbList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_gbList.DrawType = BRIRITOR.UStyle.Model.UGroupBoxDrawTypes.LineBorder;
            this.t_gbList.Location = new System.Drawing.Point(0, 0);
            this.t_gbList.Name = "t_gbList";
            this.t_gbList.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.t_gbList.Size = new System.Drawing.Size(476, 296);
            this.t_gbList.TabIndex = 0;
            this.t_gbList.TabStop = false;
            // 
            // t_pl_Top
            // 
            this.t_pl_Top.Controls.Add(this.t_lbl_Setting);
            this.t_pl_Top.Location = new System.Drawing.Point(302, 1);
            this.t_pl_Top.Name = "t_pl_Top";
            this.t_pl_Top.Size = new System.Drawing.Size(168, 22);
            this.t_pl_Top.TabIndex = 0;
            // 
            // t_lbl_Setting
            // 
            this.t_lbl_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lbl_Setting.BackColor = System.Drawing.Color.Transparent;
            this.t_lbl_Setting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.t_lbl_Setting.Image = ((System.Drawing.Image)(resources.GetObject("t_lbl_Setting.Image")));
            this.t_lbl_Setting.Location = new System.Drawing.Point(146, 4);
            this.t_lbl_Setting.Name = "t_lbl_Setting";
            this.t_lbl_Setting.Size = new System.Drawing.Size(11, 11);
            this.t_lbl_Setting.TabIndex = 2;
            this.t_lbl_Setting.Click += new System.EventHandler(this.t_lbl_Setting_Click);
            this.t_lbl_Setting.MouseEnter += new System.EventHandler(this.t_lbl_Setting_MouseEnter);
            this.t_lbl_Setting.MouseLeave += new System.EventHandler(this.t_lbl_Setting_MouseLeave);
            // 
            // t_plPages
            // 
            this.t_plPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_plPages.Location = new System.Drawing.Point(3, 24);
            this.t_plPages.Name = "t_plPages";
            this.t_plPages.Size = new System.Drawing.Size(470, 231);
            this.t_plPages.TabIndex = 1;
            // 
            // t_plButton
            // 
            this.t_plButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_plButton.Location = new System.Drawing.Point(3, 255);
            this.t_plButton.Name = "t_plButton";
            this.t_plButton.Size = new System.Drawing.Size(470, 38);
            this.t_plButton.TabIndex = 0;
            this.t_plButton.MouseEnter += new System.EventHandler(this.t_plButton_MouseEnter);
            this.t_plButton.MouseLeave += new System.EventHandler(this.t_plButton_MouseLeave);
            // 
            // UPageContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_gbList);
            this.Name = "UPageContainer";
            this.Size = new System.Drawing.Size(476, 296);
            this.t_gbList.ResumeLayout(false);
            this.t_pl_Top.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Explicit IUStyle implementation that forwards to the base Focus.
        /// </summary>
        bool IUStyle.Focus()
        {
            return base.Focus();
        }
    }
}
#pragma warning restore 1591
