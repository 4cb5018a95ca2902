namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 导出Excel的列的数据
    /// </summary>
    /// <remarks>
    /// 主要用于DataGridView感念的数据映射
    /// </remarks>
    internal class ExportExcelMapped
    {
        /// <summary>
        /// 显示索引
        /// </summary>
        public int DisplayIndex { get; set; }
        /// <summary>
        /// 列所绑定的字段
        /// </summary>
        public string ColumnName { get; set; }
        /// <summary>
        /// 标题（用于导出Excel的时候第一行显示的文本）
        /// </summary>
        public string Caption { get; set; }
    }
}
