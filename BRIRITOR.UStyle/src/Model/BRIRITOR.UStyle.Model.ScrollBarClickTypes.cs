/*
 * Parts of a scroll bar a click can hit: an arrow, the thumb, or the track.
 */
namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 滚动条点击类型
    /// </summary>
    internal enum ScrollBarClickTypes
    {
        None = 0,
        TopArrow = 1,
        BottomArrow = 2,
        LeftArrow = 3,
        RightArrow = 4,
        Thumb = 5,
        Track = 6
    }
}
