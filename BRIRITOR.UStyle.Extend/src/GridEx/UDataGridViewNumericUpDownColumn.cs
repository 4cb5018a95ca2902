/*
 * Defines a numeric grid column whose cells are edited through a NumericUpDown acting as the
 * grid's editing control. The column holds Minimum, Maximum and Increment. When editing begins,
 * the cell copies these to the control and loads the cell value clamped into that range. The
 * control implements IDataGridViewEditingControl: it hands its value back to the grid as a string
 * and marks the cell dirty whenever the value changes.
 */
using System;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 数值列：单元格用 NumericUpDown 编辑，取值限于最小值与最大值之间
    /// </summary>
    internal class UDataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        /// <summary>
        /// The template cell makes each new cell in this column a numeric cell.
        /// </summary>
        public UDataGridViewNumericUpDownColumn()
            : base(new UDataGridViewNumericUpDownCell())
        {
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public decimal Maximum { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public decimal Minimum { get; set; }

        /// <summary>
        /// 增幅
        /// </summary>
        public decimal Increment { get; set; }
    }

    /// <summary>
    /// 数值单元格
    /// </summary>
    internal class UDataGridViewNumericUpDownCell : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(UNumericUpDownEditingControl); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            UNumericUpDownEditingControl control = this.DataGridView.EditingControl as UNumericUpDownEditingControl;
            UDataGridViewNumericUpDownColumn column = (UDataGridViewNumericUpDownColumn)this.OwningColumn;
            // Minimum and Maximum are set before Value, so the clamped value assigned below fits
            // the control's new range.
            control.Minimum = column.Minimum;
            control.Maximum = column.Maximum;
            control.Increment = column.Increment;
            decimal value;
            // Example: with a range of 0..100, a cell value of 250 loads as 100, -5 loads as 0,
            // and null, DBNull or non-numeric text also load as 0.
            if (this.Value != null && this.Value != DBNull.Value && decimal.TryParse(this.Value.ToString(), out value))
                control.Value = Math.Max(column.Minimum, Math.Min(column.Maximum, value));
            else
                control.Value = column.Minimum;
        }
    }

    /// <summary>
    /// 数值单元格的编辑控件
    /// </summary>
    internal class UNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        /// <summary>
        /// The value is written with decimal.ToString and read back with decimal.Parse, both using
        /// the current culture.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return this.Value.ToString(); }
            set { this.Value = decimal.Parse(value.ToString()); }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.Value.ToString();
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Arrow, Home and End keys are always kept by the control. Any other key goes to the
            // grid when the grid wants it, and stays with the control otherwise.
            switch (key & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // Setting the flag and notifying the grid marks the cell dirty, so the grid treats the
            // edit as a change to commit.
            this.EditingControlValueChanged = true;
            if (this.EditingControlDataGridView != null) this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
