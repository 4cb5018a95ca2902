/*
 * Builds one query-condition input for a USimpleQuery and turns its current entry into a SQL
 * fragment. BindQueryItem takes an item, a cache and a mode. In simple mode it adds a single value
 * control that fills the panel. In advanced mode it adds an operator combo on the left, the value
 * control in the middle and an and/or relation combo on the right. CreateQueryScript then reads
 * the bound control, picked by the item's control type, and returns a UQueryScript whose QuerySql
 * compares the field with the entered value. The cache is shared state: new controls are seeded
 * from it, user edits write back to it, and Load restores operator, relation and combo selections
 * from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle.ControlEx {
    /// <summary>
    /// Panel for one query item; it needs BindQueryItem before it is shown, because Load and every
    /// script builder dereference BindItem and BindCache.
    /// </summary>
    internal class UQueryBindPanel : UUserControl {
        /// <summary>
        /// Supplies ValueWidth, which sizes the value control and places the relation combo in
        /// advanced mode.
        /// </summary>
        private USimpleQuery m_Owner;
        /// <summary>
        /// Created only in advanced mode and null in simple mode, so code reading its SelectedValue
        /// must run only in advanced mode.
        /// </summary>
        private UComboBox m_OperatorControl;
        /// <summary>
        /// Holds the "and"/"or" choice; like the operator combo, it exists only in advanced mode.
        /// </summary>
        private UComboBox m_RelationControl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UQueryBindItem _BindItem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UQueryCache _BindCache;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Model.UQueryModes _QueryMode;
        private IContainer components = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UQueryBindPanel(USimpleQuery owner) {
            InitializeComponent();
            m_Owner = owner;
        }

        public UQueryBindItem BindItem {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BindItem; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _BindItem = value; }
        }

        public UQueryCache BindCache {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _BindCache; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _BindCache = value; }
        }

        public Model.UQueryModes QueryMode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _QueryMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _QueryMode = value; }
        }

        /// <summary>
        /// Item, cache and mode are stored before any control is built, because the Create methods
        /// read BindCache.Value and BindItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BindQueryItem(UQueryBindItem myItem, UQueryCache myCache, Model.UQueryModes myMode) {
            this.BindItem = myItem;
            this.BindCache = myCache;
            this.QueryMode = myMode;
            if (myMode == Model.UQueryModes.Simple) {
                // In simple mode the value control is the panel's only child and fills it; an
                // unrecognised control type would give null here.
                Control control = this.CreateQueryControl(myItem);
                control.Dock = DockStyle.Fill;
                this.Controls.Add(control);
            } else {
                // In advanced mode the three controls use fixed locations, and the panel itself is
                // docked instead.
                this.CreateAdvancedControl(myItem);
                this.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// The field name is resolved once and passed to the builder that matches the control type.
        /// The result is null when a text entry contains an apostrophe or the control type has no
        /// case here. It carries no QuerySql when nothing was entered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UQueryScript CreateQueryScript(DatabaseTypes myType) {
            string queryFieldName = this.GetQueryFieldName();
            UQueryScript script = null;
            switch (this.BindItem.QueryControlType) {
                case Model.UQueryControlTypes.TextBox:
                case Model.UQueryControlTypes.TextBoxOfNest:
                    script = this.CreateScriptOfText(queryFieldName);
                    break;
                case Model.UQueryControlTypes.DateTimePicker:
                    script = this.CreateScriptOfDateTime(myType, queryFieldName);
                    break;
                case Model.UQueryControlTypes.ComboBox:
                    script = this.CreateScriptOfComboBox(queryFieldName);
                    break;
                case Model.UQueryControlTypes.ComboBoxGrid:
                    script = this.CreateScriptOfComboGrid(queryFieldName);
                    break;
            }
            // The table alias is copied only when a script exists, so a null result passes
            // straight through.
            if (script != null) script.TableAlisa = this.BindItem.TableAlisa;
            return script;
        }

        /// <summary>
        /// Every control it returns gets the item as Tag and the Enter-to-Tab handler, and is
        /// stored back as the item's BindControl, which the script builders read later. For combo
        /// types the returned control already is BindControl, so that assignment leaves it
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Control CreateQueryControl(UQueryBindItem myItem) {
            Control control = null;
            switch (myItem.QueryControlType) {
                case Model.UQueryControlTypes.TextBox:
                case Model.UQueryControlTypes.TextBoxOfNest:
                    control = this.CreateTextBox(myItem);
                    break;
                case Model.UQueryControlTypes.ComboBox:
                    control = this.CreateComboBox(myItem);
                    break;
                case Model.UQueryControlTypes.ComboBoxGrid:
                    control = this.CreateComboBoxGrid(myItem);
                    break;
                case Model.UQueryControlTypes.DateTimePicker:
                    control = this.CreateDateTimePicker(myItem);
                    break;
            }
            if (control != null) {
                control.Tag = myItem;
                control.KeyDown += new KeyEventHandler(this.QueryControl_KeyDown);
                myItem.BindControl = control;
            }
            return control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UTextBox CreateTextBox(UQueryBindItem myItem) {
            UTextBox box = new UTextBox();
            box.Name = myItem.ValueMember;
            // The text is seeded from the cache before TextChanged is attached, so seeding does
            // not call the handler.
            box.Text = this.BindCache.Value;
            box.TextChanged += new EventHandler(this.TextBox_TextChanged);
            return box;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UComboBox CreateComboBox(UQueryBindItem myItem) {
            // Reuses the combo already held by the item rather than creating one; its cached value
            // is applied later in the Load handler.
            UComboBox box = myItem.BindControl as UComboBox;
            box.SelectedValueChanged += new EventHandler(this.ComboBox_SelectedValueChanged);
            return box;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UComboBoxGrid CreateComboBoxGrid(UQueryBindItem myItem) {
            UComboBoxGrid comboGrid = myItem.BindControl as UComboBoxGrid;
            // DataMember decides whether the cache holds the grid's text or its value. The script
            // builder and the AfterSelectedRecord handler test the same flag, so the three stay
            // consistent.
            if (this.BindItem.DataMember == Model.DataMembers.SelectedText)
                comboGrid.SelectedText = this.BindCache.Value;
            else
                comboGrid.SelectedValue = this.BindCache.Value;
            comboGrid.AfterSelectedRecord += new EventHandler(this.ComboBoxGrid_AfterSelectedRecord);
            return comboGrid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UDateTimePicker CreateDateTimePicker(UQueryBindItem myItem) {
            UDateTimePicker picker = new UDateTimePicker();
            picker.Name = myItem.ValueMember;
            // An empty cache and an unparsable cache both leave the picker in its empty state,
            // which CreateScriptOfDateTime detects through DATE_EMPTY.
            if (string.IsNullOrEmpty(this.BindCache.Value))
                picker.SetEmptyValue();
            else {
                DateTime date;
                if (DateTime.TryParse(this.BindCache.Value, out date))
                    picker.Value = date;
                else
                    picker.SetEmptyValue();
            }
            // The handler is attached after the initial value is set, so seeding from the cache
            // does not write back to it.
            picker.ValueChanged += new EventHandler(this.DateTime_ValueChanged);
            return picker;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateAdvancedControl(UQueryBindItem myItem) {
            this.CreateOperatorControl(myItem);
            this.CreateRelationControl();
            Control control = this.CreateQueryControl(myItem);
            // With ValueWidth 300, the value control spans x 70 to 220 and is 0x15 high. The
            // relation combo sits at 300 - 0x4b = 225 and is 0x41 wide.
            control.Location = new Point(70, 2);
            control.Size = new Size(this.m_Owner.ValueWidth - 150, 0x15);
            this.Controls.Add(control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateOperatorControl(UQueryBindItem myItem) {
            // "=" and "not like" are always offered. Int and DateTime add the four ordering
            // comparisons, String adds "like", and any other value type gets only the first two.
            // Key and Value are equal, so the shown text is the SQL operator itself.
            List<DictionaryEntry> dataSource = new List<DictionaryEntry>();
            dataSource.Add(new DictionaryEntry("=", "="));
            dataSource.Add(new DictionaryEntry("not like", "not like"));
            Model.UQueryValueTypes queryValueType = myItem.QueryValueType;
            if (queryValueType == Model.UQueryValueTypes.Int || queryValueType == Model.UQueryValueTypes.DateTime) {
                dataSource.Add(new DictionaryEntry(">", ">"));
                dataSource.Add(new DictionaryEntry("<", "<"));
                dataSource.Add(new DictionaryEntry(">=", ">="));
                dataSource.Add(new DictionaryEntry("<=", "<="));
            } else if (queryValueType == Model.UQueryValueTypes.String) {
                dataSource.Add(new DictionaryEntry("like", "like"));
            }
            this.m_OperatorControl = new UComboBox();
            this.m_OperatorControl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_OperatorControl.Location = new Point(0, 2);
            this.m_OperatorControl.Size = new Size(0x41, 20);
            this.m_OperatorControl.AutoSize = false;
            this.m_OperatorControl.ValueMember = "Value";
            this.m_OperatorControl.DisplayMember = "Key";
            this.m_OperatorControl.DataSource = dataSource;
            this.m_OperatorControl.SelectedValueChanged += new EventHandler(this.OperatorControl_SelectedValueChanged);
            this.Controls.Add(this.m_OperatorControl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateRelationControl() {
            // Both columns hold the same word, so the displayed relation is also the SQL keyword
            // appended by the builders.
            DataTable table = new DataTable();
            table.Columns.Add("Id");
            table.Columns.Add("Name");
            table.Rows.Add(new object[] { "and", "and" });
            table.Rows.Add(new object[] { "or", "or" });
            this.m_RelationControl = new UComboBox();
            this.m_RelationControl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_RelationControl.Location = new Point(this.m_Owner.ValueWidth - 0x4b, 2);
            this.m_RelationControl.Size = new Size(0x41, 20);
            this.m_RelationControl.AutoSize = false;
            this.m_RelationControl.ValueMember = "Id";
            this.m_RelationControl.DisplayMember = "Name";
            this.m_RelationControl.DataSource = table;
            this.m_RelationControl.SelectedValueChanged += new EventHandler(this.RelationControl_SelectedValueChanged);
            this.Controls.Add(this.m_RelationControl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetQueryFieldName() {
            // Without an alias the bare member name is used. With alias "t" and member "Name" the
            // result is "t.[Name]".
            if (string.IsNullOrEmpty(BindItem.TableAlisa))
                return BindItem.ValueMember;
            
            string queryFieldName = string.Format("{0}.[{1}]", BindItem.TableAlisa, BindItem.ValueMember);
            return queryFieldName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UQueryScript CreateScriptOfText(string myQueryName) {
            UQueryScript result = new UQueryScript();
            result.ValueMember = this.BindItem.ValueMember;
            UTextBox control = this.BindItem.BindControl as UTextBox;
            // A missing control or blank text returns a script that has ValueMember but no
            // QuerySql or Value.
            if ((control == null) || string.IsNullOrEmpty(control.Text)) 
                return result;
            
            // Text containing an apostrophe yields null rather than an escaped value, unlike the
            // combo paths, which double the quote.
            if (control.Text.Contains("'")) 
                return null;

            // Simple mode always does a substring match, e.g. "abc" on t.[Name] gives "t.[Name]
            // like '%abc%'", whatever the value type.
            if (this.QueryMode == Model.UQueryModes.Simple)
                result.QuerySql = string.Format("{0} like '%{1}%'", myQueryName, control.Text);
            else {
                result.QuerySql = CreateAdvancedScript(control.Text, myQueryName);
            }
            result.Value = control.Text;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UQueryScript CreateScriptOfDateTime(DatabaseTypes myType, string myQueryName) {
            UQueryScript result = new UQueryScript();
            result.ValueMember = this.BindItem.ValueMember;
            UDateTimePicker control = this.BindItem.BindControl as UDateTimePicker;
            // Emptiness is judged from the picker's displayed text, not its Value.
            if (control == null || control.Text == BRIRITOR.UStyle.Common.ControlConst.DATE_EMPTY)
                return result; 
            
            if (this.QueryMode == Model.UQueryModes.Simple)
                result.QuerySql = DateTimeScript.Instance.GetFilterSqlCompare(myType, myQueryName, "=", control.Value);
            else {
                // The chosen operator and relation come straight from the advanced combos. With
                // ">=" and "and", the result is the date comparison from DateTimeScript followed
                // by " and", all in parentheses.
                string operatorValue = this.m_OperatorControl.SelectedValue.ToString();
                string relationValue = this.m_RelationControl.SelectedValue.ToString();
                result.QuerySql = string.Format("({0} {1})", 
                    DateTimeScript.Instance.GetFilterSqlCompare(myType, myQueryName, operatorValue, control.Value), relationValue);
            }
            // Value here is the DateTime object itself, while the other builders store strings.
            result.Value = control.Value;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UQueryScript CreateScriptOfComboBox(string myQueryName) {
            UQueryScript result = new UQueryScript();
            result.ValueMember = this.BindItem.ValueMember;
            UComboBox control = this.BindItem.BindControl as UComboBox;
            // A negative SelectedIndex means nothing is selected, so the script is returned
            // without a condition.
            if ((control == null) || (control.SelectedIndex < 0))
                return result;
            
            string value = control.SelectedValue as string;
            // The placeholder entry is treated like no selection.
            if (value == Common.ControlConst.COMBOBOX_EMPTY_VALUE) 
                return result;
            
            // Each apostrophe is doubled so the value stays inside the SQL string literal: O'Neil
            // becomes O''Neil. Result.Value also keeps the doubled form.
            if (value.Contains("'")) 
                value = value.Replace("'", "''");
            
            // StringOfLeft becomes a prefix match ("f like 'abc%'"); every other value type
            // becomes exact equality in simple mode.
            if (this.BindItem.QueryValueType == Model.UQueryValueTypes.StringOfLeft) {
                if (this.QueryMode == Model.UQueryModes.Simple)
                    result.QuerySql = string.Format("{0} like '{1}%'", myQueryName, value);
                else
                    result.QuerySql = CreateAdvancedScript(value, myQueryName);
            } else {
                if (this.QueryMode == Model.UQueryModes.Simple)
                    result.QuerySql = string.Format("{0} = '{1}'", myQueryName, value);
                else
                    result.QuerySql = CreateAdvancedScript(value, myQueryName);
            }
            result.Value = value;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UQueryScript CreateScriptOfComboGrid(string myQueryName) {
            UQueryScript result = new UQueryScript();
            result.ValueMember = this.BindItem.ValueMember;
            UComboBoxGrid comboGrid = this.BindItem.BindControl as UComboBoxGrid;
            if (comboGrid == null)
                return result; 
            
            string value = string.Empty;
            // The grid's text or value is read according to DataMember; a null SelectedValue
            // counts as empty.
            if (this.BindItem.DataMember == Model.DataMembers.SelectedText)
                value = comboGrid.SelectedText;
            else {
                if (comboGrid.SelectedValue == null)
                    value = string.Empty;
                else
                    value = comboGrid.SelectedValue.ToString();
            }
            if (string.IsNullOrEmpty(value)) 
                return result;
            
            if (value.Contains("'")) 
                value = value.Replace("'", "''");
            
            // Simple mode defers to the value type, so Int or DateTime items on a grid produce an
            // empty QuerySql.
            if (this.QueryMode == Model.UQueryModes.Simple)
                result.QuerySql = CreateSimpleScript(value, myQueryName);
            else
                result.QuerySql = CreateAdvancedScript(value, myQueryName);
            result.Value = value;
            return result;
        }

        /// <summary>
        /// Maps the value type to a comparison: String gives equality, StringOfLeft a prefix like
        /// and StringOfVague a substring like. Any other type returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateSimpleScript(string myValue, string myQueryName) {
            string result = string.Empty;
            switch (this.BindItem.QueryValueType) {
                case Model.UQueryValueTypes.String:
                    result = string.Format("{0} = '{1}'", myQueryName, myValue);
                    break;
                case Model.UQueryValueTypes.StringOfLeft:
                    result = string.Format("{0} like '{1}%'", myQueryName, myValue);
                    break;
                case Model.UQueryValueTypes.StringOfVague:
                    result = string.Format("{0} like '%{1}%'", myQueryName, myValue);
                    break;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateAdvancedScript(string myValue, string myQueryName) {
            string operatorValue = this.m_OperatorControl.SelectedValue.ToString();
            string relationValue = this.m_RelationControl.SelectedValue.ToString();
            switch (this.BindItem.QueryValueType) {
                case Model.UQueryValueTypes.String:
                    // For String, "like" wraps the value in % on both sides; every other operator
                    // just quotes it.
                    if (operatorValue == "like")
                        myValue = "'%" + myValue + "%'";
                    else
                        myValue = "'" + myValue + "'";
                    break;
                case Model.UQueryValueTypes.StringOfLeft:
                    // StringOfLeft always matches a prefix, so "=" is turned into "like". For
                    // example, "=" with abc gives "(f like 'abc%' and)". "not like" and "like" are
                    // kept as chosen.
                    if (operatorValue == "=")
                        operatorValue = "like";
                    myValue = "'" + myValue + "%'";
                    break;
                default:
                    // Other types leave numeric text unquoted, e.g. "12" with ">" gives "(f > 12
                    // and)"; text that does not parse as a decimal is quoted.
                    decimal number;
                    if (!decimal.TryParse(myValue, out number))
                        myValue = "'" + myValue + "'";
                    break;
            }
            myValue = string.Format("({0} {1} {2} {3})", new object[] { myQueryName, operatorValue, myValue, relationValue });
            return myValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UQueryBindPanel_Load(object sender, EventArgs e) {
            // Operator and relation are restored only when their combos exist and the cache holds
            // a value; otherwise the combos keep their first entry.
            if ((this.m_OperatorControl != null) && !string.IsNullOrEmpty(this.BindCache.Operator))
                this.m_OperatorControl.SelectedValue = this.BindCache.Operator;
            if ((this.m_RelationControl != null) && !string.IsNullOrEmpty(this.BindCache.Relation))
                this.m_RelationControl.SelectedValue = this.BindCache.Relation;
            // A plain combo gets its cached selection here, while the other control types were
            // seeded when they were created.
            if ((this.BindItem.QueryControlType == Model.UQueryControlTypes.ComboBox) && !string.IsNullOrEmpty(this.BindCache.Value)) {
                UComboBox control = this.BindItem.BindControl as UComboBox;
                control.SelectedValue = this.BindCache.Value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryControl_KeyDown(object sender, KeyEventArgs e) {
            // Enter moves focus on by sending a Tab keystroke; all other keys are left alone.
            if (e.KeyCode != Keys.Return)
                return;
            SendKeys.Send("{TAB}");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OperatorControl_SelectedValueChanged(object sender, EventArgs e) {
            // Only changes made while the combo has focus reach the cache, so the selections set
            // in Load are not written back.
            if (!this.m_OperatorControl.Focused)
                return;
            this.BindCache.Operator = this.m_OperatorControl.SelectedValue.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RelationControl_SelectedValueChanged(object sender, EventArgs e) {
            if (!this.m_RelationControl.Focused)
                return;
            this.BindCache.Relation = this.m_RelationControl.SelectedValue.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_TextChanged(object sender, EventArgs e) {
            UTextBox box = sender as UTextBox;
            // The focus guard keeps the cache to edits made in the box itself.
            if (!box.Focused)
                return;
            this.BindCache.Value = box.Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DateTime_ValueChanged(object sender, EventArgs e) {
            UDateTimePicker picker = sender as UDateTimePicker;
            // A value whose year equals this constant is not written to the cache. Other changes
            // are stored as text even when the picker is not focused.
            if (picker.Value.Year == 0x76c)
                return;
            this.BindCache.Value = picker.Value.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComboBox_SelectedValueChanged(object sender, EventArgs e) {
            UComboBox box = sender as UComboBox;
            if (!box.Focused)
                return;
            // The selected value is cached only if it is a string; any other type stores null.
            this.BindCache.Value = box.SelectedValue as string;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComboBoxGrid_AfterSelectedRecord(object sender, EventArgs e) {
            UComboBoxGrid comboGrid = sender as UComboBoxGrid;
            if (!comboGrid.Focused)
                return;
            // The same DataMember choice as CreateComboBoxGrid decides whether text or value is
            // cached.
            if (this.BindItem.DataMember == Model.DataMembers.SelectedText)
                this.BindCache.Value = comboGrid.SelectedText;
            else
                this.BindCache.Value = comboGrid.SelectedValue as string;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // Only managed components are disposed, and only when disposing is true; the base
            // class always runs.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the panel's default size and scaling and attaches the Load handler that restores
        /// cached selections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Name = "UQueryBindPanel";
            base.Size = new Size(0x15c, 0x18);
            base.Load += new EventHandler(this.UQueryBindPanel_Load);
            base.ResumeLayout(false);
        }
    }
}
