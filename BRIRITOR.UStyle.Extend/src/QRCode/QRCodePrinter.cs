/*
 * Draws a QR code onto a Graphics surface. QRCoder encodes the content into a square module matrix
 * at the chosen error correction level and symbol version, and each dark module is drawn as a
 * ScaleSize square on a white background.
 */
using System.Drawing;
using QRCoder;

namespace BRIRITOR.Common.QRCode
{
    /// <summary>
    /// 二维码绘制：用 QRCoder 编码，按原胞大小画出黑色模块
    /// </summary>
    public class QRCodePrinter
    {
        /// <summary>
        /// 纠错等级
        /// </summary>
        public ErrorCorrectLevels ErrorCorrectLevel { get; set; }

        /// <summary>
        /// 符号版本（1-40）
        /// </summary>
        public int SymbolVersion { get; set; }

        /// <summary>
        /// 原胞大小（像素）
        /// </summary>
        public int ScaleSize { get; set; }

        /// <summary>
        /// 扩展数据源路径（QRCoder 自带编码表，不读此路径）
        /// </summary>
        public string ExtendDataPath { get; set; }

        /// <summary>
        /// 在指定位置绘制内容的二维码
        /// </summary>
        public void PrintQRCode(Graphics graphics, Point location, string content)
        {
            // The cast carries the numeric value across, so each ErrorCorrectLevels member maps to
            // the ECCLevel member with the same number.
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)(int)ErrorCorrectLevel;
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, false, false, QRCodeGenerator.EciMode.Default, SymbolVersion))
            {
                int count = data.ModuleMatrix.Count;
                // Example: a 25-module matrix at ScaleSize 4 first fills a 100x100 white square at
                // location, then the dark modules are painted over it, row y and column x at a
                // time.
                graphics.FillRectangle(Brushes.White, location.X, location.Y, count * ScaleSize, count * ScaleSize);
                for (int y = 0; y < count; y++)
                {
                    for (int x = 0; x < count; x++)
                    {
                        if (data.ModuleMatrix[y][x])
                            graphics.FillRectangle(Brushes.Black, location.X + x * ScaleSize, location.Y + y * ScaleSize, ScaleSize, ScaleSize);
                    }
                }
            }
        }
    }
}
