using System.ComponentModel;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 开始导出前提下，触发的处理方法
    /// </summary>
    /// <param name="exportSource">导出数据源</param>
    /// <param name="e">如果继续执行导出，则e.Cancel设置为false</param>
    public delegate void BeforeExportDataEventHandler(ref object exportSource, CancelEventArgs e);
}
