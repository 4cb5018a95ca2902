/*
 * Provides per-pixel filters that read a source Bitmap with GetPixel and return a new Bitmap of
 * the same size, plus helpers that build an alpha-scaling ColorMatrix for translucent drawing. The
 * filters are independent and do not write to their input. Several filters write only interior
 * pixels, so the untouched border of the new bitmap keeps its initial value. The translucency path
 * runs CreateAlphaBlendColorMatrix, wraps the matrix in ImageAttributes via GetImageAttributes,
 * and draws the image with those attributes into a fresh bitmap. The single-argument overload just
 * supplies the full image rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.Drawing
{
    /// <summary>
    /// 图像效果
    /// </summary>
    public static class ImageEffect
    {
        #region 各种闪烁

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ColorMatrix CreateAlphaBlendColorMatrix(int alpha)
        {
            // Only 0..255 is accepted; any other value throws before a matrix is built.
            if (alpha < 0 || alpha > 255)
                throw new ArgumentOutOfRangeException("alpha");

            // Alpha 255 gives ratio 1, leaving the image unchanged. Alpha 128 gives about 0.502,
            // so opaque pixels are drawn at roughly half opacity, and 0 makes them invisible.
            float ratio = alpha / 255.0F;

            // Identity matrix except the alpha diagonal entry, so colour channels pass through
            // untouched and only opacity is scaled.
            ColorMatrix matrix = new ColorMatrix(
                new float[][] {
                    new float[] {1.0F, 0, 0, 0, 0},
                    new float[] {0, 1.0F, 0, 0, 0},
                    new float[] {0, 0, 1.0F, 0, 0},
                    new float[] {0, 0, 0, ratio, 0},
                    new float[] {0, 0, 0, 0, 1.0F}});
            return matrix;
        }
        #endregion

        #region 图像效果（一）
        /// <summary>
        /// 负片效果
        /// </summary>
        /// <param name="sender">位图对象</param>
        /// <returns>返回位图对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetNegativeEffect(Bitmap sender)//负片效果
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor;
            // The loops cover every column and row of the source.
            for (int i = 0; i < sender.Width; i++)
            {
                for (int j = 0; j < sender.Height; j++)
                {
                    pixelColor = sender.GetPixel(i, j);
                    // Each channel is inverted, so (10,200,255) becomes (245,55,0). The
                    // three-argument FromArgb sets alpha to 255, so source transparency is not
                    // carried over.
                    int r = 255 - pixelColor.R;
                    int gr = 255 - pixelColor.G;
                    int b = 255 - pixelColor.B;
                    resultbmp.SetPixel(i, j, Color.FromArgb(r, gr, b));
                }
            }


            return resultbmp;
        }

        /// <summary>
        /// 浮雕效果
        /// </summary>
        /// <param name="sender">位图对象</param>
        /// <returns>返回位图对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetReliefEffect(Bitmap sender)//浮雕效果
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor, pixelColor2;
            // The loops stop one short of the right and bottom edges because each pixel is
            // compared with its lower-right neighbour (i+1, j+1); the last column and row are left
            // unset.
            for (int i = 0; i < sender.Width - 1; i++)
            {
                for (int j = 0; j < sender.Height - 1; j++)
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    pixelColor = sender.GetPixel(i, j);
                    pixelColor2 = sender.GetPixel(i + 1, j + 1);
                    // Adding 128 to the difference puts flat areas at mid-gray 128. Math.Abs folds
                    // negatives back up: R 0 against 255 gives |-127| = 127, while 255 against 0
                    // gives 383, which is clamped below to 255.
                    r = Math.Abs(pixelColor.R - pixelColor2.R + 128);
                    g = Math.Abs(pixelColor.G - pixelColor2.G + 128);
                    b = Math.Abs(pixelColor.B - pixelColor2.B + 128);
                    if (r > 255)
                    {
                        r = 255;
                    }
                    if (r < 0)
                    {
                        r = 0;
                    }
                    if (g > 255)
                    {
                        g = 255;
                    }
                    if (g < 0)
                    {
                        g = 0;
                    }
                    if (b > 255)
                    {
                        b = 255;
                    }
                    if (b < 0)
                    {
                        b = 0;
                    }
                    resultbmp.SetPixel(i, j, Color.FromArgb(r, g, b));
                }
            }

            return resultbmp;
        }
        #endregion

        #region 黑白效果
        /// <summary>
        /// 黑白效果
        /// </summary>
        /// <param name="sender">图片对象</param>
        /// <param name="iType">0:求平均灰度  1:最大值灰度  2:灰度加权平均</param>
        /// <returns>返回图片对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetBAndWEffect(Bitmap sender, int iType = 2)//黑白效果
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor;
            for (int i = 0; i < sender.Width; i++)
            {
                for (int j = 0; j < sender.Height; j++)
                {
                    pixelColor = sender.GetPixel(i, j);
                    int newpixel = 0;
                    // For pixel (200,100,50), case 0 gives 116, case 1 gives 200, and case 2 gives
                    // 59+58+5 = 122. Any other iType leaves newpixel at 0, so the whole image
                    // turns black.
                    switch (iType)
                    {
                        case 0:
                            newpixel = (pixelColor.R + pixelColor.G + pixelColor.B) / 3;
                            break;
                        case 1:
                            newpixel = Math.Max(pixelColor.R, pixelColor.G);
                            newpixel = Math.Max(newpixel, pixelColor.B);
                            break;
                        case 2:
                            // The standard luminance weights (green most, blue least) sum to 1.0, and
                            // each term is truncated separately, so the result stays within 0..255.
                            newpixel = (int)(0.299 * pixelColor.R) + (int)(0.587 * pixelColor.G) + (int)(0.114 * pixelColor.B);
                            break;
                    }
                    // Unlike the other filters here, this one keeps the source alpha.
                    resultbmp.SetPixel(i, j, Color.FromArgb(pixelColor.A, newpixel, newpixel, newpixel));
                }
            }
            return resultbmp;
        }
        #endregion

        #region 柔化效果
        /// <summary>
        /// 柔化
        /// </summary>
        /// <param name="sender">图片对象</param>
        /// <returns>返回图片对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetSoftenEffect(Bitmap sender)//柔化
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor;
            // The 3x3 kernel weights sum to 16, hence the later division; a uniform area of value
            // 100 gives 1600/16 = 100, unchanged.
            int[] Tmp = new int[] { 1, 2, 1, 2, 4, 2, 1, 2, 1 };
            // Starts and ends one pixel in from each edge so that every 3x3 window stays inside
            // the source.
            for (int i = 1; i < sender.Width - 1; i++)
            {
                for (int j = 1; j < sender.Height - 1; j++)
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    int index = 0;
                    for (int col = -1; col <= 1; col++)
                    {
                        for (int row = -1; row <= 1; row++)
                        {
                            // row varies fastest and is applied to x, so index walks the window
                            // row by row from the top-left. The kernel is symmetric, so this order
                            // does not change the result.
                            pixelColor = sender.GetPixel(i + row, j + col);
                            r += pixelColor.R * Tmp[index];
                            g += pixelColor.G * Tmp[index];
                            b += pixelColor.B * Tmp[index];
                            index++;
                        }
                    }
                    r /= 16;
                    g /= 16;
                    b /= 16;
                    //处理颜色值溢出
                    r = r > 255 ? 255 : r;
                    r = r < 0 ? 0 : r;
                    g = g > 255 ? 255 : g;
                    g = g < 0 ? 0 : g;
                    b = b > 255 ? 255 : b;
                    b = b < 0 ? 0 : b;
                    // The output is written at the centre pixel, so only the one-pixel border
                    // stays transparent.
                    resultbmp.SetPixel(i, j, Color.FromArgb(r, g, b));
                }
            }
            return resultbmp;
        }
        #endregion

        #region 锐化效果
        /// <summary>
        /// 锐化
        /// </summary>
        /// <param name="sender">图片对象</param>
        /// <returns>返回图片对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetSharpenEffect(Bitmap sender)//锐化
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor;
            // The centre weight 9 minus the eight neighbours sums to 1, so flat areas keep their
            // value while differences are amplified. A centre of 100 among neighbours of 90 gives
            // 900 - 720 = 180.
            int[] Tmp = new int[] { -1, -1, -1, -1, 9, -1, -1, -1, -1 };
            for (int i = 1; i < sender.Width - 1; i++)
            {
                for (int j = 1; j < sender.Height - 1; j++)
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    int index = 0;
                    for (int col = -1; col <= 1; col++)
                    {
                        for (int row = -1; row <= 1; row++)
                        {
                            pixelColor = sender.GetPixel(i + row, j + col);
                            r += pixelColor.R * Tmp[index];
                            g += pixelColor.G * Tmp[index];
                            b += pixelColor.B * Tmp[index];
                            index++;
                        }
                    }
                    //处理颜色值溢出
                    r = r > 255 ? 255 : r;
                    r = r < 0 ? 0 : r;
                    g = g > 255 ? 255 : g;
                    g = g < 0 ? 0 : g;
                    b = b > 255 ? 255 : b;
                    b = b < 0 ? 0 : b;
                    // As with softening, the output is written at the centre pixel.
                    resultbmp.SetPixel(i, j, Color.FromArgb(r, g, b));
                }
            }
            return resultbmp;
        }
        #endregion

        #region 雾化效果
        //这个方法相当于遍历图片上的每个像素点，读取随机附近像素点颜色值，并赋给原像素
        /// <summary>
        /// 雾化
        /// </summary>
        /// <param name="sender">图片对象</param>
        /// <returns>返回图片对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetAtomizationEffect(Bitmap sender)//雾化
        {
            Bitmap resultbmp = new Bitmap(sender.Width, sender.Height);
            Color pixelColor;
            Random temp = new Random();//设置随机数
            // Only interior pixels are written; the outer one-pixel frame of the result is left as
            // created.
            for (int i = 1; i < sender.Width - 1; i++)
            {
                for (int j = 1; j < sender.Height - 1; j++)
                {
                    int value = temp.Next(123456);//取一个足够大的随机数
                    // The same value % 19 (0..18) is added to both coordinates, so each pixel
                    // takes the colour of a point up to 18 steps along its lower-right diagonal.
                    // For example, i=5, j=8 with value 40 reads (7,10).
                    int h = i + value % 19;//设置目标点的横坐标
                    int k = j + value % 19;//设置目标点的纵坐标
                    // Near the right or bottom edge the target is clamped, so those pixels repeat
                    // colours from the last column or row.
                    if (h >= sender.Width)
                    {
                        h = sender.Width - 1;//如果超出最大值，则调整为最大
                    }
                    if (k >= sender.Height)
                    {
                        k = sender.Height - 1;
                    }
                    pixelColor = sender.GetPixel(h, k);//取目标点颜色
                    resultbmp.SetPixel(i, j, pixelColor);//赋值目标点
                }
            }
            return resultbmp;
        }
        #endregion

        #region 几种闪烁

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageAttributes GetImageAttributes(int alpha)
        {
            // Returns a new ImageAttributes carrying only the alpha-scaling matrix; alpha outside
            // 0..255 throws ArgumentOutOfRangeException from the matrix builder.
            ColorMatrix matrix = CreateAlphaBlendColorMatrix(alpha);
            ImageAttributes attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return attributes;
        }

        #endregion

        #region 图片透明

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetTranslucenceEffect(Image myImage, int alpha)
        {
            if (myImage == null)
                throw new ArgumentNullException("myImage");

            // The target rectangle equals the image bounds, so the whole image is redrawn at its
            // own size and position.
            Rectangle srcRect = new Rectangle(0, 0, myImage.Width, myImage.Height);
            Bitmap result = GetTranslucenceEffect(myImage, srcRect, alpha);

            return result;
        }

        /// <summary>
        /// 图片透明效果
        /// </summary>
        /// <param name="myImage">图片</param>
        /// <param name="myRect">区域</param>
        /// <param name="alpha">透明度</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetTranslucenceEffect(Image myImage, Rectangle myRect, int alpha)
        {
            if (myImage == null)
                throw new ArgumentNullException("myImage");

            // The output has the size of the source, not of myRect. DrawImage scales the full
            // source into myRect, so parts of the result outside myRect receive no pixels.
            Bitmap destImage = new Bitmap(myImage.Width, myImage.Height);
            Graphics destGraphics = Graphics.FromImage(destImage);
            ImageAttributes attributes = GetImageAttributes(alpha);

            // The source rectangle (0,0,Width,Height) in pixels selects the whole image, and the
            // attributes multiply each pixel's alpha by alpha/255 as it is drawn.
            destGraphics.DrawImage(myImage, myRect, 0, 0, myImage.Width, myImage.Height,
                GraphicsUnit.Pixel, attributes);
            return destImage;
        }
        #endregion
    }
}
