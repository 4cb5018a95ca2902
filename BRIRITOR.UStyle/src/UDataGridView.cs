/*
 * A DataGridView subclass that repaints its header cells, its border and its scroll bars from the
 * current skin held by SkinStyleManage. Whenever the style type is SystemTheme it falls back to
 * the stock drawing. The constructors set defaults, create the custom horizontal and vertical
 * bars, hook the grid's layout events to SetScrollBarInfo and subscribe to the static style-change
 * event, which Dispose later removes. Custom bars and native scrolling are kept in step in both
 * directions, and m_IsScroll stops a grid scroll from being fed back through the bars'
 * ValueChanged handlers. Row headers show 1-based row numbers, and rows whose DataRow state is
 * Added are drawn in red once CalculateHighlightRows has built the highlight list.
 */
#region 引用空间
using System;
using System.Collections.Generic;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.StyleManage;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
#endregion

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// UStyle体系控件-数据表
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.DataGridView))]
    public class UDataGridView : System.Windows.Forms.DataGridView, IUStyleList, IUStyle
    {
        #region 变量

        /// <summary>
        /// 是否支持允许手动排序
        /// </summary>
        private bool m_EnableSort;

        /// <summary>
        /// 是否显示序号
        /// </summary>
        private bool m_ShowRowNum;

        /// <summary>
        /// 行号字体
        /// </summary>
        private Font m_NumFont;

        /// <summary>
        /// 水平滚动条
        /// </summary>
        private UHScrollBar m_HScrollBar;

        /// <summary>
        /// 垂直滚动条
        /// </summary>
        private UVScrollBar m_VScrollBar;

        /// <summary>
        /// 可视区域行数
        /// </summary>
        private int m_DisplayRowCount;

        /// <summary>
        /// 水平宽度
        /// </summary>
        private int m_DisplayWidth;

        /// <summary>
        /// 滚动中
        /// </summary>
        private bool m_IsScroll;

        /// <summary>
        /// 高亮行
        /// </summary>
        private List<int> m_HighlightRowIndexs;

        #endregion

        #region 构造父类

        /// <summary>
        /// 构造 DataGridView
        /// </summary>
        public UDataGridView()
            : base()
        {
            // 默认值
            m_EnableSort = false;
            // Row numbers are on by default, matching the DefaultValue(true) on ShowRowNum.
            m_ShowRowNum = true;
            // This font is used only for row numbers in DrawRowTitle; column titles use the grid's
            // own Font.
            m_NumFont = new Font("UserFont", 9f);
            m_DisplayRowCount = 0;
            m_DisplayWidth = 0;
            m_IsScroll = false;

            // 创建控件
            InitializeComponent();
            // 创建
            InitCustomScrollBar();
            // 初始化控件样式
            InitControlStyle();

            // 校验授权
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// 构造 DataGridView
        /// </summary>
        /// <param name="container">容器</param>
        public UDataGridView(IContainer container)
        {
            // 默认值
            m_EnableSort = false;
            m_ShowRowNum = true;
            m_NumFont = new Font("UserFont", 9f);
            m_DisplayRowCount = 0;
            m_DisplayWidth = 0;
            m_IsScroll = false;

            // Registering with the container lets it dispose this control together with its other
            // components; the rest of this constructor repeats the parameterless one's setup.
            container.Add(this);
            // 创建控件
            InitializeComponent();
            // 创建
            InitCustomScrollBar();
            // 初始化控件样式
            InitControlStyle();

            // 校验授权
            BControlSecurity.ValidateLicense();
        }

        #endregion

        #region SkinStyleManage_AfterStyleModeChanged

        /// <summary>
        /// 皮肤样式变更后执行
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Under the system theme the custom bars are only hidden, so the native bars show
            // again.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                m_VScrollBar.Visible = false;
                m_HScrollBar.Visible = false;
            }
            else
            {
                // The bars are still null when the control was built while SystemTheme was active,
                // because InitCustomScrollBar returns early in that case.
                if (m_HScrollBar == null)
                    InitCustomScrollBar();

                // The bars are repositioned and re-ranged for the new skin before its colours are
                // applied.
                SetScrollBarInfo();

                // 设置背景色
                InitGridBackColor();
            }
            // 重绘
            this.Invalidate();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 设置控件类型
        /// </summary>
        [Browsable(false)]
        [DescriptionAttribute("定义当前组件的类型"), CategoryAttribute("UStyle控件集")]
        public virtual ControlTypes ControlType
        {
            // This fixed value identifies the control kind to the UStyle framework; because the
            // property is virtual, a subclass can report its own type.
            get { return ControlTypes.UDataGridView; }
        }

        /// <summary>
        /// 是否可以进行排序
        /// </summary>
        [DefaultValue(false), LocalizableAttribute(true)]
        [DescriptionAttribute("定义当前控件的列是否允许手动排序"), CategoryAttribute("UStyle控件集")]
        public bool EnableSort
        {
            get { return m_EnableSort; }
            set
            {
                // Assigning the same value returns early, so the loop over columns in
                // ReSetGridSortMode runs only on a real change.
                if (m_EnableSort == value) return;
                // While there is no column collection the new value is not stored, so the property
                // keeps its old value.
                if (Columns == null) return;

                m_EnableSort = value;

                // The new mode is pushed onto every existing column; columns created later get a
                // mode only through OnDataSourceChanged, and only when sorting is off.
                ReSetGridSortMode();
            }
        }

        /// <summary>
        /// 是否显示序号
        /// </summary>
        [DefaultValue(true), LocalizableAttribute(true)]
        [DescriptionAttribute("定义当前控件的行标题上是否显示行号"), CategoryAttribute("UStyle控件集")]
        public bool ShowRowNum
        {
            get { return m_ShowRowNum; }
            set
            {
                if (m_ShowRowNum == value) return;

                m_ShowRowNum = value;
                // The header width is recomputed first so that the strip invalidated below uses
                // the new RowHeadersWidth.
                ReSetRowHeaderWidth();

                // Only the row-header strip is repainted, over the full control height, because
                // the numbers are drawn nowhere else.
                this.Invalidate(new Rectangle(0, 0, RowHeadersWidth, this.Height));
            }
        }

        /// <summary>
        /// Backing field for AllowMouseWheel; its C# default is false, so InitControlStyle sets the
        /// property to true to match the DefaultValue attribute.
        /// </summary>
        private bool allowMouseWheel;
        /// <summary>
        /// 是否允许鼠标滚轮滚动
        /// </summary>
        [DefaultValue(true), LocalizableAttribute(true)]
        [CategoryAttribute("UStyle控件集"), DescriptionAttribute("定义当前表格是否允许鼠标滚动")]
        public bool AllowMouseWheel
        {
            get { return allowMouseWheel; }
            set { allowMouseWheel = value; }
        }

        /// <summary>
        /// Backing field for NewRowHighlight; CalculateHighlightRows, AfterAddNewRow and
        /// DrawRowTitle each skip highlighting while it is false.
        /// </summary>
        private bool newRowHighlight;
        /// <summary>
        /// 是否将新行高亮显示
        /// </summary>
        [DefaultValue(false)]
        [CategoryAttribute("UStyle控件集"), DescriptionAttribute("定义是否将新行高亮显示"), LocalizableAttribute(true)]
        public bool NewRowHighlight
        {
            get { return newRowHighlight; }
            set { newRowHighlight = value; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 当前行发生变化后发生
        /// </summary>
        [LocalizableAttribute(true), CategoryAttribute("UStyle控件集"), DescriptionAttribute("在数据表的行位置变化后发生")]
        public event PositionChangedEventHandler PositionChanged;

        /// <summary>
        /// 控件点击前发生
        /// </summary>
        [LocalizableAttribute(true), CategoryAttribute("UStyle控件集"), DescriptionAttribute("在数据表的鼠标按下前发生")]
        public event BeforeMouseDownEventHandler BeforeMouseDown;

        #endregion

        #region 方法

        /// <summary>
        /// 数据表数据是否为空
        /// </summary>
        /// <param name="includeHide">是否包含隐藏的数据</param>
        /// <returns>True.空 | False.非空</returns>
        public bool IsEmptyValue(bool includeHide = false)
        {
            // Rows.Count includes the blank append row when users may add rows, so such a grid is
            // never reported empty.
            return (Rows.Count == 0) ? true : false;
        }

        /// <summary>
        /// 绘制自定义列标头
        /// </summary>
        /// <param name="e">绘制事件</param>
        protected virtual bool DrawSpecialColumnTitle(DataGridViewCellPaintingEventArgs e)
        {
            // Returning false tells DrawColumnTitle to draw the centred header text itself; an
            // override that paints its own title returns true, and the sort arrow and borders are
            // still drawn afterwards.
            return false;
        }

        #endregion

        #region 重载事件

        /// <summary>
        /// 处理 Windows 消息
        /// BUG：修复了滚动时边框不被绘制的问题
        /// </summary>
        /// <param name="m">Windows消息</param>
        protected override void WndProc(ref Message m)
        {
            //改变控件默认非客户区域
            base.WndProc(ref m);

            // The border is drawn only after base.WndProc has painted, so it
            // lands on top of the grid's own output and is redrawn on every paint, including
            // paints caused by scrolling.
            if (m.Msg != WindowsAPI.WM_PAINT) return;
            // Under the system theme the stock border is left alone.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;
            // 3D效果,不绘制边框
            if (this.BorderStyle == BorderStyle.Fixed3D) return;

            //声明需要绘制非客户区边框效果
            using (Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle))
            {
                // Anti-aliasing applies only to these border lines; the Graphics object is
                // disposed at the end of the using block.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                if (this.BorderStyle == BorderStyle.FixedSingle)
                {
                    // FixedSingle gets a one-pixel rectangle whose right and bottom edges fall
                    // inside the control; a 200x100 control draws from (0,0) to (199,99).
                    g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, 0, 0, this.Width - 1, this.Height - 1);
                }
                else
                {
                    // The remaining style, None, gets only a left edge line.
                    g.DrawLine(SkinStyleManage.CurrentSkin.BoderDefaultColor, 0, 0, 0, this.Height - 1);
                }
            }
        }

        /// <summary>
        /// 自定义绘制标题框
        /// </summary>
        /// <param name="e">绘制事件</param>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // The base call runs first, so CellPainting subscribers still receive the event before
            // the skinned drawing.
            base.OnCellPainting(e);

            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;

            // 绘制标题列
            if (e.RowIndex == -1)
            {
                // RowIndex -1 covers every column header and also the top-left corner cell, whose
                // ColumnIndex is -1 too, so the corner is drawn as a blank column header.
                DrawColumnTitle(e);
                // Setting Handled stops the grid from painting its stock header over the skinned
                // one.
                e.Handled = true;
            }
            // 绘制行标题
            else if (e.ColumnIndex == -1)
            {
                // This branch draws the row headers of data rows, including the new-row
                // placeholder.
                DrawRowTitle(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 数据表源变更时发生
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            // The base call comes first so that DataSourceChanged subscribers already see the new
            // columns.
            base.OnDataSourceChanged(e);

            // Clearing the cached count makes GetDisplayRowCount push a fresh Maximum and Value to
            // the vertical bar, unless the new count also comes out as 0.
            m_DisplayRowCount = 0;
            SetScrollBarInfo();
            ReSetRowHeaderWidth();
            InitGridBackColor();

            // With no columns there is nothing to set a sort mode on.
            if (Columns == null) return;
            if (Columns.Count == 0) return;

            // Only the disabled case is reapplied, which forces NotSortable on columns the new
            // source generated; with sorting enabled, new columns keep the mode they were created
            // with.
            if (this.EnableSort == false)
                ReSetGridSortMode();
        }

        /// <summary>
        /// 鼠标滚轮滚动控制
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Returning before the base call means the wheel neither scrolls the grid nor moves
            // the current cell.
            if (AllowMouseWheel == false) return;

            base.OnMouseWheel(e);

            if (CurrentCell == null) return;
            // A positive Delta (wheel away from the user) moves up one row and a negative one
            // moves down one row; the step is one row whatever the size of Delta.
            int offset = e.Delta > 0 ? -1 : 1;
            int newRowIndex = CurrentCell.RowIndex + offset;

            // The index is clamped to the valid row range. With RowCount 10 and current row 9,
            // wheeling down gives 10, which is reset to 9.
            if (newRowIndex > RowCount - 1) newRowIndex = RowCount - 1;
            if (newRowIndex < 0) newRowIndex = 0;

            // The column is kept; assigning CurrentCell also runs OnCurrentCellChanged and
            // therefore raises PositionChanged.
            this.CurrentCell = this[CurrentCell.ColumnIndex, newRowIndex];
        }

        /// <summary>
        /// 当前行发生变化后发生
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);

            // When the selection is cleared and CurrentCell is null, no event is raised.
            if (CurrentCell == null) return;
            // Subscribers receive the current row object and its index.
            if (this.PositionChanged != null)
                this.PositionChanged(this.CurrentRow, this.CurrentRow.Index);
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // With no subscribers the press is handled normally.
            bool result = true;
            // When several handlers are attached, the delegate call returns only the last
            // handler's result.
            if (this.BeforeMouseDown != null)
                result = BeforeMouseDown(this, e);

            // A false result skips base.OnMouseDown, so the grid does not process the press at
            // all.
            if (result)
                base.OnMouseDown(e);
        }

        /// <summary>
        /// 控件状态变化后发生
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnColumnStateChanged(DataGridViewColumnStateChangedEventArgs e)
        {
            base.OnColumnStateChanged(e);

            // 属性切换
            if (e.StateChanged != DataGridViewElementStates.Visible)
                return;

            // Only visibility changes are relaid out, since GetDisplayWidth sums visible columns
            // and the native bars may appear or vanish.
            SetScrollBarInfo();
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 重新设置行标题的宽度
        /// </summary>
        public void ReSetRowHeaderWidth()
        {
            // 不显示行号
            if (ShowRowNum == false)
            {
                // With numbers off, the header keeps a 21-pixel base width.
                RowHeadersWidth = 21;
            }
            // 显示行号
            else
            {
                // Each digit of RowCount adds 6 pixels: 150 rows have 3 digits, giving 21 + 18 =
                // 39, while 9 rows give 27. RowCount is read at the moment of the call.
                int rowCountLen = RowCount.ToString().Length;
                RowHeadersWidth = 21 + (rowCountLen * 6);
            }
        }

        /// <summary>
        /// 计算需要高亮显示的行
        /// </summary>
        public void CalculateHighlightRows()
        {
            // 不支持高亮
            if (this.NewRowHighlight == false) return;

            // 获取数据表
            DataTable dataTable = this.DataSource as DataTable;
            // When highlighting is off, the early return leaves any existing list untouched. A
            // source that is not a DataTable drops the list, and AfterAddNewRow then stops
            // tracking because it needs a non-null list.
            if (dataTable == null)
            {
                m_HighlightRowIndexs = null;
            }
            else
            {
                // 循环每行
                m_HighlightRowIndexs = new List<int>();
                // The index i follows DefaultView order, which is the order the grid shows when
                // bound to the table, so i lines up with the grid row index that DrawRowTitle
                // tests.
                for (int i = 0; i < dataTable.DefaultView.Count; i++)
                {
                    // Added marks rows inserted since the last AcceptChanges; modified or
                    // unchanged rows are not highlighted.
                    if (dataTable.DefaultView[i].Row.RowState == DataRowState.Added)
                        m_HighlightRowIndexs.Add(i);
                }
            }
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            try
            {
                // Double buffering with all painting done in WM_PAINT cuts flicker from the
                // frequent header redraws, and ResizeRedraw repaints the whole control on resize.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                // This is a static event; Dispose removes the handler so the manager does not keep
                // a disposed grid reachable.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);

                // 设置背景色
                InitGridBackColor();

                // 全局属性设置
                this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                // This is a starting width; the first data-source change replaces it with
                // ReSetRowHeaderWidth's value.
                this.RowHeadersWidth = 24;
                this.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 2, 0, 1);
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                // Header height is fixed at 32 pixels, and users cannot drag it because resizing
                // is disabled above.
                this.ColumnHeadersHeight = 32;
                this.RowTemplate.MinimumHeight = 18;
                // Setting the property makes the field agree with its DefaultValue(true).
                this.AllowMouseWheel = true;
                this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            catch { }
        }

        /// <summary>
        /// 初始化自定义滚动条
        /// </summary>
        private void InitCustomScrollBar()
        {
            // Under the system theme no custom bars or layout handlers are created;
            // SkinStyleManage_AfterStyleModeChanged creates them when a skin is later chosen.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;

            // 水平滚动条
            m_HScrollBar = new UHScrollBar();
            // Changes to a bar's value drive the grid's own scrolling in the ValueChanged handlers
            // below.
            m_HScrollBar.ValueChanged += new EventHandler(m_HScrollBar_ValueChanged);
            this.Controls.Add(m_HScrollBar);

            // 垂直滚动条
            m_VScrollBar = new UVScrollBar();
            m_VScrollBar.ValueChanged += new EventHandler(m_VScrollBar_ValueChanged);
            this.Controls.Add(m_VScrollBar);

            // 监视尺寸变化
            if (HorizontalScrollBar != null) HorizontalScrollBar.VisibleChanged += new EventHandler(ScrollBar_VisibleChanged);
            if (VerticalScrollBar != null) VerticalScrollBar.VisibleChanged += new EventHandler(ScrollBar_VisibleChanged);
            // Every event that can change content size or visible area funnels into
            // SetScrollBarInfo. Handlers whose delegates carry DataGridView-specific argument
            // types can bind to ScrollBar_VisibleChanged because its EventArgs parameter accepts
            // any derived type.
            ColumnHeadersHeightChanged += new EventHandler(ScrollBar_VisibleChanged);
            ColumnWidthChanged += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            RowHeadersWidthChanged += new EventHandler(ScrollBar_VisibleChanged);
            RowHeightChanged += new DataGridViewRowEventHandler(ScrollBar_VisibleChanged);
            // Row additions and removals also keep the highlight list current.
            RowsAdded += new DataGridViewRowsAddedEventHandler(AfterAddNewRow);
            RowsRemoved += new DataGridViewRowsRemovedEventHandler(AfterDeleteRow);
            ColumnAdded += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            ColumnRemoved += new DataGridViewColumnEventHandler(ScrollBar_VisibleChanged);
            this.SizeChanged += new EventHandler(ScrollBar_VisibleChanged);
            // Grid scrolling from the keyboard, the wheel or a drag is mirrored back onto the
            // custom bars.
            Scroll += new ScrollEventHandler(UDataGridView_Scroll);

            // Performs the first layout for whatever state the grid has at construction.
            SetScrollBarInfo();
        }

        /// <summary>
        /// 初始化网格背景色
        /// </summary>
        private void InitGridBackColor()
        {
            // All colours come from the current skin, so this runs again after each style change
            // and each data-source change.
            this.BackgroundColor = SkinStyleManage.CurrentSkin.GridBackgroundColor;
            this.RowsDefaultCellStyle.BackColor = SkinStyleManage.CurrentSkin.GridOddRowBackColor;
            // The alternating style covers zero-based rows 1, 3, 5 and so on; the default row
            // style covers the others.
            this.AlternatingRowsDefaultCellStyle.BackColor = SkinStyleManage.CurrentSkin.GridEvenRowBackColor;
            this.RowsDefaultCellStyle.SelectionBackColor = SkinStyleManage.CurrentSkin.GridSelectionBackColor;
            this.RowsDefaultCellStyle.SelectionForeColor = SkinStyleManage.CurrentSkin.GridSelectionForeColor;
        }

        /// <summary>
        /// 根据控件属性设置列的排序模式
        /// </summary>
        private void ReSetGridSortMode()
        {
            // Automatic lets a header click sort the column and show a glyph; NotSortable disables
            // both.
            DataGridViewColumnSortMode sortmode = m_EnableSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;

            foreach (DataGridViewColumn columns in Columns)
            {
                columns.SortMode = sortmode;
            }
        }

        #endregion

        #region 界面绘制操作

        /// <summary>
        /// 自绘表标题头
        /// </summary>
        /// <param name="e">Windows绘制事件</param>
        private void DrawColumnTitle(DataGridViewCellPaintingEventArgs e)
        {
            // 绘制背景
            Graphics g = e.Graphics;
            // The skin's header image fills the cell as a background before any text is drawn.
            SkinDrawManage.DrawImageByTabPage(g, SkinStyleManage.CurrentSkin.CurrentGridViewHeader, e.CellBounds, 1);

            // 自定义绘画
            bool result = this.DrawSpecialColumnTitle(e);

            // 绘制标题
            if (!result)
            {
                // HotkeyPrefix.Show turns an '&' in header text into an underline on the next
                // character instead of printing the '&'.
                StringFormat theTextFormat = new StringFormat();
                theTextFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                // The corner cell gets an empty title.
                string columnTitle = (e.ColumnIndex < 0) ? String.Empty : Columns[e.ColumnIndex].HeaderText;
                SizeF textSize = e.Graphics.MeasureString(
                    columnTitle,
                    this.Font,
                    new SizeF(e.CellBounds.Width, e.CellBounds.Height),
                    theTextFormat);

                // The measured size is limited to the cell, so long titles wrap; it is rounded up
                // and then centred horizontally and vertically inside the cell bounds.
                Size requiredSize = Size.Ceiling(textSize);
                Rectangle requiredBounds = e.CellBounds;
                requiredBounds = SkinDrawManage.HAlignWithin(requiredSize, requiredBounds, ContentAlignment.MiddleCenter);
                requiredBounds = SkinDrawManage.VAlignWithin(requiredSize, requiredBounds, ContentAlignment.MiddleCenter);
                g.DrawString(columnTitle,
                             this.Font,
                             SkinStyleManage.CurrentSkin.GridTitleForeColor,
                             requiredBounds,
                             theTextFormat);
            }

            // 绘制标题上的小箭头
            DrawColumnSortImage(e);

            // 绘制横线
            DrawColumnBorder(e);
        }

        /// <summary>
        /// 自绘表行标题
        /// </summary>
        /// <param name="e">Windows绘制事件</param>
        private void DrawRowTitle(DataGridViewCellPaintingEventArgs e)
        {
            // 绘制背景
            Graphics g = e.Graphics;
            Rectangle drawRect = e.CellBounds;
            // The background starts one pixel above the cell and keeps the cell's height.
            drawRect.Y -= 1;
            // Later steps paint over earlier ones, in this order: background, error icon, state
            // icons, borders, then the number.
            SkinDrawManage.DrawImageByTabPage(g, SkinStyleManage.CurrentSkin.CurrentGridViewHeader, drawRect, 1);

            // 绘制行标题上的错误
            DrawRowErrorImage(e);

            // 绘制行标题上的常用图标
            DrawRowCommonImage(e);

            // 绘制横线
            DrawRowBorder(e);

            // 绘制序号
            if (ShowRowNum)
            {
                // The number is drawn 10 pixels right of and 5 pixels below the cell's top-left
                // corner without measuring it, so wide numbers depend on ReSetRowHeaderWidth's
                // digit-based width.
                float rectImageX = e.CellBounds.Left + 10f;
                float tempLeft = e.CellBounds.Top + 5f;
                // Displayed numbers are 1-based, so row index 0 shows "1".
                int tempRowIndex = e.RowIndex + 1;
                // Red is used only when highlighting is on, the list exists and this grid row
                // index is in it.
                if (this.NewRowHighlight && m_HighlightRowIndexs != null && m_HighlightRowIndexs.Contains(e.RowIndex))
                    g.DrawString(tempRowIndex.ToString(), m_NumFont, Brushes.Red, rectImageX, tempLeft);
                else
                    g.DrawString(tempRowIndex.ToString(), m_NumFont, SkinStyleManage.CurrentSkin.GridTitleForeColor, rectImageX, tempLeft);
            }
        }

        /// <summary>
        /// 绘制表标题排序图片
        /// </summary>
        /// <param name="e">Windows绘图事件</param>
        private void DrawColumnSortImage(DataGridViewCellPaintingEventArgs e)
        {
            // 防止表头列的行和列都为-1
            if (e.ColumnIndex < 0) return;

            // Arrows are drawn only on the column header row.
            if (e.RowIndex == -1)
            {
                // The 12x12 arrow box sits 14 pixels in from the right edge and is centred
                // vertically with a 7-pixel lift; in a 32-pixel header at Y 0 it spans y 9 to 21.
                int rectImageX = e.CellBounds.X + e.CellBounds.Width - 14;
                int rectImageY = e.CellBounds.Y + (e.CellBounds.Height / 2) - 7;
                Rectangle drawRect = new Rectangle(rectImageX, rectImageY, 12, 12);

                // SortOrder.None matches neither case, so no arrow is drawn.
                switch (Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection)
                {
                    case SortOrder.Ascending: // 升序
                        SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 3);
                        break;

                    case SortOrder.Descending: // 降序
                        SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 4);
                        break;
                }
            }
        }

        /// <summary>
        /// 绘制网格单元格的边框
        /// </summary>
        /// <param name="e">Windows绘图事件</param>
        private void DrawColumnBorder(DataGridViewCellPaintingEventArgs e)
        {
            // 绘制标题列的右边框竖线
            e.Graphics.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor,
                                e.CellBounds.X + e.CellBounds.Width - 1, 2,
                                e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Bottom - 2);

            // The right-edge line above uses fixed y values 2 to Bottom-2 and is drawn for every
            // header, including the corner. The bottom line is skipped for the corner cell and is
            // drawn at y equal to the cell height rather than offset by the cell's Y.
            if (e.ColumnIndex == -1) return;
            // 绘制底部横线
            e.Graphics.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor,
                                e.CellBounds.X, e.CellBounds.Height,
                                e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Height);
        }

        /// <summary>
        /// 绘制网格单元格的边框
        /// </summary>
        /// <param name="e">Windows绘图事件</param>
        private void DrawRowBorder(DataGridViewCellPaintingEventArgs e)
        {
            // 绘制底部横线
            e.Graphics.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor,
                                e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1,
                                e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y + e.CellBounds.Height - 1);

            // 行标题右边框竖线
            e.Graphics.DrawLine(SkinStyleManage.CurrentSkin.GridBorderColor,
                                e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y,
                                e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1);
        }

        /// <summary>
        /// 绘制行错误图片
        /// </summary>
        /// <param name="e">Windows绘图事件</param>
        private void DrawRowErrorImage(DataGridViewCellPaintingEventArgs e)
        {
            // The icon top is Top + Height/2 - 8 + 2; for a 22-pixel row at Top 100 this gives 100
            // + 3 + 2 = 105.
            int rectImageY = e.CellBounds.Top + (e.CellBounds.Height / 2 - 8) + 2;

            // The error icon appears only when the row's ErrorText is non-empty.
            bool hasError = (e.ErrorText == string.Empty ? false : true);
            if (hasError)
            {
                // Its x is taken from the cell width alone, 18 pixels in from that width.
                Rectangle drawRect = new Rectangle(e.CellBounds.Width - 18, rectImageY, 12, 12);
                // The header grows to at least 40 pixels so the icon fits; this changes
                // RowHeadersWidth during painting, which raises RowHeadersWidthChanged and
                // therefore SetScrollBarInfo when the custom bars exist.
                if (this.RowHeadersWidth < 40) this.RowHeadersWidth = 40;
                SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 5);
            }
        }

        /// <summary>
        /// 绘制行常规图标
        /// </summary>
        /// <param name="e">Windows绘图事件</param>
        private void DrawRowCommonImage(DataGridViewCellPaintingEventArgs e)
        {
            int rectImageY = e.CellBounds.Top + (e.CellBounds.Height / 2 - 8) + 2;
            // IsNewRow marks the blank append row.
            bool isNewRow = Rows[e.RowIndex].IsNewRow;
            // The row being edited is taken to be the row that holds CurrentCell.
            bool isEditRow = (CurrentCell != null && e.RowIndex == CurrentCell.RowIndex) ? true : false;

            if (isNewRow)
            {
                // When the append row is also current, both icons are shown: edit at Left-2 and
                // add at Left+4, so the two 12-pixel images partly overlap.
                if (isEditRow)
                {
                    // 绘制编辑图
                    Rectangle drawRect = new Rectangle(e.CellBounds.Left - 2, rectImageY, 12, 12);
                    SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 1);

                    // 绘制增加图
                    drawRect = new Rectangle(e.CellBounds.Left + 4, rectImageY, 12, 12);
                    SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 2);
                }
                else
                {
                    // 绘制增加图
                    Rectangle drawRect = new Rectangle(e.CellBounds.Left, rectImageY, 12, 12);
                    SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 2);
                }
            }
            else
            {
                // An ordinary current row gets only the edit icon; every other row gets no icon.
                if (isEditRow)
                {
                    // 绘制编辑图标
                    Rectangle drawRect = new Rectangle(e.CellBounds.Left, rectImageY, 12, 12);
                    SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentGridArrow, drawRect, 1);
                }
            }
        }

        #endregion

        #region 自定义滚动条

        /// <summary>
        /// 设置滚动条数据
        /// </summary>
        private void SetScrollBarInfo()
        {
            // Under the system theme the custom bars are left untouched.
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;

            // 垂直滚动条
            if ((VerticalScrollBar != null) && (VerticalScrollBar.Visible))
            {
                // The custom vertical bar covers the right edge from y 1, and it is 2 pixels
                // shorter than the display height so the one-pixel border drawn in WndProc stays
                // visible.
                m_VScrollBar.Location = new Point(this.DisplayRectangle.Width - 1, 1);
                // Sending the native bar to the back lets the custom bar cover it.
                VerticalScrollBar.SendToBack();

                m_VScrollBar.Height = this.DisplayRectangle.Height - 2;
                // This runs after the height update and recomputes the bar's Maximum and Value.
                GetDisplayRowCount();
                m_VScrollBar.Visible = true;
            }
            else
            {
                // Each custom bar is shown exactly when its native counterpart is visible.
                m_VScrollBar.Visible = false;
            }

            // 水平滚动条
            if ((HorizontalScrollBar != null) && (HorizontalScrollBar.Visible))
            {
                // The horizontal bar runs along the bottom edge from x 1.
                m_HScrollBar.Location = new Point(1, this.DisplayRectangle.Height - 1);
                HorizontalScrollBar.SendToBack();

                m_HScrollBar.Width = this.DisplayRectangle.Width - 2;

                // GetDisplayWidth updates Maximum for the current columns before the grid's pixel
                // offset is copied into Value.
                GetDisplayWidth();
                m_HScrollBar.Value = HorizontalScrollingOffset;
                m_HScrollBar.Visible = true;
            }
            else
            {
                m_HScrollBar.Visible = false;
            }
        }

        /// <summary>
        /// 获取表格的宽度
        /// </summary>
        /// <returns>宽度</returns>
        private int GetDisplayWidth()
        {
            // The total is the sum of the visible column widths in pixels; the row header width is
            // not included.
            int displayWidth = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].Visible == false) continue;
                displayWidth += Columns[i].Width;
            }
            m_DisplayWidth = displayWidth;

            // The horizontal bar works in pixels, matching HorizontalScrollingOffset.
            m_HScrollBar.Maximum = displayWidth;
            // The width check avoids a division by zero before the bar has been laid out.
            if (m_HScrollBar.Width > 0)
                m_HScrollBar.LargeChange = (m_HScrollBar.Maximum / m_HScrollBar.Width) + this.DisplayRectangle.Width - RowHeadersWidth;

            return displayWidth;
        }

        /// <summary>
        /// 获取表格可视区域的行数
        /// </summary>
        /// <returns>行数</returns>
        private int GetDisplayRowCount()
        {
            int displayRowCount = 0;
            int rowViewHeight = 0;

            // A value of -1, meaning no row is displayed, is treated as 0.
            int rowFirstIndex = FirstDisplayedScrollingRowIndex;
            if (rowFirstIndex < 0) rowFirstIndex = 0;

            for (int i = rowFirstIndex; i < Rows.Count; i++)
            {
                rowViewHeight += Rows[i].Height;
                // Heights are summed from the first visible row until the total reaches the area
                // below the headers. With 22-pixel rows, a display height of 300 and a 32-pixel
                // header, 268 pixels are available: 12 rows total 264 and are counted, and the
                // 13th reaches 286 and ends the loop.
                if (rowViewHeight < this.DisplayRectangle.Height - ColumnHeadersHeight)
                {
                    displayRowCount++;
                }
                else
                {
                    break;
                }
            }

            // 防止遇到第一行高度大于可视区域
            displayRowCount = Rows.Count - displayRowCount;
            // In the example above, 100 rows give 100 - 12 = 88, the number of rows that do not
            // fit on screen.
            if (displayRowCount < 0) displayRowCount = 0;

            // 减少重复设置
            if (m_DisplayRowCount != displayRowCount)
            {
                m_DisplayRowCount = displayRowCount;

                // Maximum is set so that Maximum - LargeChange + 1 equals Minimum plus the count;
                // with Minimum 0, LargeChange 10 and a count of 88, Maximum is 97.
                m_VScrollBar.Maximum = displayRowCount + m_VScrollBar.Minimum + m_VScrollBar.LargeChange - 1;

                // Value follows the first displayed row: 0 when there is none, capped at Maximum
                // otherwise.
                if (FirstDisplayedScrollingRowIndex < 0)
                {
                    m_VScrollBar.Value = 0;
                }
                else if (FirstDisplayedScrollingRowIndex > m_VScrollBar.Maximum)
                {
                    m_VScrollBar.Value = m_VScrollBar.Maximum;
                }
                else
                {
                    m_VScrollBar.Value = FirstDisplayedScrollingRowIndex;
                }
            }

            // 拿取滚动条可用最大值
            return displayRowCount;
        }

        /// <summary>
        /// 增加新行后
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void AfterAddNewRow(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Adding rows can reveal the native vertical bar or change the scroll range.
            SetScrollBarInfo();

            if (this.NewRowHighlight == false) return;
            // The list exists only after CalculateHighlightRows has run against a DataTable
            // source.
            if (m_HighlightRowIndexs == null) return;

            // The bound DataRowView supplies the DataRow state; unbound rows have no DataRowView
            // and are skipped.
            DataRowView drView = this.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (drView == null) return;
            if (drView.Row.RowState == DataRowState.Added)
                m_HighlightRowIndexs.Add(e.RowIndex);
        }

        /// <summary>
        /// 删除行后
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void AfterDeleteRow(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Removing rows can hide the native bar or shrink the range.
            SetScrollBarInfo();

            // 重新计算高亮行
            CalculateHighlightRows();
        }

        /// <summary>
        /// 组件数据变化后
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void ScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            // Every layout event shares this handler, so sender and arguments are ignored.
            SetScrollBarInfo();
        }

        /// <summary>
        /// 表格滚动
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void UDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;

            // The flag marks the following Value assignments as coming from the grid, so the bars'
            // ValueChanged handlers do not write them back to the grid.
            m_IsScroll = true;
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                // If the grid has scrolled past the bar's current Maximum, for example after rows
                // were added, the range is recomputed first.
                if (this.m_VScrollBar.Maximum < this.FirstDisplayedScrollingRowIndex)
                    GetDisplayRowCount();
                this.m_VScrollBar.Value = this.FirstDisplayedScrollingRowIndex;
            }
            else
            {
                // The horizontal pixel offset is copied directly.
                this.m_HScrollBar.Value = this.HorizontalScrollingOffset;
            }
            // The flag is cleared once both bars are in sync.
            m_IsScroll = false;
        }

        /// <summary>
        /// 水平滚动
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void m_HScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Only changes that did not come from mirroring move the grid.
            if (m_IsScroll == false)
            {
                // The bar value is used as a pixel offset, and LargeChange is then recomputed for
                // the current widths.
                this.HorizontalScrollingOffset = m_HScrollBar.Value;
                GetDisplayWidth();
            }
        }

        /// <summary>
        /// 垂直滚动
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void m_VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (m_IsScroll == false)
            {
                // With no displayed row, such as an empty grid, there is nothing to scroll.
                if (FirstDisplayedScrollingRowIndex == -1) return;
                // The value is clamped to the last row index: with 50 rows, a value of 55 becomes
                // 49.
                if (m_VScrollBar.Value >= this.Rows.Count)
                    m_VScrollBar.Value = this.Rows.Count - 1;
                // The bar value is used as a row index to scroll the grid.
                FirstDisplayedScrollingRowIndex = m_VScrollBar.Value;
            }
        }

        #endregion

        #region 继承 DataGridView

        /// <summary>
        /// 组件容器
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Releases the unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container created in InitializeComponent is disposed together with
            // the control.
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            // Removing the static handler ends style notifications to this disposed grid.
            if (disposing)
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            // The base class is disposed last, after this class's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 创建组件容器
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        #region 实现 IUStyle

        /// <summary>
        /// 设置当前控件焦点
        /// </summary>
        /// <returns>True.成功 | False.失败</returns>
        bool IUStyle.Focus()
        {
            // This explicit interface member forwards to Control.Focus and returns whether focus
            // was obtained.
            return this.Focus();
        }

        #endregion

    }
}
