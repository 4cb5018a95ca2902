/*
 * Renders a source image with transition and filter effects, each as an independent static method
 * with no shared state. The glow, oil-painting, distortion and black-and-white threshold effects
 * draw their result directly onto the given Graphics. The shutter and mosaic transitions work
 * differently: they clear the Graphics to gray, build a blank working bitmap pixel by pixel from
 * the source, and hand that same bitmap to the DisplayImageEventHandle callback after each step,
 * so the caller shows every frame. Except BeamEffect, every method casts the Image to Bitmap, so
 * an Image that is not a Bitmap throws InvalidCastException.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.Drawing
{
    /// <summary>
    /// 视觉效果
    /// </summary>
    public static class ImageDisplay
    {
        #region 微风渐进

        /// <summary>
        /// 微风渐进
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeamEffect(Image myImage, Graphics myGraphics)
        {
            //清空画布
            myGraphics.Clear(Color.White);
            //创建位图
            Bitmap backgroundBitMap = new Bitmap(myImage, myImage.Width, myImage.Height);

            //获取位图的高度和宽度
            int imageWidth = backgroundBitMap.Width;
            int imageHeight = backgroundBitMap.Height;

            //拷贝位图
            Bitmap cloneBitMap = backgroundBitMap.Clone(new RectangleF(0, 0, imageWidth, imageHeight), PixelFormat.DontCare);

            //定义中心点
            int iWidth = myImage.Width / 2;
            int iHeight = myImage.Height / 2;

            //定义图像的中心点
            Point centerImagePoint = new Point(imageWidth / 2, imageHeight / 2);
            //定义高度和宽度的最小值
            int maxRadio = Math.Min(imageWidth / 2, imageHeight / 2);

            // Columns are walked from right to left and rows from bottom to top. Column 0 and row
            // 0 are never visited because both loops stop at 1.
            for (int i = imageWidth - 1; i >= 1; i--)
            {
                for (int j = imageHeight - 1; j >= 1; j--)
                {
                    // Euclidean distance from the image centre. Only pixels inside the circle of
                    // radius maxRadio (half the shorter side) are changed, so the corners keep
                    // their colour; a 400x300 image gives centre (200,150) and maxRadio 150.
                    float iPointCenterDist = (float)Math.Sqrt((Math.Pow((i - centerImagePoint.X), 2)) + Math.Pow((j - centerImagePoint.Y), 2));
                    if (iPointCenterDist < maxRadio)
                    {
                        //取原图像的颜色（越往里走越亮）
                        Color orginColor = cloneBitMap.GetPixel(i, j);

                        int r, g, b;

                        // The boost falls linearly from 220 at the centre to 0 at the circle edge.
                        // With maxRadio 150, a pixel 75 away gets 220*(1-0.5) = 110 added to each
                        // channel.
                        float iAddGray = 220f * (1f - (iPointCenterDist / maxRadio));

                        r = orginColor.R + (int)(iAddGray);
                        // The clamp keeps each channel within 0..255, so R 200 plus a boost of 110
                        // gives 310 and becomes 255.
                        r = Math.Max(0, Math.Min(r, 255));

                        g = orginColor.G + (int)(iAddGray);
                        g = Math.Max(0, Math.Min(g, 255));

                        b = orginColor.B + (int)(iAddGray);
                        b = Math.Max(0, Math.Min(b, 255));

                        // Alpha is forced to 255, so any transparency in the source is lost inside
                        // the circle.
                        Color updateColor = Color.FromArgb(255, r, g, b);

                        cloneBitMap.SetPixel(i, j, updateColor);
                    }
                }

                // The whole clone is redrawn after each column, so the brightened area sweeps in
                // from the right edge, with width-1 draws in total.
                myGraphics.DrawImage(cloneBitMap, new Rectangle(0, 0, imageWidth, imageHeight));
            }
        }
        #endregion

        #region 垂直百叶窗

        /// <summary>
        /// 垂直百叶窗
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        /// <param name="imageShowEvent">显示图片回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void VerticalShuttersEffect(Image myImage, Graphics myGraphics, DisplayImageEventHandle imageShowEvent)
        {
            Bitmap bitMapBackground = (Bitmap)myImage;
            //每一次显示的像素，分为30次显示（列）
            int sliceLength = bitMapBackground.Width / 30;

            //图片的高度
            int imageHeight = bitMapBackground.Height;
            // The Graphics is only cleared here; every frame reaches the screen through
            // imageShowEvent, and the source image is only read.
            myGraphics.Clear(Color.Gray);

            // Strip k starts at x = k*sliceLength at the top; a width of 300 gives sliceLength 10
            // and strip starts at 0, 10, ..., 290.
            Point[] backPonit = new Point[30];
            for (int p = 0; p < 30; p++)
            {
                backPonit[p].Y = 0;
                backPonit[p].X = p * sliceLength;
            }

            // Starts blank and gains pixels on each pass. The same instance goes to the callback
            // every time, so a caller that keeps a reference sees later passes as well.
            Bitmap workBitMap = new Bitmap(bitMapBackground.Width, bitMapBackground.Height);

            // Pass l copies column l of every strip over the full height, so a width of 300 yields
            // 10 frames. A source narrower than 30 pixels gives sliceLength 0, so no frame is
            // produced.
            for (int l = 0; l < sliceLength; l++)
            {
                for (int k = 0; k < 30; k++)
                {
                    for (int j = 0; j < imageHeight; j++)
                    {
                        //定义起始位置
                        workBitMap.SetPixel(backPonit[k].X + l, backPonit[k].Y + j, bitMapBackground.GetPixel(backPonit[k].X + l, backPonit[k].Y + j));
                    }
                }

                // One callback per pass. With a null handler all the copying still happens but
                // nothing is shown.
                if (imageShowEvent != null) imageShowEvent(workBitMap);
            }
        }
        #endregion

        #region 水平百叶窗

        /// <summary>
        /// 水平百叶窗
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        /// <param name="imageShowEvent">显示图片回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void HorizontalShuttersEffect(Image myImage, Graphics myGraphics, DisplayImageEventHandle imageShowEvent)
        {
            Bitmap bitMapBackground = (Bitmap)myImage;
            //每一次显示的像素，分为20次显示（行）
            int sliceLength = bitMapBackground.Height / 20;

            //图片的宽度
            int imageWidth = bitMapBackground.Width;

            //重置画布
            myGraphics.Clear(Color.Gray);

            //创建位置
            Point[] DestPonit = new Point[20];
            // Band i begins at row i*sliceLength; a height of 200 gives sliceLength 10 and bands
            // at rows 0, 10, ..., 190.
            for (int i = 0; i < 20; i++)
            {
                DestPonit[i].X = 0;
                DestPonit[i].Y = i * sliceLength;
            }

            // Blank work bitmap that receives the copied rows; the same instance is sent to every
            // callback.
            Bitmap backGroundBitMap = new Bitmap(bitMapBackground.Width, bitMapBackground.Height);

            //循环显示
            for (int i = 0; i < sliceLength; i++)
            {
                // Pass i copies row i of each of the 20 bands across the full width, so the
                // picture fills in as 20 slats opening in step.
                for (int j = 0; j < 20; j++)
                {
                    for (int k = 0; k < imageWidth; k++)
                    {
                        backGroundBitMap.SetPixel(DestPonit[j].X + k, DestPonit[j].Y + i, bitMapBackground.GetPixel(DestPonit[j].X + k, DestPonit[j].Y + i));
                    }
                }

                // One frame per pass. An image shorter than 20 pixels gives sliceLength 0 and
                // therefore no frames.
                if (imageShowEvent != null) imageShowEvent(backGroundBitMap);
            }
        }
        #endregion

        #region 马赛克方式

        /// <summary>
        /// 马赛克方式
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        /// <param name="imageShowEvent">显示图片回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MosaicEffect(Image myImage, Graphics myGraphics, DisplayImageEventHandle imageShowEvent)
        {
            Bitmap backGroundBitmap = (Bitmap)myImage;

            //块总共50*50,每块的长度宽度
            int blockWidth = backGroundBitmap.Width / 50;
            // The grid is 50 by 50 blocks, so a 500x400 image gives 10x8-pixel blocks. If either
            // side is below 50 pixels, the block size there is 0 and no pixels are copied,
            // although the callbacks still fire.
            int blockHeight = backGroundBitmap.Height / 50;

            myGraphics.Clear(Color.Gray);

            //创建位置
            Point[] pointDest = new Point[50 * 50];
            for (int i = 0; i < 50; i++)
            {
                for (int j = 0; j < 50; j++)
                {
                    // Index i*50+j holds the block at grid column i and row j, so indexes 0..2499
                    // cover the grid column by column.
                    pointDest[i * 50 + j].X = i * blockWidth;
                    pointDest[i * 50 + j].Y = j * blockHeight;
                }
            }

            //创建工作区
            Bitmap workBitmap = new Bitmap(backGroundBitmap.Width, backGroundBitmap.Height);


            //以随机方式显示
            for (int i = 0; i < 10000; i++)
            {
                Random seed = new Random();
                // Picks one of the 2500 blocks at random. Picks may repeat, so some blocks can
                // still be blank after the 10000 steps.
                int index = seed.Next(2500);
                for (int j = 0; j < blockWidth; j++)
                {
                    for (int k = 0; k < blockHeight; k++)
                    {
                        workBitmap.SetPixel(pointDest[index].X + j, pointDest[index].Y + k, backGroundBitmap.GetPixel(pointDest[index].X + j, pointDest[index].Y + k));
                    }
                }
                // A frame is sent after each picked block, so the callback runs 10000 times in
                // this loop.
                if (imageShowEvent != null) imageShowEvent(workBitmap);
            }

            //最后显示完整图片
            for (int i = 0; i < 50 * 50; i++)
            {
                // Copies every block, so the final frame is complete whatever the random picks
                // left out.
                for (int j = 0; j < blockWidth; j++)
                {
                    for (int k = 0; k < blockHeight; k++)
                    {
                        workBitmap.SetPixel(pointDest[i].X + j, pointDest[i].Y + k, backGroundBitmap.GetPixel(pointDest[i].X + j, pointDest[i].Y + k));
                    }
                }
            }
            // Final frame, sent once after the full copy.
            if (imageShowEvent != null) imageShowEvent(workBitmap);
        }
        #endregion

        #region 油画效果

        /// <summary>
        /// 油画效果
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OilPaintingEffect(Image myImage, Graphics myGraphics)
        {
            Bitmap bitmapBackGroud = (Bitmap)myImage;
            //图片高度和宽度
            int imageWitdh = bitmapBackGroud.Width;
            int imageHeight = bitmapBackGroud.Height;

            //获取图片对象
            RectangleF rect = new RectangleF(0, 0, imageWitdh, imageHeight);

            //克隆位图
            Bitmap cloneBitMap = bitmapBackGroud.Clone(rect, PixelFormat.DontCare);

            //随机数对象
            Random random = new Random();
            // The neighbour offset rand lies in 0..shifterValue-1, so it is 0 or 1 here. The loops
            // start at width-2 and height-2 so that reading at i+1, j+1 stays inside the bitmap,
            // and they stop above 1, leaving columns and rows 0 and 1 unchanged.
            int shifterValue = 2;
            for (int i = imageWitdh - shifterValue; i > 1; i--)
            {
                for (int j = imageHeight - shifterValue; j > 1; j--)
                {
                    //随机取值
                    int rand = random.Next(100000) % shifterValue;
                    //获取随机颜色
                    Color randColor = cloneBitMap.GetPixel(i + rand, j + rand);
                    //显示随机颜色
                    cloneBitMap.SetPixel(i, j, randColor);
                }
            }

            //重置画布
            myGraphics.Clear(Color.White);
            //最后显示图片
            myGraphics.DrawImage(cloneBitMap, new Rectangle(0, 0, imageWitdh, imageHeight));
        }
        #endregion

        #region 扭曲效果

        /// <summary>
        /// 扭曲效果
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        /// <param name="showRect">显示区域</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DistortEffect(Image myImage, Graphics myGraphics, Rectangle showRect)
        {
            Bitmap bitmapBack = (Bitmap)myImage;
            int destDeviation = 100;
            int sourceDeviation = 100;

            // The offsets drop to 0 only when the rectangle is exactly 200 pixels high, which
            // gives an undistorted draw filling showRect.
            if (sourceDeviation == showRect.Height / 2)
            {
                destDeviation = 0;
                sourceDeviation = 0;
            }
            // Post-increment hands the Size the values before ++, so the offsets used are 100 (or
            // 0).
            Size scaleSize = new Size(destDeviation++, sourceDeviation++);
            Point[] showPoints = new Point[3];
            // DrawImage with three points maps the image's upper-left, upper-right and lower-left
            // corners to them and infers the fourth corner, giving a parallelogram. For example,
            // showRect (0,0,400,300) yields (100,100), (400,100) and (0,200), so the picture is
            // sheared and squeezed to 100 pixels high.
            showPoints[0] = new Point(showRect.Left + scaleSize.Width, showRect.Top + scaleSize.Height);
            showPoints[1] = new Point(showRect.Right, showRect.Top + scaleSize.Height);
            showPoints[2] = new Point(showRect.Left, showRect.Bottom - scaleSize.Height);

            //重置画布
            myGraphics.Clear(Color.White);
            //最后显示图片
            myGraphics.DrawImage(bitmapBack, showPoints);
        }
        #endregion

        #region 砖墙效果

        /// <summary>
        /// 砖墙效果
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myGraphics">graphics</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BrickEffect(Image myImage, Graphics myGraphics)
        {
            Bitmap bitMapBakcGround = (Bitmap)myImage;
            int imageWidth = bitMapBakcGround.Width;
            int imageHeight = bitMapBakcGround.Height;

            int i, j, iAvg;
            Color orginColor, updateColor;

            RectangleF rect = new RectangleF(0, 0, imageWidth, imageHeight);
            // Works on a clone, so the caller's image is not altered.
            Bitmap cloneBitMap = (Bitmap)bitMapBakcGround.Clone(rect, PixelFormat.DontCare);

            // The loops stop one short of each edge, so the last column and last row keep their
            // original colours.
            for (i = 0; i < imageWidth - 1; i++)
            {
                for (j = 0; j < imageHeight - 1; j++)
                {
                    orginColor = cloneBitMap.GetPixel(i, j);
                    // The mean of the three channels is thresholded at 128. For example,
                    // (100,120,140) averages 120 and turns black, while (130,130,130) turns white;
                    // alpha is set to 255.
                    iAvg = (orginColor.R + orginColor.G + orginColor.B) / 3;
                    int iUpdateColor = 0;
                    if (iAvg < 128) iUpdateColor = 0; else iUpdateColor = 255;

                    updateColor = Color.FromArgb(255, iUpdateColor, iUpdateColor, iUpdateColor);

                    cloneBitMap.SetPixel(i, j, updateColor);
                }
            }

            //重置画布
            myGraphics.Clear(Color.WhiteSmoke);
            //最后显示图片
            myGraphics.DrawImage(cloneBitMap, new Rectangle(0, 0, imageWidth, imageHeight));
        }
        #endregion
    }
}
