using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Diagnostics;
using BRIRITOR.UStyle;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// UDataGridViewComboBox列
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    internal class UDataGridViewComboBoxColumn : DataGridViewColumn
    {
        public UDataGridViewComboBoxColumn()
        {
            // Cells added to this column are copies of this combo box cell.
            this.CellTemplate = new UDataGridViewComboBoxCell();
        }


        /// <summary>
        /// 下拉列表的数据源
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object m_DataSource;

        /// <summary>
        /// DataSource属性
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_DataSource;
            }

            set
            {
                // Each cell reads this when editing starts, so changing it affects the next edit,
                // not one already open.
                m_DataSource = value;
            }
        }

        /// <summary>
        /// 下拉列表的显示成员
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_DisplayMember;

        /// <summary>
        /// DisplayMember属性
        /// </summary>
        public string DisplayMember
        {
            get
            {
                return m_DisplayMember;
            }

            set
            {
                // Passed to the editor as its DisplayMember on each edit start.
                m_DisplayMember = value;
            }
        }

        /// <summary>
        /// 下拉列表的值成员
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ValueMember;

        /// <summary>
        /// ValueMember属性
        /// </summary>
        public string ValueMember
        {
            get
            {
                return m_ValueMember;
            }

            set
            {
                // Passed to the editor as its ValueMember on each edit start.
                m_ValueMember = value;
            }
        }

        /// <summary>
        /// 获取 UDataGridViewComboBox 列上的单元格模板
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                // Ensure that the cell used for the template is a <see cref="UDataGridViewComboBoxCell"/>.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(UDataGridViewComboBoxCell)))
                {
                    throw new UStyleException(Properties.ResourcesEx.H_007, ExceptionType._ArgumentException);
                }

                // A null template skips the type check and reaches the base unchanged.
                base.CellTemplate = value;
            }
        }
    }
}
