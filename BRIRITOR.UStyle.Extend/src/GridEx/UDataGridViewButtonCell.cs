/*
 * Draws a DataGridView button cell with a skin image instead of the standard button face. It
 * tracks an image frame index from mouse events: 1 after leaving, 2 on entering or releasing, 3
 * while pressed. Paint draws that frame of the current skin's button image and then centers the
 * text roughly over it. OnMouseLeave is the only handler here that asks the grid to repaint the
 * cell.
 */
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UButton单元格
    /// </summary>
    internal class UDataGridViewButtonCell : DataGridViewButtonCell
    {
        /// <summary>
        /// 按钮索引
        /// </summary>
        private int m_ButtonIndex;

        /// <summary>
        /// 构造
        /// </summary>
        public UDataGridViewButtonCell()
        {
            // Frame 1 is used before the mouse has touched the cell.
            this.m_ButtonIndex = 1;
        }

        /// <summary>
        /// 鼠标按下时处理
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The pressed frame shows until the button is released or the mouse leaves.
            this.m_ButtonIndex = 3;
        }

        /// <summary>
        /// 鼠标抬起时处理
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseUp(e);

            // After release the pointer is still over the cell, so the hover frame is shown, not
            // frame 1.
            this.m_ButtonIndex = 2;
        }

        /// <summary>
        /// 鼠标进入时处理
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        protected override void OnMouseEnter(int rowIndex)
        {
            base.OnMouseEnter(rowIndex);

            // Entering picks the hover frame.
            this.m_ButtonIndex = 2;
        }

        /// <summary>
        /// 鼠标退出时处理
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);

            this.m_ButtonIndex = 1;

            // The cell is repainted with the column index and the row being left, so frame 1
            // replaces the hover or pressed frame at once.
            this.DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
        }

        /// <summary>
        /// 绘制UButton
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
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // A cell with no grid, such as the column's template, draws nothing.
            if (this.DataGridView == null)
            {
                return;
            }

            // Paint base is button
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, 
                errorText, cellStyle, advancedBorderStyle, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | 
                DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.SelectionBackground);

            // The paint parts passed to base leave out the standard content, so base draws only
            // background, border, error icon and selection; the skin button and text below replace
            // the standard face.
            Rectangle buttonBounds = cellBounds;

            // For a 100x24 cell at (0,0), these four steps give a button at (1,1), 97x21, with a
            // 1px margin at left and top and 2px at right and bottom.
            buttonBounds.X += 1;
            buttonBounds.Y += 1;
            buttonBounds.Width -= 3;
            buttonBounds.Height -= 3;

            // The skin image frame chosen by the mouse handlers is drawn inside the inset
            // rectangle.
            SkinDrawManage.DrawImageByRectangle(graphics, SkinStyleManage.CurrentSkin.CurrentButton, buttonBounds, this.m_ButtonIndex);

            Rectangle textBounds = cellBounds;

            // The text starts 10px left of the cell's center without measuring it; in a 100px cell
            // it starts 40px in, so longer text extends further right.
            textBounds.X += (textBounds.Width / 2) - 10;
            textBounds.Y += 4;

            // The string is clipped to textBounds, which keeps the full cell width and height
            // after the offsets.
            graphics.DrawString(formattedValue.ToString(), cellStyle.Font, SkinDrawManage.BrushControlText, textBounds);
        }
    }
}
