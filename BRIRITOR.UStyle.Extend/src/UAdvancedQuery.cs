/*
 * Manages a list of query conditions and turns it into an SQL WHERE fragment plus a readable
 * summary. Each grid row in ConditionSource holds one condition: its relation, column, operator
 * and value, plus the index of its UQueryBindItem in QueryCollection. The relation, column and
 * operator combos and the value editor above the grid edit the current row. Their change handlers
 * write straight into that row's DataRowView, and PositionChanged on the binding manager loads a
 * row back into the editors. Callers add items with the AddQueryCondition* methods, then call
 * InitQueryControl, then call GetAdvancedQuerySql to read the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.Common;
using BRIRITOR.Common.Text;
using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 高级查询
    /// </summary>
    [ToolboxBitmap(typeof(PrintPreviewDialog))]
    public partial class UAdvancedQuery : UUserControl, IUStyle
    {
        /// <summary>
        /// 关系列源
        /// </summary>
        private DataTable m_RelationSource;
        /// <summary>
        /// 关系列源
        /// </summary>
        private DataTable RelationSource
        {
            get 
            {
                // Built lazily on first read, so the two relation rows are created once and the
                // same table is reused by every later InitQueryControl call.
                if (m_RelationSource == null)
                {
                    m_RelationSource = new DataTable();
                    // OperatorValue holds the text that is written into the SQL. OperatorDisplay
                    // is what the combo and the summary text show.
                    m_RelationSource.Columns.Add("OperatorValue");
                    m_RelationSource.Columns.Add("OperatorDisplay");

                    // The values "And" and "Or" become the prefix of each SQL fragment, and
                    // GetAdvancedQuerySql strips whichever of them leads the finished string.
                    m_RelationSource.Rows.Add(new object[] { "And", "并且" });
                    m_RelationSource.Rows.Add(new object[] { "Or", "或者" });
                }
                return m_RelationSource; 
            }
        }


        /// <summary>
        /// 符号列源
        /// </summary>
        private DataTable m_OperatorSource;
        /// <summary>
        /// 符号列源
        /// </summary>
        private DataTable OperatorSource
        {
            get
            {
                // Created once. FilterOperator later narrows what the combo shows by setting a
                // RowFilter on this table's DefaultView, not by removing rows.
                if (m_OperatorSource == null)
                {
                    m_OperatorSource = new DataTable();
                    // BindControlName carries the operator key that CombinationQuerySql and
                    // CreateSQLValueText compare against, for example "Operator_Like".
                    // OperatorText is the caption shown.
                    m_OperatorSource.Columns.Add("BindControlName");
                    m_OperatorSource.Columns.Add("OperatorText");

                    // Seven rows in all. The RowFilter expressions in FilterOperator test these
                    // BindControlName keys by exact string.
                    m_OperatorSource.Rows.Add(new object[] { "Operator_Like", "包含" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_NotLike", "不包含" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_LeftLike", "以...开始" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_NotLeftLike", "不以...开始" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_RightLike", "以...结束" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_NotRightLike", "不以...结束" });
                    m_OperatorSource.Rows.Add(new object[] { "Operator_Equal", "等于" });
                }
                return m_OperatorSource; 
            }
        }


        /// <summary>
        /// 条件列源
        /// </summary>
        private DataTable m_ConditionSource;
        /// <summary>
        /// 条件列源
        /// </summary>
        private DataTable ConditionSource
        {
            get 
            {
                // One row of this table is one condition in the grid. It is created once and bound
                // to t_dgv_Condition by InitQueryControl.
                if (m_ConditionSource == null)
                {
                    // Columns added by name alone get the string type, so bindTabIndex is stored
                    // as text and is parsed back with Convert.ToInt32 wherever it is read.
                    m_ConditionSource = new DataTable();
                    m_ConditionSource.Columns.Add("OperatorDisplay");
                    m_ConditionSource.Columns.Add("DisplayMember");
                    m_ConditionSource.Columns.Add("OperatorText");
                    m_ConditionSource.Columns.Add("ValueText");
                    m_ConditionSource.Columns.Add("OperatorValue");
                    m_ConditionSource.Columns.Add("ValueMember");
                    m_ConditionSource.Columns.Add("BindControlName");
                    m_ConditionSource.Columns.Add("SelectedItem");
                    // bindTabIndex stores the position of the chosen item in QueryCollection,
                    // which equals t_cmb_Column.SelectedIndex because that combo is bound to the
                    // same list. Reordering QueryCollection after rows exist would make stored
                    // rows point to other items.
                    m_ConditionSource.Columns.Add("bindTabIndex");
                }
                return m_ConditionSource; 
            }
        }

        /// <summary>
        /// 当前组件的类型
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前组件的类型")]
        [Browsable(false)]
        public ControlTypes ControlType
        {
            // Fixed value for the IUStyle contract. It does not depend on any state.
            get { return ControlTypes.UAdvancedQuery; }
        }

        /// <summary>
        /// Currency manager for ConditionSource. It stays null until InitQueryControl runs, and the
        /// Add and Delete handlers and PositionChanged return early while it is null.
        /// </summary>
        private BindingManagerBase m_BindManager;

        /// <summary>
        /// Filled by AddQueryCondition, or replaced through the setter. Indices into this list are
        /// stored in rows as bindTabIndex.
        /// </summary>
        private List<UQueryBindItem> m_QueryCollection;
        /// <summary>
        /// 查询绑定对象集合
        /// </summary>
        [Category("UStyle控件集"), Description("定义高级查询控件的查询绑定对象集合"), Localizable(true)]
        [Browsable(false)]
        public List<UQueryBindItem> QueryCollection 
        {
            get { return m_QueryCollection; }
            // Replacing the list after InitQueryControl leaves t_cmb_Column bound to the old list
            // and leaves stored bindTabIndex values pointing at the new one.
            set { m_QueryCollection = value; }
        }

        /// <summary>
        /// 各查询字段的查询语句集合
        /// </summary>
        private List<KeyValuePair<string, string>> m_QuerySQLCollection;
        /// <summary>
        /// 各查询字段的查询语句集合
        /// </summary>
        [Category("UStyle控件集"), Description("获取各查询字段的查询语句集合"), Localizable(true)]
        [Browsable(false)]
        public List<KeyValuePair<string, string>> QuerySQLCollection
        {
            // Null until the first GetAdvancedQuerySql call. Each call then rebuilds it with one
            // column and fragment pair per row that takes part, without the And or Or prefix.
            get { return m_QuerySQLCollection; }
        }

        /// <summary>
        /// Rebuilt on every GetAdvancedQuerySql call with column and value pairs. The value is
        /// stored after FilterQueryValue runs and before it is wrapped for SQL.
        /// </summary>
        private List<KeyValuePair<string, string>> m_MappingCollection;
        /// <summary>
        /// 各查询字段的值映射集合
        /// </summary>
        [Category("UStyle控件集"), Description("获取各查询字段的值映射集合"), Localizable(true)]
        [Browsable(false)]
        public List<KeyValuePair<string, string>> MappingCollection
        {
            // Null until GetAdvancedQuerySql has run at least once.
            get { return m_MappingCollection; }
        }


        /// <summary>
        /// 当前组合查询时是否异常
        /// </summary>
        private bool m_IsException;
        /// <summary>
        /// 当前组合查询时是否异常
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前组合查询时是否异常"), Localizable(true)]
        [Browsable(false)]
        public bool IsException
        {
            // True only after the most recent GetAdvancedQuerySql stopped on a DateTime row whose
            // value was not a date.
            get { return m_IsException; }
        }


        /// <summary>
        /// 日期时间控件
        /// </summary>
        private UDateTimePicker m_DateTimeValue;
        /// <summary>
        /// 值下拉框集合
        /// </summary>
        private Dictionary<string, Control> m_ComboBoxCollection;

        /// <summary>
        /// Static, so it is read once per type and used as the separator between SQL parts in
        /// CombinationQuerySql.
        /// </summary>
        private static string s_Space = BRIRITOR.UStyle.Properties.ResourcesEx.H_027;


        /// <summary>
        /// 构造函数
        /// </summary>
        public UAdvancedQuery()
        {
            // The designer controls must exist before BControlSecurity.ValidateLicense is called.
            m_IsException = false;
            InitializeComponent();
            BControlSecurity.ValidateLicense();
        }

        #region 事件方法

        /// <summary>
        /// 切换绑定管理器对象的当前位置
        /// </summary>
        private void m_BindManager_PositionChanged(object sender, EventArgs e)
        {
            // Position is -1 when the bound list is empty. Nothing is loaded into the editors
            // then.
            if (m_BindManager == null) return;
            if (m_BindManager.Position < 0) return;
            if (t_dgv_Condition.CurrentRow == null) return;

            try
            {
                // The binding position is used as the grid row index, which relies on the grid
                // showing ConditionSource in the same order as its currency manager.
                DataRowView bindRowView = t_dgv_Condition.Rows[m_BindManager.Position].DataBoundItem as DataRowView;
                if (bindRowView == null) return;

                // Runs first so that the right value editor is visible and the operator list is
                // filtered for this column before the combos are given text.
                ShowValueControl(bindRowView);

                // Setting Text on the combos here runs their SelectedIndexChanged handlers, but
                // those handlers return because the combos are not focused, so loading a row does
                // not write back into it.
                t_cmb_Relation.Text = bindRowView["OperatorDisplay"].ToString();
                // An empty DisplayMember means no column has been chosen yet, so the column combo
                // is cleared instead of being matched by text.
                if (string.IsNullOrEmpty(bindRowView["DisplayMember"].ToString()))
                    t_cmb_Column.SelectedIndex = -1;
                else
                    t_cmb_Column.Text = bindRowView["DisplayMember"].ToString();
                t_cmb_Operator.Text = bindRowView["OperatorText"].ToString();
                // The text box gets SelectedItem, the stored raw value. Combo and date editors
                // were already set by ShowValueControl.
                t_txt_Value.Text = bindRowView["SelectedItem"].ToString();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 添加操作
        /// </summary>
        private void t_btn_Add_Click(object sender, EventArgs e)
        {
            // InitQueryControl sets the manager and then calls this handler to create the first
            // row, so it must run after the manager exists.
            if (m_BindManager == null) return;

            // Moving focus off the editor that holds it raises that editor's Validated event, so a
            // pending combo or date value is written into the current row before a new row becomes
            // current.
            if (t_dgv_Condition.CurrentRow != null) t_btn_Add.Focus();

            // The editors are reset first, and the new row copies their state: the current
            // relation and operator, no column and an empty value.
            if (t_cmb_Relation.SelectedIndex < 0) t_cmb_Relation.SelectedIndex = 0;
            if (t_cmb_Operator.SelectedIndex < 0) t_cmb_Operator.SelectedIndex = 0;
            // These programmatic changes do not write into the old row because the Focused guards
            // in the change handlers skip them.
            t_cmb_Column.SelectedIndex = -1;
            t_txt_Value.Text = string.Empty;

            try
            {
                // Casting to DataTable assumes InitQueryControl has bound ConditionSource to the
                // grid.
                DataTable dt = t_dgv_Condition.DataSource as DataTable;
                DataRow dr = dt.NewRow();
                dr["OperatorDisplay"] = t_cmb_Relation.Text;
                dr["DisplayMember"] = t_cmb_Column.Text;
                dr["OperatorText"] = t_cmb_Operator.Text;
                dr["ValueText"] = t_txt_Value.Text;

                // With the column combo cleared, its SelectedValue is empty, so ValueMember stays
                // blank. Blank rows are skipped by GetAdvancedQuerySql until a column is picked.
                dr["OperatorValue"] = t_cmb_Relation.SelectedValue;
                dr["ValueMember"] = t_cmb_Column.SelectedValue;
                dr["BindControlName"] = t_cmb_Operator.SelectedValue;
                dr["SelectedItem"] = t_txt_Value.Text;

                // bindTabIndex is not set here. It is filled only when a column is chosen.
                dt.Rows.Add(dr);

                // A new row has no column yet, so the plain text box is the value editor.
                ReSetControlVisible(t_txt_Value);

                // Making the last row current moves the binding position, which raises
                // PositionChanged and loads the new row into the editors.
                t_dgv_Condition.CurrentCell = t_dgv_Condition[0, t_dgv_Condition.Rows.Count - 1];
                t_dgv_Condition.CurrentCell.Selected = true;
                t_cmb_Column.Focus();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 删除操作
        /// </summary>
        private void t_btn_Delete_Click(object sender, EventArgs e)
        {
            // Deletion goes through the row's DataRowView, so the grid must be bound first.
            if (m_BindManager == null) return;

            if (t_dgv_Condition.CurrentRow == null)
            {
                UMessageBox.Waring(BRIRITOR.UStyle.Properties.ResourcesEx.H_024);
                return;
            }

            // Declining the confirmation leaves the row untouched.
            if (UMessageBox.Ask(BRIRITOR.UStyle.Properties.ResourcesEx.H_025) == DialogResult.No) return;

            try
            {
                DataRowView drv = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // The last remaining row is blanked instead of deleted, so the grid keeps at least
                // one row for the editors to write into.
                if (t_dgv_Condition.Rows.Count == 1)
                {
                    t_cmb_Column.SelectedIndex = -1;
                    t_txt_Value.Text = string.Empty;
                    drv["DisplayMember"] = string.Empty;
                    drv["ValueText"] = string.Empty;
                    drv["ValueMember"] = string.Empty;

                    ReSetControlVisible(t_txt_Value);
                }
                else
                {
                    // Deleting moves the current row to a neighbour. The block below then reloads
                    // the editors from it.
                    drv.Delete();
                }
                // Commits the blanked values in the single-row case.
                drv.EndEdit();

                // If the current row is already selected, the position may not have changed, so
                // the handler is called directly to refresh the editors. Otherwise selecting the
                // row leads to the refresh.
                if (t_dgv_Condition.CurrentRow != null)
                {
                    if (t_dgv_Condition.CurrentRow.Selected)
                        m_BindManager_PositionChanged(null, null);
                    else 
                        t_dgv_Condition.CurrentRow.Selected = true;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 选择对象关系
        /// </summary>
        private void t_cmb_Relation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Focused check means only a user's choice writes into the row. Programmatic
            // changes made by Add, Delete or PositionChanged are ignored.
            if (!t_cmb_Relation.Focused) return;

            if (t_dgv_Condition.CurrentRow == null) return;
            try
            {
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // Both the SQL value and its display text are stored, so the grid and the summary
                // show the caption while the SQL uses the value.
                bindRowView["OperatorValue"] = t_cmb_Relation.SelectedValue.ToString();
                bindRowView["OperatorDisplay"] = t_cmb_Relation.Text;
                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 选择操作列
        /// </summary>
        private void t_cmb_Column_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes into the row only on the user's choice, for the same reason as the relation
            // handler.
            if (!t_cmb_Column.Focused) return;

            if (t_dgv_Condition.CurrentRow == null) return;
            try
            {
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // The combo is bound to QueryCollection, so SelectedItem is the UQueryBindItem
                // itself.
                UQueryBindItem bindItem = t_cmb_Column.SelectedItem as UQueryBindItem;

                // The operator list is filtered before the operator is read below, so the stored
                // operator is one allowed for this value type.
                FilterOperator(bindItem);
                InitValueControl(bindItem);

                /// 设置当前查询的运算符
                if (bindItem.QueryControlType != UQueryControlTypes.DateTimePicker)
                {
                    // A date column keeps its value because InitValueControl has just written the
                    // current time into the row through InitDateTimePicker. Clearing it here would
                    // erase that value.
                    bindRowView["ValueText"] = string.Empty;
                    bindRowView["SelectedItem"] = string.Empty;
                }  

                // Takes whatever operator remains selected after filtering and stores both the key
                // and the caption.
                bindRowView["BindControlName"] = t_cmb_Operator.SelectedValue.ToString();
                bindRowView["OperatorText"] = t_cmb_Operator.Text;
                bindRowView["ValueMember"] = bindItem.ValueMember;
                bindRowView["DisplayMember"] = bindItem.DisplayMember;
                // Stores the list index that later maps this row back to its UQueryBindItem.
                bindRowView["bindTabIndex"] = t_cmb_Column.SelectedIndex;
                
                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 选择值转换对象
        /// </summary>
        private void t_cmb_Operator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made by code, so only the user's choice replaces the row's operator.
            if (!t_cmb_Operator.Focused) return;

            if (t_dgv_Condition.CurrentRow == null) return;
            try
            {
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // Throws if nothing is selected, which the catch below turns into an exception
                // message.
                bindRowView["BindControlName"] = t_cmb_Operator.SelectedValue.ToString();
                bindRowView["OperatorText"] = t_cmb_Operator.Text;
                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 更换数据
        /// </summary>
        private void myComboBox_Validated(object sender, EventArgs e)
        {
            // This handler is attached to external combos by InitComboBox. It runs on Validated
            // and AfterSelectedRecord for UComboBoxGrid and on SelectedIndexChanged for other
            // combos.
            if (t_dgv_Condition.CurrentRow == null) return;
            // Requires the sender to be focused, so clearing a combo in InitComboBox or
            // ShowValueControl does not overwrite the row.
            if (!(sender as Control).Focused) return;

            try
            {
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // A UComboBoxGrid keeps its shown text in SelectedText. A plain ComboBox uses
                // Text. Both store SelectedValue as the raw value, or an empty string when nothing
                // is selected.
                if (sender is UComboBoxGrid)
                {
                    UComboBoxGrid cmb = sender as UComboBoxGrid;
                    bindRowView["ValueText"] = cmb.SelectedText;
                    bindRowView["SelectedItem"] = cmb.SelectedValue == null ? string.Empty : cmb.SelectedValue.ToString();
                }
                else
                {
                    ComboBox cmb = sender as ComboBox;
                    bindRowView["ValueText"] = cmb.Text;
                    bindRowView["SelectedItem"] = cmb.SelectedValue == null ? string.Empty : cmb.SelectedValue.ToString();
                }

                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        /// <summary>
        /// 录入查询文本信息
        /// </summary>
        private void t_txt_Value_TextChanged(object sender, EventArgs e)
        {
            // Only typing by the user updates the row. Setting Text from code in PositionChanged,
            // Add or Delete is ignored.
            if (!t_txt_Value.Focused) return;

            if (t_dgv_Condition.CurrentRow == null) return;
            try
            {
                // Runs before the row is written, so for Int columns a character that breaks the
                // number pattern is already removed when the text is stored.
                InputNumericControl();
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // For text input the shown value and the query value are the same string.
                bindRowView["ValueText"] = t_txt_Value.Text;
                bindRowView["SelectedItem"] = t_txt_Value.Text;
                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void m_DateTimeValue_Validated(object sender, EventArgs e)
        {
            // Called directly from InitDateTimePicker and from AfterDateTimeSelect with null
            // arguments, so it reads the picker field, not the sender.
            if (m_DateTimeValue == null) return;
            if (t_dgv_Condition.CurrentRow == null) return;
            try
            {
                DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                // Both columns get the same formatted text. ShowValueControl parses it back with
                // DateTime.TryParse, and GetAdvancedQuerySql checks it with IsDate and converts it
                // with Convert.ToDateTime.
                bindRowView["ValueText"] = m_DateTimeValue.Value.ToString("yyyy-MM-dd HH:mm:ss");
                bindRowView["SelectedItem"] = m_DateTimeValue.Value.ToString("yyyy-MM-dd HH:mm:ss");
                bindRowView.EndEdit();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        private void m_DateTimeValue_AfterDateTimeSelect(object sender)
        {
            // Choosing a date writes it into the row at once, without waiting for the picker to
            // lose focus.
            m_DateTimeValue_Validated(null, null);
        } 

        #endregion


        /// <summary>
        /// 添加文本型查询
        /// </summary>
        /// <param name="displayMember">用于显示的数据列名称</param>
        /// <param name="valueMember">源值数据的列名称</param>
        public void AddQueryConditionOfText(string displayMember, string valueMember)
        {
            // Uses no bind control and no nested query parameters. The value type String allows
            // the five operators FilterOperator keeps for it.
            AddQueryCondition(displayMember, valueMember, UQueryValueTypes.String, UQueryControlTypes.TextBox, null,null);
        }
        /// <summary>
        /// 添加日期型查询
        /// </summary>
        /// <param name="displayMember">用于显示的数据列名称</param>
        /// <param name="valueMember">源值数据的列名称</param>
        public void AddQueryConditionOfDate(string displayMember, string valueMember)
        {
            // With the DateTime type, FilterOperator shows only the comparison operators, and the
            // value is turned into SQL by DateTimeScript.
            AddQueryCondition(displayMember, valueMember, UQueryValueTypes.DateTime, UQueryControlTypes.DateTimePicker, null,null);
        }
        /// <summary>
        /// 添加下拉框查询
        /// </summary>
        /// <param name="displayMember">用于显示的数据列名称</param>
        /// <param name="valueMember">源值数据的列名称</param>
        /// <param name="queryValueType">当前查询时查询值的类型</param>
        /// <param name="bindControl">绑定对象</param>
        public void AddQueryConditionOfComboBox(string displayMember, string valueMember, UQueryValueTypes queryValueType, Control bindControl)
        {
            // bindControl must be a ComboBox, because InitComboBox casts it and then sets its
            // name, size and position.
            AddQueryCondition(displayMember, valueMember, queryValueType, UQueryControlTypes.ComboBox, bindControl,null);
        }
        /// <summary>
        /// 添加下拉框查询
        /// </summary>
        /// <param name="displayMember">用于显示的数据列名称</param>
        /// <param name="valueMember">源值数据的列名称</param>
        /// <param name="queryValueType">当前查询时查询值的类型</param>
        /// <param name="bindControl">绑定对象</param>
        public void AddQueryConditionOfComboBoxGrid(string displayMember, string valueMember, UQueryValueTypes queryValueType, Control bindControl) 
        {
            // bindControl must be a UComboBoxGrid, because InitComboBox casts it to hook its
            // AfterSelectedRecord event.
            AddQueryCondition(displayMember, valueMember, queryValueType, UQueryControlTypes.ComboBoxGrid, bindControl,null);
        }
        /// <summary>
        /// 添加查询项
        /// </summary>
        /// <param name="displayMember">用于显示的数据列名称</param>
        /// <param name="valueMember">源值数据的列名称</param>
        /// <param name="queryValueType">当前查询的值类型</param>
        /// <param name="queryControlType">当前查询的控件类型</param>
        /// <param name="bindControl">绑定控件</param>
        public void AddQueryCondition(string displayMember, string valueMember, UQueryValueTypes queryValueType, UQueryControlTypes queryControlType, Control bindControl = null,NestQueryParams nestQueryParam = null)
        {
            // Each call appends a new item. Adding the same column twice gives two entries with
            // their own indices.
            UQueryBindItem queryItem = new UQueryBindItem();
            queryItem.DisplayMember = displayMember;
            queryItem.ValueMember = valueMember;
            queryItem.QueryValueType = queryValueType;
            queryItem.QueryControlType = queryControlType;
            queryItem.BindControl = bindControl;
            queryItem.NestQueryParam = nestQueryParam;

            // The list is created on the first add, so InitQueryControl can succeed only after at
            // least one add call or after a list has been set.
            if (m_QueryCollection == null) m_QueryCollection = new List<UQueryBindItem>();
            QueryCollection.Add(queryItem);
        }
        /// <summary>
        /// 初始化查询控件
        /// </summary>
        public void InitQueryControl()
        {
            // Throws as a warning when no query items exist. Other failures below are shown in a
            // message box instead.
            if (QueryCollection == null) 
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_022, ExceptionType.Warning);

            try
            {
                // ValueMember and DisplayMember are set before DataSource so the binding uses
                // these columns from the start.
                t_cmb_Relation.ValueMember = "OperatorValue";
                t_cmb_Relation.DisplayMember = "OperatorDisplay";
                t_cmb_Relation.DataSource = RelationSource;
                t_cmb_Relation.SelectedIndex = 0;

                // Binding to OperatorSource lets FilterOperator narrow the list through the
                // table's DefaultView.
                t_cmb_Operator.ValueMember = "BindControlName";
                t_cmb_Operator.DisplayMember = "OperatorText";
                t_cmb_Operator.DataSource = OperatorSource;
                t_cmb_Operator.SelectedIndex = 0;

                t_cmb_Column.ValueMember = "ValueMember";
                t_cmb_Column.DisplayMember = "DisplayMember";
                // The combo binds to the UQueryBindItem list itself, so its SelectedIndex equals
                // the list index stored as bindTabIndex.
                t_cmb_Column.DataSource = QueryCollection;

                // Shows four columns of ConditionSource with fixed captions and widths. The other
                // columns stay hidden in the data.
                DataGridViewStyleConfig gridStyle = new DataGridViewStyleConfig();
                gridStyle.ShowColumnMenu = false;
                gridStyle.EndColumnAutoSize = true;
                gridStyle.Add("OperatorDisplay", "符号", 50);
                gridStyle.Add("DisplayMember", "列名", 150);
                gridStyle.Add("OperatorText", "运算", 60);
                gridStyle.Add("ValueText", "值", 120);
                gridStyle.BindSource = ConditionSource;

                t_dgv_Condition.BindGridStyle = gridStyle;

                // The binding manager is taken from BindingContext for the same ConditionSource
                // object bound to the grid, so its PositionChanged follows the grid's current row.
                m_BindManager = BindingContext[ConditionSource];
                m_BindManager.PositionChanged += new EventHandler(m_BindManager_PositionChanged);

                // Creates the first empty condition row. It must run after m_BindManager is set,
                // because the Add handler returns while the manager is null.
                t_btn_Add_Click(null, null);

                // Blanks the column fields of that row, so it is skipped by GetAdvancedQuerySql
                // until the user picks a column.
                if (t_dgv_Condition.CurrentRow != null)
                {
                    DataRowView bindRowView = t_dgv_Condition.CurrentRow.DataBoundItem as DataRowView;
                    bindRowView["ValueMember"] = string.Empty;
                    bindRowView["DisplayMember"] = string.Empty;
                    bindRowView.EndEdit();
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }        
        }
        /// <summary>
        /// 清除查询控件信息
        /// </summary>
        public void ClearQueryControl()
        {
            // Each pass removes the row at index 0 and then steps i back to 0, so the loop runs
            // until RowCount reaches zero.
            for (int i = 0; i < t_dgv_Condition.RowCount; i++)
            {
                t_dgv_Condition.Rows.RemoveAt(i);
                i--;
            }
        }
        /// <summary>
        /// 获取高级查询文本语句
        /// </summary>
        /// <returns></returns>
        public string GetAdvancedQuerySql(out string totalQueryText, DatabaseTypes myType = DatabaseTypes.SqlServer)
        {
            // Throws as a warning when no query items were ever added.
            if (QueryCollection == null)
                throw new UStyleException(BRIRITOR.UStyle.Properties.ResourcesEx.H_023, ExceptionType.Warning);

            // State from the previous call is reset, so after this call QuerySQLCollection and
            // MappingCollection describe this call only.
            m_IsException = false;
            m_QuerySQLCollection = new List<KeyValuePair<string, string>>();
            m_MappingCollection = new List<KeyValuePair<string, string>>();

            StringBuilder totalQueryContent = new StringBuilder();
            StringBuilder querySql = new StringBuilder();

            string myRelation = string.Empty;
            string myOperator = string.Empty;
            string myColumn = string.Empty;
            string myValue = string.Empty;
            int myIndex = -1;

            // Reads the DefaultView, so the rows are taken in the order and under the filter of
            // that view.
            DataView m_DataView = (t_dgv_Condition.DataSource as DataTable).DefaultView;
            for (int i = 0; i < m_DataView.Count; i++)
            {
                // Rows with no column chosen take no part: no SQL, no summary text and no mapping
                // entry.
                if (string.IsNullOrEmpty(m_DataView[i]["ValueMember"].ToString())) continue;

                myRelation = m_DataView[i]["OperatorValue"].ToString();
                myOperator = m_DataView[i]["BindControlName"].ToString();
                myColumn = m_DataView[i]["ValueMember"].ToString();
                myValue = m_DataView[i]["SelectedItem"].ToString();
                // bindTabIndex is set together with ValueMember when a column is chosen, so any
                // row that passes the check above has an index here.
                myIndex = Convert.ToInt32(m_DataView[i]["bindTabIndex"]);
                UQueryBindItem bindItem = QueryCollection[myIndex];

                switch (bindItem.QueryValueType)
                {
                    case UQueryValueTypes.Int:
                        // An Int row with an empty value, or with one that does not match an
                        // optional minus followed by digits, is skipped silently. For example, "
                        // 12 " is trimmed to "12" and kept, while "1a" is dropped.
                        if (string.IsNullOrEmpty(myValue)) continue;
                        myValue = FormatText.Instance.ToDBC(myValue.Trim());
                        // The value has just been converted by ToDBC, so full-width digits are
                        // checked in their converted form.
                        if (!System.Text.RegularExpressions.Regex.IsMatch(myValue, @"^\-?(\d+)$")) continue;
                        break;
                    case UQueryValueTypes.DateTime:
                        // The literal "全部" is treated as no filter for date rows, and the row is
                        // skipped.
                        if (myValue == "全部") continue;
                        bool isDate = BRIRITOR.Common.Text.TextToCheck.Instance.IsDate(myValue);
                        // Unlike an Int row, a bad date stops the whole build. It warns, sets
                        // IsException, clears both collections and returns an empty SQL string and
                        // empty summary text.
                        if (!isDate)
                        {
                            UMessageBox.Waring(BRIRITOR.UStyle.Properties.ResourcesEx.H_026);
                            m_IsException = true;
                            totalQueryText = string.Empty;
                            m_QuerySQLCollection.Clear();
                            m_MappingCollection.Clear();
                            return string.Empty;
                        }
                        break;
                }
                // The summary text is built before FilterQueryValue changes the value, so it shows
                // the row's ValueText as the user entered it.
                CombinationQueryText(ref totalQueryContent, m_DataView, i);
                // Strips every occurrence of the H_039 resource text from the value before
                // CreateSQLValueText wraps it.
                myValue = FilterQueryValue(myValue);
                // Each fragment begins with its row's relation, so the first fragment also carries
                // a leading And or Or, which is removed below.
                CombinationQuerySql(ref querySql, bindItem, myRelation, myOperator, myColumn, myValue,myType);

                // The mapping keeps the filtered but unwrapped value, for example the column name
                // paired with the digits of an Int row.
                m_MappingCollection.Add(new KeyValuePair<string, string>(myColumn, myValue));
            }

            string resultSql = querySql.ToString();
            // Length above 2 makes the three-character Substring below valid. For a string that
            // begins with "And" followed by s_Space, the first three characters are dropped.
            if (resultSql.Length > 2)
            {
                // The "Or" check runs after the "And" check on the possibly shortened string.
                if (resultSql.Substring(0, 3) == "And") resultSql = resultSql.Substring(3);
                if (resultSql.Substring(0, 2) == "Or") resultSql = resultSql.Substring(2);
            }

            // The summary and the SQL come from the same loop, so they list the same rows in the
            // same order.
            totalQueryText = totalQueryContent.ToString();
            return resultSql;
        }


        #region 查询控制函数

        /// <summary>
        /// 根据当前查询对象类型过滤操作运算符下拉框内容
        /// </summary>
        private void FilterOperator(UQueryBindItem queryItem)
        {
            DataTable dt = t_cmb_Operator.DataSource as DataTable;
            if (dt == null) return;

            // The combo is bound to this table, so setting DefaultView.RowFilter changes which
            // operators it lists. The table's rows stay in place. Value types not listed below
            // keep whatever filter was set last.
            switch (queryItem.QueryValueType)
            {
                case UQueryValueTypes.String:
                    // Against the seven rows of OperatorSource this leaves five: Like, NotLike,
                    // RightLike, NotRightLike and Equal.
                    dt.DefaultView.RowFilter = "BindControlName<>'Operator_LeftLike' and BindControlName<>'Operator_NotLeftLike' and BindControlName<>'Operator_LargerThan' and BindControlName<>'Operator_LessThan' ";
                    break;
                case UQueryValueTypes.StringOfLeft:
                    // Leaves only the two contains operators. CombinationQuerySql builds
                    // StringOfLeft fragments from these two keys alone.
                    dt.DefaultView.RowFilter = "BindControlName = 'Operator_Like' or BindControlName='Operator_NotLike' ";
                    break;
                case UQueryValueTypes.Int:
                case UQueryValueTypes.DateTime:
                    // Of the seven keys in OperatorSource, only Operator_Equal matches this
                    // filter, so Int and DateTime columns offer that one operator.
                    dt.DefaultView.RowFilter = "BindControlName = 'Operator_Equal' or BindControlName='Operator_NotEqual' or BindControlName='Operator_LargerThan' or BindControlName='Operator_LessThan' ";
                    break;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitValueControl(UQueryBindItem queryItem)
        {
            // Picks the value editor for the chosen column and resets its value. The
            // DateTimePicker case also writes the current time into the current row.
            switch (queryItem.QueryControlType)
            {
                // TextBox, TextBoxOfNest and any other type fall back to the plain text box,
                // cleared.
                default:
                    t_txt_Value.Text = string.Empty;
                    ReSetControlVisible(t_txt_Value);
                    break;
                // Both combo kinds share InitComboBox. The difference is only in which events get
                // hooked.
                case UQueryControlTypes.ComboBoxGrid:
                case UQueryControlTypes.ComboBox:
                    InitComboBox(queryItem);
                    break;
                case UQueryControlTypes.DateTimePicker:
                    InitDateTimePicker();
                    break;
            }
        }
        /// <summary>
        /// 显示当前查询控件
        /// </summary>
        private void ShowValueControl(DataRowView bindRowView)
        {
            // A row with no column chosen shows the text box and skips operator filtering.
            if (string.IsNullOrEmpty(bindRowView["bindTabIndex"].ToString()))
            {
                ReSetControlVisible(t_txt_Value);
                return;
            }

            // Maps the row back to its UQueryBindItem through the stored index, then filters the
            // operator list for that item's value type.
            int myIndex = Convert.ToInt32(bindRowView["bindTabIndex"]);
            UQueryBindItem bindItem = QueryCollection[myIndex];
            // Control types not handled in this switch, such as TextBoxOfNest, leave the value
            // editors as they were.
            FilterOperator(bindItem);
            switch (bindItem.QueryControlType)
            {
                case UQueryControlTypes.TextBox:
                    t_txt_Value.Text = bindRowView["SelectedItem"].ToString();
                    ReSetControlVisible(t_txt_Value);
                    break;
                case UQueryControlTypes.ComboBoxGrid:
                case UQueryControlTypes.ComboBox:
                    {
                        // Combos are registered under the item's ValueMember by InitComboBox when
                        // the column is first picked.
                        ComboBox cmb = m_ComboBoxCollection[bindItem.ValueMember] as ComboBox;
                        if (cmb != null)
                        {
                            // The combo is matched by its shown text, ValueText. An empty
                            // ValueText clears the selection instead.
                            if (string.IsNullOrEmpty(bindRowView["ValueText"].ToString()))
                                cmb.SelectedIndex = -1;
                            else
                                cmb.Text = bindRowView["ValueText"].ToString();

                            ReSetControlVisible(cmb);
                        }
                    }
                    break;
                case UQueryControlTypes.DateTimePicker:
                    DateTime tryValue;
                    // ValueText holds the text written by m_DateTimeValue_Validated. If it does
                    // not parse, the picker is shown empty.
                    bool existDateTime = DateTime.TryParse(bindRowView["ValueText"].ToString(), out tryValue);
                    if (existDateTime)
                        m_DateTimeValue.Value = tryValue;
                    else
                        m_DateTimeValue.SetEmptyValue();

                    ReSetControlVisible(m_DateTimeValue);
                    break;
            }
        }

        /// <summary>
        /// 初始化下拉框控件
        /// </summary>
        private void InitComboBox(UQueryBindItem queryItem)
        {
            // One combo per ValueMember is kept for the life of this control and reused each time
            // its column is chosen again.
            if (m_ComboBoxCollection == null) 
                m_ComboBoxCollection = new Dictionary<string,Control>();

            ComboBox comboBox = null;
            // Looking up by ValueMember means two query items with the same ValueMember share one
            // combo, the one created for the first of them.
            if (m_ComboBoxCollection.ContainsKey(queryItem.ValueMember)) comboBox = m_ComboBoxCollection[queryItem.ValueMember] as ComboBox;

            if (comboBox == null)
            {
                // The caller's own bind control is adopted: renamed and laid over the value text
                // box, so it takes the text box's place in layout and tab order.
                comboBox = queryItem.BindControl as ComboBox;

                comboBox.Name = queryItem.ValueMember;
                comboBox.Size = t_txt_Value.Size;
                comboBox.Location = t_txt_Value.Location;
                comboBox.TabIndex = t_txt_Value.TabIndex;

                // Grid combos report a choice through Validated and AfterSelectedRecord. Plain
                // combos use SelectedIndexChanged. All three lead to myComboBox_Validated.
                if (queryItem.QueryControlType == UQueryControlTypes.ComboBoxGrid)
                {
                    UComboBoxGrid comboBoxGrid = comboBox as UComboBoxGrid;
                    comboBoxGrid.Validated += new EventHandler(myComboBox_Validated);
                    comboBoxGrid.AfterSelectedRecord += new EventHandler(myComboBox_Validated);
                }
                else
                {
                    // SelectedIndexChanged fires on programmatic changes too, which is why
                    // myComboBox_Validated checks Focused.
                    comboBox.SelectedIndexChanged += new EventHandler(myComboBox_Validated);
                } 

                // The combo joins the group box, alongside the text box it overlays.
                t_gb_Advanced.Controls.Add(comboBox);
                m_ComboBoxCollection.Add(comboBox.Name, comboBox);
            }

            // Each time the column is picked, the combo starts empty. The row's value was already
            // cleared by the column handler.
            comboBox.Text = string.Empty;
            comboBox.SelectedIndex = -1;
            ReSetControlVisible(comboBox);
        }

        /// <summary>
        /// 初始化日期时间控件
        /// </summary>
        private void InitDateTimePicker()
        {
            // One picker is created on first use and reused for every date column.
            if (m_DateTimeValue == null)
            {
                m_DateTimeValue = new UDateTimePicker();
                m_DateTimeValue.Size = t_txt_Value.Size;
                m_DateTimeValue.Location = t_txt_Value.Location;
                m_DateTimeValue.TabIndex = t_txt_Value.TabIndex;

                m_DateTimeValue.Validated += new EventHandler(m_DateTimeValue_Validated);
                m_DateTimeValue.AfterDateTimeSelect += new ObjectParamVoidDelegate(m_DateTimeValue_AfterDateTimeSelect);

                t_gb_Advanced.Controls.Add(m_DateTimeValue);
            }

            // Setting the current time and then calling the Validated handler means a newly picked
            // date column holds a value at once, not an empty one.
            m_DateTimeValue.Value = DateTime.Now;
            ReSetControlVisible(m_DateTimeValue);
            m_DateTimeValue_Validated(null, null);
        }

        /// <summary>
        /// 重新设置当前控件是否可见,行为绑定对象
        /// </summary>
        private void ReSetControlVisible(Control myControl)
        {
            // Shows only the requested value editor and hides the others, so the controls stacked
            // at the same spot do not overlap visibly or take tab stops.
            if (myControl == t_txt_Value)
            {
                t_txt_Value.BringToFront();
                t_txt_Value.TabStop = true;
                t_txt_Value.Visible = true;
            }
            else
            {
                // Any target other than the text box hides the text box first.
                t_txt_Value.TabStop = false;
                t_txt_Value.Visible = false;

                // The picker is shown and the method returns when it is the target. Otherwise the
                // picker is hidden.
                if (m_DateTimeValue != null)
                {
                    if (myControl == m_DateTimeValue)
                    {
                        m_DateTimeValue.BringToFront();
                        m_DateTimeValue.TabStop = true;
                        m_DateTimeValue.Visible = true;
                        return;
                    }
                    else
                    {
                        m_DateTimeValue.TabStop = false;
                        m_DateTimeValue.Visible = false;
                    }
                }

                // Combos are checked in dictionary order. Each one before the target is hidden,
                // and the loop stops once the target is shown.
                if (m_ComboBoxCollection != null)
                {
                    foreach (Control cmb in m_ComboBoxCollection.Values)
                    {
                        if (cmb == myControl)
                        {
                            cmb.BringToFront();
                            cmb.TabStop = true;
                            cmb.Visible = true;
                            return;
                        }
                        else
                        {
                            cmb.Visible = false;
                            cmb.TabStop = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 输入数字控制
        /// </summary>
        private void InputNumericControl()
        {
            // Reads the column from the combo, not from the row, so it works on the column
            // currently selected in the editors.
            UQueryBindItem bindItem = t_cmb_Column.SelectedItem as UQueryBindItem;
            if (bindItem == null) return;

            // Only Int columns restrict typing. Other types accept any text.
            if (bindItem.QueryValueType != UQueryValueTypes.Int) return;

            // Trimmed and converted by ToDBC before the test, so full-width digits are accepted in
            // their converted form.
            string textValue = t_txt_Value.Text.Trim();
            textValue = FormatText.Instance.ToDBC(textValue);

            if (string.IsNullOrEmpty(textValue)) return;

            // Allows an optional leading minus followed by at least one digit.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^\-?(\d+)$");
            if (!regex.IsMatch(textValue))
            {
                // Only the last character is removed, and the cursor moves to the end. For
                // example, typing "12a" gives "12". The text written back is the trimmed and
                // converted form.
                textValue = textValue.Substring(0, textValue.Length - 1);
                t_txt_Value.Text = textValue;
                t_txt_Value.SelectionStart = textValue.Length;
            }
        }


        /// <summary>
        /// 组合查询文本语句
        /// </summary>
        /// <param name="myQueryText">查询文本语句</param>
        /// <param name="myDataView">查询列源表</param>
        /// <param name="rowIndex">当前索引</param>
        private void CombinationQueryText(ref StringBuilder myQueryText, DataView myDataView, int rowIndex)
        {
            // The relation text is omitted only for DataView row 0. Every other row that takes
            // part gets the H_027 text and the relation caption before its column.
            if (rowIndex == 0)
                myQueryText.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_027);
            else
                myQueryText.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_027 + myDataView[rowIndex]["OperatorDisplay"].ToString());

            // Each row adds one line to the summary: column caption, operator caption and shown
            // value, ending in a line break.
            myQueryText.Append(myDataView[rowIndex]["DisplayMember"].ToString());
            myQueryText.Append(myDataView[rowIndex]["OperatorText"].ToString());
            myQueryText.AppendLine(myDataView[rowIndex]["ValueText"].ToString());
        }

        /// <summary>
        /// 组合查询SQL语句
        /// </summary>
        private void CombinationQuerySql(ref StringBuilder myQuerySql, UQueryBindItem queryItem, string myRelation, string myOperator, string myColumn, string myValue,DatabaseTypes myType)
        {
            // Collects the fragment without the relation, so the same text goes into
            // QuerySQLCollection and, after the relation, into the full SQL.
            StringBuilder stbValue = new StringBuilder();

            //获取嵌套查询的参数
            if (queryItem.QueryControlType == UQueryControlTypes.TextBoxOfNest) 
            {
                // Nested queries build a subselect from NestQueryParam: the column, then resource
                // fragments around the nested ValueMember, TableName and DisplayMember, compared
                // with the operator and the prepared value.
                myValue = CreateSQLValueText(queryItem, myOperator, myValue,myType);

                myQuerySql.Append(myRelation + s_Space);
                stbValue.Append(myColumn + s_Space);

                stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_028);
                stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_029 + queryItem.NestQueryParam.ValueMember);
                stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_030 + queryItem.NestQueryParam.TableName);
                stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_031 + queryItem.NestQueryParam.DisplayMember + s_Space + myOperator + s_Space + myValue + BRIRITOR.UStyle.Properties.ResourcesEx.H_032);
            }
            else
            {
                myValue = CreateSQLValueText(queryItem, myOperator, myValue,myType);

                // StringOfLeft picks its fragment from the operator key: H_034 for Operator_Like
                // and H_035 for every other key.
                if (queryItem.QueryValueType == UQueryValueTypes.StringOfLeft)
                {
                    myQuerySql.Append(myRelation + s_Space);
                    stbValue.Append(myColumn + s_Space);
                    if (myOperator == "Operator_Like")
                        stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_034);
                    else
                        stbValue.Append(BRIRITOR.UStyle.Properties.ResourcesEx.H_035);

                    stbValue.Append(myValue + s_Space);
                }
                else if (queryItem.QueryValueType == UQueryValueTypes.DateTime) 
                {
                    // For dates the value is already a complete compare expression built by
                    // DateTimeScript from the column, so the column and operator are not added
                    // again here.
                    myQuerySql.Append(myRelation + s_Space);
                    stbValue.Append(myValue + s_Space);
                }
                else
                {
                    // All other types use the pattern column, operator key, then the prepared
                    // value, each followed by s_Space.
                    myQuerySql.Append(myRelation + s_Space);
                    stbValue.Append(myColumn + s_Space);
                    stbValue.Append(myOperator + s_Space);
                    stbValue.Append(myValue + s_Space);

                }
            }

            // The fragment follows the relation just appended to myQuerySql.
            myQuerySql.Append(stbValue);
            // The recorded fragment is keyed by the row's column and leaves out the relation.
            m_QuerySQLCollection.Add(new KeyValuePair<string, string>(myColumn,stbValue.ToString()));
        }

        /// <summary>
        /// 创建查询时SQL语句值信息
        /// </summary>
        private string CreateSQLValueText(UQueryBindItem queryItem, string myOperator, string myValue, DatabaseTypes myType) 
        {
            // Value types with no case here, such as Int, return the value unchanged, since
            // GetAdvancedQuerySql has already checked it against the digit pattern.
            switch (queryItem.QueryValueType)
            {
                case UQueryValueTypes.String:
                    // Quotes are doubled before wrapping, so for example the value a'b becomes
                    // a''b inside the literal.
                    myValue = EscapeSqlLiteral(myValue);
                    // Operator_Equal wraps the value in H_037 and H_038. Every other operator
                    // wraps it with H_039 on both sides.
                    if (myOperator == "Operator_Equal")
                        myValue = BRIRITOR.UStyle.Properties.ResourcesEx.H_037 + myValue + BRIRITOR.UStyle.Properties.ResourcesEx.H_038;
                    else
                        myValue = BRIRITOR.UStyle.Properties.ResourcesEx.H_039 + myValue + BRIRITOR.UStyle.Properties.ResourcesEx.H_039;
                    break;
                case UQueryValueTypes.StringOfLeft:
                    myValue = EscapeSqlLiteral(myValue);
                    // StringOfLeft wraps the value with H_039 before it and H_038 after it.
                    myValue = BRIRITOR.UStyle.Properties.ResourcesEx.H_039 + myValue + BRIRITOR.UStyle.Properties.ResourcesEx.H_038;
                    break;
                case UQueryValueTypes.DateTime:
                    // GetAdvancedQuerySql has already checked the value with IsDate, which this
                    // conversion relies on. DateTimeScript then builds the compare expression for
                    // the given database type.
                    DateTime dtValue = Convert.ToDateTime(myValue);
                    myValue = DateTimeScript.Instance.GetFilterSqlCompare(myType, queryItem.ValueMember, myOperator, dtValue);
                    break;
            }

            // The result is placed into the fragment by CombinationQuerySql.
            return myValue;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null and empty values both become an empty string.
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 过滤查询值信息
        /// </summary>
        private string FilterQueryValue(string queryValue) 
        {
            // Null or empty values give an empty string, so the replace below never runs on null.
            if (string.IsNullOrEmpty(queryValue)) return string.Empty;

            // Every occurrence is removed, not just those at the ends, before CreateSQLValueText
            // adds its own wrapping.
            queryValue = queryValue.Replace(BRIRITOR.UStyle.Properties.ResourcesEx.H_039, string.Empty);

            return queryValue;
        }   
        #endregion

        /// <summary>
        /// Explicit interface implementation that gives the IUStyle focus call the control's own
        /// Focus.
        /// </summary>
        bool IUStyle.Focus()
        {
            return base.Focus();
        }

    }
}
