/*
 * Shared GDI+ helpers for skinned WinForms controls: they place a size inside a rectangle by
 * ContentAlignment, cut frames out of a horizontal image strip and stretch them into a target
 * rectangle, build rounded-corner paths, and turn text or offsets into colors. Every image method
 * takes a 1-based index that picks the frame starting at x = (index - 1) * obj.Width, so obj.Width
 * and obj.Height are the size of one frame. When ButtonBackImage is null, each image method
 * returns without drawing, and all of them paint straight onto the caller's Graphics. The only
 * shared state is the static alignment masks, brushes and pens. The static constructor sets the
 * dotted pen style before any of them is first used.
 */
using System;



using System.Drawing;



using BRIRITOR.UStyle;

using System.Drawing.Drawing2D;

using System.Windows.Forms;

using BRIRITOR.Common;

using BRIRITOR.UStyle.Model;



namespace BRIRITOR.UStyle.StyleManage

{
    /// <summary>
    /// Static helper class with no instance state, so all callers share the brushes and pens below.
    /// </summary>
    public static class SkinDrawManage

    {

        #region 常量

        /// <summary>
        /// The five masks each OR together the three ContentAlignment flags of one column or row. A
        /// test such as (align &amp; s_AnyRight) != 0 then asks "is it any right-hand alignment"
        /// with one AND, whatever the vertical part is.
        /// </summary>
        internal static ContentAlignment s_AnyRight =

              ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;

        internal static ContentAlignment s_AnyBottom =

            ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;

        internal static ContentAlignment s_AnyCenter =

            ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;

        internal static ContentAlignment s_AnyMiddle =

            ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;

        internal static ContentAlignment s_AnyLeft =

          ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;



        #endregion



        #region 变量



        /// <summary>
        /// Brushes and pens are created once and shared by every caller. Code that borrows them
        /// must not dispose them or change them, or every later user would see the change.
        /// </summary>
        static internal Brush BrushGrayText = new SolidBrush(SystemColors.GrayText);

        static internal Brush BrushControlText = new SolidBrush(SystemColors.ControlText);

        static internal Brush BrushControl = new SolidBrush(SystemColors.Control);

        static internal Brush BrushWhite = new SolidBrush(Color.White);

        /// <summary>
        /// White at alpha 128 of 255, so about half of what lies below shows through.
        /// </summary>
        static internal Brush BrushAlpha = new SolidBrush(Color.FromArgb(128, 255, 255, 255));



        /// <summary>
        /// Solid pen in the system dark control color; the pen below is the only shared pen the
        /// static constructor changes.
        /// </summary>
        static internal Pen PenControlDark = new Pen(SystemColors.ControlDark);

        static internal Pen PenControlText = new Pen(SystemColors.ControlText);



        #endregion



        static SkinDrawManage()

        { 

            // A static constructor runs before any static member is first accessed, so every user
            // of PenControlText gets the dotted style.
            PenControlText.DashStyle = DashStyle.Dot;       

        }



        #region 静态方法



        /// <summary>
        /// Returns myRect narrowed to mySize.Width and moved across by the alignment; the height is
        /// left unchanged. Rectangle is a struct, so the caller's rectangle is not changed. Right
        /// is tested before center, so a combined value holding both acts as right. Any left
        /// alignment, or no horizontal flag at all, keeps X as it is.
        /// </summary>
        internal static Rectangle HAlignWithin(Size mySize, Rectangle myRect, ContentAlignment myAlign)

        {

            // Fit h-align

            if ((myAlign & s_AnyRight) != 0)

            {

                // Example: rect X=10, Width=100, size width 20 gives X = 10 + 80 = 90, so the
                // right edges line up.
                myRect.X += myRect.Width - mySize.Width;

            }

            else if ((myAlign & s_AnyCenter) != 0)

            {

                // The +1 rounds odd slack up. Example: X=10, Width=100, size 20 gives X = 10 +
                // 81/2 = 50. With Width=101 the slack is 81, so X = 10 + 82/2 = 51.
                myRect.X += (myRect.Width - mySize.Width + 1) / 2;

            }

            // The width is set last, so the offsets above are still worked out from the original
            // width.
            myRect.Width = mySize.Width;

            return myRect;

        }



        /// <summary>
        /// The vertical twin of HAlignWithin. Bottom is tested before middle, and any top alignment
        /// keeps Y. Only Y and Height change.
        /// </summary>
        internal static Rectangle VAlignWithin(Size mySize, Rectangle myRect, ContentAlignment myAlign)

        {

            // Fit v-align

            if ((myAlign & s_AnyBottom) != 0)

            {

                myRect.Y += myRect.Height - mySize.Height;

            }

            else if ((myAlign & s_AnyMiddle) != 0)

            {

                // Example: Y=0, Height=31, size height 10 gives Y = (21 + 1) / 2 = 11.
                myRect.Y += (myRect.Height - mySize.Height + 1) / 2;

            }

            myRect.Height = mySize.Height;

            return myRect;

        }



        #region Draw Image

        /// <summary>
        /// Stretches the whole chosen frame to fill myRect with no slicing, so corners and borders
        /// scale along with the center.
        /// </summary>
        internal static void DrawImageByOriginal(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src1, dist1;

            // Example: index 3 with a 60-pixel frame width reads the source from x=120 to 180;
            // index 1 reads from 0.
            int WidthIndex = (index - 1) * obj.Width;

            int HeightIndex = 0;



            int LeftIndex = myRect.Left;

            int TopIndex = myRect.Top;



            src1 = new Rectangle(WidthIndex, HeightIndex, obj.Width, obj.Height);

            dist1 = new Rectangle(LeftIndex, TopIndex, myRect.Width, myRect.Height);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

        }



        /// <summary>
        /// Draws one frame so it fills myRect. Fixed edge bands keep their size and the inside is
        /// stretched. ControlRectangle's Top, Bottom, Left and Right are used as the thickness of
        /// those bands. The four branches cover every mix of "taller than the frame" and "wider
        /// than the frame" once each, so exactly one branch runs.
        /// </summary>
        public static void DrawImageByRectangle(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;



            Rectangle src1, dist1;

            

            // The top of every source slice is HeightIndex, which stays 0, so frames are only laid
            // side by side along x.
            int WidthIndex = (index - 1) * obj.Width;

            int HeightIndex = 0;



            int LeftIndex = myRect.Left;

            int TopIndex = myRect.Top;



            // Taller only: three horizontal bands. The top and bottom bands keep their source rows
            // and are stretched only across the width. The middle band is stretched to fill the
            // remaining height. Example: a 30-high frame with Top=5 and Bottom=5 in an 80-high
            // rect maps source rows 0-5 to 0-5, rows 5-25 to 5-75, and rows 25-30 to 75-80.
            if (myRect.Height > obj.Height && !(myRect.Width > obj.Width))

            {

                src1 = new Rectangle(WidthIndex, HeightIndex, obj.Width, obj.ControlRectangle.Top);

                dist1 = new Rectangle(LeftIndex, TopIndex, myRect.Width, obj.ControlRectangle.Top);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex, HeightIndex + obj.ControlRectangle.Top, obj.Width,obj.Height -obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex, TopIndex + obj.ControlRectangle.Top, myRect.Width,myRect.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                // When neither band has any height, the middle slice is the whole frame, and this
                // drops its last source row before stretching.
                if ((obj.ControlRectangle.Top + obj.ControlRectangle.Bottom) == 0) src1.Height = src1.Height - 1;

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex, HeightIndex + obj.Height - obj.ControlRectangle.Bottom, obj.Width, obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex, TopIndex + myRect.Height - obj.ControlRectangle.Bottom, myRect.Width, obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }

            else if (myRect.Height <= obj.Height && myRect.Width > obj.Width)

            {

                // Wider only: the same split into three columns. The left and right columns keep
                // their source width and the middle column is stretched across.
                src1 = new Rectangle(WidthIndex, HeightIndex, obj.ControlRectangle.Left, obj.Height);

                dist1 = new Rectangle(LeftIndex, TopIndex, obj.ControlRectangle.Left, myRect.Height);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.ControlRectangle.Left, HeightIndex, obj.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.Height);

                dist1 = new Rectangle(LeftIndex + obj.ControlRectangle.Left, TopIndex, myRect.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, myRect.Height);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.Width - obj.ControlRectangle.Right, HeightIndex, obj.ControlRectangle.Right, obj.Height);

                dist1 = new Rectangle(LeftIndex + myRect.Width - obj.ControlRectangle.Right, TopIndex, obj.ControlRectangle.Right, myRect.Height);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }

            else if (myRect.Height <= obj.Height && !(myRect.Width > obj.Width))

            {

                // Neither taller nor wider: the whole frame except its last row is scaled straight
                // into myRect, with no slicing.
                src1 = new Rectangle((index - 1) * obj.Width, 0, obj.Width, obj.Height - 1);

                g.DrawImage(obj.ButtonBackImage, new Rectangle(LeftIndex, TopIndex, myRect.Width, myRect.Height), src1, GraphicsUnit.Pixel);

            }

            else if (myRect.Height > obj.Height && myRect.Width > obj.Width)

            {

                // Taller and wider: nine-slice. The four corners are copied at source size, the
                // left and right edges are stretched only in height, the top and bottom edges only
                // in width, and the center in both. The order is left column, then top-right and
                // right column, then bottom edge, with the center drawn last.
                src1 = new Rectangle(WidthIndex, HeightIndex, obj.ControlRectangle.Left, obj.ControlRectangle.Top);

                dist1 = new Rectangle(LeftIndex, TopIndex, obj.ControlRectangle.Left, obj.ControlRectangle.Top);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex, HeightIndex + obj.Height - obj.ControlRectangle.Bottom, obj.ControlRectangle.Left, obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex, TopIndex + myRect.Height - obj.ControlRectangle.Bottom, obj.ControlRectangle.Left, obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex, HeightIndex + obj.ControlRectangle.Top, obj.ControlRectangle.Left, obj.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex, TopIndex + obj.ControlRectangle.Top, obj.ControlRectangle.Left, myRect.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.ControlRectangle.Left, HeightIndex, obj.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.ControlRectangle.Top);

                dist1 = new Rectangle(LeftIndex + obj.ControlRectangle.Left, TopIndex, myRect.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.ControlRectangle.Top);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.Width - obj.ControlRectangle.Right, HeightIndex, obj.ControlRectangle.Right, obj.ControlRectangle.Top);

                dist1 = new Rectangle(LeftIndex + myRect.Width - obj.ControlRectangle.Right, TopIndex, obj.ControlRectangle.Right, obj.ControlRectangle.Top);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.Width - obj.ControlRectangle.Right, HeightIndex + obj.ControlRectangle.Top, obj.ControlRectangle.Right, obj.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex + myRect.Width - obj.ControlRectangle.Right, TopIndex + obj.ControlRectangle.Top, obj.ControlRectangle.Right, myRect.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.Width - obj.ControlRectangle.Right, HeightIndex + obj.Height - obj.ControlRectangle.Bottom, obj.ControlRectangle.Right, obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex + myRect.Width - obj.ControlRectangle.Right, TopIndex + myRect.Height - obj.ControlRectangle.Bottom, obj.ControlRectangle.Right, obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                src1 = new Rectangle(WidthIndex + obj.ControlRectangle.Left, HeightIndex + obj.Height - obj.ControlRectangle.Bottom, obj.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex + obj.ControlRectangle.Left, TopIndex + myRect.Height - obj.ControlRectangle.Bottom, myRect.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



                // The center slice is the source minus all four bands. Its target is myRect minus
                // the same bands, so it meets every edge piece without a gap.
                src1 = new Rectangle(WidthIndex + obj.ControlRectangle.Left, HeightIndex + obj.ControlRectangle.Top, obj.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, obj.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                dist1 = new Rectangle(LeftIndex + obj.ControlRectangle.Left, TopIndex + obj.ControlRectangle.Top, myRect.Width - obj.ControlRectangle.Left - obj.ControlRectangle.Right, myRect.Height - obj.ControlRectangle.Top - obj.ControlRectangle.Bottom);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }

        }



        /// <summary>
        /// Three-column stretch for a tab strip. Each column is one third of the frame width; the
        /// left and right thirds keep that width, and the middle third is stretched. Every piece is
        /// stretched to myRect.Height, whatever the frame height is.
        /// </summary>
        internal static void DrawImageByTabPage(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;



            Rectangle src1, dist1;

            // Example: a 30-wide frame gives 10-pixel caps. In a 100-wide rect the middle third
            // fills x+10 to x+90.
            int WidthIndex = obj.Width / 3;

            int HeightIndex = 0;



            int LeftIndex = 0;

            int TopIndex = 0;



            int tempIndex = (index - 1) * obj.Width;

            //第一部份

            LeftIndex = tempIndex;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthIndex, obj.Height);

            dist1 = new Rectangle(myRect.Left, myRect.Top, WidthIndex, myRect.Height);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第二部份

            LeftIndex = tempIndex + obj.Width - WidthIndex;

            // The right cap always sits flush with myRect's right edge. When myRect is narrower
            // than two caps it overlaps the left cap and is drawn over it.
            int lef = myRect.Left + myRect.Width - WidthIndex;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthIndex, obj.Height);

            dist1 = new Rectangle(lef, myRect.Top, WidthIndex, myRect.Height);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);





            //第三部份

            LeftIndex = tempIndex + WidthIndex;

            lef = myRect.Left + WidthIndex;

            // The middle is skipped when the rect has no room between the caps, so it is never
            // drawn at zero or negative width.
            int middleWidth = myRect.Width - 2 * WidthIndex;

            if (middleWidth > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthIndex, obj.Height);

                dist1 = new Rectangle(lef, myRect.Top, middleWidth, myRect.Height);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



        }



        /// <summary>
        /// Nine-slice on a 3x3 grid of the frame. The cells are Width/3 by Height/3 pixels, read
        /// from the left, right and center thirds of each row of thirds. The corners keep cell
        /// size. The edges stretch along their side only when there is room between the corners,
        /// and the center fills what is left.
        /// </summary>
        internal static void DrawImageByForm(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;



            Rectangle src1, dist1;

            // Integer division drops the remainder. With Width=32, WidthNum=10, so source columns
            // 20-22 are never read, because the right cells start at Width - WidthNum = 22.
            int WidthNum = obj.Width / 3;

            int HeightNum = obj.Height / 3;

            int LeftIndex = 0;

            int TopIndex = 0;



            int TestIndex;



            //第一部份



            LeftIndex = (index - 1) * obj.Width;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

            dist1 = new Rectangle(myRect.Left, myRect.Top, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第二部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = 0;

            int lef = myRect.Left + myRect.Width - WidthNum;

            int to = myRect.Top;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

            dist1 = new Rectangle(lef, to, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第三部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = 0;

            lef = myRect.Left + WidthNum;

            to = myRect.Top;

            // TestIndex is the width between the two corner cells. Stretched top, bottom and
            // center pieces are drawn only when it is positive.
            TestIndex = myRect.Width - 2 * WidthNum;

            if (TestIndex > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, TestIndex, HeightNum);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第四部份

            LeftIndex = (index - 1) * obj.Width;

            TopIndex = HeightNum;

            lef = myRect.Left;

            to = myRect.Top + HeightNum;

            // TestIndex1 is the height between the top and bottom cells. The side edges and the
            // center depend on it the same way.
            int TestIndex1 = myRect.Height - 2 * HeightNum;

            if (TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, WidthNum, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第五部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = HeightNum;



            lef = myRect.Left + myRect.Width - WidthNum;

            to = myRect.Top + HeightNum;



            TestIndex1 = myRect.Height - 2 * HeightNum;

            if (TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, WidthNum, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第六部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = HeightNum;



            lef = myRect.Left + WidthNum;

            to = myRect.Top + HeightNum;



            TestIndex = myRect.Width - 2 * WidthNum;

            TestIndex1 = myRect.Height - 2 * HeightNum;

            // The center needs room in both directions; if either gap is zero or negative, the
            // corners and edges cover all that is drawn.
            if (TestIndex > 0 && TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, TestIndex, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第七部份

            LeftIndex = (index - 1) * obj.Width;

            TopIndex = HeightNum * 2;



            lef = myRect.Left;

            to = myRect.Top + myRect.Height - HeightNum;



            // Bottom-row source slices are two rows taller than a cell but are squeezed into
            // HeightNum target rows. With Height=32, HeightNum=10, so source rows 20-31 (12 rows)
            // fill 10 rows and reach the frame's last row.
            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

            dist1 = new Rectangle(lef, to, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第八部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = HeightNum * 2;



            lef = myRect.Left + myRect.Width - WidthNum;

            to = myRect.Top + myRect.Height - HeightNum;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

            dist1 = new Rectangle(lef, to, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第九部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = HeightNum * 2;



            lef = myRect.Left + WidthNum;

            to = myRect.Top + myRect.Height - HeightNum;



            TestIndex = myRect.Width - 2 * WidthNum;

            if (TestIndex > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

                dist1 = new Rectangle(lef, to, TestIndex, HeightNum);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



        }



        /// <summary>

        /// 绘制ToolStrip的背景

        /// </summary>

        /// <param name="g"></param>

        /// <param name="obj"></param>

        /// <param name="myRect"></param>

        /// <param name="index"></param>

        internal static void DrawImageByToolStrip(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            // Same nine-slice as DrawImageByForm. The only difference is the bottom row, whose
            // target pieces are HeightNum + 1 rows high.
            if (obj.ButtonBackImage == null) return;



            Rectangle src1, dist1;

            int WidthNum = obj.Width / 3;

            int HeightNum = obj.Height / 3;

            int LeftIndex = 0;

            int TopIndex = 0;

   

            int TestIndex;



            //第一部份



            LeftIndex = (index - 1) * obj.Width;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

            dist1 = new Rectangle(myRect.Left, myRect.Top, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第二部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = 0;

            int lef = myRect.Left + myRect.Width - WidthNum;

            int to = myRect.Top;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

            dist1 = new Rectangle(lef, to, WidthNum, HeightNum);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第三部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = 0;

            lef = myRect.Left + WidthNum;

            to = myRect.Top;

            TestIndex = myRect.Width - 2 * WidthNum;

            if (TestIndex > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, TestIndex, HeightNum);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第四部份

            LeftIndex = (index - 1) * obj.Width;

            TopIndex = HeightNum;

            lef = myRect.Left;

            to = myRect.Top + HeightNum;

            int TestIndex1 = myRect.Height - 2 * HeightNum;

            if (TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, WidthNum, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第五部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = HeightNum;



            lef = myRect.Left + myRect.Width - WidthNum;

            to = myRect.Top + HeightNum;



            TestIndex1 = myRect.Height - 2 * HeightNum;

            if (TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, WidthNum, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第六部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = HeightNum;



            lef = myRect.Left + WidthNum;

            to = myRect.Top + HeightNum;



            TestIndex = myRect.Width - 2 * WidthNum;

            TestIndex1 = myRect.Height - 2 * HeightNum;

            if (TestIndex > 0 && TestIndex1 > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum);

                dist1 = new Rectangle(lef, to, TestIndex, TestIndex1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



            //第七部份

            LeftIndex = (index - 1) * obj.Width;

            TopIndex = HeightNum * 2;



            lef = myRect.Left;

            to = myRect.Top + myRect.Height - HeightNum;



            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

            // The target starts HeightNum rows above myRect.Bottom and is HeightNum + 1 high, so
            // the bottom row ends one pixel below myRect.
            dist1 = new Rectangle(lef, to, WidthNum, HeightNum + 1);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第八部份

            LeftIndex = (index - 1) * obj.Width + obj.Width - WidthNum;

            TopIndex = HeightNum * 2;



            lef = myRect.Left + myRect.Width - WidthNum;

            to = myRect.Top + myRect.Height - HeightNum;

            src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

            dist1 = new Rectangle(lef, to, WidthNum, HeightNum + 1);

            g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);



            //第九部份

            LeftIndex = (index - 1) * obj.Width + WidthNum;

            TopIndex = HeightNum * 2;



            lef = myRect.Left + WidthNum;

            to = myRect.Top + myRect.Height - HeightNum;



            TestIndex = myRect.Width - 2 * WidthNum;

            if (TestIndex > 0)

            {

                src1 = new Rectangle(LeftIndex, TopIndex, WidthNum, HeightNum + 2);

                dist1 = new Rectangle(lef, to, TestIndex, HeightNum + 1);

                g.DrawImage(obj.ButtonBackImage, dist1, src1, GraphicsUnit.Pixel);

            }



        }



        #region vertical



        /// <summary>
        /// Splits the frame into three row bands of h = Height/3. The middle band keeps its size
        /// and is centered in myRect. The top band is stretched above it and the bottom band below
        /// it. Every piece is drawn at the frame width, not myRect.Width.
        /// </summary>
        internal static void VerticalDrawMiddleStandard(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int h = obj.Height / 3;

            int tempIndex = (index - 1) * obj.Width;



            // tempInt is the height each stretched part gets. Example: h=10 in a 100-high rect
            // gives 45, so the parts run 0-45, 45-55 and 55-100. If the height is 101 the division
            // drops one, and the last row stays unpainted.
            int tempInt = (myRect.Height - h) / 2;



            src = new Rectangle(tempIndex, 0, obj.Width, h);

            dst = new Rectangle(myRect.Left, myRect.Top, obj.Width, tempInt);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The bottom band is read as h-1 rows from row 2h, so the frame's last row or rows are
            // not used.
            src = new Rectangle(tempIndex, h * 2,obj.Width, h-1 );

            dst = new Rectangle(myRect.Left, myRect.Top + tempInt + h, obj.Width, tempInt);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The fixed middle band is drawn last, so it sits on top of either stretched part
            // where they meet.
            src = new Rectangle(tempIndex, h, obj.Width, h);

            dst = new Rectangle(myRect.Left, myRect.Top + tempInt, obj.Width, h);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        /// <summary>
        /// Like the four-argument overload, but pixelNum rows at the very top and bottom of the
        /// frame are copied at source size. Only the rows between them and the middle band are
        /// stretched. pixelNum must be smaller than h for the stretched source slices to have a
        /// positive height.
        /// </summary>
        internal static void VerticalDrawMiddleStandard(Graphics g, ImageObject obj, Rectangle myRect, int index,int pixelNum)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int h = obj.Height / 3;

            int tempIndex = (index - 1) * obj.Width;



            int tempInt = (myRect.Height - h) / 2;

            // Example with h=10, pixelNum=2 and a 100-high rect (tempInt=45): frame rows 0-2 go
            // unscaled to rows 0-2.
            src = new Rectangle(tempIndex, 0, obj.Width, pixelNum);

            dst = new Rectangle(myRect.Left, myRect.Top, obj.Width, pixelNum);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // Continuing the example: source rows 2-9 (7 rows) stretch over target rows 2-45.
            src = new Rectangle(tempIndex, pixelNum, obj.Width, h - pixelNum - 1);

            dst = new Rectangle(myRect.Left, myRect.Top + pixelNum, obj.Width, tempInt - pixelNum);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

           

            // The bottom pixelNum rows are read from the frame's true bottom (obj.Height -
            // pixelNum), not from the bottom band's own bounds, and are pinned to myRect.Bottom.
            src = new Rectangle(tempIndex,obj.Height-pixelNum, obj.Width, pixelNum);

            dst = new Rectangle(myRect.Left, myRect.Bottom - pixelNum, obj.Width, pixelNum);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // In the example, source rows 20-28 stretch over target rows 55-99. This piece is
            // drawn after the pinned bottom rows, so where they meet it is on top.
            src = new Rectangle(tempIndex, h * 2, obj.Width, h - pixelNum );

            dst = new Rectangle(myRect.Left, myRect.Top + tempInt + h, obj.Width, tempInt - pixelNum + 1);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The middle band is again drawn last at its own height, centered at myRect.Top +
            // tempInt.
            src = new Rectangle(tempIndex, h, obj.Width, h);

            dst = new Rectangle(myRect.Left, myRect.Top + tempInt, obj.Width, h);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        /// <summary>
        /// Three-band vertical stretch for borders. The top and bottom bands keep height h and are
        /// pinned to myRect's top and bottom, and the middle band fills the space between. Like the
        /// other vertical helpers, it draws at the frame width.
        /// </summary>
        internal static void VerticalDrawBorderNormal(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int h = obj.Height / 3;

            int tempIndex = (index - 1) * obj.Width;



            // Example: h=10 in a 100-high rect gives tempInt=80, so the pieces land at 0-10, 10-90
            // and 90-100.
            int tempInt = myRect.Height-h*2;



            src = new Rectangle(tempIndex, 0, obj.Width, h);

            dst = new Rectangle(myRect.Left, myRect.Top, obj.Width, h);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The bottom source band starts one row past 2h. With Height=30 it reads rows 21-30,
            // and it lands at myRect.Top + tempInt + h, which equals myRect.Bottom - h.
            src = new Rectangle(tempIndex, h * 2 + 1, obj.Width, h);

            dst = new Rectangle(myRect.Left, myRect.Top + tempInt + h, obj.Width, h);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            src = new Rectangle(tempIndex, h, obj.Width, h);

            // The middle band is drawn last and is stretched into the tempInt rows between the two
            // caps.
            dst = new Rectangle(myRect.Left, myRect.Top + h, obj.Width, tempInt);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        #endregion



        #region horizontal



        /// <summary>
        /// The horizontal form of VerticalDrawMiddleStandard. Three column thirds of w = Width/3;
        /// the middle column keeps width w and is centered. The side columns (each read one column
        /// narrower than w) are stretched out to either side. Every piece is drawn at the frame
        /// height, not myRect.Height.
        /// </summary>
        internal static void HorizontalDrawMiddleStandard(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int w = obj.Width / 3;

            int tempIndex = (index - 1) * obj.Width;



            // Example: w=10 in a 100-wide rect gives tempInt=45: left 0-45, middle 45-55, right
            // from 55.
            int tempInt = (myRect.Width - w) / 2;

            //vertical 1



            src = new Rectangle(tempIndex, 0, w-1, obj.Height);

            dst = new Rectangle(myRect.Left, myRect.Top, tempInt, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            //vertical 3

            src = new Rectangle(tempIndex + w * 2, 0, w-1, obj.Height);

            // The right part is tempInt + 2 wide. In the example it covers 55-102, reaching two
            // pixels past the rect's right edge.
            dst = new Rectangle(myRect.Left + tempInt + w, myRect.Top, tempInt+2, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            //vertical 2

            src = new Rectangle(tempIndex + w, 0, w, obj.Height);

            // The middle column is drawn last, on top of both side parts.
            dst = new Rectangle(myRect.Left + tempInt, myRect.Top, w, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        /// <summary>
        /// Like the four-argument horizontal overload, but pixelNum columns at each far end are
        /// copied unscaled. Only the columns between them and the middle third are stretched. The
        /// order is left end, left stretch, right end, right stretch, then the middle.
        /// </summary>
        internal static void HorizontalDrawMiddleStandard(Graphics g, ImageObject obj, Rectangle myRect, int index, int pixelNum)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int w = obj.Width / 3;

            int tempIndex = (index - 1) * obj.Width;



            int tempInt = (myRect.Width - w) / 2;

            //vertical 1



            src = new Rectangle(tempIndex, 0, pixelNum, obj.Height);

            dst = new Rectangle(myRect.Left, myRect.Top, pixelNum, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // Example with w=10, pixelNum=2 and a 100-wide rect: source columns 2-9 (7 wide)
            // stretch over target columns 2-45.
            src = new Rectangle(tempIndex + pixelNum, 0, w-pixelNum-1, obj.Height);

            dst = new Rectangle(myRect.Left+pixelNum, myRect.Top, tempInt-pixelNum, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The right end columns come from the frame's true right edge and are pinned to
            // myRect's right edge.
            src = new Rectangle(tempIndex + obj.Width - pixelNum, 0, pixelNum, obj.Height);

            dst = new Rectangle(myRect.Left + myRect.Width - pixelNum, myRect.Top, pixelNum, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            //vertical 3

            src = new Rectangle(tempIndex + w * 2, 0, w - pixelNum, obj.Height);

            // The right stretch is drawn after the pinned end, so the end is only left showing
            // where the stretch does not reach.
            dst = new Rectangle(myRect.Left + tempInt + w, myRect.Top, tempInt-pixelNum+1, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            //vertical 2

            src = new Rectangle(tempIndex + w, 0, w, obj.Height);

            dst = new Rectangle(myRect.Left + tempInt, myRect.Top, w, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        /// <summary>
        /// Three-column horizontal stretch for borders. The left and right caps are w = Width/3
        /// wide and pinned to myRect's edges. The middle column fills the space between them. All
        /// pieces are drawn at the frame height.
        /// </summary>
        internal static void HorizontalDrawBorderNormal(Graphics g, ImageObject obj, Rectangle myRect, int index)

        {

            if (obj.ButtonBackImage == null) return;

            Rectangle src, dst;

            int w = obj.Width / 3;

            // h is Width % 3 - 1, so it ranges from -1 to 1. It is not a height.
            int h = obj.Width % 3-1;

            int tempIndex = (index - 1) * obj.Width;



            int tempInt = myRect.Width-w*2;



            src = new Rectangle(tempIndex, 0, w, obj.Height);

            dst = new Rectangle(myRect.Left, myRect.Top, w, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The right cap is read from column 2w+1 for w+h columns, which ends at 3w + Width%3 =
            // Width. Example: Width=32 reads 11 columns (21-31) into a 10-wide target; Width=30
            // reads 9 columns (21-29).
            src = new Rectangle(tempIndex + w * 2+1, 0, w+h, obj.Height);

            dst = new Rectangle(myRect.Left + tempInt + w, myRect.Top, w, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);



            // The middle source starts one column past w, and its w columns stretch over the
            // tempInt = myRect.Width - 2w target columns.
            src = new Rectangle(tempIndex + w+1, 0, w, obj.Height);

            dst = new Rectangle(myRect.Left+w, myRect.Top, tempInt, obj.Height);

            g.DrawImage(obj.ButtonBackImage, dst, src, GraphicsUnit.Pixel);

        }



        #endregion



        #endregion



        #region CreateRoundPath



        /// <summary>

        /// 创建圆角矩形路径,左和上的坐标+1也可实现相同的绘制效果，但产生的图片更小

        /// </summary>

        /// <param name="rect"></param>

        /// <param name="radius"></param>

        /// <param name="myType">专指优先级别</param>

        /// <param name="isNarrow">是否实现左上坐标加1，右下坐标减一的绘制效果</param>

        /// <returns></returns>

        public static GraphicsPath CreateRoundPath(Rectangle rect, int radius, BorderRoundTypes myType,bool isNarrow)

        {

            // The path is returned to the caller, who owns it and must dispose it.
            GraphicsPath roundRect = new GraphicsPath();

            // When isNarrow is set, only the right and bottom coordinates are pulled in by one
            // pixel. X and Y are used as given.
            int plus = isNarrow ? 1 : 0;

            switch (myType)

            {

                case BorderRoundTypes.None:

                    roundRect.AddRectangle(rect);

                    break;

                case BorderRoundTypes.All:

                    // AddArc takes a bounding square, so the curve's real radius is radius/2. The
                    // start angles 180, 270, 0 and 90 trace the corners clockwise from top-left.
                    // GraphicsPath joins each new segment to the previous one with a straight
                    // line. Example: rect (0,0,100,40), radius 10, narrow: the squares sit at
                    // (0,0), (89,0), (89,29) and (0,29).
                    roundRect.AddArc(rect.X, rect.Y, radius, radius, 180, 90);



                    roundRect.AddArc(rect.Right - radius - plus, rect.Y, radius, radius, 270, 90);



                    roundRect.AddArc(rect.Right - radius  - plus, rect.Bottom - radius - plus, radius, radius, 0, 90);



                    roundRect.AddArc(rect.X, rect.Bottom - radius  - plus, radius, radius, 90, 90);

                    break;

                case BorderRoundTypes.Left:

                    roundRect.AddArc(rect.X, rect.Y, radius, radius, 180, 90);



                    roundRect.AddLine(rect.Right - plus, rect.Y, rect.Right - plus, rect.Bottom - plus);



                    roundRect.AddArc(rect.X, rect.Bottom - radius - plus, radius, radius, 90, 90);

                    break;

                case BorderRoundTypes.Right:

                    roundRect.AddArc(rect.Right - radius - plus, rect.Y, radius, radius, 270, 90);



                    roundRect.AddArc(rect.Right - radius - plus, rect.Bottom - radius - plus, radius, radius, 0, 90);



                    roundRect.AddLine(rect.X, rect.Bottom - plus, rect.X, rect.Y);

                    break;

                case BorderRoundTypes.Top:

                    roundRect.AddArc(rect.X, rect.Y, radius, radius, 180, 90);



                    roundRect.AddArc(rect.Right - radius - plus, rect.Y, radius, radius, 270, 90);



                    roundRect.AddLine(rect.Right - plus, rect.Bottom - plus, rect.X, rect.Bottom - plus);

                    break;

                case BorderRoundTypes.Bottom:

                    roundRect.AddArc(rect.Right - radius - plus, rect.Bottom - radius - plus, radius, radius, 0, 90);



                    roundRect.AddArc(rect.X, rect.Bottom - radius - plus, radius, radius, 90, 90);



                    roundRect.AddLine(rect.X, rect.Y, rect.Right - plus, rect.Y);

                    break;

                case BorderRoundTypes.BottomLeft:

                    // One-corner cases add one arc and two straight sides; CloseFigure then draws
                    // the last side back to the arc's start.
                    roundRect.AddArc(rect.X, rect.Bottom - radius - plus, radius, radius, 90, 90);

                    roundRect.AddLine(rect.X, rect.Y, rect.Right - plus, rect.Y);

                    roundRect.AddLine(rect.Right - plus, rect.Y, rect.Right - plus, rect.Bottom - plus);

                    break;

                case BorderRoundTypes.BottomRight:

                    roundRect.AddArc(rect.Right - radius - plus, rect.Bottom - radius - plus, radius, radius, 0, 90);

                    roundRect.AddLine(rect.X, rect.Bottom - plus, rect.X, rect.Y);

                    roundRect.AddLine(rect.X, rect.Y, rect.Right - plus, rect.Y);

                    break;

                case BorderRoundTypes.TopLeft:

                    roundRect.AddArc(rect.X, rect.Y, radius, radius, 180, 90);

                    roundRect.AddLine(rect.Right - plus, rect.Y, rect.Right - plus, rect.Bottom - plus);

                    roundRect.AddLine(rect.Right - plus, rect.Bottom - plus, rect.X, rect.Bottom - plus);

                    break;

                case BorderRoundTypes.TopRight:

                    roundRect.AddArc(rect.Right - radius - plus, rect.Y, radius, radius, 270, 90);

                    roundRect.AddLine(rect.Right - plus, rect.Bottom - plus, rect.X, rect.Bottom - plus);

                    roundRect.AddLine(rect.X, rect.Bottom - plus, rect.X, rect.Y);

                    break;

            }



            // Closing the figure adds the final side. A value that matches no case leaves the path
            // empty.
            roundRect.CloseFigure();

            return roundRect;

        }



        #endregion



        /// <summary>

        /// 获得一个在基础颜色上叠加偏移量的颜色

        /// </summary>

        /// <param name="colorBase"></param>

        /// <param name="a"></param>

        /// <param name="r"></param>

        /// <param name="g"></param>

        /// <param name="b"></param>

        /// <returns></returns>

        internal static Color GetColor(Color colorBase, int a, int r, int g, int b)

        {

            // Adds a signed offset to each channel of colorBase and clamps each sum to 0-255.
            // Example: base A=255, R=200, G=100, B=10 with offsets 0, 80, -120, 5 gives 255, 255,
            // 0, 15.
            int temp_a = colorBase.A;

            int temp_r = colorBase.R;

            int temp_g = colorBase.G;

            int temp_b = colorBase.B;



            // Each channel uses the same pattern: a sum above 255 becomes 255, otherwise Math.Max
            // lifts a negative sum to 0.
            if (a + temp_a > 255)

            {

                a = 255;

            }

            else

            {

                a = Math.Max(0, a + temp_a);

            }



            if (r + temp_r > 255)

            {

                r = 255;

            }

            else

            {

                r = Math.Max(0, r + temp_r);

            }



            if (g + temp_g > 255)

            {

                g = 255;

            }

            else

            {

                g = Math.Max(0, g + temp_g);

            }



            if (b + temp_b > 255)

            {

                b = 255;

            }

            else

            {

                b = Math.Max(0, b + temp_b);

            }



            // The four channel parameters are reused to hold the clamped results.
            return Color.FromArgb(a, r, g, b);

        }




        /// <summary>

        /// 把色彩代码转换为System.Drawing.Color类型

        /// </summary>

        /// <param name="colorValue">色彩代码，如：140，200，11或MenuHighlight</param>

        /// <returns></returns>

        public static Color ConvertToColor(string colorValue)

        {

            // A null colorValue throws at IndexOf, since no null check comes first.
            Color result;

            // Only a comma after the first character selects number parsing. A string that starts
            // with a comma, or has none, is treated as a color name by Color.FromName.
            if (colorValue.IndexOf(',') > 0)

                result = ReadColorFromArgb(colorValue);

            else

                result = Color.FromName(colorValue);

            return result;

        }



        /// <summary>

        /// 从自定义串中转换颜色,这里的开发存在争议

        /// </summary>

        /// <param name="msg"></param>

        /// <returns></returns>

        private static Color ReadColorFromArgb(string msg)

        {

            // Int32.Parse allows spaces around each number, so "140, 200, 11" parses. A part that
            // is not a number throws FormatException, and a value outside 0-255 makes
            // Color.FromArgb throw ArgumentException.
            string[] mycolor = msg.Split(',');

            Color tempColor;

            // Three parts are red, green and blue, giving an opaque color.
            if (mycolor.Length == 3)

            {

                tempColor = Color.FromArgb(Int32.Parse(mycolor[0]), Int32.Parse(mycolor[1]), Int32.Parse(mycolor[2]));

            }

            else if (mycolor.Length == 4)

            {

                // With four parts the first one is alpha, in Color.FromArgb(a, r, g, b) order.
                tempColor = Color.FromArgb(Int32.Parse(mycolor[0]), Int32.Parse(mycolor[1]), Int32.Parse(mycolor[2]), Int32.Parse(mycolor[3]));

            }

            else

                throw new UStyleException(Properties.Resources.H_003, ExceptionType.Image);

            return tempColor;

        }

        #endregion

    }

}
