/*
 * A UComboBox that a DataGridView hosts while a cell is being edited; the value moves between grid
 * and control as the control's Text. The grid gives it a row index and its owning grid through the
 * interface setters. Setting EditingControlFormattedValue and closing the drop-down each set
 * valueChanged and call NotifyCurrentCellDirty(true) on the stored grid. Both paths therefore need
 * EditingControlDataGridView assigned first, or they dereference a null field. Closing the
 * drop-down marks the cell dirty even if the same item is picked again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UComboBox编辑控件
    /// </summary>
    internal class UComboBoxEditingControl : UComboBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// 所属DataGridView(使用UGridView时就是UGridView)
        /// </summary>
        private DataGridView dataGridView;

        /// <summary>
        /// IDataGridViewEditingControl.EditingControlValueChanged的后备存储区
        /// </summary>
        private bool valueChanged;

        /// <summary>
        /// IDataGridViewEditingControl.EditingControlRowIndex的后备存储区
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// 构造
        /// </summary>
        public UComboBoxEditingControl()
        {
            this.valueChanged = false;
            // Uses the list-only drop-down style, so the user picks an item instead of typing free
            // text.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }
          
        /// <summary>
        /// IDataGridViewEditingControl.EditingControlFormattedValue
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                return this.Text;
            }

            set
            {
                // The as cast gives null for any non-string value, so a boxed number, for example,
                // sets Text to null rather than to its digits.
                string newValue = value as string;
                this.Text = newValue;
                this.valueChanged = true;
                // Marking the cell dirty tells the grid that there is an uncommitted edit to push
                // back to the cell when editing ends.
                this.dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        /// <summary>
        /// IDataGridViewEditingControl.EditingControlRowIndex
        /// </summary>
        public int EditingControlRowIndex
        {
            get
            {
                return this.rowIndex;
            }

            set
            {
                this.rowIndex = value;
            }
        }

        /// <summary>
        /// IDataGridViewEditingControl.RepositionEditingControlOnValueChange
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // False tells the grid it does not need to move or resize the control when the
                // value changes.
                return false;
            }
        }


        /// <summary>
        /// IDataGridViewEditingControl.EditingControlDataGridView
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return this.dataGridView;
            }

            set
            {
                this.dataGridView = value;
            }
        }

        /// <summary>
        /// IDataGridViewEditingControl.EditingControlValueChanged
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return this.valueChanged;
            }

            set
            {
                this.valueChanged = value;
            }
        }


        /// <summary>
        /// IDataGridViewEditingControl.EditingPanelCursor
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get
            {
                // The panel around the control shows the control's own cursor.
                return Cursor;
            }
        }

        /// <summary>
        /// 取得编辑模式时UCombobox的显示
        /// </summary>
        /// <param name="context">数据表格错误的上下文</param>
        /// <returns>格式化的文本</returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // The context argument is ignored; the same Text is returned for every kind of
            // request.
            return this.Text;
        }

        // Implements the IDataGridViewEditingControl.PrepareEditingControlForEdit
        // method.

        /// <summary>
        /// 编辑之前预换行设置
        /// </summary>
        /// <param name="selectAll">All selection</param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // No preparation needs to be done.
        }

        /// <summary>
        /// 初始化编辑控件的呈现方式以匹配当前的单元格样式
        /// </summary>
        /// <param name="dataGridViewCellStyle">绘制参数</param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and the two colors are copied; alignment, padding and other style
            // settings do not reach the control.
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// 按键响应
        /// </summary>
        /// <param name="key">按下的键</param>
        /// <param name="dataGridViewWantsInputKey">要发送给编辑控件的键</param>
        /// <returns>是否响应了</returns>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
                // Let the combo box handle the keys listed.
                switch (key & Keys.KeyCode)
                {
                    // Masking with Keys.KeyCode drops the modifiers, so Shift+Up or Ctrl+Home also
                    // land here. These navigation keys stay with the combo box so they move its
                    // selection rather than the grid's current cell.
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Right:
                    case Keys.Home:
                    case Keys.End:
                    case Keys.PageDown:
                    case Keys.PageUp:
                        return true;

                    default:
                        // Any other key returns false, whatever dataGridViewWantsInputKey says, so
                        // the grid may process it first.
                        return false;
                }
           
        }

        /// <summary>
        /// 下拉关闭时标记单元格已修改
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnDropDownClosed(EventArgs e)
        {
            // The base call runs first, so DropDownClosed handlers run before the cell is marked
            // dirty.
            base.OnDropDownClosed(e);
                this.valueChanged = true;
                this.dataGridView.NotifyCurrentCellDirty(true);
     
        }

    }
}
