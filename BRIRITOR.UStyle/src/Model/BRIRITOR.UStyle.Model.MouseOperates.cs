/*
 * Mouse actions a button distinguishes: move, down, up, leave and hover.
 */
namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 按钮鼠标操作
    /// </summary>
    internal enum MouseOperates
    {
        Move = 0,
        Down = 1,
        Up = 2,
        Leave = 3,
        Hover = 4
    }
}
