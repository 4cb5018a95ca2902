/*
 * Border drawing states: normal, hovered, pressed, and pressed after the pointer leaves.
 */
namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 边框绘制状态
    /// </summary>
    internal enum ControlBoxStates
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
        PressedLeave = 3,
    }
}
