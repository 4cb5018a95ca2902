using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UComboBox单元格
    /// </summary>
    internal class UDataGridViewComboBoxCell : DataGridViewTextBoxCell
    {

        /// <summary>
        /// 构造
        /// </summary>
        public UDataGridViewComboBoxCell()
        {
        }

        /// <summary>
        /// 获取当前单元格的编辑类型
        /// </summary>
        public override Type EditType
        {
            get
            {
                // Return the type of the editing control that this cell uses.
                return typeof(UComboBoxEditingControl);
            }
        }

        /// <summary>
        /// 值类型
        /// </summary>
        public override Type ValueType
        {
            get
            {
                // Return the type of the value that this cell contains.
                return typeof(string);
            }
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                // New rows start with an empty string rather than null.
                return string.Empty;
            }
        }

        /// <summary>
        /// 初始化编辑UCombobox单元格
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <param name="initialFormattedValue">格式化的初始值</param>
        /// <param name="dataGridViewCellStyle">绘图样式</param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // EditType makes the grid host a UComboBoxEditingControl, so this cast yields the
            // editor for this cell.
            UComboBoxEditingControl control = this.DataGridView.EditingControl as UComboBoxEditingControl;

            // Null and DBNull leave the editor's text untouched. Text is set before the list is
            // bound below.
            if (this.Value != null&&this.Value!=System.DBNull.Value)
            {
                control.Text = this.Value.ToString();
            }

            // The cell must sit in a UDataGridViewComboBoxColumn; any other owning column throws
            // InvalidCastException here.
            UDataGridViewComboBoxColumn column = (UDataGridViewComboBoxColumn)this.OwningColumn;

            // The list is copied from the column on every edit start, so column changes apply at
            // the next edit.
            control.DataSource = column.DataSource;
            control.DisplayMember = column.DisplayMember;
            control.ValueMember = column.ValueMember;
        }

        /// <summary>
        /// 绘制UCombobox单元格
        /// </summary>
        /// <param name="graphics">画布</param>
        /// <param name="clipBounds">表格的可视区域</param>
        /// <param name="cellBounds">绘制区域</param>
        /// <param name="rowIndex">行索引</param>
        /// <param name="elementState">单元格状态</param>
        /// <param name="value">单元格值</param>
        /// <param name="formattedValue">格式化的布尔值</param>
        /// <param name="errorText">错误文本</param>
        /// <param name="cellStyle">样式</param>
        /// <param name="advancedBorderStyle">高级边框样式</param>
        /// <param name="paintParts">绘制的组成部分</param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            // base paint
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value,
                formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

            // The base paint skips content and error icon so the default text is not drawn beneath
            // the custom text.
            Rectangle textBounds = cellBounds;

            // 绘制按钮

            textBounds.X = cellBounds.X + cellBounds.Width - SkinStyleManage.CurrentSkin.CurrentDrop.Width - 3;
            textBounds.Y = cellBounds.Y + 2;
            textBounds.Width = SkinStyleManage.CurrentSkin.CurrentDrop.Width;
            textBounds.Height = SkinStyleManage.CurrentSkin.CurrentDrop.Height;

            SkinDrawManage.DrawImageByOriginal(graphics, SkinStyleManage.CurrentSkin.CurrentDrop, textBounds, DropButtonStatuses.Normal);

            // text
            textBounds = cellBounds;
            // Text is drawn after the image, spans the full cell width and starts 4 pixels down.
            textBounds.Y += 4;

            graphics.DrawString(formattedValue.ToString(), cellStyle.Font, SkinDrawManage.BrushControlText, textBounds);
        }
    }
}
