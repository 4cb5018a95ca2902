using System.Drawing;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 添加Page事件的Handle
    /// </summary>
    public delegate void AddPageEventHandle(Rectangle myRect);
}
