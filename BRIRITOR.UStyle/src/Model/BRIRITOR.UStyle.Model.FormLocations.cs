/*
 * Screen positions where a form can be shown: the four corners or centered.
 */
namespace BRIRITOR.UStyle.Model {
    /// <summary>
    /// 窗体显示在屏幕上的位置
    /// </summary>
    public enum FormLocations {
        LeftTop = 0,
        LeftBottom = 1,
        RightTop = 2,
        RightBottom = 3,
        MiddleCenter = 4
    }
}
