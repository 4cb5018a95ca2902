/*
 * Defines a grid column whose cells are edited with a UComboBoxGridEditingControl. The column
 * stores display and value member names, a text format and a drop grid style. When editing starts,
 * the cell copies these from its owning column onto the grid's editing control and seeds the
 * control's text from the cell value.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.ControlEx;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 下拉表格列：单元格用 UComboBoxGridEditingControl 编辑
    /// </summary>
    internal class UDataGridViewComboBoxGridColumn : DataGridViewColumn
    {
        /// <summary>
        /// The template cell makes every new cell in this column a combo-grid cell.
        /// </summary>
        public UDataGridViewComboBoxGridColumn()
            : base(new UDataGridViewComboBoxGridCell())
        {
        }

        /// <summary>
        /// 下拉表格的样式
        /// </summary>
        public DataGridViewStyleConfig DropGridStyle { get; set; }

        /// <summary>
        /// 显示列名
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// 值列名
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// 文本展示格式
        /// </summary>
        public TextDisplayFormat TextDisplayFormat { get; set; }
    }

    /// <summary>
    /// 下拉表格单元格
    /// </summary>
    internal class UDataGridViewComboBoxGridCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(UComboBoxGridEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            UComboBoxGridEditingControl control = this.DataGridView.EditingControl as UComboBoxGridEditingControl;
            UDataGridViewComboBoxGridColumn column = (UDataGridViewComboBoxGridColumn)this.OwningColumn;

            control.DisplayMember = column.DisplayMember;
            control.ValueMember = column.ValueMember;
            // A null format on the column leaves the control's current format in place.
            if (column.TextDisplayFormat != null) control.TextDisplayFormat = column.TextDisplayFormat;
            // The style is assigned only when the column holds a different object from the
            // control's current one.
            if (control.DropGridStyle != column.DropGridStyle) control.DropGridStyle = column.DropGridStyle;
            // Null and DBNull cell values leave the control's text as base initialisation left it.
            if (this.Value != null && this.Value != DBNull.Value) control.Text = this.Value.ToString();
        }
    }
}
