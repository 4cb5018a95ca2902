using System;
using System.Drawing;

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    /// <summary>
    /// 异步读取头像后；失败时 image 为 null，ex 为异常
    /// </summary>
    public delegate void HeadPortraitEventHandle(Bitmap image, Exception ex);
}
