using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UCheckBox单元格
    /// </summary>
    internal class UDataGridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// 鼠标弹起响应
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseUp(e);
            
            // Read-only cells, right clicks and clicks outside the box leave the value as it is.
            if (this.ReadOnly) return;

            if (e.Button == MouseButtons.Right) return;

            if (!GetContentBounds(e.RowIndex).Contains(e.Location)) return;

            // Toggles between TrueValue and FalseValue; any value other than TrueValue, null
            // included, switches to TrueValue. As in the base cell, a TrueValue or FalseValue left
            // null stands for true or false.
            if ((TrueValue ?? true).Equals(this.Value))
            {
                this.Value = FalseValue ?? false;
            }
            else
            {
                this.Value = TrueValue ?? true;
            }

            DataGridViewCellEventArgs evt = new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex);

            // The change event is raised from here after every toggle.
            this.RaiseCellValueChanged(evt);
        }

        /// <summary>
        /// 绘制UCheckBox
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
            if (this.DataGridView == null)
            {
                return;
            }

            // Paint base is image
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, 
                formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));

            // The base paint skips content and error icon so only the skin box is drawn.
            Rectangle textBounds = cellBounds;

            // 绘制复选框

            textBounds.X = cellBounds.X + cellBounds.Width / 2 - 6;
            // The box sits 6 pixels left of center and 4 down; a 40-wide cell at X 100 puts it at
            // X 114.
            textBounds.Y = cellBounds.Y + 4;
            textBounds.Width = SkinStyleManage.CurrentSkin.CurrentCheckBox.Width;
            textBounds.Height = SkinStyleManage.CurrentSkin.CurrentCheckBox.Height;

            int checkboxIndex = 1;

            // Frame 5 is drawn when the value equals TrueValue (true when TrueValue is null), frame
            // 1 for anything else.
            if ((this.TrueValue ?? true).Equals(value))
            {
                checkboxIndex = 5;
            }
            else
            {
                checkboxIndex = 1;
            }

            // 绘制复选框
            SkinDrawManage.DrawImageByOriginal(graphics, SkinStyleManage.CurrentSkin.CurrentCheckBox, textBounds, checkboxIndex);
        }
    }
}
