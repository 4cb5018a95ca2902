using System;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 关于表格样式接口
    /// </summary>
    public interface IDataGridViewHelper
    {
        /// <summary>
        /// 读取本地的列样式
        /// </summary>
        /// <param name="gridStyleName">表格样式名称</param>
        /// <returns>返回列样式集合</returns>
        ColumnStyleCollection ReadLocalColumnStyles(String gridStyleName);

        /// <summary>
        /// 读取默认的列样式
        /// </summary>
        /// <param name="gridStyleName">表格样式名称</param>
        /// <returns>返回列样式集合</returns>
        ColumnStyleCollection ReadDefaultColumnStyles(String gridStyleName);

        /// <summary>
        /// 保存表格样式
        /// </summary>
        /// <param name="sender">列样式集合</param>
        void SaveColumnStyles(ColumnStyleCollection sender);
    }
}
