using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 行指针变换Handle
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="index"></param>
    public delegate void PositionChangedEventHandler(object sender, int index);
}
