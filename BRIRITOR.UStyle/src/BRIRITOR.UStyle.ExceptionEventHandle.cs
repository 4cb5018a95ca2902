using System;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 将引发的执行的异常通过此事件抛出
    /// </summary>
    /// <param name="ex"></param>
    public delegate void ExceptionEventHandle(Exception ex);
}
