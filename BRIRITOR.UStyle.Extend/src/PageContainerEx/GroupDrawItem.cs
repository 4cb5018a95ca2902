/*
 * Holds the layout for drawing one page group's title. Init builds a bold 11-point font from the
 * bound panel's font family, measures GroupItem.Title with it, and derives both rectangles from
 * that measurement. GroupItem must be set before Init is called.
 */
namespace BRIRITOR.UStyle.PageContainerEx
{
    using BRIRITOR.UStyle;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class GroupDrawItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(int left, int top, PagePanel bindPanel)
        {
            this.TitleFont = new Font(bindPanel.Font.FontFamily, 11f, FontStyle.Bold);
            Size size = TextRenderer.MeasureText(this.GroupItem.Title, this.TitleFont);
            // For left 100, top 20 and a 60x18 measured title, this gives (90, 24, 76, 22).
            this.TitleRect = new Rectangle(left - 10, top + 4, size.Width + 0x10, size.Height + 4);
            // The description starts at the title's right edge, 2 pixels lower, with zero size.
            this.DescribleRect = new Rectangle(this.TitleRect.Left + this.TitleRect.Width, this.TitleRect.Top + 2, 0, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GroupDrawItem()
        {
        }

        public Font TitleFont { get; private set; }

        public Rectangle TitleRect { get; private set; }

        public Rectangle DescribleRect { get; private set; }

        public MPageGroup GroupItem { get; set; }
    }
}
