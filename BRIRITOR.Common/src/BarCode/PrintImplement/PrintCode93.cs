/*
 * Turns a text value into a string of '1' and '0' modules, then paints that string as vertical
 * bars. ConvertToBarCode upper-cases the input and looks each character up in a static table that
 * is built on first use. It appends each character's nine-module pattern and records its position
 * value. It then derives two mod-47 check values from those positions and places their patterns
 * between a fixed start pattern and a fixed stop-plus-termination tail, returning null with
 * errorInfo set on any failed lookup. PrintBarCodeImage takes the finished string and draws one
 * black rectangle per '1', stepping left to right at an equal width per module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    class PrintCode93 : AbstractPrintCode
    {
        // 数据集
        private static DataTable m_CodeCollection = null;
        /// <summary>
        /// Built once on first access and then shared through the static field. Each row holds a
        /// position value (0 to 48) used in the check sums, a lookup key matched against one input
        /// character, and a nine-character module pattern.
        /// </summary>
        private static DataTable CodeCollection
        {
            get
            {
                if (PrintCode93.m_CodeCollection == null)
                {
                    PrintCode93.m_CodeCollection = new DataTable();
                    // CaseSensitive makes the Code lookups in Select distinguish letter case,
                    // which is why the input is upper-cased before searching.
                    PrintCode93.m_CodeCollection.CaseSensitive = true;
                    // The columns are added without a type, so they hold strings; the filters
                    // below compare Position and Code as quoted text, e.g. Position = '31'.
                    PrintCode93.m_CodeCollection.Columns.Add("Position");
                    PrintCode93.m_CodeCollection.Columns.Add("Code");
                    PrintCode93.m_CodeCollection.Columns.Add("Char");

                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 0, 0, "100010100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 1, 1, "101001000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 2, 2, "101000100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 3, 3, "101000010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 4, 4, "100101000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 5, 5, "100100100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 6, 6, "100100010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 7, 7, "101010000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 8, 8, "100010010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 9, 9, "100001010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 10, "A", "110101000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 11, "B", "110100100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 12, "C", "110100010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 13, "D", "110010100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 14, "E", "110010010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 15, "F", "110001010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 16, "G", "101101000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 17, "H", "101100100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 18, "I", "101100010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 19, "J", "100110100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 20, "K", "100011010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 21, "L", "101011000" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 22, "M", "101001100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 23, "N", "101000110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 24, "O", "100101100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 25, "P", "100010110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 26, "Q", "110110100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 27, "R", "110110010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 28, "S", "110101100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 29, "T", "110100110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 30, "U", "110010110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 31, "V", "110011010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 32, "W", "101101100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 33, "X", "101100110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 34, "Y", "100110110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 35, "Z", "100111010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 36, "-", "100101110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 37, ".", "111010100" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 38, " ", "111010010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 39, "$", "111001010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 40, "/", "101101110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 41, "+", "101110110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 42, "%", "110101110" });
                    // Rows 43 to 48 use their own number as the Code key, so no single input
                    // character can select them; they are reached only through a check value's
                    // Position.
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 43, 43, "100100110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 44, 44, "111011010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 45, 45, "111010110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 46, 46, "100110010" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 47, 47, "101011110" });
                    PrintCode93.m_CodeCollection.Rows.Add(new Object[] { 48, 48, "101001110" });

                }
                return PrintCode93.m_CodeCollection;
            }
        }

        /// <summary>
        /// 转换条码值到条码字符串
        /// </summary>
        /// <param name="codeValue"></param>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            errorInfo = string.Empty;
            // Upper-casing lets 'a' match row "A"; after this, any character absent from the Code
            // column, such as '*', fails the lookup below.
            codeValue = codeValue.ToUpper();

            string barCode = string.Empty;
            // Collects the Position of each input character in order; both check sums are computed
            // from this list, and the second one also includes the first check value.
            List<int> posCodeStrings = new List<int>();

            // 添加起始位置符号
            barCode += "101011110";


            for (int i = 0; i < codeValue.Length; i++)
            {
                string code = codeValue[i].ToString();

                // 搜索出当前字符的编码
                DataRow[] row = PrintCode93.CodeCollection.Select("Code = '" + code.Replace("'", "''") + "'");
                // The single quote is doubled so a quote in the input stays a literal inside the
                // filter expression; anything other than exactly one match is reported through
                // resource B_002 with the offending character.
                if (row.Length != 1)
                {
                    errorInfo = String.Format(BRIRITOR.Common.Properties.Resources.B_002, code);
                    return null;
                }

                // 添加位置和条码值
                posCodeStrings.Add(Convert.ToInt32(row[0][0]));
                barCode += row[0][2].ToString();
            }

            int checkCode = 0;

            // 计算校验码
            for (int i = posCodeStrings.Count - 1; i >= 0; i--)
            {
                // Weights run 1, 2, … 20 from the rightmost character leftward and then restart at
                // 1. For "AB" the positions are 10 and 11, giving 11×1 + 10×2 = 31, and 31 % 47 =
                // 31 selects row "V".
                checkCode += ((posCodeStrings.Count - 1 - i) % 20 + 1) * posCodeStrings[i];
            }
            // The first check value is appended to the position list before the second sum, so it
            // takes weight 1 there.
            posCodeStrings.Add(checkCode % 47);

            // 搜索校验码
            DataRow[] firstCheckRows = PrintCode93.CodeCollection.Select("Position = '" + checkCode % 47 + "'");
            if (firstCheckRows.Length != 1)
            {
                errorInfo = String.Format(BRIRITOR.Common.Properties.Resources.B_002, checkCode % 47);
                return null;
            }

            // 添加校验码
            barCode += firstCheckRows[0][2].ToString();

            // 计算校验码
            checkCode = 0;
            for (int i = posCodeStrings.Count - 1; i >= 0; i--)
            {
                // Same scheme with weights cycling 1 to 15. Continuing "AB": positions 10, 11 and
                // 31 give 31×1 + 11×2 + 10×3 = 83, and 83 % 47 = 36 selects row "-".
                checkCode += ((posCodeStrings.Count - 1 - i) % 15 + 1) * posCodeStrings[i];
            }

            // 搜索校验码
            DataRow[] secondCheckRows = PrintCode93.CodeCollection.Select("Position = '" + checkCode % 47 + "'");
            if (secondCheckRows.Length != 1)
            {
                errorInfo = String.Format(BRIRITOR.Common.Properties.Resources.B_002, checkCode % 47);
                return null;
            }

            // 添加校验码
            barCode += secondCheckRows[0][2].ToString();

            // Stop pattern (the start pattern again) and the termination bar. They must come last,
            // after both check patterns.
            barCode += "1010111101";

            // The result has 9n + 37 modules for n input characters: 9 for the start, 9 per
            // character, 18 for the two check patterns and 10 for the tail. An empty input still
            // yields 37 modules, with both check values 0.
            return barCode;
        }

        /// <summary>
        /// 打印条码值到图像
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="barCode"></param>
        protected override void PrintBarCodeImage(Graphics g, Rectangle rect, string barCode)
        {
            // Drawing starts BothSideSpace to the right of the rectangle's left edge.
            float left = rect.X + this.BothSideSpace;
            // Each module gets rect.Width divided by the module count, rounded to two decimals by
            // formatting and re-parsing. For a width of 200 and the 55 modules of "AB", 3.636…
            // becomes 3.64, so the bars span 200.2 units.
            float barWidth = float.Parse(((float)rect.Width / barCode.Length).ToString("0.##"));
            foreach (char c in barCode.ToCharArray())
            {
                // A '1' draws a full-height black bar and any other character leaves a gap; left
                // advances in both cases, so every module keeps its slot.
                if (c.ToString() == "1")
                    g.FillRectangle(Brushes.Black, left, rect.Y, barWidth, rect.Height);
                left += barWidth;
            }
        }
    }
}
