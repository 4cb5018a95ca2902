/*
 * Lays out a page-container item as a single row: a square image area at the left, a one-line
 * caption, and a state badge near the caption's right end. All of these are stored in the base
 * class properties.
 */
using BRIRITOR.UStyle.StyleManage;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal class DrawItemOfLabel : DrawItemAbstract
    {
        /// <summary>
        ///     初始化 <see cref="DrawItemOfLabel"/> 的一个新实例。
        /// </summary>
        /// <param name="left">
        ///     左边距
        ///     <br />
        /// </param>
        /// <param name="top">
        ///     顶部距离
        ///     <br />
        /// </param>
        /// <param name="width">
        ///     宽度
        ///     <br />
        /// </param>
        /// <param name="height">
        ///     高度
        ///     <br />
        /// </param>
        /// <param name="myParam">
        ///     我的参数
        ///     <br />
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawItemOfLabel(int left, int top, int width, int height, MDrawItemParam myParam)
            : base(left, top, width, height)
        {
            base.PageItem = myParam.PageItem;
            base.SizeMode = myParam.SizeMode;
            int innerLeft = left + 4;
            int innerTop = top + 4;
            int innerWidth = width - 8;
            int innerHeight = height - 8;
            base.Position = new Rectangle(innerLeft, innerTop, innerWidth, innerHeight);
            // The image area is a square whose side equals the inset height, anchored at the inset
            // top-left.
            base.ImagePosition = new Rectangle(innerLeft, innerTop, innerHeight, innerHeight);
            // The caption height is measured from a fixed sample string, so it is one text line
            // tall whatever the item's title.
            SizeF sizeF = myParam.MyGraphics.MeasureString("我是测试文字", myParam.ItemTextFont);
            base.TitleRect = new Rectangle(innerLeft + 5, innerTop + 2, innerWidth - 14, (int)sizeF.Height);
            Bitmap bitmap = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_New) as Bitmap;
            // The badge sits 12 in from the caption's right edge and is top-aligned with it; its
            // size comes from the skin's new-item image.
            base.StateRect = new Rectangle(base.TitleRect.Left + base.TitleRect.Width - 12, base.TitleRect.Top, bitmap.Width, bitmap.Height);
        }
    }
}
