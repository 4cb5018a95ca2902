using System.Drawing;

namespace BRIRITOR.Common.Drawing
{
    /// <summary>
    /// 显示图片回调。
    /// </summary>
    public delegate void DisplayImageEventHandle(Bitmap myImage);
}
