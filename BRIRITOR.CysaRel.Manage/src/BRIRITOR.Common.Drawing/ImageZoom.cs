/*
 * Resizes an image proportionally to fit inside a bounding box, drawing it into a new bitmap with
 * bicubic interpolation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BRIRITOR.Common.Drawing
{
    /// <summary>
    /// 图片缩放
    /// </summary>
    internal static class ImageZoom
    {
        /// <summary>
        /// 按比例缩放图片，使其宽高都不超过给定的大小
        /// </summary>
        /// <param name="sourceImage">原图</param>
        /// <param name="maxWidth">最大宽度</param>
        /// <param name="maxHeight">最大高度</param>
        /// <returns>缩放后的新图片</returns>
        public static Image ZoomAuto(Image sourceImage, int maxWidth, int maxHeight)
        {
            // The smaller ratio limits both sides: 800x600 into 200x200 gives min(0.25, 0.333) =
            // 0.25, so 200x150. A ratio above 1 enlarges the image.
            double scale = Math.Min((double)maxWidth / sourceImage.Width, (double)maxHeight / sourceImage.Height);
            // Truncation can give 0 for a very thin image, so each side is kept at least 1 pixel.
            int width = Math.Max(1, (int)(sourceImage.Width * scale));
            int height = Math.Max(1, (int)(sourceImage.Height * scale));
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(sourceImage, 0, 0, width, height);
            }
            return result;
        }
    }
}
