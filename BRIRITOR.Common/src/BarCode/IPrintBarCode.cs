using System.Drawing;

namespace BRIRITOR.Common.BarCode
{
    /// <summary>
    /// 条码类型。
    /// </summary>
    public enum CodeTypes
    {
        Code39,
        Code39Check,
        Code93,
        Code128A,
        Code128B,
        Code128C,
        EAN128A,
        EAN128B,
        EAN128C
    }

    /// <summary>
    /// 条码值文本的布局位置（条码下方）。
    /// </summary>
    public enum CodeTextLocations
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// 条码打印器。
    /// </summary>
    public interface IPrintBarCode
    {
        /// <summary>
        /// 条码两侧的空白宽度。
        /// </summary>
        int BothSideSpace { get; set; }
        /// <summary>
        /// 是否显示条码值。
        /// </summary>
        bool DisplayValue { get; set; }
        /// <summary>
        /// 条码值的布局位置。
        /// </summary>
        CodeTextLocations CodeTextLocation { get; set; }
        /// <summary>
        /// 条码值的字体。
        /// </summary>
        Font ValueFont { get; set; }
        /// <summary>
        /// 把条码值打印到指定范围。
        /// </summary>
        void PrintBarCode(Graphics g, Rectangle rect, string codeValue);
    }
}
