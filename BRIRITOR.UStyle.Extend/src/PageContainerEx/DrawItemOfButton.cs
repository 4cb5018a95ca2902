/*
 * Computes the layout rectangles for one page-container item drawn as an image with a caption
 * beneath it, and stores them in the base class properties. The constructor first derives the
 * image area from the given cell. The steps then run in a fixed order, each reading what the one
 * before set: the selection outline wraps the image area, the caption sits below the outline's
 * bottom, and the overall position covers both image and caption. The state badge is placed last,
 * at the image's top-right corner.
 */
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.PageContainerEx
{
    internal class DrawItemOfButton : DrawItemAbstract
    {
        /// <summary>
        ///     初始化 <see cref="DrawItemOfButton"/> 的一个新实例。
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
        public DrawItemOfButton(int left, int top, int width, int height, MDrawItemParam myParam)
            : base(left, top, width, height)
        {
            base.PageItem = myParam.PageItem;
            base.SizeMode = myParam.SizeMode;
            // The cell is inset by 4 on every side, and a further 7 is taken off the bottom.
            int innerLeft = left + 4;
            int innerTop = top + 4;
            int innerWidth = width - 8;
            int innerHeight = height - 8 - 7;
            // The image area is the inset cell narrowed by 7 on each side, moved down 5 and made
            // 28 shorter; a 100×120 cell at (0,0) gives (11, 9, 78, 77).
            base.ImagePosition = new Rectangle(innerLeft + 7, innerTop - 2 + 7, innerWidth - 14, innerHeight - 14 - 14);
            // This must run before the caption step, which places the caption under
            // SelectRect.Bottom.
            CreateSelectRect();
            bool titleWiderThanOutline = CreateTitleRect(myParam);
            if (titleWiderThanOutline)
            {
                // The caption now spans the full outline, which is wider than the image area, so
                // the further-left and wider of the two bound the item.
                int x = Math.Min(base.TitleRect.Left, base.ImagePosition.Left);
                int maxWidth = Math.Max(base.TitleRect.Width, base.ImagePosition.Width);
                // The position adds 2 on the left, 5 above and 15 of extra height, so it covers
                // the image area and the caption together.
                base.Position = new Rectangle(x - 2, base.ImagePosition.Top - 5, maxWidth + 3, base.TitleRect.Height + base.ImagePosition.Height + 15);
            }
            else
            {
                // The caption fits inside the outline, so the image area alone sets the horizontal
                // extent.
                base.Position = new Rectangle(base.ImagePosition.Left - 2, base.ImagePosition.Top - 5, base.ImagePosition.Width + 3, base.TitleRect.Height + base.ImagePosition.Height + 15);
            }
            // Badge placement depends only on the image area and the size mode, so it can run
            // last.
            CreateStateRect();
        }

        /// <summary>
        ///     创建标题矩形。
        /// </summary>
        /// <param name="myParam">我的参数</param>
        /// <returns>标题宽度超过选择矩形时返回<see langword="true"/>，否则返回<see langword="false"/>。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateTitleRect(MDrawItemParam myParam)
        {
            SizeF sizeF = myParam.MyGraphics.MeasureString(myParam.PageItem.Title, myParam.ItemTextFont);
            int titleTop = base.SelectRect.Bottom + 2;
            // The caption gets room for two text lines by default. If that would pass the bottom
            // of the measuring graphics' visible clip area, it drops to one line.
            int titleHeight = (int)sizeF.Height * 2;
            if (titleTop + titleHeight > (int)myParam.MyGraphics.VisibleClipBounds.Height)
            {
                titleHeight = (int)sizeF.Height;
            }
            // A caption that fits is centred in the outline: with outline left 4, width 92 and
            // text width 50, x = 4 + 21 = 25 and the width is 51.
            if (sizeF.Width <= (float)base.SelectRect.Width)
            {
                int x = base.SelectRect.Left + (base.SelectRect.Width - (int)sizeF.Width) / 2;
                base.TitleRect = new Rectangle(x, titleTop, (int)sizeF.Width + 1, titleHeight);
                return false;
            }
            // A caption that is too wide is clipped to the outline's width, and returning true
            // tells the constructor to widen Position.
            base.TitleRect = new Rectangle(base.SelectRect.Left, titleTop, base.SelectRect.Width, titleHeight);
            return true;
        }

        /// <summary>
        ///     创建选择矩形。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateSelectRect()
        {
            // The outline grows by a tenth of the relevant size on each side. Size modes other
            // than the three handled leave SelectRect unassigned here, but the rounded path below
            // is still built from it.
            int padX = 0;
            int padY = 0;
            switch (base.SizeMode)
            {
                case PictureBoxSizeMode.CenterImage:
                    {
                        // In CenterImage mode the outline wraps the image at its natural size,
                        // centred in the image area. Left and top are clamped at 0 while the width
                        // and height stay the same.
                        padX = base.PageItem.Image.Width / 10;
                        padY = base.PageItem.Image.Height / 10;
                        int outlineLeft = base.ImagePosition.Left + (base.ImagePosition.Width - base.PageItem.Image.Width) / 2;
                        int outlineTop = base.ImagePosition.Top + (base.ImagePosition.Height - base.PageItem.Image.Height) / 2;
                        outlineLeft = Math.Max(outlineLeft - padX, 0);
                        outlineTop = Math.Max(outlineTop - padY, 0);
                        base.SelectRect = new Rectangle(outlineLeft, outlineTop, base.PageItem.Image.Width + padX * 2, base.PageItem.Image.Height + padY * 2);
                        break;
                    }
                case PictureBoxSizeMode.StretchImage:
                case PictureBoxSizeMode.Zoom:
                    {
                        // In Stretch and Zoom modes the outline wraps the whole image area; a
                        // width of 78 gives padX 7 and an outline width of 92.
                        padX = base.ImagePosition.Width / 10;
                        padY = base.ImagePosition.Height / 10;
                        int outlineLeft = Math.Max(base.ImagePosition.Left - padX, 0);
                        int outlineTop = Math.Max(base.ImagePosition.Top - padY, 0);
                        base.SelectRect = new Rectangle(outlineLeft, outlineTop, base.ImagePosition.Width + padX * 2, base.ImagePosition.Height + padY * 2);
                        break;
                    }
            }
            // All four corners are rounded with radius 6.
            base.SelectPath = SkinDrawManage.CreateRoundPath(base.SelectRect, 6, BorderRoundTypes.TopLeft | BorderRoundTypes.TopRight | BorderRoundTypes.BottomRight | BorderRoundTypes.BottomLeft, false);
        }

        /// <summary>
        ///     创建状态矩形。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateStateRect()
        {
            // The badge's size comes from the skin's new-item image.
            Bitmap bitmap = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.PageItem_New) as Bitmap;
            switch (base.SizeMode)
            {
                case PictureBoxSizeMode.CenterImage:
                    {
                        // In CenterImage mode the badge overlaps the drawn image's top-right
                        // corner, starting 16 in from its right edge and 4 above its top.
                        int imageLeft = base.ImagePosition.Left + (base.ImagePosition.Width - base.PageItem.Image.Width) / 2;
                        int imageTop = base.ImagePosition.Top + (base.ImagePosition.Height - base.PageItem.Image.Height) / 2;
                        base.StateRect = new Rectangle(imageLeft + base.PageItem.Image.Width - 16, imageTop - 4, bitmap.Width, bitmap.Height);
                        break;
                    }
                case PictureBoxSizeMode.StretchImage:
                case PictureBoxSizeMode.Zoom:
                    // The stretched or zoomed image fills the image area, so that area's right
                    // edge and top are used the same way.
                    base.StateRect = new Rectangle(base.ImagePosition.Left + base.ImagePosition.Width - 16, base.ImagePosition.Top - 4, bitmap.Width, bitmap.Height);
                    break;
            }
        }
    }
}
