/*
 * Collects the column definitions for a grid before the grid itself is built, then hands them over
 * together with any locally saved column styles. Most Add overloads check the name, caption and
 * width and create a column of the requested kind. They copy the current ReadOnly and EnableSort
 * values into that column, give it a DisplayIndex equal to the number of columns already held, and
 * append it to Items. Because these settings are copied when a column is created, ReadOnly,
 * EnableSort and FixedMinWidth must be set before the Add calls they should affect. Each
 * constructor creates a ColumnStyleDeal whose Owner is this config, and GetLocalColumnStyles asks
 * it for saved styles under GridStyleName, deriving that name from the host form and grid when
 * none was given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

using BRIRITOR.Common;
using BRIRITOR.Common.Security;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Properties;

using System.Collections;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 对于列集合,所有列都是相同的样式,在生成时根据自己的类型不同,实现不同的样式
    /// </summary>
    public sealed class DataGridViewStyleConfig
    {
        #region 字段

        /// <summary>
        /// Default read-only flag for the Add overloads that take no readOnly argument. Both
        /// constructors start it at true, so columns are read-only unless the caller says
        /// otherwise.
        /// </summary>
        private bool m_ReadOnly;

        /// <summary>
        /// 是否排序
        /// </summary>
        private bool m_EnableSort;

        /// <summary>
        /// Starts as true in both constructors and is only stored and exposed by this class.
        /// </summary>
        private bool m_EndColumnAutoSize;

        /// <summary>
        /// 绑定源
        /// </summary>
        private object m_BindSource;

        /// <summary>
        /// 绑定数据类型
        /// </summary>
        private BRIRITOR.UStyle.Model.BindDataTypes m_DataType;

        /// <summary>
        /// 用于自定义表格中的列
        /// </summary>
        private List<DataGridViewColumn> m_Items;

        /// <summary>
        /// Loads locally saved column styles for GridStyleName. Its Owner points back to this
        /// config, and StyleDataHelper reads through it.
        /// </summary>
        private ColumnStyleDeal m_ColumnStyleManage;

        #endregion

        /// <summary>
        /// Created on the first AddSelectedColumn call and kept afterwards, so later calls reuse
        /// the same column instance instead of building a new one.
        /// </summary>
        private UDataGridViewCheckBoxColumn m_SelectedColumn;

        #region 构造函数

        /// <summary>
        /// 初始化<see cref="DataGridViewStyleConfig"/>实例。
        /// </summary>
        public DataGridViewStyleConfig()
        {
            // The parameterless form builds ColumnStyleDeal without a helper object and leaves
            // GridStyleName null, so GetLocalColumnStyles may derive a name later.
            this.m_ReadOnly = true;
            m_EndColumnAutoSize = true;
            m_DataType = BindDataTypes.None;
            m_ColumnStyleManage = new ColumnStyleDeal();
            this.m_ColumnStyleManage.Owner = this;
        }

        /// <summary>
        /// 初始化<see cref="DataGridViewStyleConfig"/>实例。
        /// <remarks>
        /// 创建本地样式配置的时候必须指定当前的Sender和唯一名称
        /// </remarks>
        /// </summary>
        /// <param name="sender">表格扩展类对象</param>
        /// <param name="gridStyleName">显示于表格左上角，用于标识配置方案的唯一性</param>
        public DataGridViewStyleConfig(IDataGridViewHelper sender, string gridStyleName)
        {
            this.m_ReadOnly = true;
            this.m_EndColumnAutoSize = true;
            m_DataType = BindDataTypes.None;

            // Checked before ColumnStyleDeal is created, so the helper never receives a null
            // sender.
            if (sender == null) throw new UStyleException(ExceptionType.Logic, CommonConst.SENDER_IS_NULL);

            m_ColumnStyleManage = new ColumnStyleDeal(sender);
            this.m_ColumnStyleManage.Owner = this;
            // May be null or empty here; in that case GetLocalColumnStyles can derive a name from
            // the host form when the column menu is shown.
            GridStyleName = gridStyleName;
        }

        #endregion

        /// <summary>
        /// 获取或设置一个值确定当前的表格的单元格是否只读。
        /// </summary>
        /// <value>
        /// <c>true</c> 如果只读; 否则, <c>false</c>.
        /// </value>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                // Only columns added after this assignment see the new value; columns already in
                // Items keep the ReadOnly value they were given when created.
                m_ReadOnly = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值确定当前的表格是否可以排序。
        /// </summary>
        /// <value>
        /// <c>true</c> 如果可以排序; 否则, <c>false</c>.
        /// </value>
        public bool EnableSort
        {
            get
            {
                return m_EnableSort;
            }
            set
            {
                // Read by each Add method to choose Automatic or NotSortable sorting for the new
                // column. AddHide leaves SortMode unset, and the selection column is always
                // NotSortable.
                m_EnableSort = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值表示表格的列是否需要在最后一列自动伸展充满剩余空间
        /// </summary>
        /// <value>
        ///   <c>true</c> if [end column auto size]; otherwise, <c>false</c>.
        /// </value>
        public bool EndColumnAutoSize
        {
            get
            {
                return m_EndColumnAutoSize;
            }
            set
            {
                // Stored only; nothing in this class reads the value back.
                m_EndColumnAutoSize = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值 是否显示列显示菜单
        /// </summary>
        /// <value><c>true</c> if [show column menu]; otherwise, <c>false</c>.</value>
        public bool ShowColumnMenu { get; set; }

        /// <summary>
        /// 绑定源
        /// 可以是DataTable、IBindingList或其他列表
        /// </summary>
        public object BindSource
        {
            get
            {
                return m_BindSource;
            }
            set
            {
                // The checks run in order, so a DataTable is classified first. Any other
                // IBindingList, such as a BindingList<T>, becomes BindingListT. Everything else
                // becomes ListT, including a plain List<T> and null. DataType therefore stays None
                // only until BindSource is first assigned.
                m_BindSource = value;
                if (m_BindSource is DataTable) m_DataType = BindDataTypes.DataTable;
                else if (m_BindSource is IBindingList) m_DataType = BindDataTypes.BindingListT;
                else m_DataType = BindDataTypes.ListT;
            }
        }

        /// <summary>
        /// 获取或设置一个值表示是否以单列模式显示数据(类似NameValueCollection)
        /// </summary>
        /// <value><c>true</c> if [is single mode]; otherwise, <c>false</c>.</value>
        public bool IsSingleMode { get; set; }

        /// <summary>
        /// 当有列增加的时候是否维持最小宽度 
        /// </summary>
        /// <value><c>true</c> if [fixed min width]; otherwise, <c>false</c>.</value>
        public bool FixedMinWidth { get; set; }

        /// <summary>
        /// 获取自定义列的类型
        /// </summary>
        /// <value>The type of the data.</value>
        internal BRIRITOR.UStyle.Model.BindDataTypes DataType
        {
            get
            {
                return m_DataType;
            }
        }

        /// <summary>
        /// 列集合
        /// </summary>
        /// <value>The items.</value>
        public List<DataGridViewColumn> Items
        {
            get
            {
                // Created on first access, so callers reading Items never get null. Reading the
                // GetLocalColumnStyles result is different, because that method returns the field
                // directly.
                if (m_Items == null)
                {
                    m_Items = new List<DataGridViewColumn>();
                }
                return m_Items;
            }
        }

        /// <summary>
        /// 表格扩展类
        /// </summary>
        /// <value>The style data helper.</value>
        internal IDataGridViewHelper StyleDataHelper
        {
            get
            {
                // Forwards to the ColumnStyleDeal built in the constructor; which helper it
                // returns depends on the constructor that was used.
                return m_ColumnStyleManage.StyleDataHelper;
            }
        }

        /// <summary>
        /// 获取或设置自定义样式配置中显示于表格左上角，用于标识配置方案的唯一性
        /// </summary>
        /// <value>The name of the grid style.</value>
        internal string GridStyleName { get; private set; }

        /// <summary>
        /// 本地自定义样式配置值
        /// </summary>
        /// <value>The local styles.</value>
        internal ColumnStyleCollection LocalStyles { get; set; }

        /// <summary>
        /// Stays null until AddSelectedColumn has been called at least once.
        /// </summary>
        internal UDataGridViewCheckBoxColumn SelectedColumn
        {
            get
            {
                return m_SelectedColumn;
            }
        }

        /// <summary>
        /// 增加选择列
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="width">The width.</param>
        /// <param name="selectAll">if set to <c>true</c> [select all].</param>
        public void AddSelectedColumn(string caption = "选择", int width = 60, bool selectAll = true)
        {
            // The first call builds the column and inserts it at position 0. Later calls change
            // nothing about the column: a different caption, width or selectAll value is ignored.
            // The column is re-inserted only when Items is empty, for example after ClearItems.
            if (m_SelectedColumn == null)
            {
                m_SelectedColumn = new UDataGridViewCheckBoxColumn();
                m_SelectedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                m_SelectedColumn.Name = ControlConst.SELECT_COLUMN_NAME;//一样的名称使其记住当前的checkstate
                // Calling this before the other Add methods keeps display order consistent. For
                // example, after AddSelectedColumn the count is 1, so the next Add gives its
                // column DisplayIndex 1.
                m_SelectedColumn.DisplayIndex = 0;
                m_SelectedColumn.Frozen = false;
                m_SelectedColumn.HeaderText = caption;
                // The width is fixed at the given value, 60 by default, and the user cannot drag
                // it.
                m_SelectedColumn.Resizable = DataGridViewTriState.False;
                m_SelectedColumn.Width = width;
                // Editable regardless of the config's ReadOnly setting, so rows can be ticked even
                // in an otherwise read-only grid.
                m_SelectedColumn.ReadOnly = false;
                m_SelectedColumn.TrueValue = true;
                m_SelectedColumn.FalseValue = false;
                // Bound check states are plain true and false.
                m_SelectedColumn.AllowSelectAll = selectAll;

                // Inserted rather than appended, so the selection column sits ahead of any columns
                // already in the list.
                Items.Insert(0, m_SelectedColumn);
            }
            else
            {
                // Reached only when the column already exists. It is put back only into an empty
                // list; if other columns were added after ClearItems, this call leaves the list
                // unchanged.
                if (Items != null && Items.Count == 0)
                    Items.Insert(0, m_SelectedColumn);
            }
        }

        /// <summary>
        /// 添加自定义配置的列
        /// </summary>
        /// <param name="myColumn">My column.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(DataGridViewColumn myColumn)
        {

            // Unlike the other Add methods, the column is appended as given. Its DisplayIndex,
            // SortMode and ReadOnly are not touched, and the config's flags are not applied.
            if (myColumn == null) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_IS_NULL);
            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加自定义配置的列 宽度为100 类型为文本
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(string columnName, string caption)
        {
            // Chains down to the full overload: width 100, TextBox type, the current ReadOnly
            // value, and null cells shown as an empty string.
            Add(columnName, caption, 100);
        }

        /// <summary>
        /// 添加自定义配置的列 类型为文本，只读设置附ReadOnly
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">列表头宽度.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(string columnName, string caption, int width)
        {
            Add(columnName, caption, width, ColumnTypes.TextBox);
        }

        /// <summary>
        /// 添加自定义配置的列  类型为文本
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">列表头宽度.</param>
        /// <param name="readOnly">true表示只读.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(string columnName, string caption, int width, bool readOnly)
        {
            // Skips the column-type switch and goes straight to the full overload with a text box
            // column whose null cells show an empty string.
            Add(columnName, caption, width, readOnly, ColumnTypes.TextBox, string.Empty);
        }

        /// <summary>
        /// 添加自定义配置的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">列表头宽度.</param>
        /// <param name="columnType">表格中的列样式.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(string columnName, string caption, int width, ColumnTypes columnType)
        {
            // TextBox and NumericTextBox go to the full overload, and the only difference is the
            // null display value. CheckBox, Image and DateTime go to their dedicated methods with
            // default settings. Any other type, including ComboBox, throws NotSupported, because a
            // combo column needs a list source that only AddComboBox accepts.
            switch (columnType)
            {
                case ColumnTypes.TextBox:
                    Add(columnName, caption, width, ReadOnly, columnType, string.Empty);
                    break;
                case ColumnTypes.NumericTextBox:
                    // GetGridColumn has no NumericTextBox case, so this produces a plain text box
                    // column whose empty cells display 0.
                    Add(columnName, caption, width, ReadOnly, columnType, 0);
                    break;
                case ColumnTypes.CheckBox:
                    // Goes through AddCheckBox, so the check values become the strings "是" and "否"
                    // rather than booleans.
                    AddCheckBox(columnName, caption, width);
                    break;
                case ColumnTypes.Image:
                    AddImage(columnName, caption, width);
                    break;
                case ColumnTypes.DateTime:
                    AddDateTime(columnName, caption, width);
                    break;
                default:
                    // The message names the rejected type via the resource format string.
                    throw new UStyleException(string.Format(ResourcesEx.H_008, columnType.ToString()), ExceptionType.NotSupported);

            }
        }

        /// <summary>
        /// 添加自定义配置的列        
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">列表头宽度.</param>
        /// <param name="readOnly">列表否只读.</param>
        /// <param name="columnType">表格中的列样式.</param>
        /// <param name="nullValue">显示的默认值.</param>
        /// <exception cref="BRIRITOR.UStyle.UStyleException"></exception>
        public void Add(string columnName, string caption, int width, bool readOnly, ColumnTypes columnType, object nullValue)
        {
            // Null or empty names and captions throw a Logic exception, and a negative width
            // throws NotSupported. A width of 0 passes these checks and is handed to the column as
            // is.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            // The column type decides only which column class is built. Everything set below is
            // the same for every type.
            DataGridViewColumn dataGridViewColumn = GetGridColumn(columnType);

            dataGridViewColumn.ReadOnly = readOnly;

            if (EnableSort)
                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            // DataPropertyName binds the column to the source field, and Name is used to find the
            // column later; both take the same value.
            dataGridViewColumn.DataPropertyName = columnName;
            dataGridViewColumn.Name = columnName;
            dataGridViewColumn.Width = width;
            // Set after Width, so the minimum equals the requested width. For example, width 120
            // gives MinimumWidth 120, and the user cannot shrink the column below it.
            if (FixedMinWidth) dataGridViewColumn.MinimumWidth = width;
            dataGridViewColumn.HeaderText = caption;

            //对于一般的表格 对应NULL的显示 在此进行设置 0或空字符串
            dataGridViewColumn.DefaultCellStyle.NullValue = nullValue;

            // Taken before the column is appended, so indexes follow the order of the calls: the
            // first column gets 0, the second 1, and so on.
            dataGridViewColumn.DisplayIndex = Items.Count;
            Items.Add(dataGridViewColumn);
        }

        /// <summary>
        /// 增加按钮列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddButton(string columnName, string caption, int width)
        {
            // Uses the config-wide ReadOnly value and no custom text, so each button shows its
            // cell's bound value.
            AddButton(columnName, caption, width, ReadOnly);
        }

        /// <summary>
        /// 增加按钮列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度</param>
        /// <param name="customText">按钮显示文本,为空时显示Value</param>
        public void AddButton(string columnName, string caption, int width, bool readOnly, string customText = null)
        {
            // The same name, caption and width checks as the full Add overload.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            UDataGridViewButtonColumn myColumn = new UDataGridViewButtonColumn();
            myColumn.ReadOnly = readOnly;

            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;

            // With no custom text, each button shows the value of its own cell. With custom text,
            // UseColumnTextForButtonValue makes every row show that same text, whatever the bound
            // value is.
            if (string.IsNullOrEmpty(customText))
            {
                myColumn.Text = null;
                myColumn.UseColumnTextForButtonValue = false;
            }
            else
            {
                myColumn.Text = customText;
                myColumn.UseColumnTextForButtonValue = true;
            }

            // Flat style is applied to every button column built here.
            myColumn.FlatStyle = FlatStyle.Flat;
            myColumn.DisplayIndex = Items.Count;
            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为CheckBox的列 columnName列名,caption列标题,width宽度.
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddCheckBox(string columnName, string caption, int width)
        {
            // The default true and false values are the strings "是" and "否", passed as TrueValue
            // and FalseValue, not booleans.
            AddCheckBox(columnName, caption, width, ReadOnly, "是", "否");
        }

        /// <summary>
        /// 添加样式为CheckBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="readOnly">true表示只读.</param>
        public void AddCheckBox(string columnName, string caption, int width, bool readOnly)
        {
            // Same string defaults as above, but with an explicit read-only flag.
            AddCheckBox(columnName, caption, width, readOnly, "是", "否");
        }

        /// <summary>
        /// 添加样式为CheckBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddCheckBox(string columnName, string caption, int width, object trueValue, object falseValue)
        {
            // Lets the caller choose the values that map to checked and unchecked while keeping
            // the config-wide ReadOnly.
            AddCheckBox(columnName, caption, width, ReadOnly, trueValue, falseValue);
        }

        /// <summary>
        /// columnName数据源中的列名 caption列标题 width宽度 readOnly为true时表示只读 selectAll全选
        /// 添加样式为CheckBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="readOnly">true表示只读.</param>
        /// <param name="selectAll">是否增加全选.</param>
        public void AddCheckBox(string columnName, string caption, int width, bool readOnly, object trueValue, object falseValue, bool selectAll = false)
        {
            // The same validation as the other Add methods. trueValue and falseValue are not
            // checked and may be null.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            UDataGridViewCheckBoxColumn myColumn = new UDataGridViewCheckBoxColumn();
            myColumn.ReadOnly = readOnly;

            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;
            myColumn.TrueValue = trueValue;
            myColumn.FalseValue = falseValue;
            myColumn.DisplayIndex = Items.Count;
            myColumn.AllowSelectAll = selectAll;                    
            // Adds 20 pixels after the requested width has been set, so 60 with selectAll becomes
            // 80. Without selectAll the width stays at 60.
            if (selectAll)
                myColumn.Width += 20;
            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为ComboBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="comboBoxSource">列表的数据源</param>
        public void AddComboBox(string columnName, string caption, int width, object comboBoxSource)
        {
            // Passes null display and value members, so the list items themselves are both shown
            // and stored.
            AddComboBox(columnName, caption, width, comboBoxSource, ReadOnly);
        }

        /// <summary>
        /// 添加样式为ComboBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="comboBoxSource">列表的数据源</param>
        public void AddComboBox(string columnName, string caption, int width, object comboBoxSource, bool readOnly)
        {
            // Null members on a combo column mean each item's own text is displayed and the item
            // itself is the value.
            AddComboBox(columnName, caption, width, comboBoxSource, null, null, readOnly);
        }

        /// <summary>
        /// 添加样式为ComboBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="comboBoxSource">列表的数据源</param>
        public void AddComboBox(string columnName, string caption, int width, object comboBoxSource, string displayMember, string valueMember)
        {
            // Keeps the config-wide ReadOnly while naming the display and value fields of the
            // list.
            AddComboBox(columnName, caption, width, comboBoxSource, displayMember, valueMember, ReadOnly);
        }

        /// <summary>
        /// 添加样式为ComboBox的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="comboBoxSource">列表的数据源</param>
        public void AddComboBox(string columnName, string caption, int width, object comboBoxSource, string displayMember, string valueMember, bool readOnly)
        {
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);
            // Only an IList or a DataTable is accepted. Arrays, List<T>, BindingList<T> and
            // DataView all pass because they implement IList. A null source fails both checks and
            // throws NotSupported.
            if (comboBoxSource is IList == false && comboBoxSource is DataTable == false)
                throw new UStyleException(ResourcesEx.H_002, ExceptionType.NotSupported);

            // Builds the standard DataGridViewComboBoxColumn directly, not the
            // UDataGridViewComboBoxColumn that GetGridColumn produces for ComboBox.
            DataGridViewComboBoxColumn myColumn = new DataGridViewComboBoxColumn();
            myColumn.ReadOnly = readOnly;

            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;
            // The source is assigned before DisplayMember and ValueMember, so those names are
            // resolved against this list.
            myColumn.DataSource = comboBoxSource;
            myColumn.DisplayMember = displayMember;
            myColumn.ValueMember = valueMember;
            myColumn.DisplayIndex = Items.Count;

            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为Image的列 columnName列名,caption列标题,width宽度,始终只读.
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddImage(string columnName, string caption, int width)
        {
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            DataGridViewImageColumn myColumn = new DataGridViewImageColumn();
            // Image columns are always read-only, whatever the config's ReadOnly value is.
            myColumn.ReadOnly = true;

            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;
            myColumn.DisplayIndex = Items.Count;

            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为DataTime的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddDateTime(string columnName, string caption, int width)
        {
            // An empty format leaves DefaultCellStyle.Format blank, so dates use the cell's
            // default formatting.
            AddDateTime(columnName, caption, width, ReadOnly, string.Empty);
        }

        /// <summary>
        /// 添加样式为DataTime的列
        /// </summary>
        /// <param name="columnName">数据源中的列名</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddDateTime(string columnName, string caption, int width, string format)
        {
            // Uses the config-wide ReadOnly value with an explicit display format.
            AddDateTime(columnName, caption, width, ReadOnly, format);
        }

        /// <summary>
        /// 添加样式为DataTime的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddDateTime(string columnName, string caption, int width, bool readOnly)
        {
            // Chosen over the five-argument overload when a bool is passed, and also uses an empty
            // format.
            AddDateTime(columnName, caption, width, readOnly, string.Empty);
        }

        /// <summary>
        /// 添加样式为DataTime的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddDateTime(string columnName, string caption, int width, bool readOnly, string format = "")
        {
            // The same checks as the other Add methods. The format string is not validated and is
            // handed on as given.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            UDataGridViewDateTimePickerColumn myColumn = new UDataGridViewDateTimePickerColumn();

            myColumn.ReadOnly = readOnly;

            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;
            // A format string such as "yyyy-MM-dd" changes only how the value is displayed; the
            // bound value is not changed.
            myColumn.DefaultCellStyle.Format = format;
            myColumn.DisplayIndex = Items.Count;

            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为ComboBoxGrid的列
        /// </summary>
        public void AddComboBoxGrid(string columnName, string caption, int width, DataGridViewStyleConfig comboBoxSource, string displayMember, string valueMember, TextDisplayFormat myFormat = null)
        {
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            UDataGridViewComboBoxGridColumn myColumn = new UDataGridViewComboBoxGridColumn();
            // Always editable; this method takes no readOnly argument and ignores the config-wide
            // ReadOnly.
            myColumn.ReadOnly = false;

            if (EnableSort) myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;

            // The drop-down is described by another DataGridViewStyleConfig. It is stored as
            // given, without a null check.
            myColumn.DropGridStyle = comboBoxSource;
            myColumn.DisplayMember = displayMember;
            myColumn.ValueMember = valueMember;
            // myFormat defaults to null when the caller omits it.
            myColumn.TextDisplayFormat = myFormat;

            myColumn.DisplayIndex = Items.Count;

            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为NumericUpDown的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="maxValue">最大值.</param>
        /// <param name="minValue">最小值.</param>
        public void AddNumericUpDown(string columnName, string caption, int width, bool readOnly, int maxValue, int minValue)
        {
            // Uses a step of 1.
            AddNumericUpDown(columnName, caption, width, readOnly, maxValue, minValue, 1);
        }

        /// <summary>
        /// 添加样式为NumericUpDown的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        /// <param name="maxValue">最大值.</param>
        /// <param name="minValue">最小值.</param>
        /// <param name="increment">数量增幅.</param>
        public void AddNumericUpDown(string columnName, string caption, int width, bool readOnly, int maxValue, int minValue, int increment)
        {
            // The same checks as the other Add methods. The maximum and minimum are not compared
            // to each other here.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            UDataGridViewNumericUpDownColumn myColumn = new UDataGridViewNumericUpDownColumn();

            myColumn.ReadOnly = readOnly;
            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;
            // Maximum is assigned before Minimum; the two values are passed straight to the
            // column.
            myColumn.Maximum = maxValue;
            myColumn.Minimum = minValue;
            myColumn.Increment = increment;
            // DisplayIndex is not assigned here, so this column keeps the column's default display
            // index.
            Items.Add(myColumn);
        }

        /// <summary>
        /// 添加样式为隐藏的列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        public void AddHide(string columnName)
        {
            // Only the name is required; the column has no caption or width.
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);

            // A read-only, invisible text column, typically used to keep a source field on the
            // grid without showing it.
            DataGridViewColumn myColumn = GetGridColumn(ColumnTypes.TextBox);
            myColumn.ReadOnly = true;
            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Visible = false;

            // A hidden column cannot be the first entry. Calling AddHide while Items is empty
            // throws a Warning-type exception after the column is built, so nothing is added.
            if (Items.Count == 0) throw new UStyleException(ResourcesEx.H_067, ExceptionType.Warning);

            Items.Add(myColumn);
        }

        /// <summary>
        /// 增加链接列
        /// </summary>
        /// <param name="columnName">数据源中的列名.</param>
        /// <param name="caption">列标题.</param>
        /// <param name="width">表格的列宽度.</param>
        public void AddLink(string columnName, string caption, int width, bool readOnly, string customText = null)
        {
            if (string.IsNullOrEmpty(columnName)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMNNAME_IS_NULL);
            if (string.IsNullOrEmpty(caption)) throw new UStyleException(ExceptionType.Logic, CommonConst.COLUMN_CAPTION_IS_NULL);

            if (width < 0) throw new UStyleException(ResourcesEx.H_001, ExceptionType.NotSupported);

            DataGridViewLinkColumn myColumn = new DataGridViewLinkColumn();
            myColumn.ReadOnly = readOnly;
            // A non-empty custom text makes every link show that text; otherwise each link shows
            // its cell's bound value.
            myColumn.UseColumnTextForLinkValue = !string.IsNullOrEmpty(customText);

            // Sorting follows the config-wide EnableSort setting, as in the other Add methods.
            if (EnableSort)
                myColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            else
                myColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

            myColumn.DataPropertyName = columnName;
            myColumn.Name = columnName;
            myColumn.Width = width;
            myColumn.HeaderText = caption;

            if (string.IsNullOrEmpty(customText))
            {
                myColumn.Text = null;
            }
            else
            {
                myColumn.Text = customText;
            }

            // DisplayIndex follows the order of the calls, the same as in the other Add methods.
            myColumn.DisplayIndex = Items.Count;
            Items.Add(myColumn);
        }

        internal void ClearItems()
        {
            // Replaces the list rather than emptying it. m_SelectedColumn is kept, so a later
            // AddSelectedColumn re-inserts the same instance while the new list is still empty.
            // LocalStyles is not touched.
            m_Items = new List<DataGridViewColumn>();
        }

        /// <summary>
        /// 获取本地列样式
        /// </summary>
        /// <param name="sender">表格</param>
        /// <param name="isShowMenu">运行时是否显示列标题菜单</param>
        /// <returns>返回列集合</returns>
        internal List<DataGridViewColumn> GetLocalColumnStyles(UDataGridView sender, bool isShowMenu)
        {
            // A name is derived only when none was given and the column menu is shown. Without the
            // menu, the empty name is passed on as is.
            if (string.IsNullOrEmpty(GridStyleName))
            {
                if (isShowMenu)
                {
                    string gridClient = "";
                    // FindForm finds the form that hosts the grid. If there is none, gridClient
                    // stays as it was initialised and is hashed unchanged.
                    var myForm = sender.FindForm();
                    string myName = sender.Name;

                    if (myForm != null)
                        gridClient = string.Format("{0}.{1}", myForm.GetType().Namespace, myName);

                    // The result is stored in GridStyleName, so later calls reuse it instead of
                    // deriving it again.
                    GridStyleName = Irreversible.GetMd5(gridClient);
                }
            }
            // Runs on every call, even when GridStyleName is still empty, and replaces LocalStyles
            // each time.
            LocalStyles = m_ColumnStyleManage.GetLocalColumnStyles(GridStyleName, isShowMenu);

            // Returns the field, not the Items property, so the result is null if no column was
            // ever added and Items was never read.
            return m_Items;
        }

        /// <summary>
        /// 得到相应样式的列
        /// </summary>
        /// <param name="columnType">The column type.</param>
        /// <returns>DataGridViewColumn.</returns>
        private DataGridViewColumn GetGridColumn(ColumnTypes columnType)
        {
            DataGridViewColumn dataGridViewColumn;

            // NumericTextBox and any other unlisted type fall to the default and get a plain text
            // box column. The ComboBox branch builds a combo column without a data source.
            switch (columnType)
            {
                case ColumnTypes.TextBox:
                    dataGridViewColumn = new DataGridViewTextBoxColumn();
                    break;
                case ColumnTypes.ComboBox:
                    dataGridViewColumn = new UDataGridViewComboBoxColumn();
                    break;
                case ColumnTypes.CheckBox:
                    dataGridViewColumn = new UDataGridViewCheckBoxColumn();
                    break;
                case ColumnTypes.DateTime:
                    dataGridViewColumn = new UDataGridViewDateTimePickerColumn();
                    break;
                case ColumnTypes.Image:
                    dataGridViewColumn = new DataGridViewImageColumn();
                    break;
                default:
                    dataGridViewColumn = new DataGridViewTextBoxColumn();
                    break;
            }
            return dataGridViewColumn;
        }
    }
}
