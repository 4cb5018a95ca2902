namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 开始绑定前引发的事件
    /// </summary>
    /// <param name="oldObject">原对象</param>
    /// <param name="oldIndex">原对象的RowIndex</param>
    /// <param name="newObject">变化后的对象</param>
    /// <param name="newIndex">变化后的新索引</param>
    public delegate void BeforeRefreshBindInfoEventHandler(object oldObject, int oldIndex, object newObject, int newIndex);
}
