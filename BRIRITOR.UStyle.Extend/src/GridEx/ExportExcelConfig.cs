using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.UStyle.Properties;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 导出Excel配置
    /// </summary>
    /// <remarks>
    /// 用来定义表格的导出属性，以及自定义表格导出格式的设置
    /// </remarks>
    public sealed class ExportExcelConfig
    {
        /// <summary>
        /// Backing field for ExcelMaxPageRow, so every value written through the property passes
        /// the range check.
        /// </summary>
        private int m_ExcelMaxPageRow;
        /// <summary>
        /// 导出的默认Excel名称
        /// </summary>
        /// <remarks>
        /// 导出的Excel名称会以“[ExcelDefaultName]YYYYMMDDHHmmss”进行命名
        /// 默认为空
        /// </remarks>
        public string ExcelDefaultName { get; set; }

        /// <summary>
        /// 导出Excel文件包含的最大行数
        /// </summary>
        /// <value>小于65535的正整数</value>
        /// <remarks>
        /// 在导出Excel文件时，如果表格行数超过此属性所定义的值时，文件会自动进行分页
        /// 默认为65535
        /// </remarks>
        public int ExcelMaxPageRow
        {
            get { return m_ExcelMaxPageRow; }
            // Values above 65535, and zero or negative values, all become 65535. With the title
            // row, 65535 data rows fill the 65536 rows of one .xls sheet. Keeping the value
            // positive also keeps the paging division from ever dividing by zero.
            set
            {
                // 如果此属性的赋值大于Excel每个Sheet的最大行数时，将最大行的赋值设为该Excel的最大行，防止用户数据溢出
                if (value > 65535 || value <= 0) m_ExcelMaxPageRow = 65535;
                else m_ExcelMaxPageRow = value;
            }
        }

        /// <summary>
        /// 导出的Excel的备注
        /// </summary>
        /// <remarks>
        /// 在Excel导出表格的最后一行添加一行备注
        /// 默认为空
        /// </remarks>
        public string ExcelRemark { get; set; }

        /// <summary>
        /// 自定义导出菜单
        /// </summary>
        /// <remarks>
        /// 将自定义的菜单添加到DataGridView的列表右击菜单的Excel导出菜单下，可以用来表示不同的Excel导出格式
        /// 默认为空
        /// </remarks>
        public List<ToolStripMenuItem> CustomExportMenu { get; set; }

        /// <summary>
        /// 开始导出之前的事件
        /// </summary>
        public BeforeExportDataEventHandler BeforeExportData { get; set; }

        /// <summary>
        /// 结束导出之后的事件
        /// </summary>
        public AfterExportDataEventHandler AfterExportData { get; set; }

        /// <summary>
        /// 构造导出配置
        /// </summary>
        public ExportExcelConfig()
        {
            // Starts at the largest page size, so a grid of up to 65535 rows goes into one file
            // unless a caller lowers it.
            m_ExcelMaxPageRow = 65535;
        }
    }
}
