/*
 * A button column whose template is the skinned UDataGridViewButtonCell, so its new cells are
 * drawn with the skin.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UDataGridViewButtonColumn
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    internal class UDataGridViewButtonColumn : DataGridViewButtonColumn
    {
        public UDataGridViewButtonColumn()
        {
            this.CellTemplate = new UDataGridViewButtonCell();
        }
    }
}
