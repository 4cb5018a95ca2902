/*
 * A combo box whose drop-down shows a data grid: CreateBindControl builds a panel that carries the
 * grid in its Tag, and the rest of the class reaches that grid through BindDataGridView. Arrow
 * keys, grid clicks, grid Enter and the Enter link all lead to SetSelectedValue, which reads the
 * current row, or in multi-select every checked row, into the shared text, value and record
 * fields. It then writes the value into the control's first data binding and raises
 * AfterSelectedRecord. Pressing Enter on typed text runs OnKeyEnter, which searches the grid by
 * DisplayMember. It then jumps to a single match, opens a modal picker for several, or falls back
 * to custom query, no-match events or free text, depending on ValidateRecord. DropGridStyle binds
 * the grid and must be set after ExtendContainer and ExContainerLocation, whose setters throw once
 * it is set.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.Common;
    using BRIRITOR.Common.Text;
    using BRIRITOR.UStyle.BaseControl;
    using BRIRITOR.UStyle.BaseForm;
    using BRIRITOR.UStyle.Common;
    using BRIRITOR.UStyle.GridEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(ComboBox))]
    public class UComboBoxGrid : UComboBoxBase
    {
        /// <summary>
        /// Column and data configuration for the drop-down grid. It stays null until DropGridStyle
        /// is assigned, and once it is non-null ExtendContainer and ExContainerLocation can no
        /// longer change.
        /// </summary>
        private DataGridViewStyleConfig m_DropGridStyle;
        /// <summary>
        /// Created lazily by SelectedColumn and reused, so inserting and removing it always uses
        /// one instance.
        /// </summary>
        private UDataGridViewCheckBoxColumn m_SelectedColumn;
        private Control m_ExtendContainer;
        private ExContainerLocations m_ExContainerLocation;
        /// <summary>
        /// Item behind the last committed single-select row: a DataRowView for DataTable sources,
        /// the raw list item otherwise. It is compared by reference to detect reselection of the
        /// same record.
        /// </summary>
        private object m_SelectedRecoed;
        /// <summary>
        /// -1 means nothing is selected; otherwise it is the grid row index taken at the last
        /// single-select commit.
        /// </summary>
        private int m_SelectedIndex;
        private string m_SelectedText;
        /// <summary>
        /// Single-select stores the ValueMember value of the row. Multi-select stores a
        /// List&lt;object&gt; of values. After a non-validated entry it holds null or a custom
        /// query result.
        /// </summary>
        private object m_SelectedValue;
        private string m_DisplayMember;
        private string m_ValueMember;
        /// <summary>
        /// Text restored into the box by OnLeave: the formatted text of the committed record, or
        /// whatever the user last typed, because OnTextChanged copies Text here.
        /// </summary>
        private string m_FormatShowText;
        /// <summary>
        /// True when the last single-select commit picked the same record object as the previous
        /// one. SetSelectedValue then skips AfterSelectedRecord unless AllowSelectSameRecord is
        /// set.
        /// </summary>
        private bool m_IsSameRecord;
        /// <summary>
        /// 0 after a reset or rebind, 1 after a user edit, 2 after a selection or value was
        /// committed. Checks for "not 2" decide whether empty text clears the selection and whether
        /// Enter searches the grid.
        /// </summary>
        private int m_LastOperate;
        /// <summary>
        /// Set around programmatic Text changes so OnTextChanged neither marks them as user edits
        /// nor overwrites m_FormatShowText. It must be reset to false on every exit, or later
        /// typing would go unnoticed.
        /// </summary>
        private bool m_IgnoreTextChanged;
        private IContainer components;

        public UComboBoxGrid()
        {
            this.m_ExContainerLocation = ExContainerLocations.Right;
            // -1 marks no selected row, the same value ClearSelection restores.
            this.m_SelectedIndex = -1;
            this.m_IsSameRecord = false;
            this.m_LastOperate = 0;
            this.m_IgnoreTextChanged = false;
            this.components = null;
            this.InitializeComponent();
        }

        public UComboBoxGrid(IContainer container)
        {
            this.m_ExContainerLocation = ExContainerLocations.Right;
            this.m_SelectedIndex = -1;
            this.m_IsSameRecord = false;
            this.m_LastOperate = 0;
            this.m_IgnoreTextChanged = false;
            this.components = null;
            // Adds the control to the given container so the control is disposed along with that
            // container.
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Binding is needed only while the grid has no data source.
        /// </summary>
        protected internal override bool IsNeedBindDataSource
        {
            get
            {
                return this.DataSource == null;
            }
        }

        /// <summary>
        /// The drop-down is offered whenever data is bound. Without data it is offered only when
        /// DropMenuSetType asks for a menu.
        /// </summary>
        protected internal override bool IsDiaplayDropMenu
        {
            get
            {
                if (this.DataSource != null)
                {
                    return true;
                }
                return (this.DropMenuSetType != DropMenuSetTypes.None);
            }
        }

        /// <summary>
        /// The grid sits in the Tag of the drop host's control, as set up by CreateBindControl.
        /// Every member that uses this property assumes that host layout.
        /// </summary>
        private UDataGridViewExtend BindDataGridView
        {
            get
            {
                return (this.DropHostContainer.Control.Tag as UDataGridViewExtend);
            }
        }

        /// <summary>
        /// Checkbox column used only in multi-select. Other members find its cells by the name
        /// ControlConst.SELECT_COLUMN_NAME, and GetGridWidth adds its 60-pixel width when
        /// MultiSelect is on.
        /// </summary>
        private UDataGridViewCheckBoxColumn SelectedColumn
        {
            get
            {
                if (this.m_SelectedColumn == null)
                {
                    this.m_SelectedColumn = new UDataGridViewCheckBoxColumn();
                    // Header clicks do not sort rows by their check state.
                    this.m_SelectedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.m_SelectedColumn.Name = ControlConst.SELECT_COLUMN_NAME;
                    this.m_SelectedColumn.DisplayIndex = 0;
                    this.m_SelectedColumn.Frozen = false;
                    this.m_SelectedColumn.HeaderText = ResourcesEx.H_072;
                    this.m_SelectedColumn.Resizable = DataGridViewTriState.False;
                    this.m_SelectedColumn.Width = 60;
                    this.m_SelectedColumn.ReadOnly = false;
                    // Boxed bool values, so the multi-select readers can test a cell with
                    // Value.Equals(true).
                    this.m_SelectedColumn.TrueValue = true;
                    this.m_SelectedColumn.FalseValue = false;
                }
                return this.m_SelectedColumn;
            }
        }

        /// <summary>
        /// When true, SetSelectedValue still updates the selection and binding but does not raise
        /// AfterSelectedRecord.
        /// </summary>
        internal bool IgnoreSelectChange { get; set; }

        [Browsable(false), Description("定义当前组件的类型"), Category("UStyle控件集")]
        public override ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UComboBoxGrid;
            }
        }

        [Category("UStyle控件集"), Browsable(false), Description("定义当前组合框选定记录对应的集合"), Localizable(true)]
        public override object SelectedRecord
        {
            get
            {
                return this.m_SelectedRecoed;
            }
        }

        [Browsable(false), Category("UStyle控件集"), Description("定义当前组合框选定记录的索引"), Localizable(true)]
        public int SelectedIndex
        {
            get
            {
                return this.m_SelectedIndex;
            }
            // Ignored in multi-select. -1 clears everything through ClearSelection. Any other
            // index selects that grid row, and SetSelectedValue commits it only if
            // TextSearchFormat reports success. Without a data source, only the field changes.
            set
            {
                if (!base.MultiSelect)
                {
                    this.m_SelectedIndex = value;
                    if (value == -1)
                    {
                        this.ClearSelection();
                    }
                    else if (this.DataSource != null)
                    {
                        if (TextSearchFormat.SetSelectedRecord(this.BindDataGridView, value))
                        {
                            this.SetSelectedValue(null);
                        }
                    }
                }
            }
        }

        [Category("UStyle控件集"), Browsable(false), Description("定义当前组合框选定记录在控件上显示的内容"), Localizable(true)]
        public string SelectedText
        {
            get
            {
                return this.m_SelectedText;
            }
            // Null or empty text clears the selection. Otherwise the text is shown first; that
            // assignment goes through OnTextChanged and sets m_LastOperate to 1 before the
            // branches below run.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.ClearSelection();
                }
                else
                {
                    base.Text = value;
                    this.m_SelectedText = value;
                    // Without data the text is free entry, so it is marked committed (2), and
                    // OnKeyEnter and OnLeave will not clear or search it.
                    if (this.DataSource == null)
                    {
                        this.m_LastOperate = 2;
                    }
                    else
                    {
                        bool matched = false;
                        if (this.MultiSelect)
                        {
                            // Multi-select text is split on MultiSplitChar: with ',' the text
                            // "A,B" becomes ["A","B"], and each part is matched against
                            // DisplayMember.
                            string[] valueSet = value.Split(new char[] { this.MultiSplitChar });
                            matched = TextSearchFormat.SetSelectedRecord(this.BindDataGridView, valueSet, new string[] { this.DisplayMember });
                        }
                        else
                        {
                            matched = TextSearchFormat.SetSelectedRecord(this.BindDataGridView, value, new string[] { this.DisplayMember });
                        }
                        // With no match, the record and the grid's current cell are dropped. In
                        // single-select, SetSelectedValue then finds no current row and returns
                        // early, so the assigned text stays in the box.
                        if (!matched)
                        {
                            this.m_SelectedRecoed = null;
                            this.BindDataGridView.CurrentCell = null;
                        }
                        this.SetSelectedValue(null);
                    }
                }
            }
        }

        [Category("UStyle控件集"), Description("定义当前组合框选中的记录对应的绑定列ValueMember的值集合"), Localizable(true), Browsable(false)]
        public object SelectedValue
        {
            get
            {
                return this.m_SelectedValue;
            }
            // Ignored while IsChangeDropMode is set. Null, DBNull and values whose ToString is
            // empty clear the selection. Otherwise the value is stored and looked up by
            // ValueMember. On a match, SetSelectedValue replaces the stored value with the one
            // read from the row.
            set
            {
                if (!this.IsChangeDropMode)
                {
                    if ((value == null) || (value is DBNull) || string.IsNullOrEmpty(value.ToString()))
                    {
                        this.ClearSelection();
                    }
                    else
                    {
                        this.m_SelectedValue = value;
                        if (this.DataSource != null)
                        {
                            if (TextSearchFormat.SetSelectedRecord(this.BindDataGridView, value, new string[] { this.ValueMember }))
                            {
                                this.SetSelectedValue(null);
                            }
                            else
                            {
                                this.m_SelectedValue = value;
                                // On a miss, single-select shows the raw value as text: a value of
                                // 42 displays "42". Because m_IgnoreTextChanged is false here,
                                // OnTextChanged marks this as a user edit (1) and copies "42" into
                                // m_FormatShowText.
                                if ((value != null) && !base.MultiSelect)
                                {
                                    base.Text = this.m_SelectedText = value.ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column or property name whose value is shown in the box and used by the text search.
        /// SetSelectedValue does nothing while this or ValueMember is null.
        /// </summary>
        [Category("UStyle控件集"), Localizable(true), DefaultValue(""), Description("定义绑定的在控件上显示的列名")]
        public string DisplayMember
        {
            get
            {
                return this.m_DisplayMember;
            }
            set
            {
                this.m_DisplayMember = value;
            }
        }

        /// <summary>
        /// Column or property name whose value becomes SelectedValue and is written into the data
        /// binding.
        /// </summary>
        [DefaultValue(""), Description("定义绑定的在控件上的值对应的列名"), Localizable(true), Category("UStyle控件集")]
        public string ValueMember
        {
            get
            {
                return this.m_ValueMember;
            }
            set
            {
                this.m_ValueMember = value;
            }
        }

        /// <summary>
        /// Read-only view of the grid's source. It has no setter; data reaches the grid when
        /// DropGridStyle or ReSetBindSource hands a style to BindGridStyle.
        /// </summary>
        [Browsable(false), Category("UStyle控件集"), Localizable(true), Description("定义绑定的数据源")]
        public object DataSource
        {
            get
            {
                if (this.BindDataGridView.DataSource != null)
                {
                    return this.BindDataGridView.DataSource;
                }
                return null;
            }
        }

        [DefaultValue(true), Description("定义是否显示下拉表格的列标题"), Localizable(true), Category("UStyle控件集")]
        public bool DisplayColumnHeader
        {
            get
            {
                return this.BindDataGridView.ColumnHeadersVisible;
            }
            set
            {
                this.BindDataGridView.ColumnHeadersVisible = value;
            }
        }

        [DefaultValue(false), Localizable(true), Description("定义是否显示下拉表格的行标题"), Category("UStyle控件集")]
        public bool DisplayRowHeader
        {
            get
            {
                return this.BindDataGridView.RowHeadersVisible;
            }
            set
            {
                this.BindDataGridView.RowHeadersVisible = value;
            }
        }

        /// <summary>
        /// Null is ignored. Replacing an earlier style resets the committed text, value and last
        /// operation. The field is assigned before InitInterface because GetGridWidth reads its
        /// column list to size the panel. The panel layout is done before the grid is bound and the
        /// drop-down is closed.
        /// </summary>
        [Description("定义绑定的下拉框表格样式"), Localizable(true), Category("UStyle控件集"), Browsable(false)]
        public DataGridViewStyleConfig DropGridStyle
        {
            get
            {
                return this.m_DropGridStyle;
            }
            set
            {
                if (value != null)
                {
                    if (this.m_DropGridStyle != null)
                    {
                        this.m_SelectedText = null;
                        this.m_SelectedValue = null;
                        this.m_LastOperate = 0;
                    }
                    this.m_DropGridStyle = value;
                    this.m_DropGridStyle.ShowColumnMenu = false;
                    base.DisAllowChange = true;
                    // Drops any search-field list kept by the shared TextSearchFormat from a
                    // previous style.
                    TextSearchFormat.SearchFields = null;
                    UComboBoxPanel control = this.DropHostContainer.Control as UComboBoxPanel;
                    if (control != null)
                    {
                        UDataGridViewExtend tag = control.Tag as UDataGridViewExtend;
                        control.InitInterface(tag, this.GetGridWidth(), this.ExtendContainer, this.ExContainerLocation);
                    }
                    this.BindDataGridView.BindGridStyle = value;
                    this.BindDataGridView.ReSetRowHeaderWidth();
                    this.DropMenu.Close();
                    // A read-only grid selects whole rows, and grid multi-selection is always off,
                    // because multi-select mode marks records with the checkbox column rather than
                    // with highlighted rows.
                    if (this.BindDataGridView.ReadOnly)
                    {
                        this.BindDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    }
                    this.BindDataGridView.MultiSelect = false;
                    // Adds or removes the checkbox column to match the current MultiSelect
                    // setting.
                    this.SetSelectStateColumn();
                }
            }
        }

        [Description("定义下拉菜单的扩展容器"), Localizable(true), Browsable(false), Category("UStyle控件集")]
        public Control ExtendContainer
        {
            get
            {
                return this.m_ExtendContainer;
            }
            // Null is ignored. The container is only used by the DropGridStyle setter when it lays
            // out the panel, so changing it afterwards throws a warning-type UStyleException.
            set
            {
                if (value != null)
                {
                    if (this.DropGridStyle != null)
                    {
                        throw new UStyleException(ResourcesEx.H_005, ExceptionType.Warning);
                    }
                    this.m_ExtendContainer = value;
                }
            }
        }

        [Description("定义下拉菜单的扩展容器相对主容器的位置"), Category("UStyle控件集"), Browsable(false), Localizable(true)]
        public ExContainerLocations ExContainerLocation
        {
            get
            {
                return this.m_ExContainerLocation;
            }
            // Like ExtendContainer, the location only takes effect when DropGridStyle lays out the
            // panel, so a real change after that throws.
            set
            {
                if (value != this.m_ExContainerLocation)
                {
                    if (this.DropGridStyle != null)
                    {
                        throw new UStyleException(ResourcesEx.H_009, ExceptionType.Warning);
                    }
                    this.m_ExContainerLocation = value;
                }
            }
        }

        /// <summary>
        /// Applied only to typed characters in OnKeyPress; text assigned in code is not converted.
        /// </summary>
        [Category("UStyle控件集"), Description("指示所有字符应保持不变还是应转换为大写或小写"), Localizable(true), DefaultValue(System.Windows.Forms.CharacterCasing.Normal)]
        public CharacterCasing CharacterCasing { get; set; }

        /// <summary>
        /// When true, OnKeyEnter does not search the grid for the typed text.
        /// </summary>
        [Localizable(true), Category("UStyle控件集"), DefaultValue(false), Description("定义是否禁用输入框的搜索功能")]
        public bool DisableSearch { get; set; }

        [DefaultValue(false), Localizable(true), Category("UStyle控件集"), Description("定义是否选择相同记录时允许触发选中事件")]
        public bool AllowSelectSameRecord { get; set; }

        /// <summary>
        /// Read only when CreateBindControl builds the grid, where it turns on cell wrapping and
        /// automatic row heights.
        /// </summary>
        [Category("UStyle控件集"), Localizable(true), DefaultValue(false), Description("定义是否单元格内容太长进行换行")]
        public bool IsWrapMode { get; set; }

        /// <summary>
        /// Records of the checked rows from the last multi-select commit, in grid order. It stays
        /// null until the first such commit.
        /// </summary>
        [Browsable(false)]
        public List<object> SelectedValueMulti { get; private set; }

        /// <summary>
        /// Raised by SetSelectedValue once the drop-down is closed, and by OnLeave when an emptied
        /// box clears the selection.
        /// </summary>
        [Localizable(true), Category("UStyle控件集"), Description("单选中记录后发生")]
        public event EventHandler AfterSelectedRecord;

        /// <summary>
        /// Raised in validate mode when a search finds nothing. A handler can set Cancel to hide
        /// the hint, but validation is still marked as failed.
        /// </summary>
        [Description("当没有找到任何记录时发生"), Localizable(true), Category("UStyle控件集")]
        public event CancelEventHandler AfterNoFindRecord;

        [Description("非校验模式下录入了不在数据源中的值后发生"), Localizable(true), Category("UStyle控件集")]
        public event EventHandler AfterNoValidateRecord;

        /// <summary>
        /// Receives the search text by ref. In validate mode, a non-null result triggers a second
        /// search with the possibly rewritten text. Otherwise the result itself becomes
        /// SelectedValue.
        /// </summary>
        [Localizable(true), Category("UStyle控件集"), Description("非校验模式下自定义查询记录时发生")]
        public event CustomQueryRecordEventHandler OnCustomQueryRecord;

        /// <summary>
        /// Builds the drop-down host: a panel holding the grid in its Tag. The grid blocks adding,
        /// deleting and resizing rows or columns and hides row headers. Its mouse, key and focus
        /// events are routed back to this control.
        /// </summary>
        protected override Control CreateBindControl()
        {
            UComboBoxPanel panel = new UComboBoxPanel();
            UDataGridViewExtend extend = new UDataGridViewExtend();
            extend.AllowUserToAddRows = false;
            extend.AllowUserToDeleteRows = false;
            extend.AllowUserToResizeColumns = false;
            extend.AllowUserToResizeRows = false;
            extend.RowHeadersVisible = false;
            if (this.IsWrapMode)
            {
                extend.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                extend.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            }
            extend.MouseClick += new MouseEventHandler(this.bindGrid_MouseClick);
            extend.KeyDown += new KeyEventHandler(this.bindGrid_KeyDown);
            extend.GotFocus += new EventHandler(this.bindGrid_GotFocus);
            panel.Tag = extend;
            return panel;
        }

        /// <summary>
        /// Runs after the base handling of Enter. An empty box clears the selection, and with no
        /// bound data the typed text is kept as free text. Otherwise the text is searched, unless
        /// it was just committed or search is disabled. e.Cancel reports a failed search back to
        /// the caller.
        /// </summary>
        protected override void OnKeyEnter(string text, CancelEventArgs e)
        {
            base.OnKeyEnter(text, e);
            // Empty text clears the selection only when the last action was not a commit (2).
            if (string.IsNullOrEmpty(base.Text.Trim()) && (this.m_LastOperate != 2))
            {
                this.m_SelectedRecoed = null;
                this.m_SelectedValue = null;
                this.m_SelectedText = string.Empty;
                TextSearchFormat.SelectNoneRecord(this.BindDataGridView);
            }
            else if (this.BindDataGridView.DataSource == null)
            {
                this.m_SelectedValue = null;
                this.m_SelectedText = text;
            }
            else if ((this.m_LastOperate != 2) && (!this.DisableSearch))
            {
                bool found;
                if (base.MultiSelect)
                {
                    found = this.SearchMoreRowFromGrid(text);
                }
                else
                {
                    // Single-select converts the shown text with GetQueryKeyText before searching;
                    // multi-select searches the raw text.
                    string queryKeyText = TextDisplayFormat.GetQueryKeyText(text);
                    if (BindDataGridView.DataType == BindDataTypes.DataTable)
                    {
                        found = this.SearchRowOfDataTable(queryKeyText);
                    }
                    else
                    {
                        found = this.SearchRowOfListT(queryKeyText);
                    }
                }
                if (e != null)
                {
                    e.Cancel = !found;
                }
            }
        }

        /// <summary>
        /// Has an effect only once the control has been created. Turning multi-select on also
        /// forces the drop-down into Button mode; turning it off only removes the checkbox column.
        /// </summary>
        protected override void OnMultiSelectChanged(bool isMultiSelected)
        {
            if (base.Created)
            {
                this.SetSelectStateColumn();
                if (isMultiSelected)
                {
                    base.DropMenuSetType = DropMenuSetTypes.Button;
                }
            }
        }

        /// <summary>
        /// Runs only while the checkbox column is present. Enter first ends the grid edit so the
        /// last checkbox click reaches its cell, then commits all checked rows. Cancel discards the
        /// edit and re-checks the grid from the stored SelectedValue, so unconfirmed check changes
        /// are lost.
        /// </summary>
        protected override void BeforeClickLink(SetClickTypes linkType, CancelEventArgs e)
        {
            if (this.BindDataGridView.Columns.Contains(ControlConst.SELECT_COLUMN_NAME))
            {
                if (linkType == SetClickTypes.Enter)
                {
                    this.BindDataGridView.EndEdit();
                    this.SetSelectedValue(e);
                }
                else if (linkType == SetClickTypes.Cancel)
                {
                    this.BindDataGridView.CancelEdit();
                    TextSearchFormat.SetSelectedRecord(this.BindDataGridView, this.SelectedValue, new string[] { this.ValueMember });
                    e.Cancel = false;
                }
            }
        }

        protected override void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            base.DropMenu_Closed(sender, e);
            // In multi-select, closing the drop-down by clicking elsewhere acts like Cancel:
            // pending checks are discarded and the grid is realigned with the stored value.
            if ((e.CloseReason == ToolStripDropDownCloseReason.AppClicked) && this.MultiSelect)
            {
                this.BindDataGridView.CancelEdit();
                TextSearchFormat.SetSelectedRecord(this.BindDataGridView, this.SelectedValue, new string[] { this.ValueMember });
            }
        }

        /// <summary>
        /// Arrow keys move the grid's current row from the text box, and each move commits at once;
        /// SelectedRecordValue also closes the drop-down. Alt+Up and Alt+Down are marked handled
        /// and do nothing else. For example, with rows 0 to 4 and row 2 current, Down commits row
        /// 3.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!base.ReadOnly)
            {
                if (e.Alt && ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)))
                {
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if ((this.BindDataGridView.CurrentRow != null) && (this.BindDataGridView.CurrentRow.Index > 0))
                    {
                        this.BindDataGridView.CurrentCell = this.BindDataGridView[this.BindDataGridView.CurrentCell.ColumnIndex, this.BindDataGridView.CurrentCell.RowIndex - 1];
                        this.SelectedRecordValue();
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    // With no current row, Down starts at cell (0,0), but only when data, rows and
                    // columns exist.
                    if (this.BindDataGridView.CurrentRow == null)
                    {
                        if (((this.BindDataGridView.DataSource != null) && (this.BindDataGridView.RowCount > 0)) && (this.BindDataGridView.ColumnCount > 0))
                        {
                            this.BindDataGridView.CurrentCell = this.BindDataGridView[0, 0];
                            this.SelectedRecordValue();
                        }
                    }
                    else if (this.BindDataGridView.CurrentRow.Index < (this.BindDataGridView.RowCount - 1))
                    {
                        // When nothing has been committed yet (index -1), Down goes to row 0
                        // instead of the row after the grid's current one.
                        if (this.m_SelectedIndex == -1)
                        {
                            this.BindDataGridView.CurrentCell = this.BindDataGridView[this.BindDataGridView.CurrentCell.ColumnIndex, 0];
                        }
                        else
                        {
                            this.BindDataGridView.CurrentCell = this.BindDataGridView[this.BindDataGridView.CurrentCell.ColumnIndex, this.BindDataGridView.CurrentCell.RowIndex + 1];
                        }
                        this.SelectedRecordValue();
                    }
                    else if (this.BindDataGridView.RowCount == 1)
                    {
                        this.BindDataGridView.CurrentCell = this.BindDataGridView[0, 0];
                        this.SelectedRecordValue();
                    }
                }
            }
        }

        /// <summary>
        /// Changes only ASCII letters. Upper maps 'a'..'z' (0x61..0x7a) down by 0x20, so 'b' (0x62)
        /// becomes 'B' (0x42). Lower maps 'A'..'Z' (0x41..90) up by 0x20. Every other character
        /// passes through unchanged.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (this.CharacterCasing == CharacterCasing.Normal)
            {
                base.OnKeyPress(e);
            }
            else
            {
                int charCode = Convert.ToInt32(e.KeyChar);
                if (this.CharacterCasing == CharacterCasing.Upper)
                {
                    if ((charCode >= 0x61) && (charCode <= 0x7a))
                    {
                        e.KeyChar = Convert.ToChar(charCode - 0x20);
                    }
                }
                else if ((charCode >= 0x41) && (charCode <= 90))
                {
                    e.KeyChar = Convert.ToChar(charCode + 0x20);
                }
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// On focus, in editable single-select with text present, the shown formatted text is
        /// swapped for its query key text, under the guard. m_FormatShowText still holds the
        /// formatted text, so OnLeave can restore it.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!(base.ReadOnly || base.MultiSelect) && !string.IsNullOrEmpty(this.Text))
            {
                string queryKeyText = TextDisplayFormat.GetQueryKeyText(this.Text);
                this.m_SelectedText = queryKeyText;
                if (!string.IsNullOrEmpty(queryKeyText))
                {
                    this.m_IgnoreTextChanged = true;
                    base.Text = m_SelectedText;
                    this.m_IgnoreTextChanged = false;
                }
                // Places the caret at the end, then selects the whole text so the next keystroke
                // replaces it.
                base.SelectionStart = base.Text.Length;
                base.SelectAll();
            }
        }

        /// <summary>
        /// Restores the formatted or last-typed text under the guard, so the restore does not count
        /// as an edit. If that text is empty and nothing was just committed, SelectedValue = ""
        /// runs ClearSelection, and AfterSelectedRecord reports the cleared selection.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (!(base.ReadOnly || this.MultiSelect))
            {
                this.m_IgnoreTextChanged = true;
                this.Text = this.m_FormatShowText;
                if (string.IsNullOrEmpty(this.Text) && (this.m_LastOperate != 2))
                {
                    this.SelectedValue = string.Empty;
                    if (this.AfterSelectedRecord != null)
                    {
                        this.AfterSelectedRecord(this, EventArgs.Empty);
                    }
                }
                this.m_IgnoreTextChanged = false;
            }
        }

        /// <summary>
        /// When the drop-down opens, the grid's current row is realigned with the stored value,
        /// matched by ValueMember or DisplayMember.
        /// </summary>
        protected override void OnDropMenuOpend()
        {
            TextSearchFormat.SetSelectedRecord(this.BindDataGridView, this.SelectedValue, new string[] { this.ValueMember, this.DisplayMember });
        }

        /// <summary>
        /// Programmatic changes made under the guard are skipped. A user edit sets m_LastOperate to
        /// 1, so the next Enter searches, and copies the text into m_FormatShowText.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!this.m_IgnoreTextChanged)
            {
                this.m_LastOperate = 1;
                if (base.MaxLengthControlMode == MaxLengthControlModes.CharNum)
                {
                    int charCountByString = BRIRITOR.Common.Text.FormatText.Instance.GetCharCountByString(this.Text);
                    // In CharNum mode, when the counted length minus the selected length exceeds
                    // MaxLength, the text is cut to MaxLength counted characters. The cut is done
                    // under the guard, and the caret position is put back afterwards.
                    if ((charCountByString - this.SelectionLength) > base.MaxLength)
                    {
                        string appointCharCount = BRIRITOR.Common.Text.FormatText.Instance.GetAppointCharCount(this.Text, base.MaxLength);
                        int selectionStart = this.SelectionStart;
                        this.m_IgnoreTextChanged = true;
                        this.Text = appointCharCount;
                        this.m_IgnoreTextChanged = false;
                        this.SelectionStart = selectionStart;
                    }
                }
                this.m_FormatShowText = this.Text;
            }
        }

        /// <summary>
        /// Only clicks on data cells count, and only once a style is set and in single-select; in
        /// multi-select, clicks toggle the checkboxes instead. After committing the row, focus
        /// returns to the text box.
        /// </summary>
        private void bindGrid_MouseClick(object sender, MouseEventArgs e)
        {
            if ((this.BindDataGridView.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.Cell) && ((this.DropGridStyle != null) && !base.MultiSelect))
            {
                this.SelectedRecordValue();
                this.Invoke(new AnonymityEventHandle(delegate
                {
                    this.Focus();
                }));
            }
        }

        /// <summary>
        /// Enter commits the current row, with the key suppressed so the grid does not also move
        /// its current cell down. Up on the first row returns focus to the text box; Down on the
        /// last row moves focus to DropSetContainer. In both cases the row's highlight is removed.
        /// </summary>
        private void bindGrid_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    e.SuppressKeyPress = true;
                    this.SelectedRecordValue();
                    break;

                case Keys.Up:
                    if ((this.BindDataGridView.CurrentRow != null) && (this.BindDataGridView.CurrentRow.Index == 0))
                    {
                        this.Focus();
                        this.BindDataGridView.CurrentRow.Selected = false;
                    }
                    break;

                case Keys.Down:
                    if ((this.BindDataGridView.CurrentRow != null) && (this.BindDataGridView.CurrentRow.Index == (this.BindDataGridView.Rows.Count - 1)))
                    {
                        this.DropSetContainer.Focus();
                        this.BindDataGridView.CurrentRow.Selected = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Highlights the current row again on entry, undoing the unhighlight done when the arrow
        /// keys leave the grid.
        /// </summary>
        private void bindGrid_GotFocus(object sender, EventArgs e)
        {
            if (this.BindDataGridView.CurrentRow != null)
            {
                this.BindDataGridView.CurrentRow.Selected = true;
            }
        }

        /// <summary>
        /// Does nothing before DropGridStyle is set. It swaps the data of the existing style and
        /// rebinds the grid, clearing the committed text, value and last operation. The stored
        /// record, index and box text are left as they were.
        /// </summary>
        public void ReSetBindSource(object bindSource)
        {
            if (this.m_DropGridStyle != null)
            {
                this.m_SelectedText = null;
                this.m_SelectedValue = null;
                this.m_LastOperate = 0;
                this.m_DropGridStyle.BindSource = bindSource;
                this.BindDataGridView.BindGridStyle = this.m_DropGridStyle;
            }
        }

        /// <summary>
        /// Resets every selection field and empties the box. The text change goes through
        /// OnTextChanged, which sets m_LastOperate to 1 when the text actually changed. Validation
        /// is marked as passed.
        /// </summary>
        public void ClearSelection()
        {
            this.BindDataGridView.CurrentCell = null;
            this.m_SelectedText = string.Empty;
            this.m_SelectedValue = null;
            this.m_SelectedRecoed = null;
            this.m_SelectedIndex = -1;
            this.m_FormatShowText = string.Empty;
            this.Text = string.Empty;
            this.IsValidatePass = true;
        }

        /// <summary>
        /// The drop-down is closed before committing because SetSelectedValue raises
        /// AfterSelectedRecord only when the drop-down is not visible.
        /// </summary>
        private void SelectedRecordValue()
        {
            this.DropMenu.Close();
            this.SetSelectedValue(null);
        }

        /// <summary>
        /// Needs both DisplayMember and ValueMember. Multi-select reads every checked row, and
        /// closes the drop-down with ItemClicked only when the caller's args are present and not
        /// cancelled. Single-select reads the current row. Both paths then write the binding, mark
        /// the commit (2) and may raise AfterSelectedRecord.
        /// </summary>
        private void SetSelectedValue(CancelEventArgs e)
        {
            if ((this.DisplayMember != null) && (this.ValueMember != null))
            {
                this.m_IgnoreTextChanged = true;
                if (base.MultiSelect)
                {
                    if (BindDataGridView.DataType == BindDataTypes.DataTable)
                    {
                        this.SetSelectedValueOfDataTableMore(e);
                    }
                    else
                    {
                        this.SetSelectedValueOfListTMore(e);
                    }
                    if ((e != null) && !e.Cancel)
                    {
                        this.DropMenu.Close(ToolStripDropDownCloseReason.ItemClicked);
                    }
                }
                else
                {
                    if (this.BindDataGridView.CurrentRow == null)
                    {
                        // The guard is cleared before the early return; otherwise later user edits
                        // would be ignored.
                        this.m_IgnoreTextChanged = false;
                        return;
                    }
                    this.m_SelectedIndex = this.BindDataGridView.CurrentRow.Index;
                    if (BindDataGridView.DataType == BindDataTypes.DataTable)
                    {
                        this.SetSelectedValueOfDataTable();
                    }
                    else
                    {
                        this.SetSelectedValueOfListT();
                    }
                }
                // Pushes the committed row's ValueMember value into the control's first data
                // binding.
                this.SetDataBindingValue(false);
                this.m_LastOperate = 2;
                this.m_IgnoreTextChanged = false;
                // The event is skipped when IgnoreSelectChange is set, or when the same record was
                // picked again and AllowSelectSameRecord is off.
                if (!this.IgnoreSelectChange && (!this.m_IsSameRecord || this.AllowSelectSameRecord))
                {
                    if ((this.AfterSelectedRecord != null) && !this.DropMenu.Visible)
                    {
                        this.AfterSelectedRecord(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Requires m_DropGridStyle to be set. It adds the widths of the visible style columns, the
        /// row-header width, and the checkbox column in multi-select. Visible columns of 100 and
        /// 80, a 41-pixel row header and multi-select give 100+80+41+60 = 281.
        /// </summary>
        private int GetGridWidth()
        {
            int totalWidth = 0;
            foreach (DataGridViewColumn column in this.m_DropGridStyle.Items)
            {
                if (column.Visible)
                {
                    totalWidth += column.Width;
                }
            }
            totalWidth += this.BindDataGridView.RowHeadersWidth;
            if (this.MultiSelect)
            {
                totalWidth += this.SelectedColumn.Width;
            }
            return totalWidth;
        }

        /// <summary>
        /// Multi-select inserts the checkbox column once, at index 0, and makes the grid editable
        /// so its boxes can be ticked. Single-select removes the column by name if it is present.
        /// </summary>
        private void SetSelectStateColumn()
        {
            if (this.MultiSelect)
            {
                if (!this.BindDataGridView.Columns.Contains(this.SelectedColumn))
                {
                    this.BindDataGridView.ReadOnly = false;
                    this.BindDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    this.BindDataGridView.AllowUserToAddRows = false;
                    this.BindDataGridView.Columns.Insert(0, this.SelectedColumn);
                }
            }
            else
            {
                if (this.BindDataGridView.Columns.Contains(ControlConst.SELECT_COLUMN_NAME))
                {
                    this.BindDataGridView.Columns.Remove(ControlConst.SELECT_COLUMN_NAME);
                }
            }
        }

        /// <summary>
        /// Scans the rows in order and compares each bound item with Equals. The first match
        /// becomes the current row at column 0 and is committed at once. If nothing matches, it
        /// returns false and changes nothing.
        /// </summary>
        private bool GoToFilterRecord(object filterRecoed)
        {
            for (int i = 0; i < this.BindDataGridView.Rows.Count; i++)
            {
                if (this.BindDataGridView.Rows[i].DataBoundItem.Equals(filterRecoed))
                {
                    this.BindDataGridView.CurrentCell = this.BindDataGridView[0, i];
                    this.SelectedRecordValue();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If the current row is not a DataRowView, nothing changes. Otherwise the display column
        /// gives the text, the same-record flag is set by reference comparison, and the shown text
        /// is built from TextDisplayFormat.FormatString when one is set. The value is read last.
        /// The caller holds the guard, so these Text changes are not treated as edits.
        /// </summary>
        private void SetSelectedValueOfDataTable()
        {
            DataRowView dataBoundItem = this.BindDataGridView.CurrentRow.DataBoundItem as DataRowView;
            if (dataBoundItem != null)
            {
                this.IsValidatePass = true;
                object displayValue = dataBoundItem[this.DisplayMember];
                // A DataRowView returns DBNull rather than null for an empty cell, so this check
                // passes for such cells and the text becomes empty.
                if (displayValue != null)
                {
                    this.m_SelectedText = displayValue.ToString();
                }
                this.m_IsSameRecord = false;
                if (this.m_SelectedRecoed == dataBoundItem)
                {
                    this.m_IsSameRecord = true;
                }
                this.m_SelectedRecoed = dataBoundItem;
                if (string.IsNullOrEmpty(this.TextDisplayFormat.FormatString))
                {
                    this.m_FormatShowText = this.m_SelectedText;
                }
                else
                {
                    this.m_FormatShowText = BRIRITOR.Common.Text.FormatText.Instance.GetFormatText(dataBoundItem, this.TextDisplayFormat.FormatString);
                }
                base.Text = this.m_FormatShowText;
                this.m_SelectedValue = dataBoundItem[this.ValueMember];
            }
        }

        /// <summary>
        /// Walks every row and collects those whose checkbox cell holds true. Each display value is
        /// appended followed by the separator. A checked row that is not a DataRowView ends the
        /// method before anything is stored.
        /// </summary>
        private void SetSelectedValueOfDataTableMore(CancelEventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            List<object> selectedValues = new List<object>();
            List<object> selectedRecords = new List<object>();
            for (int i = 0; i < this.BindDataGridView.RowCount; i++)
            {
                if (this.BindDataGridView.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value != null)
                {
                    if (this.BindDataGridView.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true))
                    {
                        DataRowView dataBoundItem = this.BindDataGridView.Rows[i].DataBoundItem as DataRowView;
                        if (dataBoundItem == null)
                        {
                            return;
                        }
                        selectedValues.Add(dataBoundItem[this.ValueMember]);
                        builder.Append(Convert.ToString(dataBoundItem[this.DisplayMember]));
                        builder.Append(this.MultiSplitChar);
                        selectedRecords.Add(dataBoundItem);
                    }
                }
            }
            // Trimming removes every leading and trailing separator. With ',' the rows "A" and "B"
            // give "A,B," and then "A,B", while rows "" and "B" give ",B," and then "B".
            base.Text = builder.ToString().Trim(new char[] { this.MultiSplitChar });
            this.m_SelectedValue = selectedValues;
            this.m_SelectedText = this.Text;
            base.SelectionStart = base.Text.Length;
            this.SelectedValueMulti = selectedRecords;
        }

        /// <summary>
        /// Same steps as the DataTable version, but the display and value members are read from the
        /// item as named properties through GetAttributeValue.
        /// </summary>
        private void SetSelectedValueOfListT()
        {
            object dataBoundItem = this.BindDataGridView.CurrentRow.DataBoundItem;
            if (dataBoundItem != null)
            {
                this.IsValidatePass = true;
                object attributeValue = BRIRITOR.Common.Text.FormatText.Instance.GetAttributeValue<object>(dataBoundItem, this.DisplayMember);
                if (attributeValue != null)
                {
                    this.m_SelectedText = attributeValue.ToString();
                }
                this.m_IsSameRecord = false;
                if (this.m_SelectedRecoed == dataBoundItem)
                {
                    this.m_IsSameRecord = true;
                }
                this.m_SelectedRecoed = dataBoundItem;
                if (string.IsNullOrEmpty(this.TextDisplayFormat.FormatString))
                {
                    this.m_FormatShowText = this.m_SelectedText;
                }
                else
                {
                    this.m_FormatShowText = BRIRITOR.Common.Text.FormatText.Instance.GetFormatText(dataBoundItem, this.TextDisplayFormat.FormatString);
                }
                base.Text = this.m_FormatShowText;
                this.m_SelectedValue = BRIRITOR.Common.Text.FormatText.Instance.GetAttributeValue<object>(dataBoundItem, this.ValueMember);
            }
        }

        /// <summary>
        /// List counterpart of the DataTable multi-select reader. A null display value adds only
        /// the separator, so that entry is empty in the joined text.
        /// </summary>
        private void SetSelectedValueOfListTMore(CancelEventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            List<object> selectedValues = new List<object>();
            List<object> selectedRecords = new List<object>();
            for (int i = 0; i < this.BindDataGridView.RowCount; i++)
            {
                if (this.BindDataGridView.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value != null)
                {
                    if (this.BindDataGridView.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true))
                    {
                        object dataBoundItem = this.BindDataGridView.Rows[i].DataBoundItem;
                        if (dataBoundItem == null)
                        {
                            return;
                        }
                        selectedValues.Add(BRIRITOR.Common.Text.FormatText.Instance.GetAttributeValue<object>(dataBoundItem, this.ValueMember));
                        object displayValue = BRIRITOR.Common.Text.FormatText.Instance.GetAttributeValue<object>(dataBoundItem, this.DisplayMember);
                        if (displayValue != null)
                        {
                            builder.Append(displayValue.ToString());
                        }
                        else
                        {
                            builder.Append(string.Empty);
                        }
                        builder.Append(this.MultiSplitChar);
                        selectedRecords.Add(dataBoundItem);
                    }
                }
            }
            base.Text = builder.ToString().Trim(new char[] { this.MultiSplitChar });
            this.m_SelectedValue = selectedValues;
            this.m_SelectedText = base.Text;
            base.SelectionStart = base.Text.Length;
            this.SelectedValueMulti = selectedRecords;
        }

        /// <summary>
        /// A separator found after position 0 splits the text into parts. Otherwise every single
        /// character plus the whole text become the candidates: "AB" gives ["A","B","AB"]. A text
        /// starting with the separator, such as ",A", takes that second path. Candidates are
        /// matched by ValueMember or DisplayMember; a match commits, a miss shows the not-found
        /// hint.
        /// </summary>
        private bool SearchMoreRowFromGrid(string text)
        {
            bool found = false;
            string[] valueSet = null;
            if (text.IndexOf(this.MultiSplitChar) > 0)
            {
                valueSet = text.Split(new char[] { this.MultiSplitChar });
            }
            else
            {
                valueSet = new string[text.Length + 1];
                for (int i = 0; i < text.Length; i++)
                {
                    valueSet[i] = text[i].ToString();
                }
                valueSet[text.Length] = text;
            }
            found = TextSearchFormat.SetSelectedRecord(this.BindDataGridView, valueSet, new string[] { this.ValueMember, this.DisplayMember });
            if (found)
            {
                this.SelectedRecordValue();
                return found;
            }
            this.EmptyHitInstance.ShowHit(ResourcesEx.H_051);
            return found;
        }

        /// <summary>
        /// Filters rows on DisplayMember with the trimmed text. One hit is committed directly.
        /// Several hits commit the grid's current row when IsExistDistinctRecord succeeds; that
        /// relies on the call having made the distinct record current. Otherwise a picker opens. No
        /// hits go to SearchNoneRecord.
        /// </summary>
        private bool SearchRowOfDataTable(string text)
        {
            if (this.DataSource == null)
            {
                return false;
            }
            List<DataRowView> filterByDataTable = TextSearchFormat.GetFilterByDataTable(this.BindDataGridView, this.DisplayMember, text.Trim());
            if (filterByDataTable.Count == 1)
            {
                return this.GoToFilterRecord(filterByDataTable[0]);
            }
            if (filterByDataTable.Count > 1)
            {
                if (TextSearchFormat.IsExistDistinctRecord(this.BindDataGridView, text))
                {
                    return this.GoToFilterRecord(this.BindDataGridView.CurrentRow.DataBoundItem);
                }
                return this.OpenMultiSelectForm(text, filterByDataTable);
            }
            return this.SearchNoneRecord(text);
        }

        /// <summary>
        /// List version of the search. With several hits, SetSelectedRecord with an empty field
        /// list decides whether the grid's current row can be committed before the picker is shown.
        /// </summary>
        private bool SearchRowOfListT(string text)
        {
            if (this.DataSource == null)
            {
                return false;
            }
            List<object> filterByListT = TextSearchFormat.GetFilterByListT(this.BindDataGridView, this.DisplayMember, text.Trim());
            if (filterByListT.Count == 1)
            {
                return this.GoToFilterRecord(filterByListT[0]);
            }
            if (filterByListT.Count > 1)
            {
                if (TextSearchFormat.SetSelectedRecord(this.BindDataGridView, text, new string[0]))
                {
                    object dataBoundItem = this.BindDataGridView.CurrentRow.DataBoundItem;
                    return this.GoToFilterRecord(dataBoundItem);
                }
                return this.OpenMultiSelectForm(text, filterByListT);
            }
            return this.SearchNoneRecord(text);
        }

        /// <summary>
        /// Shows the shared modal picker with only the matching rows and the same column objects as
        /// the drop-down. GetRange copies the list, not the columns.
        /// </summary>
        private bool OpenMultiSelectForm(string text, object mySource)
        {
            this.ReSetMultiSelectForm();
            DataGridViewStyleConfig config = new DataGridViewStyleConfig();
            config.BindSource = mySource;
            List<DataGridViewColumn> collection = this.DropGridStyle.Items.GetRange(0, this.DropGridStyle.Items.Count);
            config.Items.AddRange(collection);
            UMultiSelectForm.Instance.GridStyle = config;
            UMultiSelectForm.Instance.ShowDialog();
            // Closing the picker without OK accepts the typed text as free entry in non-validate
            // mode (true) and fails in validate mode (false).
            if (UMultiSelectForm.Instance.DialogResult != DialogResult.OK)
            {
                if (!this.ValidateRecord)
                {
                    this.NoValidateRecord(text);
                    return true;
                }
                return false;
            }
            return this.GoToFilterRecord(UMultiSelectForm.Instance.SelectedResult);
        }

        /// <summary>
        /// When the drop-down is no wider than 2 pixels, the picker's grid width is computed from
        /// the columns instead of copied from the drop-down.
        /// </summary>
        private void ReSetMultiSelectForm()
        {
            if (this.DropMenu.Width <= 2)
            {
                int gridWidth = this.GetGridWidth();
                UMultiSelectForm.Instance.GridWidth = gridWidth;
            }
            else
            {
                UMultiSelectForm.Instance.GridWidth = this.DropMenu.Width;
            }
        }

        /// <summary>
        /// Validate mode: a non-null custom query result starts the matching search again with the
        /// text as the handler left it. Otherwise AfterNoFindRecord is raised, validation is marked
        /// failed, and the hint appears unless cancelled; the result is false. Non-validate mode
        /// always succeeds: the custom query result, possibly null, becomes the value, or
        /// NoValidateRecord takes the text.
        /// </summary>
        private bool SearchNoneRecord(string text)
        {
            if (this.ValidateRecord)
            {
                if (this.OnCustomQueryRecord != null)
                {
                    object queryResult = this.OnCustomQueryRecord(ref text);
                    if (queryResult != null)
                    {
                        bool found;
                        if (BindDataGridView.DataType == BindDataTypes.DataTable)
                        {
                            found = this.SearchRowOfDataTable(text);
                        }
                        else
                        {
                            found = this.SearchRowOfListT(text);
                        }
                        return found;
                    }
                }
                CancelEventArgs e = new CancelEventArgs();
                e.Cancel = false;
                if (this.AfterNoFindRecord != null)
                {
                    this.AfterNoFindRecord(this, e);
                }
                this.IsValidatePass = false;
                if (!e.Cancel)
                {
                    this.EmptyHitInstance.ShowHit(ResourcesEx.H_051);
                }
                return false;
            }
            if (this.OnCustomQueryRecord != null)
            {
                this.m_SelectedValue = this.OnCustomQueryRecord(ref text);
                this.m_SelectedText = text;
                this.m_LastOperate = 2;
                return true;
            }
            this.NoValidateRecord(text);
            return true;
        }

        /// <summary>
        /// Accepts typed text that matches no record: no value, the typed text as SelectedText,
        /// marked as committed. The stored record and the grid are not touched.
        /// </summary>
        private void NoValidateRecord(string text)
        {
            this.m_SelectedValue = null;
            this.m_SelectedText = text;
            this.m_LastOperate = 2;
            if (this.AfterNoValidateRecord != null)
            {
                this.AfterNoValidateRecord(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the first binding is considered. A DataView source gets a column write and a
        /// BindingSource gets a property write; any other source type is ignored. The only caller
        /// in this class passes false, so the grid's value is written rather than null.
        /// </summary>
        private void SetDataBindingValue(bool forciblyEmpty)
        {
            if ((this.DataBindings != null) && (this.DataBindings.Count != 0))
            {
                DataView dataSource = this.DataBindings[0].DataSource as DataView;
                if (dataSource != null)
                {
                    this.SetDataTableBindValue(dataSource, forciblyEmpty);
                }
                else
                {
                    BindingSource bindingSource = this.DataBindings[0].DataSource as BindingSource;
                    if (bindingSource != null)
                    {
                        this.SetObjectBindValue(bindingSource, forciblyEmpty);
                    }
                }
            }
        }

        /// <summary>
        /// Needs a non-empty view, a binding field and a current grid row. The current bound row is
        /// written only when its field differs: a field holding 3 with chosen value 5 becomes 5,
        /// while a field already holding 5 is left alone. EndEdit then commits the edit to the row.
        /// </summary>
        private void SetDataTableBindValue(DataView mySource, bool forciblyEmpty)
        {
            if ((mySource != null) && (mySource.Count != 0))
            {
                string bindingField = this.DataBindings[0].BindingMemberInfo.BindingField;
                if (!string.IsNullOrEmpty(bindingField) && (this.BindDataGridView.CurrentRow != null))
                {
                    object bindValue = null;
                    if (!forciblyEmpty)
                    {
                        DataRowView dataBoundItem = this.BindDataGridView.CurrentRow.DataBoundItem as DataRowView;
                        if (dataBoundItem == null)
                        {
                            return;
                        }
                        bindValue = dataBoundItem[this.ValueMember];
                    }
                    DataRowView current = this.DataBindings[0].BindingManagerBase.Current as DataRowView;
                    if ((current != null) && !object.Equals(current[bindingField], bindValue))
                    {
                        current[bindingField] = bindValue;
                        current.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Needs a BindingSource positioned on a non-null item, a binding field and a current grid
        /// row. The value is read from the grid row as a DataRowView; if the row is not one,
        /// nothing is written. The value is set through the public property named by the binding
        /// field, then EndEdit commits it.
        /// </summary>
        private void SetObjectBindValue(BindingSource mySource, bool forciblyEmpty)
        {
            if (((mySource != null) && (mySource.Count != 0)) && ((mySource.Position >= 0) && (mySource.Current != null)))
            {
                Type type = mySource.Current.GetType();
                string bindingField = this.DataBindings[0].BindingMemberInfo.BindingField;
                if (!string.IsNullOrEmpty(bindingField) && (this.BindDataGridView.CurrentRow != null))
                {
                    object bindValue = null;
                    if (!forciblyEmpty)
                    {
                        DataRowView dataBoundItem = this.BindDataGridView.CurrentRow.DataBoundItem as DataRowView;
                        if (dataBoundItem == null)
                        {
                            return;
                        }
                        bindValue = dataBoundItem[this.ValueMember];
                    }
                    PropertyInfo property = type.GetProperty(bindingField);
                    if (property != null)
                    {
                        property.SetValue(mySource.Current, bindValue, null);
                        mySource.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Only creates the component container; the drop-down grid itself is built in
        /// CreateBindControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
