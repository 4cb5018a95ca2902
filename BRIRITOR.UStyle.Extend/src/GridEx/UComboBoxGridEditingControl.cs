/*
 * Wraps UComboBoxGrid as a DataGridView editing control; the grid and the control exchange the
 * value as Text. Unlike the plain combo box editor, every text change marks the cell dirty through
 * OnTextChanged. When validation runs and IsValidatePass is false, OnValidating clears that dirty
 * mark. EditingControlFormattedValue, OnTextChanged and OnValidating all call the stored grid. Any
 * text change before EditingControlDataGridView is assigned therefore dereferences a null field.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UGridView编辑框
    /// </summary>
    internal class UComboBoxGridEditingControl : UComboBoxGrid, IDataGridViewEditingControl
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
        public UComboBoxGridEditingControl()
        {
            // The flag starts false; it stays so until the text changes or the formatted value is
            // set.
            this.valueChanged = false;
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
                // A non-string value becomes null through the as cast, so Text is then set to
                // null.
                this.Text = value as string;
                this.valueChanged = true;
                // Tells the grid there is a pending edit to commit back to the cell.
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
                // False means the grid leaves the control where it is when the value changes.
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
                // The editing panel uses the control's own cursor.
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
            // The context argument is not used; the current Text is returned in every case.
            return this.Text;
        }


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
            // Only the font, foreground color and background color follow the cell style; other
            // style settings are ignored.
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
                    // Keys.KeyCode strips Shift, Ctrl and Alt first, so modified arrows, Home, End
                    // and Page keys also stay with the control for moving within its list.
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Right:
                    case Keys.Home:
                    case Keys.End:
                    case Keys.PageDown:
                    case Keys.PageUp:
                        return true;

                    // Every other key returns false, so the grid may handle it regardless of
                    // dataGridViewWantsInputKey.
                    default:
                        return false;
                }
            
        }

        /// <summary>
        /// TextChanged事件处理
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Base handlers see the change before the grid is told about it.
            base.OnTextChanged(e);

            // Let the grid know that the value has changed.
            this.valueChanged = true;
            // This runs on every text change, typing included, so the grid treats the cell as
            // edited from the first keystroke.
            this.dataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// Validating事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);

            // IsValidatePass comes from UComboBoxGrid. When it is false, the cell's dirty mark is
            // cleared, but e.Cancel is left untouched, so focus may still leave the control.
            if (!IsValidatePass)
            {
                // Passing false tells the grid the cell no longer holds a pending change.
                this.dataGridView.NotifyCurrentCellDirty(false);
            }
        }

    }
}
