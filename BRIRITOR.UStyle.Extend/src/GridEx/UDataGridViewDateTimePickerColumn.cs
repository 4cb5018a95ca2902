/*
 * A date-time column built on plain text cells, so values are shown using the column's cell style
 * format.
 */
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 日期时间列：单元格按列格式（DefaultCellStyle.Format）显示日期时间
    /// </summary>
    internal class UDataGridViewDateTimePickerColumn : DataGridViewColumn
    {
        public UDataGridViewDateTimePickerColumn()
            : base(new DataGridViewTextBoxCell())
        {
        }
    }
}
