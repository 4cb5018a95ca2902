namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 导出数据后触发的方法
    /// </summary>
    /// <param name="filePath">导出后的文件路径</param>
    public delegate void AfterExportDataEventHandler(string filePath);
}
