/*
 * Filters and selects the rows of a bound DataGridView by text. GetFilterByDataTable and
 * GetFilterByListT keep the rows whose field text matches searchText under TextSearchMode, either
 * case-insensitive contains or starts-with. They read the fields through DataPropertyName. The
 * SetSelectedRecord overloads and IsExistDistinctRecord find rows whose cell text equals a value
 * exactly. They look cells up by column Name. A single value moves the current cell. Arrays and
 * lists tick the check-box column instead. SearchFields is filled from the grid on the first
 * filter call, and the display member is added to it; later calls reuse the same list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using BRIRITOR.Common.Text;

using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 文本查找方式参数
    /// </summary>
    public sealed class TextSearchFormat
    {
        /// <summary>
        /// Holds DataPropertyName values, not column names. It stays null until a filter call fills
        /// it from the grid or a caller sets it.
        /// </summary>
        private List<String> m_SearchFields;
        /// <summary>
        /// 获取或设置需要查找的字段集，默认是查询当前datagridview中的所有绑定列
        /// </summary>
        public List<string> SearchFields
        {
            get { return m_SearchFields; }
            set { m_SearchFields = value; }
        }

        /// <summary>
        /// Include is the default, so the filters do case-insensitive substring matching unless
        /// this is changed.
        /// </summary>
        private TextSearchModes m_TextSearchMode = TextSearchModes.Include;
        /// <summary>
        /// 获取或设置文本查找方式（Include：包含,LeftInclude：左侧查询）
        /// </summary>
        public TextSearchModes TextSearchMode
        {
            get { return m_TextSearchMode; }
            set { m_TextSearchMode = value; }
        }

        private CustomSearch m_CustomSearchMode;
        public CustomSearch CustomSearchMode
        {
            // Creates the object on first read, and again if it was set to null, so the getter
            // never returns null.
            get
            {
                if (m_CustomSearchMode == null)
                {
                    m_CustomSearchMode = new CustomSearch();
                }
                return m_CustomSearchMode;
            }
            set { m_CustomSearchMode = value; }
        }

        private static readonly char[] LINK_CHAR_OR = new char[] { 'O', 'R' };

        /// <summary>
        /// 查询指定的值是否在指定表中有匹配的记录
        /// </summary>
        public bool IsExistDistinctRecord(DataGridView bindGrid, object selectedValue)
        {
            // Uses every bound column's Name, not SearchFields. It returns true only when exactly
            // one row matches, and then makes that row current.
            List<string> searchFields = GetDefaultColumnNames(bindGrid);

            bool isValidate = ValidateFieldNames(bindGrid, searchFields);
            if (!isValidate) return false;

            int recordCount = 0;
            int seekIndex = -1;

            for (int i = 0; i < bindGrid.Rows.Count; i++)
            {
                // A row matches when any of the bound cells has text equal to the value.
                bool isMatched = CompareColumnValue(searchFields, bindGrid.Rows[i].Cells, selectedValue.ToString());
                if (!isMatched) continue;
                recordCount++;
                // Example: rows holding "A", "B", "A" and the value "A" give a count of 2 at the
                // third row, so the method returns false at once without moving the current cell.
                if (recordCount > 1) return false;
                seekIndex = i;
            }
            // A count of 1 implies at least one bound column, because an empty field list never
            // matches, so searchFields[0] exists here.
            if (recordCount == 1)
            {
                // DataGridView refuses a current cell in a hidden column, so the first visible column
                // is used when the first search column is hidden.
                if (!bindGrid[searchFields[0], seekIndex].Visible)
                    bindGrid.CurrentCell = bindGrid[GetFirstVisibleColumn(bindGrid), seekIndex];
                else
                    bindGrid.CurrentCell = bindGrid[searchFields[0], seekIndex];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 从给定的数据集中筛选匹配的记录
        /// </summary>
        public List<DataRowView> GetFilterByDataTable(UDataGridView bindGrid, string displayMember, string searchText)
        {
            // Filled once from the grid. The list is kept, so columns bound later are not added on
            // their own.
            if (SearchFields == null)
                SearchFields = GetDefaultSearchFields(bindGrid);

            // The display member is searched too. The Contains check stops repeated calls from
            // adding it twice.
            if (!string.IsNullOrEmpty(displayMember) && !SearchFields.Contains(displayMember))
                SearchFields.Add(displayMember);

            List<DataRowView> result = new List<DataRowView>();
            for (int i = 0; i < bindGrid.RowCount; i++)
            {
                DataRowView drv = bindGrid.Rows[i].DataBoundItem as DataRowView;
                // None keeps every row without looking at the text.
                if (TextSearchMode == TextSearchModes.None)
                {
                    result.Add(drv);
                    continue;
                }
                // A row is kept as soon as one field matches. The break stops it from being added
                // twice.
                foreach (string fieldName in SearchFields)
                {
                    // Example in Include mode with "ap": "Apple" and "Grape" both match. In
                    // LeftInclude mode only "Apple" matches. An empty searchText matches every row
                    // in both modes.
                    bool isRight = IsRecordExist(drv[fieldName], searchText);
                    if (isRight)
                    {
                        result.Add(drv);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 从给定的数据集中筛选匹配的记录
        /// </summary>
        public List<object> GetFilterByListT(UDataGridView bindGrid, string displayMember, string searchText)
        {
            if (SearchFields == null)
                SearchFields = GetDefaultSearchFields(bindGrid);

            if (!string.IsNullOrEmpty(displayMember) && !SearchFields.Contains(displayMember))
                SearchFields.Add(displayMember);

            List<object> result = new List<object>();
            for (int i = 0; i < bindGrid.RowCount; i++)
            {
                object obj = bindGrid.Rows[i].DataBoundItem;
                if (TextSearchMode == TextSearchModes.None)
                {
                    result.Add(obj);
                    continue;
                }
                foreach (string fieldName in SearchFields)
                {
                    object fieldValue = FormatText.Instance.GetAttributeValue<object>(obj, fieldName);
                    // A null property value is skipped, so it never reaches ToString in
                    // IsRecordExist.
                    if (fieldValue == null)
                        continue;
                    // Only string-typed properties take part. Numbers and dates are never searched
                    // in this method.
                    if (obj.GetType().GetProperty(fieldName).PropertyType != typeof(string))
                    {
                        continue;
                    }
                    bool isRight = IsRecordExist(fieldValue, searchText);
                    if (isRight)
                    {
                        result.Add(obj);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 在给定表中选中与指定值匹配的记录
        /// </summary>
        /// <param name="bindGrid">查询数据集</param>
        /// <param name="selectedValue">需要查找的值，可以是字符，字符列表</param>
        /// <param name="fieldName">查找的字段，默认是所有绑定列</param>
        public bool SetSelectedRecord(DataGridView bindGrid, object selectedValue, params string[] fieldName)
        {
            // The params array is copied into a list. Calling with no field names gives an empty
            // list, which later falls back to all bound columns.
            if (bindGrid == null || fieldName == null) return false;

            List<string> fields = new List<string>();
            foreach (string s in fieldName)
                fields.Add(s);
            return SetSelectedRecord(bindGrid, selectedValue, fields);
        }

        /// <summary>
        /// 在给定表中选中与指定值匹配的记录
        /// </summary>
        /// <param name="bindGrid">查询数据集</param>
        /// <param name="selectedValue">需要查找的值，可以是字符，字符列表</param>
        /// <param name="fieldName">查找的字段，默认是所有绑定列</param>
        public bool SetSelectedRecord(DataGridView bindGrid, object selectedValue, List<string> fieldName)
        {
            if (bindGrid == null || fieldName == null) return false;

            // A null value clears every tick in the check-box column and reports that nothing was
            // selected.
            if (selectedValue == null)
            {
                SelectNoneRecord(bindGrid);
                return false;
            }

            // Arrays are passed on as they are. SelectMoreRecord casts them to string[].
            if (selectedValue is Array)
                return SelectMoreRecord(bindGrid, selectedValue, fieldName);

            if (selectedValue is List<string>)
            {
                List<string> records = (List<string>)selectedValue;
                return SelectMoreRecord(bindGrid, records.ToArray(), fieldName);
            }
            // Each item is turned into text with ToString, so it can be compared with the cell
            // text.
            if (selectedValue is List<object>)
            {
                List<object> records = (List<object>)selectedValue;
                string[] selectedArray = new string[records.Count];
                for (int i = 0; i < records.Count; i++)
                    selectedArray[i] = records[i].ToString();
                return SelectMoreRecord(bindGrid, selectedArray, fieldName);
            }
            // Any other value is matched by its ToString text as one record.
            return SelectOneRecord(bindGrid, selectedValue.ToString(), fieldName);
        }

        /// <summary>
        /// 在给定表中选中与指定索引匹配的记录
        /// </summary>
        /// <param name="bindGrid">查询数据集</param>
        /// <param name="selectedIndex">需要查找的索引，不能大于RowCount</param>
        public bool SetSelectedRecord(DataGridView bindGrid, int selectedIndex)
        {
            if (bindGrid == null || bindGrid.RowCount == 0) return false;

            // The index is clamped: -5 becomes 0, and 10 on a 4-row grid becomes 3.
            if (selectedIndex < 0) selectedIndex = 0;
            else if (selectedIndex >= bindGrid.RowCount) selectedIndex = bindGrid.RowCount - 1;
            bindGrid.CurrentCell = bindGrid[0, selectedIndex];
            return true;
        }

        /// <summary>
        /// 取消选择多选框形式的所有行
        /// </summary>
        /// <param name="bindGrid">多选框对应的UDataGridView</param>
        public void SelectNoneRecord(DataGridView bindGrid)
        {
            // Grids without the check-box column have nothing to clear.
            if (!bindGrid.Columns.Contains(ControlConst.SELECT_COLUMN_NAME))
                return;
            for (int i = 0; i < bindGrid.Rows.Count; i++)
            {
                // Only cells holding true are written, so unticked and null cells are left alone.
                if (bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value != null
                    && bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true))
                    bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = false;
            }
        }

        /// <summary>
        /// 获取查询的默认字段集
        /// </summary>
        /// <param name="bindGrid">查询表</param>
        private List<string> GetDefaultSearchFields(DataGridView bindGrid)
        {
            // Collects DataPropertyName, the key used by the DataRowView indexer and by property
            // lookup in the filters. Columns without a binding, such as the check-box column, are
            // left out.
            List<string> fields = new List<string>();
            for (int i = 0; i < bindGrid.ColumnCount; i++)
            {
                string fieldName = bindGrid.Columns[i].DataPropertyName;
                if (string.IsNullOrEmpty(fieldName)) continue;

                fields.Add(fieldName);
            }
            return fields;
        }

        /// <summary>
        /// 获取绑定列的列名
        /// </summary>
        private List<string> GetDefaultColumnNames(DataGridView bindGrid)
        {
            // Collects column Names, because cell lookups and ValidateFieldNames use Name. Unbound
            // columns are skipped, as in GetDefaultSearchFields.
            List<string> fields = new List<string>();
            for (int i = 0; i < bindGrid.ColumnCount; i++)
            {
                if (string.IsNullOrEmpty(bindGrid.Columns[i].DataPropertyName)) continue;
                fields.Add(bindGrid.Columns[i].Name);
            }
            return fields;
        }

        /// <summary>
        /// 获取第一个可见列的索引
        /// </summary>
        private int GetFirstVisibleColumn(DataGridView bindGrid)
        {
            // Falls back to 0 when no column is visible.
            for (int i = 0; i < bindGrid.ColumnCount; i++)
            {
                if (bindGrid.Columns[i].Visible) return i;
            }
            return 0;
        }

        private bool IsRecordExist(object myObject, string searchText)
        {
            // Custom mode accepts every value without comparing, so it keeps each row that reaches
            // this call.
            if (TextSearchMode == TextSearchModes.Custom)
                return true;
            // Both sides are lowercased, so the match ignores case.
            string myText = myObject.ToString().ToLower();
            searchText = searchText.ToLower();

            switch (TextSearchMode)
            {
                case TextSearchModes.Include:
                    return myText.Contains(searchText);

                case TextSearchModes.LeftInclude:
                    return myText.StartsWith(searchText);
            }
            // None and any mode not handled above give false. Both filters deal with None before
            // they call this method.
            return false;
        }

        private bool SelectOneRecord(DataGridView bindGrid, string selectedValue, List<string> fieldName)
        {
            // An empty or null field list falls back to all bound column names.
            if (fieldName == null || fieldName.Count == 0)
                fieldName = GetDefaultColumnNames(bindGrid);

            bool isValidate = ValidateFieldNames(bindGrid, fieldName);
            if (!isValidate) return false;

            //先对当前行进行判断
            if (bindGrid.CurrentRow != null)
            {
                int i = bindGrid.CurrentRow.Index;
                bool isMatched = CompareColumnValue(fieldName, bindGrid.CurrentRow.Cells, selectedValue);
                if (isMatched)
                {
                    if (!bindGrid[fieldName[0], i].Visible) bindGrid.CurrentCell = bindGrid[GetFirstVisibleColumn(bindGrid), i];
                    else bindGrid.CurrentCell = bindGrid[fieldName[0], i];
                    return true;
                }
            }

            //对其余行进行判断
            for (int i = 0; i < bindGrid.Rows.Count; i++)
            {
                bool isMatched = CompareColumnValue(fieldName, bindGrid.Rows[i].Cells, selectedValue);
                if (!isMatched) continue;

                if (!bindGrid[fieldName[0], i].Visible) bindGrid.CurrentCell = bindGrid[GetFirstVisibleColumn(bindGrid), i];
                else bindGrid.CurrentCell = bindGrid[fieldName[0], i];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears every check box, then checks each row that matches any value and moves the
        /// current cell to the first such row. The check-box column must exist. An empty field list
        /// falls back to all bound columns.
        /// </summary>
        private bool SelectMoreRecord(DataGridView bindGrid, object selectedValue, List<string> fieldName)
        {
            string[] selectedArray = null;
            // Previous ticks are cleared row by row in the same pass that sets the new ones.
            if (selectedValue != null) selectedArray = (string[])selectedValue;
            bool seleted = false;

            if (fieldName == null || fieldName.Count == 0)
                fieldName = GetDefaultColumnNames(bindGrid);

            bool isValidate = ValidateFieldNames(bindGrid,fieldName);
            if (!isValidate) return false;

            for (int i = 0; i < bindGrid.Rows.Count; i++)
            {
                if (bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value != null
                    && bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value.Equals(true))
                    bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = false;
                // A null value only clears the ticks and returns false.
                if (selectedArray == null) continue;

                for (int j = 0; j < selectedArray.Length; j++)
                {
                    bool isMatched = CompareColumnValue(fieldName, bindGrid.Rows[i].Cells, selectedArray[j]);
                    if (!isMatched) continue;

                    // Only the first matching row moves the current cell, and it goes to column 0.
                    if (!seleted) bindGrid.CurrentCell = bindGrid[0, i];
                    seleted = true;
                    bindGrid.Rows[i].Cells[ControlConst.SELECT_COLUMN_NAME].Value = true;
                    // One matching value is enough to tick the row, so the other values are not
                    // checked.
                    break;
                }
            }
            return seleted;
        }

        /// <summary>
        /// Checks the column Name, which is what the default fields hold. An empty list passes.
        /// </summary>
        private bool ValidateFieldNames(DataGridView bindGrid, List<string> fieldName)
        {
            for (int i = 0; i < fieldName.Count; i++)
            {
                // Any empty name, or any name that is not a column of the grid, fails the whole
                // list.
                if (string.IsNullOrEmpty(fieldName[i]))
                {
                    return false;
                }

                if (!bindGrid.Columns.Contains(fieldName[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when any listed cell's text equals compareValue exactly, with case counted.
        /// Cells holding null are skipped, and an empty list returns false. Example: an int cell 12
        /// gives "12", which matches "12".
        /// </summary>
        private bool CompareColumnValue(List<string> fieldNames, DataGridViewCellCollection compareCells, string compareValue)
        {
            for (int j = 0; j < fieldNames.Count; j++)
            {
                if (compareCells[fieldNames[j]].Value == null)
                    continue;
                if (compareCells[fieldNames[j]].Value.ToString() == compareValue)
                    return true;
            }
            return false;
        }
    }
}
