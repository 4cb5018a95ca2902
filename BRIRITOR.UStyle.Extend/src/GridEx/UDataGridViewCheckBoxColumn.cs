/*
 * A check-box column whose cell template is the skinned UDataGridViewCheckBoxCell. It also stores
 * two flags, AllowSelectAll and SelectStatus. Both are plain stored values; nothing in this class
 * reads them or changes cell values from them.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UDataGridViewCheckBoxColumn
    /// </summary>
    [ToolboxBitmap(typeof(CheckBox))]
    internal class UDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public UDataGridViewCheckBoxColumn()
        {
            // The grid clones this template for each cell it creates in the column, so every new
            // cell is a UDataGridViewCheckBoxCell.
            this.CellTemplate = new UDataGridViewCheckBoxCell();
        }

        /// <summary>
        /// 是否可以全选
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_AllowSelectAll;

        /// <summary>
        /// Allow SelectAll getter setter
        /// </summary>
        public bool AllowSelectAll
        {
            get
            {
                return m_AllowSelectAll;
            }

            set
            {
                // Stored as given, with no side effect on the column's cells.
                m_AllowSelectAll = value;
            }
        }

        /// <summary>
        /// 全选状态
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_SelectStatus;

        /// <summary>
        /// 全选状态
        /// </summary>
        public bool SelectStatus
        {
            get
            {
                return m_SelectStatus;
            }

            set
            {
                m_SelectStatus = value;
            }
        }
    }
}
