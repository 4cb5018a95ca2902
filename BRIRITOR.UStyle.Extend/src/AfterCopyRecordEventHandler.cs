namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 复制完数据后触发的方法
    /// </summary>
    /// <param name="oriData">原始数据</param>
    /// <param name="newData">新的数据</param>
    public delegate void AfterCopyRecordEventHandler(object oriData, object newData);
}
