/*
 * Draws a barcode, and optionally its value as text, into a rectangle. Subclasses supply only the
 * encoding step, which turns the value into a string of width digits. PrintBarCode calls that
 * step; on failure it draws the error text in red, otherwise it reserves a strip at the bottom for
 * the value text and hands the rest to PrintBarCodeImage, which turns the digits into black bars.
 */
using System;
using System.Drawing;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    /// <summary>
    /// 条码打印基类：子类把条码值编码为条空宽度串，基类负责绘制条码与条码值。
    /// </summary>
    internal abstract class AbstractPrintCode : IPrintBarCode
    {
        /// <summary>
        /// Defaults are text shown, centred, in the system default font; BothSideSpace stays 0
        /// until set.
        /// </summary>
        protected AbstractPrintCode()
        {
            DisplayValue = true;
            CodeTextLocation = CodeTextLocations.Center;
            ValueFont = SystemFonts.DefaultFont;
        }

        public int BothSideSpace { get; set; }
        public bool DisplayValue { get; set; }
        public CodeTextLocations CodeTextLocation { get; set; }
        public Font ValueFont { get; set; }

        /// <summary>
        /// 把条码值编码为条空宽度串，失败时返回空并给出原因。
        /// </summary>
        protected abstract string ConvertToBarCode(string codeValue, out string errorInfo);

        /// <summary>
        /// 打印条码：编码失败时在范围内显示失败原因。
        /// </summary>
        public void PrintBarCode(Graphics g, Rectangle rect, string codeValue)
        {
            string errorInfo;
            // A null value is encoded as an empty string, but the text drawn later is still the
            // caller's original value.
            string barCode = ConvertToBarCode(codeValue ?? string.Empty, out errorInfo);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            // A null result from the encoder means failure, so only the error text is drawn and no
            // bars.
            if (barCode == null)
            {
                format.Alignment = StringAlignment.Center;
                g.DrawString(errorInfo, ValueFont, Brushes.Red, rect, format);
                return;
            }
            Rectangle barRect = rect;
            if (DisplayValue)
            {
                int textHeight = (int)Math.Ceiling(ValueFont.GetHeight(g));
                // The bars get whatever height is left above the text, clamped at zero; the text
                // strip sits right under the bars and is inset by BothSideSpace on each side, the
                // same as the bars.
                barRect.Height = Math.Max(0, rect.Height - textHeight);
                Rectangle textRect = new Rectangle(rect.X + BothSideSpace, barRect.Bottom, rect.Width - BothSideSpace * 2, textHeight);
                if (CodeTextLocation == CodeTextLocations.Left) format.Alignment = StringAlignment.Near;
                else if (CodeTextLocation == CodeTextLocations.Right) format.Alignment = StringAlignment.Far;
                else format.Alignment = StringAlignment.Center;
                g.DrawString(codeValue, ValueFont, Brushes.Black, textRect, format);
            }
            PrintBarCodeImage(g, barRect, barCode);
        }

        /// <summary>
        /// 绘制条空宽度串：每位数字为一个单元的模块数，条与空交替，从条开始。
        /// </summary>
        protected virtual void PrintBarCodeImage(Graphics g, Rectangle rect, string barCode)
        {
            int modules = 0;
            // Each character is a digit giving one element's width in modules. For example, "2112"
            // gives 6 modules; with a width of 130 and BothSideSpace 5, each module is 20 wide, so
            // the result is a 40-wide bar, a 20 gap, a 20-wide bar and a 40 gap.
            foreach (char c in barCode) modules += c - '0';
            // An empty string or all zero digits draws nothing, which also avoids dividing by
            // zero.
            if (modules == 0) return;
            float moduleWidth = (float)(rect.Width - BothSideSpace * 2) / modules;
            float left = rect.X + BothSideSpace;
            for (int i = 0; i < barCode.Length; i++)
            {
                float width = (barCode[i] - '0') * moduleWidth;
                // Even positions are bars and odd positions are spaces, which are simply skipped
                // and left unpainted.
                if (i % 2 == 0)
                    g.FillRectangle(Brushes.Black, left, rect.Y, width, rect.Height);
                left += width;
            }
        }
    }
}
