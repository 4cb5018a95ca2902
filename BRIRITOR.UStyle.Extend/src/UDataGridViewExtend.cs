/*
 * Extends a skinned data grid so that assigning a style config rebuilds its columns, binds the
 * config's data source and loads the column-menu and Excel-export menus. From then on, column
 * width and order changes are stored through the column menu manager. A checkbox selection column
 * is driven by the mouse handlers and header painting: clicking a row toggles its check, single
 * mode keeps at most one row checked, and a header checkbox sets every writable row. For DataTable
 * sources, a lazily created corner button opens a filter form. The form's callback either filters,
 * by rewriting the DefaultView RowFilter from the visible string columns, or locates, by
 * collecting matching view rows and stepping through them. Filter and locate share the last
 * entered value to skip repeats, and BindGridStyle should be assigned first because these members
 * read it or the data type it sets.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.Common;
    using BRIRITOR.UStyle.GridEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.Properties;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using UStyle.Common;

    /// <summary>
    /// 表格控件
    /// 内置主题皮肤样式管理 内置主题和样式的切换参考类<see cref="SkinStyleManage"/>
    /// 样式：
    /// 定义默认的行样式<see cref="UStyle.Model.RowSkinType"/>
    /// 定义默认单元格是否自动换行<see cref="UDataGridViewExtend.WrapMode"/>
    /// 定义默认行高<see cref="UDataGridViewExtend.RowHeadersWidth"/>
    /// <see cref="UDataGridViewExtend.ColumnHeadersHeight"/>
    /// 表格工作区尺寸<see cref="UDataGridViewExtend.ToolsPanelHeight"/>
    /// 数据周期<see cref="UDataGridViewExtend.CircleButtonWidth"/>
    /// 行标样式<see cref="UDataGridViewExtend.RowHeaderHeightMode"/>
    /// 定义默认情况下是否显示行标<see cref="UDataGridViewExtend.ShowRowHeader"/>
    /// 定义行高回撤的差值<see cref="UDataGridViewExtend.RowHeightFallback"/>
    /// 定义页脚的位置<see cref="UDataGridViewExtend.NavBarLocationType"/>
    /// 定义页脚的颜色<see cref="UDataGridViewExtend.NavBarColor"/>
    /// 皮肤样式：
    /// 定义皮肤管理对象<see cref="UStyle.StyleManage.SkinStyleManage"/>
    /// 获取当前皮肤名<see cref="UDataGridViewExtend.CurrentSkinName"/>
    /// 获取当前样式<see cref="UDataGridViewExtend.CurrentStyle"/>
    /// Grid数据字典对象：存放处理过后的数据表表头风格
    ///     1. 在绑定数据源的时候：如不指定绑定的列，则判断数据列是否显示，显示则添加绑定；否则查询数据字典，判断是否存在此列，存在则添加绑定
    ///                            如指定绑定的列，则查询数据字典，判断是否存在此列，存在则添加绑定
    ///     2. 在绑定数据表头样式的时候：判断列样式是否为指定的列，指定显示/不显示，
    ///                                  如不指定：查询数据字典，判断是否存在此列，存在添加绑定
    ///     <see cref="UDataGridViewExtend.BindGridStyle"/>
    ///                                  
    /// </summary>
    [ToolboxBitmap(typeof(DataGridView))]
    public class UDataGridViewExtend : UDataGridView
    {
        #region 字段定义

        #region 基本属性

        /// <summary>
        /// Becomes true in ReSetControlReadOnly when every column of the config is read-only; the
        /// ReadOnly checks in the mouse handlers read the grid's ReadOnly property, not this field.
        /// </summary>
        private bool m_ReadOnly;
        /// <summary>
        /// Backing value for AllowFilter; it only changes while DataType is None or DataTable.
        /// </summary>
        private bool m_AllowFilter;
        /// <summary>
        /// Current style config; null until BindGridStyle is set, and most grid-wide members return
        /// early or skip work while it is null.
        /// </summary>
        private DataGridViewStyleConfig m_BindGridStyle;
        /// <summary>
        /// Passed to the export manager only when InitGridStyle runs, so a new value reaches the
        /// export menu at the next config binding.
        /// </summary>
        private ExportExcelConfig m_ExcelExportConfig;
        /// <summary>
        /// Copied from the config in InitGridStyle; stays None until a config is bound and gates
        /// all filter and locate members.
        /// </summary>
        private BindDataTypes m_DataType;
        /// <summary>
        /// Handed to the filter form each time the corner button is clicked.
        /// </summary>
        private FilterTypes m_FilterType;
        /// <summary>
        /// Created in InitControlStyle; receives the config to build header menus and stores column
        /// width and display-index changes.
        /// </summary>
        private ColumnStyleMenuManage m_GridMenuManageObj;
        /// <summary>
        /// Created in InitControlStyle with this grid; adds the export menu when a config is bound.
        /// </summary>
        private ExportExcelManage m_ExportExcelManage;
        #endregion

        /// <summary>
        /// Backing field of CustomFilterButton; methods read it directly only when AllowFilter is
        /// true, and turning AllowFilter on creates it through the property.
        /// </summary>
        private ULabel m_CustomFilterButton;
        /// <summary>
        /// Last value applied by a filter or a locate, shared by both so a repeat of the same text
        /// does nothing; it is null after a reset and empty after a FilterType change, and these
        /// count as different values.
        /// </summary>
        private string m_PreFilterValue;
        /// <summary>
        /// Fixed expression of the last filter, compared together with m_PreFilterValue to skip
        /// repeats.
        /// </summary>
        private string m_PreFixedExpression = string.Empty;
        /// <summary>
        /// RowFilter that the bound table's DefaultView had when the config was bound; resets
        /// restore it and text filters AND it in.
        /// </summary>
        private string m_DefaultExpression;
        /// <summary>
        /// Names of the visible string columns searched by filter and locate, rebuilt by
        /// ReSetFilterCollection.
        /// </summary>
        private List<string> m_FilterCollection;
        /// <summary>
        /// DefaultView row positions that matched the last locate, in ascending order.
        /// </summary>
        private List<int> m_LocateCollection;
        /// <summary>
        /// Index into m_LocateCollection of the row currently shown by a locate.
        /// </summary>
        private int m_CurrLocate;
        /// <summary>
        /// Backing field of FilterForm, created on the first button click.
        /// </summary>
        private UDataFilterForm m_FilterForm;
        private bool alawayHideStyleMenu = false;
        /// <summary>
        /// Container created in InitializeComponent and disposed together with the grid.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// 定义绑定的数据源样式集合
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义绑定的数据源样式集合")]
        public DataGridViewStyleConfig BindGridStyle 
        {
            get { return m_BindGridStyle; }
            set 
            {
                // Sets IsReBindData on the menu manager only when a config was already bound; the
                // first assignment leaves it alone.
                if (m_BindGridStyle != null) m_GridMenuManageObj.IsReBindData = true;

                // Stored before InitGridStyle runs, because that method tests the BindGridStyle
                // property, not its argument, for null.
                m_BindGridStyle = value;
                InitGridStyle(value);
                ReSetControlReadOnly(value);

                // Runs after the columns and data source have been rebuilt.
                CalculateHighlightRows();
            }
        }

        /// <summary>
        /// 定义导出Excel的配置参数对象
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义导出Excel的配置参数对象")]
        public ExportExcelConfig ExcelExportConfig
        {
            get { return m_ExcelExportConfig; }
            set 
            {
                // Replacing an existing config flags the export manager; the export menu itself is
                // only rebuilt in InitGridStyle, so assign this before BindGridStyle or bind a
                // config again afterwards.
                if (m_ExcelExportConfig != null) m_ExportExcelManage.IsReSetConfig = true;

                m_ExcelExportConfig = value;
            }
        }

        /// <summary>
        /// 定义当前绑定的数据源类型
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义当前绑定的数据源类型")]
        public BindDataTypes DataType 
        {
            // Read-only; it changes only when a config is bound.
            get { return m_DataType; }
        }

        /// <summary>
        /// 定义当前控件是否显示内置的过滤功能
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Browsable(true)]
        [Description("定义当前控件是否显示内置的过滤功能")]
        public bool AllowFilter 
        {
            get { return m_AllowFilter; }
            set 
            {
                // Once a config has bound anything other than a DataTable, the assignment is
                // ignored and the old value stays.
                if (DataType != BindDataTypes.None && DataType != BindDataTypes.DataTable) return;

                m_AllowFilter = value;

                // Enabling shows the button only for a bound DataTable and rebuilds the searched
                // column list; disabling hides the button, creating it first if it did not exist
                // yet.
                if (value) 
                {
                    ReSetFilterVisible();
                    ReSetFilterCollection();
                }
                else CustomFilterButton.Visible = false;
            }
        }

        /// <summary>
        /// 定义当前控件是否显示内置的过滤功能
        /// </summary>
        [Localizable(true)]
        [DefaultValue(FilterTypes.Filter)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否显示内置的过滤功能")]
        public FilterTypes FilterType 
        {
            get { return m_FilterType; }
            set 
            {
                // Same data-type gate as AllowFilter.
                if (DataType != BindDataTypes.None && DataType != BindDataTypes.DataTable) return;

                // Assigning the current value returns here, so the remembered last value is kept.
                if (m_FilterType == value) return;

                m_FilterType = value;
                // Cleared so the first filter or locate in the new mode is not skipped as a repeat
                // of text entered in the old one.
                m_PreFilterValue = string.Empty;

                // Switching to Locate puts back the default RowFilter and removes any text filter,
                // because locate scans the rows the view currently shows.
                if (m_FilterType == FilterTypes.Locate && DataSource is DataTable)
                {
                    (DataSource as DataTable).DefaultView.RowFilter = m_DefaultExpression;
                }
            }
        }

       
        /// <summary>
        /// 定义当前控件总是不显示表格样式菜单
        /// </summary>
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("UStyle控件集")]
        [Description("定义当前控件总是不显示表格样式菜单")]
        public bool AlawayHideStyleMenu
        {
            get { return alawayHideStyleMenu; }
            set { alawayHideStyleMenu = value; }
        }
        /// <summary>
        /// Backing field for ShowEditableIcon, read when header cells are painted.
        /// </summary>
        private bool showEditableIcon = false;
        /// <summary>
        /// 定义当前控件是否显示可编辑列的标记
        /// </summary>
        [DefaultValue(false)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义当前控件是否显示可编辑列的标记")]
        public bool ShowEditableIcon 
        {
            get { return showEditableIcon; }
            set { showEditableIcon = value; }
        }
        /// <summary>
        /// Built on first access with the row header width and column header height of that moment.
        /// It sits hidden at the grid's top-left corner inside the grid's own Controls. Later
        /// header size changes are not applied to it.
        /// </summary>
        private ULabel CustomFilterButton 
        {
            get 
            {
                if (m_CustomFilterButton == null)
                {
                    m_CustomFilterButton = new ULabel();
                    m_CustomFilterButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Filter_Normal);
                    m_CustomFilterButton.Location = new Point(2, 2);
                    m_CustomFilterButton.Width = RowHeadersWidth;
                    m_CustomFilterButton.Height = ColumnHeadersHeight;
                    m_CustomFilterButton.Visible = false;

                    // The enter and leave handlers shift it by one pixel; the click handler opens
                    // the filter form.
                    m_CustomFilterButton.MouseEnter += new EventHandler(CustomToolButton_MouseEnter);
                    m_CustomFilterButton.MouseLeave += new EventHandler(CustomToolButton_MouseLeave);
                    m_CustomFilterButton.MouseClick += new MouseEventHandler(CustomToolButton_MouseClick);

                    Controls.Add(m_CustomFilterButton);

                    // Created only once, together with the button.
                    ToolTip tip = new ToolTip();
                    tip.ShowAlways = true;
                    tip.AutomaticDelay = 500;
                    tip.SetToolTip(m_CustomFilterButton, "点击开始过滤数据[位于窗口左上方]");
                }

                return m_CustomFilterButton; 
            }
        }
        
        /// <summary>
        /// Never returns null; the list is created empty on first use.
        /// </summary>
        private List<string> FilterCollection 
        {
            get
            {
                if (m_FilterCollection == null) m_FilterCollection = new List<string>();
                return m_FilterCollection; 
            }
        }

        /// <summary>
        /// Created on first use, centered on its parent and partly transparent. Its operation
        /// callback is OnDataFilterEventHandle, which is how the form's actions reach this grid.
        /// </summary>
        private UDataFilterForm FilterForm 
        {
            get 
            {
                if (m_FilterForm == null)
                {
                    m_FilterForm = new UDataFilterForm();
                    m_FilterForm.Opacity = 0.85;
                    m_FilterForm.StartPosition = FormStartPosition.CenterParent;
                    m_FilterForm.OnDataFilterOperater = OnDataFilterEventHandle;
                }

                return m_FilterForm;
            }
        }

        #region 事件定义

        /// <summary>
        /// 在数据表进行过滤或定位操作后发生
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在数据表进行过滤或定位操作后发生")]
        public event DataFilterEventHandler AfterDataFilter;

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// 表格控件
        /// </summary>
        public UDataGridViewExtend()
        {
            // Defaults: not read-only, filtering off, no data type, text filter mode and no
            // remembered values.
            m_ReadOnly = false;
            m_AllowFilter = false;
            m_DataType = BindDataTypes.None;

            m_FilterType = FilterTypes.Filter;
            m_PreFilterValue = string.Empty;
            m_DefaultExpression = string.Empty;

            m_CurrLocate = 0;

            // InitializeComponent must run before InitControlStyle. Both run before any config can
            // be assigned, so the menu and export managers already exist when the property setters
            // use them.
            InitializeComponent();

            InitControlStyle();
        }
        public UDataGridViewExtend(IContainer container)
        {
            m_ReadOnly = false;
            m_AllowFilter = false;
            m_DataType = BindDataTypes.None;

            m_FilterType = FilterTypes.Filter;
            m_PreFilterValue = string.Empty;
            m_DefaultExpression = string.Empty;

            m_CurrLocate = 0;
            // The grid joins the container before its own components are created.
            container.Add(this);
            InitializeComponent();

            InitControlStyle();
        }
       
        #endregion

        #region override 方法
        /// <summary>
        /// Reports this grid's kind to the base control.
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        public override ControlTypes ControlType
        {
            get {
                return ControlTypes.UDataGridViewExtend;
            }
        }
        /// <summary>
        /// After the base handling, the moved column's display index is saved through the menu
        /// manager; nothing is saved before a config is bound.
        /// </summary>
        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            if (m_BindGridStyle == null) return;

            //保存当前配置的各列基本属性到配置文件中
            m_GridMenuManageObj.SaveColumnDisplayIndex(e.Column.Name, e.Column.DisplayIndex, BindGridStyle.ShowColumnMenu);
        }

        /// <summary>
        /// Same as the display-index handler, for column width.
        /// </summary>
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (m_BindGridStyle == null) return;

            //保存当前配置的各列基本属性到配置文件中
            m_GridMenuManageObj.SaveColumnWidth(e.Column.Name, e.Column.Width, BindGridStyle.ShowColumnMenu);
        }

        #region 重载Mouse事件

        /// <summary>
        /// Moves row focus on any mouse button, then lets a left click anywhere in a data row
        /// toggle that row's selection cell.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);

            //空白行上方时中断
            if (e.RowIndex < 0) return;

            // Any exception in the steps below is caught and ignored, so the click simply ends at
            // that point.
            try
            {
                //如果选中的行不属于当前选中的行，则将焦点定位至此行
                bool oldSelect = Rows[e.RowIndex].Selected;
                // Clicking an unselected row replaces the selection with it and moves the current
                // cell there, to column 0 when the row header was clicked. Clicking an already
                // selected row keeps a multi-row selection.
                if (!oldSelect)
                {
                    ClearSelection();
                    Rows[e.RowIndex].Selected = true;

                    int currIndex = 0;
                    if (e.ColumnIndex != -1) currIndex = e.ColumnIndex;
                    CurrentCell = Rows[e.RowIndex].Cells[currIndex];
                }

                // Row header clicks stop here, after the row has been focused.
                if (e.ColumnIndex == -1) return;

                //左键并且存在选择列
                if (e.Button == MouseButtons.Left && Columns.Contains(ControlConst.SELECT_COLUMN_NAME))
                {
                    //如果整列只读则中断
                    if (ReadOnly == true) return;

                    //如果整行只读中断
                    if (Rows[e.RowIndex].ReadOnly == true) return;

                    // State before this click; a null value converts to false.
                    bool selectStatus = Convert.ToBoolean(Rows[e.RowIndex].Cells[ControlConst.SELECT_COLUMN_NAME].Value);

                    //图片被选中
                    if (e.ColumnIndex == 0)
                    {
                        //单选，取消其余状态
                        if (BindGridStyle.IsSingleMode)
                        {
                            // In column 0 this code does not write the clicked row's value; in
                            // single mode it unchecks every other row.
                            for (int i = 0; i < Rows.Count; i++)
                            {
                                //跳过当前行
                                if (i == e.RowIndex)
                                { }
                                else Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = false;
                            }
                        }
                    }
                    else
                    {
                        //单选
                        if (BindGridStyle.IsSingleMode)
                        {
                            //如果选中项相反，则只选择当前项，清除其它节点的选中状态
                            //如果选中项一致，则取消当前节点的状态
                            if (!selectStatus) SetCheckStatus(NodeCheckTypes.SelectNone);
                        }

                        // Any other column toggles the row. In single mode, checking first clears
                        // all rows: with row 2 checked, a click on row 0 leaves only row 0
                        // checked, while a click on a checked row just unchecks it. In both
                        // branches, a row that was checked before the click then clears the header
                        // select-all mark.
                        Rows[e.RowIndex].Cells[ControlConst.SELECT_COLUMN_NAME].Value = !selectStatus;
                    }

                    //新选中的节点是已选择的状态
                    if (selectStatus) RemoveSelectAllStatus();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// After a left click in a checkbox-column cell whose value is now null or the column's
        /// FalseValue, the header select-all mark is turned off and the header strip repainted.
        /// </summary>
        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseUp(e);

            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
            if (e.Button != MouseButtons.Left) return;

            UDataGridViewCheckBoxColumn column = Columns[e.ColumnIndex] as UDataGridViewCheckBoxColumn;
            if (column == null) return;

            object cellValue = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // The reference test catches FalseValue itself; Equals catches an equal boxed value.
            if (cellValue == null || cellValue == column.FalseValue || cellValue.Equals(column.FalseValue))
            {
                //如果列的选择状态不是false则重绘该列
                if (column.SelectStatus)
                {
                    column.SelectStatus = false;

                    // The repaint area spans the whole grid width at header height.
                    Rectangle rect = new Rectangle(0, 0, Width, ColumnHeadersHeight);
                    Invalidate(rect);
                }
            }
        }

        #endregion

        /// <summary>
        /// InitGridStyle sets m_DataType before DataSource, so this visibility check already sees
        /// the new type.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (AllowFilter) ReSetFilterVisible();
        }

        /// <summary>
        /// Returns true when it drew the header text itself. Checkbox-cell columns get the
        /// select-all header and every other column the editable marker; false means nothing was
        /// drawn here.
        /// </summary>
        protected override bool DrawSpecialColumnTitle(DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == -1) return false;

            DataGridViewColumn myDataColumn = Columns[e.ColumnIndex];

            if (myDataColumn.CellType.Name == "UDataGridViewCheckBoxCell")
            {
                return DrawSelectAllColumnTitle(myDataColumn, e);
            }
            else
            {
                return DrawEditableTagColumnTitle(myDataColumn, e);
            }
        }

        /// <summary>
        /// Commits any edit in progress before header clicks change check values.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            //结束当前的编辑
            this.EndEdit();

            DataGridViewColumn myDataColumn = Columns[e.ColumnIndex];
            //单击其它类型的时候
            if (myDataColumn.CellType.Name != "UDataGridViewCheckBoxCell")
            {
                // Other columns keep the base header click behavior.
                base.OnColumnHeaderMouseClick(e);
                return;
            }

            UDataGridViewCheckBoxColumn mySelectColumn = myDataColumn as UDataGridViewCheckBoxColumn;
            // Select-all is off for plain columns, columns with AllowSelectAll false, a read-only
            // grid, or single mode; the click then goes to the base.
            if (mySelectColumn == null || !mySelectColumn.AllowSelectAll || ReadOnly || BindGridStyle.IsSingleMode)
            {
                base.OnColumnHeaderMouseClick(e);
                return;
            }

            //确保单击的区域为图片部分
            if (e.Location.X > 6 && e.Location.X < 18)
            {
                // Only clicks with X from 7 to 17 relative to the cell reach the checkbox, which
                // DrawSelectAllColumnTitle draws 6 pixels from the cell's left edge. The header
                // mark flips and its TrueValue or FalseValue is written to the rows.
                mySelectColumn.SelectStatus = !mySelectColumn.SelectStatus;
                object cellvalue = null;
                if (mySelectColumn.SelectStatus) cellvalue = mySelectColumn.TrueValue;
                else cellvalue = mySelectColumn.FalseValue;

                foreach (DataGridViewRow dr in Rows)
                {
                    // Read-only rows keep their value, so a checked header does not mean every row
                    // is checked.
                    if (!dr.ReadOnly) dr.Cells[e.ColumnIndex].Value = cellvalue;
                }
            }
            else base.OnColumnHeaderMouseClick(e);
        }

        /// <summary>
        /// Disposes the component container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region public

        /// <summary>
        /// 获取当前控件中选择为True的行
        /// </summary>
        /// <returns></returns>
        public List<DataRowView> GetSelectedRows()
        {
            // Returns null, not an empty list, when no config or no selection column exists, so
            // callers must tell the two cases apart.
            if (BindGridStyle == null) return null;
            if (BindGridStyle.SelectedColumn == null) return null;

            List<DataRowView> ls = new List<DataRowView>();
            for (int i = 0; i < RowCount; i++)
            {
                // Only a cell holding the boolean true counts; a value such as the integer 1 is
                // not treated as checked.
                if (Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value == null) continue;
                if (!Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true)) continue;

                // Rows not bound to a DataRowView, such as rows of a list source, are skipped.
                DataRowView drv = Rows[i].DataBoundItem as DataRowView;
                if (drv == null) continue;
                ls.Add(drv);
            }

            return ls;
        }

        /// <summary>
        /// 获取当前控件中选择为True的行
        /// </summary>
        /// <returns></returns>
        public List<T> GetSelectedRows<T>() where T : class
        {
            // Same rules as the non-generic overload. Rows whose bound item is not a T are
            // skipped, so T must match the source's item type, which is DataRowView for a
            // DataTable.
            if (BindGridStyle == null) return null;
            if (BindGridStyle.SelectedColumn == null) return null;

            List<T> ls = new List<T>();
            for (int i = 0; i < RowCount; i++)
            {
                if (Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value == null) continue;
                if (!Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true)) continue;

                T drv = Rows[i].DataBoundItem as T;
                if (drv == null) continue;
                ls.Add(drv);
            }

            return ls;
        }

        /// <summary>
        /// 设置当前数据行选择状态
        /// </summary>
        /// <param name="myType"></param>
        public void SetCheckStatus(NodeCheckTypes myType)
        {
            // Writes every row, read-only ones included, unlike header select-all. SelectReverse
            // treats a null cell as false, so it becomes true.
            if (BindGridStyle == null) return;
            if (BindGridStyle.SelectedColumn == null) return;

            for (int i = 0; i < RowCount; i++)
            {
                switch (myType)
                {
                    case  NodeCheckTypes.SelectAll:
                        Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = true;
                        break;
                    case NodeCheckTypes.SelectNone:
                        Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = false;
                        break;
                    case NodeCheckTypes.SelectReverse:
                          bool cellValue= Convert.ToBoolean(Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value);
                        Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = !cellValue;
                        break;
                }
            }
        }

        /// <summary>
        /// 设置当前数据行选择状态
        /// </summary>
        public void SetCheckStatus(string columnName, params object[] paramValue)
        {  
            // Checks exactly the rows whose value in columnName equals one of the given values and
            // unchecks all others. object.Equals also compares type, so a boxed long 5 does not
            // match an int 5 cell. An unknown column changes nothing, and passing no values
            // unchecks every row.
            if (BindGridStyle == null) return;
            if (BindGridStyle.SelectedColumn == null) return;

            if (!Columns.Contains(columnName)) return;

            for (int i = 0; i < RowCount; i++)
            {
                Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = false;
                foreach(object param in paramValue)
                {
                    if (object.Equals(Rows[i].Cells[columnName].Value, param))
                    {
                        Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 开始对数据表或数据视图过滤或定位
        /// </summary>
        /// <param name="filterValue">过滤的值</param>
        /// <param name="fixedExpression">不变的表达式,如 Price>10 and Price<20 </param>
        public void DataFilter(string filterValue, string fixedExpression="")
        {
            // Throws unless a DataTable is bound; rebuilds the searched columns, then takes the
            // form's filter path. For value "ab", fixed "Price>10", no default filter and string
            // columns Name and Code, RowFilter becomes "Price>10 and (Name Like '%ab%' or Code
            // Like '%ab%')". Repeating the same pair does nothing.
            if (DataType != BindDataTypes.DataTable) 
                throw new UStyleException(ExceptionType.UnknowDataType,ResourcesEx.H_059);

            ReSetFilterCollection();
            ProcessFilter(filterValue, fixedExpression);
        }

        /// <summary>
        /// 通过DataView的Expression到达过滤目的
        /// </summary>
        /// <param name="fixedExpression">不变的表达式</param>
        public void DataFilterByExpression(string fixedExpression)
        {
            // Replaces the RowFilter with the given expression alone. The default expression is
            // not added and the remembered values are untouched. An invalid expression makes the
            // DataView throw.
            if (DataType != BindDataTypes.DataTable) 
                throw new UStyleException(ExceptionType.UnknowDataType,ResourcesEx.H_059);

            DataTable dataSource = DataSource as DataTable;
            dataSource.DefaultView.RowFilter = fixedExpression;

            // The button shows the filtering image, and the event carries an empty value.
            if (AllowFilter) m_CustomFilterButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Filter_Process);
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.Filter, string.Empty);
        }

        /// <summary>
        /// 重设当前表格的查询过滤
        /// </summary>
        public void ClearFilter()
        {
            // Forgets the remembered value so the next filter with any text runs, then restores
            // the default RowFilter and raises ReSetFilter.
            m_PreFilterValue = null;
            ProcessReSetFilter();
        }
        #endregion

        #region Private Method
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Hooks error reporting and its clearing, and allows column reordering until a config with
        /// a selection column turns it off. It also creates both managers that the property setters
        /// use.
        /// </summary>
        private void InitControlStyle()
        {
            this.DataError += new DataGridViewDataErrorEventHandler(UDataGridViewExtend_DataError);
            this.CellEndEdit += new DataGridViewCellEventHandler(UDataGridViewExtend_CellEndEdit);
            AllowUserToOrderColumns = true;

            //加载模块实体对象
            m_ExportExcelManage = new ExportExcelManage(this);
            m_GridMenuManageObj = new ColumnStyleMenuManage(this);

            m_LocateCollection = new List<int>();
        }

        /// <summary>
        /// 初始化绑定数据表及网格题目
        /// </summary>
        /// <param name="myCollect">当前网格题目样式</param>
        private void InitGridStyle(DataGridViewStyleConfig myCollect)
        {
            // Called only from the BindGridStyle setter after the field is stored, so this tests
            // the new value.
            if (BindGridStyle == null) return;

            // Only the config's columns are shown, and existing ones are removed first.
            AutoGenerateColumns = false;
            Columns.Clear();

            //同步数据源类型以确保代码中更改数据源后外面取到的数据源类型正确
            m_DataType = myCollect.DataType;
            // The data type is set before the data source so OnDataSourceChanged sees it. For a
            // DataTable, the view's RowFilter at this moment becomes the default expression.
            DataSource = myCollect.BindSource;
            //当前控件为数据集类型，则保存数据源默认筛选条件
            if (m_DataType == BindDataTypes.DataTable) m_DefaultExpression = (DataSource as DataTable).DefaultView.RowFilter;

            //获取需要显示的列样式
            List<DataGridViewColumn> dataSources = myCollect.GetLocalColumnStyles(this, myCollect.ShowColumnMenu);
            // Columns are added in the order the config returns them. Next, the menus are loaded,
            // the filter columns are rebuilt if filtering is on, and column reordering is turned
            // off when a selection column exists.
            for (int i = 0; i < dataSources.Count; i++)
            {
                Columns.Add(dataSources[i]);
            }

            //加载表头右键菜单
            m_GridMenuManageObj.LoadGridViewColumnStyle(m_BindGridStyle, myCollect.ShowColumnMenu);

            //加载表头导出Excel的菜单
            if(m_ExportExcelManage!=null) m_ExportExcelManage.LoadExcelMenuColumn(m_ExcelExportConfig);

            //加载表头过滤的集合
            if (AllowFilter) ReSetFilterCollection();

            //如果存在选择列则禁止表头移动
            if (BindGridStyle.SelectedColumn != null) AllowUserToOrderColumns = false;

            //最后一列自动充满（Mono 的 GetLastColumn 总是返回 null，按显示顺序取最后一个可见列）
            if (myCollect.EndColumnAutoSize) 
                Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Last().AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Before this, when EndColumnAutoSize is set, the visible column with the highest
            // display index fills the remaining width; with no visible column, LINQ Last throws.
            // Headers are then centered and the row header width is recalculated.
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ReSetRowHeaderWidth();
        }

        /// <summary>
        /// 重设空间整体只读属性
        /// </summary>
        /// <param name="myCollect"></param>
        private void ReSetControlReadOnly( DataGridViewStyleConfig myCollect)
        {
            //如果网格列样式集合为空则退出
            if (myCollect == null || myCollect.Items == null) return;

            //判断是否全部只读
            m_ReadOnly = true;
            // Any writable column clears the flag, and an empty Items list leaves it true. For
            // example, three columns with one editable give false.
            foreach (DataGridViewColumn column in myCollect.Items)
            {
                if (!column.ReadOnly)
                {
                    m_ReadOnly = false;
                    break;
                }
            }

            // Deleting rows is always disabled. A fully read-only config also switches to
            // whole-row selection and hides the new-row line; otherwise those two settings keep
            // their current values.
            AllowUserToDeleteRows = false;
            if (m_ReadOnly)
            {
                SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                AllowUserToAddRows = false;
            }
        }

        /// <summary>
        /// 移除表头的selectAll状态
        /// </summary>
        private void RemoveSelectAllStatus()
        {
            // Only column 0 is checked for a select-all mark. The repaint area starts right after
            // the row headers and spans that column's width.
            UDataGridViewCheckBoxColumn column = Columns[0] as UDataGridViewCheckBoxColumn;
            if (column == null) return;
            if (column.SelectStatus)
            {
                column.SelectStatus = false;
                //绘图表头的SelectAll为Invalidate
                Rectangle rect = new Rectangle(RowHeadersWidth, 0, column.Width, ColumnHeadersHeight);
                Invalidate(rect);
            }
        }

        #endregion

        #region 绑定数据表
        /// <summary>
        /// Turns data errors into row error text instead of the grid's default error dialog, which
        /// appears only when no handler is attached.
        /// </summary>
        private void UDataGridViewExtend_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //当手动构造控件时候，引发的事件此值为空
            if (e.Exception == null)
            {
                // With no exception object, a message box built from a binding-error exception is
                // shown instead.
                UMessageBox.Exception(new UStyleException(ResourcesEx.H_006,ExceptionType.BindDataOrBindDataTypeError));
                return;
            }

            //当单元格用于计算列时未进行事件阻断引起的错误
            if (e.ColumnIndex == -1) return;

            //验证抛出的错误
            string message = Columns[e.ColumnIndex].HeaderText + "列中的值不正确；" + e.Exception.Message;
            //如果是类型转换错误则追加以下信息
            if (e.Exception.Message == ResourcesEx.H_003)
            {
                // When the exception message equals the H_003 resource text, the H_004 text is
                // appended.
                message += ResourcesEx.H_004;
            }

            // The text stays on the row until CellEndEdit clears it.
            Rows[e.RowIndex].ErrorText = message;
        }

        /// <summary>
        /// Clears the row's error text whenever editing of any of its cells ends.
        /// </summary>
        private void UDataGridViewExtend_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Rows[e.RowIndex].ErrorText = string.Empty;
        }
        #endregion
        
        #region 绑定过滤按钮

        /// <summary>
        /// Shifts the button up and left by one pixel on hover; MouseLeave undoes it, so the two
        /// handlers must stay paired.
        /// </summary>
        private void CustomToolButton_MouseEnter(object sender, EventArgs e)
        {
            m_CustomFilterButton.Left--;
            m_CustomFilterButton.Top--;
        }

        private void CustomToolButton_MouseLeave(object sender, EventArgs e)
        {
            m_CustomFilterButton.Left++;
            m_CustomFilterButton.Top++;
        }

        /// <summary>
        /// Hands the current mode and last value to the form and shows it modally; the form's
        /// actions come back through OnDataFilterEventHandle while it is open.
        /// </summary>
        private void CustomToolButton_MouseClick(object sender, MouseEventArgs e)
        {
            FilterForm.FilterType = FilterType;
            FilterForm.Expression = m_PreFilterValue;
            FilterForm.ShowDialog();
        }

        /// <summary>
        /// Routes the form's Filter, ReSetFilter, Locate, ReSetLocate, Preview and Next actions to
        /// their handlers; any other value does nothing. Throws when the bound data is not a
        /// DataTable.
        /// </summary>
        private void OnDataFilterEventHandle(FilterOperateTypes operateType, string filterValue)
        {
            if (DataType != BindDataTypes.DataTable)
                throw new UStyleException(ExceptionType.UnknowDataType,ResourcesEx.H_059);

            switch (operateType)
            {
                case FilterOperateTypes.Filter:
                    //数据过滤操作
                    ProcessFilter(filterValue);
                    break;
                case FilterOperateTypes.ReSetFilter:
                    //重设过滤操作
                    ProcessReSetFilter();
                    break;
                case FilterOperateTypes.Locate:
                    //数据定位操作
                    ProcessDataLocate(filterValue);
                    break;
                case FilterOperateTypes.ReSetLocate:
                    //重设定位操作
                    ProcessReSetLocate();
                    break;
                case FilterOperateTypes.Preview:
                    //数据查找结果的前一筆记录
                    ProcessLocatePreview();
                    break;
                case FilterOperateTypes.Next:
                    //数据查找结果的后一筆记录
                    ProcessLocateNext();
                    break;
            }
        }

        private void ProcessFilter(string filterValue,string fixedExpression = "")
        {
            // Nothing happens when there are no string columns and no fixed expression, or when
            // the value and the fixed expression both equal the previous ones. Null and empty are
            // different values here.
            if ((FilterCollection == null || FilterCollection.Count == 0) && string.IsNullOrEmpty(fixedExpression)) return;

            //当输入值与之前不相同时，开始执行查询过滤
            if (m_PreFilterValue == filterValue && m_PreFixedExpression == fixedExpression) return;

            //查询过滤时限制特殊字符输入
            if (!string.IsNullOrEmpty(filterValue))
            {
                // Input containing an opening bracket followed by a space, or a space followed by
                // a closing bracket, is refused with a message and leaves the remembered values
                // unchanged.
                if (Regex.IsMatch(filterValue, "\\[ | \\]"))
                {
                    UMessageBox.Enter(ResourcesEx.H_071);
                    return;
                }
            }

            // Stored before the expression is built.
            m_PreFilterValue = filterValue; 
            m_PreFixedExpression = fixedExpression;
            DataTable dataSource =  DataSource as DataTable;
            string exp = string.Empty;
            // Single quotes are doubled to fit DataView expression literal syntax, so O'Brien
            // becomes O''Brien inside Like '%...%'. Brackets and the wildcards * and % are
            // enclosed in brackets, so A[1] becomes A[[]1[]] and matches itself.
            string likeValue = filterValue == null ? null : Regex.Replace(filterValue.Replace("'", "''"), "[\\[\\]*%]", "[$0]");

            foreach (string fil in FilterCollection)
            {
                // Builds one Like term per searched column, joined by "or"; a null value gives
                // Like '%%'. Column names go in unquoted, so they must be DataTable column names
                // usable in an expression.
                exp = exp + fil + " Like '%" + likeValue + "%'" + " or ";
            }

            //执行过滤操作
            int lastindex = exp.LastIndexOf(" or ");
            // The trailing " or " is cut off and the group wrapped in parentheses so it stays one
            // term when joined with "and". With no searched columns, exp stays empty and only the
            // fixed and default parts apply.
            if (lastindex >= 0) exp = "(" + exp.Remove(lastindex, exp.Length - lastindex) + ")";

            // Order is fixed expression, then default, then the text group. With default "Active =
            // 1", no fixed part and value "ab" on column Name, the result is "Active = 1 and (Name
            // Like '%ab%')".
            if (string.IsNullOrEmpty(m_DefaultExpression))
                dataSource.DefaultView.RowFilter = JoinAnd(fixedExpression, exp);
            else  dataSource.DefaultView.RowFilter = JoinAnd(JoinAnd(fixedExpression, m_DefaultExpression), exp);

            // Shows the filtering image and reports the raw entered value.
            if (AllowFilter) m_CustomFilterButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Filter_Process);
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.Filter, filterValue);
        }

        /// <summary>
        /// Joins with "and", dropping an empty side: ("", "x") gives "x", ("a", "b") gives "a and
        /// b", and two empty sides return the right one.
        /// </summary>
        private static string JoinAnd(string left, string right)
        {
            if (string.IsNullOrEmpty(left)) return right;
            if (string.IsNullOrEmpty(right)) return left;
            return left + " and " + right;
        }

        /// <summary>
        /// Restores the RowFilter captured at binding, writing it only when it differs. Clears the
        /// remembered value and puts back the normal button image; the remembered fixed expression
        /// is kept.
        /// </summary>
        private void ProcessReSetFilter()
        {
            if (DataSource == null) return;

            DataTable dataSource = DataSource as DataTable;
            if (dataSource.DefaultView.RowFilter != m_DefaultExpression) dataSource.DefaultView.RowFilter = m_DefaultExpression;

            m_PreFilterValue = null;

            if (AllowFilter) m_CustomFilterButton.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Filter_Normal);
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.ReSetFilter, "");
        }

        /// <summary>
        /// Skips a repeat of the last value. Each DefaultView row is tested once with a
        /// case-sensitive substring test over the searched columns, stopping at the first matching
        /// column; DBNull reads as an empty string. Matches in view rows 1 and 3 give [1, 3], and
        /// row 1 is shown first. The event fires even with no match.
        /// </summary>
        private void ProcessDataLocate(string filterValue)
        {
            //当输入值与之前不相同时，开始执行定位操作
            if (m_PreFilterValue == filterValue) return;

            //存储查询输入的值
            m_PreFilterValue = filterValue;

            //找到数据源
            DataTable dataSource = DataSource as DataTable;
            m_LocateCollection.Clear();

            //当前位置重置
            m_CurrLocate = 0;

            //查询匹配的值
            for (int i = 0; i < dataSource.DefaultView.Count; i++)
            {
                foreach (string fil in FilterCollection)
                {
                    string value = dataSource.DefaultView[i][fil].ToString();
                    if (value.Contains(filterValue))
                    {
                        m_LocateCollection.Add(i);
                        //只要有匹配则退出对其它列的查询
                        break;
                    }
                }
            }

            // LocationRecord uses these view positions directly as grid row indexes.
            if (m_LocateCollection.Count != 0) LocationRecord();
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.Locate, filterValue);
        }

        /// <summary>
        /// Only forgets the last value; the match list and current position stay, so Preview and
        /// Next still move through the old matches.
        /// </summary>
        private void ProcessReSetLocate()
        {
            m_PreFilterValue = null;
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.ReSetLocate, "");
        }

        /// <summary>
        /// Moves one match back and stops at the first; the event carries the new zero-based
        /// position as text.
        /// </summary>
        private void ProcessLocatePreview()
        {
            //当无匹配时退出
            if (m_LocateCollection.Count == 0) return;
            //已到第一条记录
            if (m_CurrLocate == 0) return;
            m_CurrLocate--;

            LocationRecord();
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.Preview, m_CurrLocate.ToString());
        }

        /// <summary>
        /// Moves one match forward and stops at the last.
        /// </summary>
        private void ProcessLocateNext()
        {
            //当无匹配时退出
            if (m_LocateCollection.Count == 0) return;
            //已到最后一条记录
            if (m_CurrLocate == m_LocateCollection.Count - 1) return;
            m_CurrLocate++;
      
            LocationRecord();
            if (AfterDataFilter != null) AfterDataFilter(FilterOperateTypes.Next, m_CurrLocate.ToString());
        }

        /// <summary>
        /// Selects only the matched row and scrolls it to the top of the visible area; the current
        /// cell does not move.
        /// </summary>
        private void LocationRecord()
        {
            int currRow = m_LocateCollection[m_CurrLocate];
            ClearSelection();
            Rows[currRow].Selected = true;
            FirstDisplayedScrollingRowIndex = currRow;
        }

        #endregion

        /// <summary>
        /// The button is shown only when a source is bound and the data type is DataTable.
        /// </summary>
        private void ReSetFilterVisible()
        {
            if (DataSource == null) CustomFilterButton.Visible = false;
            else
            {
                if (DataType == BindDataTypes.DataTable) CustomFilterButton.Visible = true;
                else CustomFilterButton.Visible = false;
            }
        }

        /// <summary>
        /// Reads the config's columns, not the grid's, and keeps the visible ones typed as string.
        /// Their Name is later used as a DataTable column name in expressions and row lookups.
        /// Nothing changes while no config is bound.
        /// </summary>
        private void ReSetFilterCollection()
        {
            if (m_BindGridStyle == null) return;

            FilterCollection.Clear();
            foreach (DataGridViewColumn column in BindGridStyle.Items)
            {
                if (column.Visible && column.ValueType == typeof(System.String)) FilterCollection.Add(column.Name);
            }
        }

        #region Calculate for Title

        /// <summary>
        /// Draws only for checkbox columns that allow select-all outside single mode. Text is
        /// centered in the cell and moved 8 pixels right to clear the checkbox. The checkbox is
        /// drawn 6 pixels from the cell's left edge and centered vertically using the skin's
        /// checkbox height.
        /// </summary>
        private bool DrawSelectAllColumnTitle(DataGridViewColumn myDataColumn, DataGridViewCellPaintingEventArgs e)
        {
            UDataGridViewCheckBoxColumn mySelectColumn = myDataColumn as UDataGridViewCheckBoxColumn;
            if (mySelectColumn == null || !mySelectColumn.AllowSelectAll || BindGridStyle.IsSingleMode) return false;

            StringFormat strFormat = new System.Drawing.StringFormat();
            strFormat.HotkeyPrefix = HotkeyPrefix.Show;

            //计算标题的样式
            SizeF textsize = e.Graphics.MeasureString(mySelectColumn.HeaderText, this.Font, new SizeF(e.CellBounds.Width, e.CellBounds.Height), strFormat);
            Size size = Size.Ceiling(textsize);
            Rectangle rect = e.CellBounds;
            rect = SkinDrawManage.HAlignWithin(size, rect, ContentAlignment.MiddleCenter);
            rect = SkinDrawManage.VAlignWithin(size, rect, ContentAlignment.MiddleCenter);

            //因为左侧绘制了checkBox所以文字右移一些
            rect.X += 8;
            e.Graphics.DrawString(mySelectColumn.HeaderText, Font, SkinStyleManage.CurrentSkin.GridTitleForeColor, rect, strFormat);

            //绘制checkBox
            Rectangle itemRect = new Rectangle();
            itemRect.X = e.CellBounds.X + 6;
            itemRect.Y = (e.CellBounds.Height - SkinStyleManage.CurrentSkin.CurrentCheckBox.Height) / 2;
            itemRect.Width = SkinStyleManage.CurrentSkin.CurrentCheckBox.Width;
            itemRect.Height = SkinStyleManage.CurrentSkin.CurrentCheckBox.Height;
            // One of two indices into the skin's checkbox image, chosen by SelectStatus.
            int imageIndex = mySelectColumn.SelectStatus ? 5 : 1;

            SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentCheckBox, itemRect, imageIndex);

            return true;
        }

        /// <summary>
        /// Marks writable columns when ShowEditableIcon is on. Text placement matches the
        /// select-all header, and a 15-pixel icon sits where the checkbox would be.
        /// </summary>
        private bool DrawEditableTagColumnTitle( DataGridViewColumn myDataColumn, DataGridViewCellPaintingEventArgs e)
        {
            if (!ShowEditableIcon || myDataColumn.ReadOnly) return false;

            StringFormat strFormat = new System.Drawing.StringFormat();
            strFormat.HotkeyPrefix = HotkeyPrefix.Show;

            //计算标题的样式
            SizeF textsize = e.Graphics.MeasureString(myDataColumn.HeaderText, this.Font, new SizeF(e.CellBounds.Width, e.CellBounds.Height), strFormat);
            Size size = Size.Ceiling(textsize);
            Rectangle rect = e.CellBounds;
            rect = SkinDrawManage.HAlignWithin(size, rect, ContentAlignment.MiddleCenter);
            rect = SkinDrawManage.VAlignWithin(size, rect, ContentAlignment.MiddleCenter);

            //因为左侧绘制了Edit标签所以文字右移一些
            rect.X += 8;
            e.Graphics.DrawString(myDataColumn.HeaderText, Font, SkinStyleManage.CurrentSkin.GridTitleForeColor, rect, strFormat);

            //绘制Edit标签
            Rectangle itemRect = new Rectangle();
            itemRect.X = e.CellBounds.X + 6;
            itemRect.Y = (e.CellBounds.Height - 15) / 2;
            itemRect.Width = 15;
            itemRect.Height = 15;
            Image image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Column_Editable);
            e.Graphics.DrawImage(image, itemRect);

            return true;
        }

        #endregion
    }

}
