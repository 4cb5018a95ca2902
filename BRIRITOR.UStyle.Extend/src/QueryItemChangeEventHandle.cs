using System;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 查询条件改变事件
    /// </summary>
    public delegate void QueryItemChangeEventHandle(String itemName);
}
