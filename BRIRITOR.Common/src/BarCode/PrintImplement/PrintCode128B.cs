/*
 * Encodes a text as a Code 128 set B symbol and returns it as a string of digits, where each digit
 * is the width in modules of one bar or space. A lazily built static DataTable maps every symbol
 * value to its set-B character and its width pattern. ConvertToBarCode looks up each input
 * character in that table, collects the symbol values for the checksum and joins the patterns. The
 * output is Start B, then FNC 1 when EAN mode was chosen at construction, then the data, the
 * modulo-103 check symbol and the stop pattern. On failure it returns null and puts a message in
 * errorInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    /// <summary>
    /// Set-B encoder whose only per-instance state is the EAN flag; the lookup table is shared by
    /// all instances.
    /// </summary>
    class PrintCode128B : AbstractPrintCode
    {
        /// <summary>
        /// isEANMode makes ConvertToBarCode require an even-length input and put FNC 1 right after
        /// the start symbol.
        /// </summary>
        public PrintCode128B(bool isEANMode)
        {
            m_IsEANMode = false;

            m_IsEANMode = isEANMode;
        }
        /// <summary>
        /// Read only by ConvertToBarCode and fixed for the life of the instance.
        /// </summary>
        private bool m_IsEANMode;


        /// <summary>
        /// Backing field for CodeCollection; it is null until the first access builds the table,
        /// which every instance then reuses.
        /// </summary>
        private static DataTable m_CodeCollection;

        /// <summary>
        /// Holds the 107 symbols with values 0 to 106. Code128 is the set-B character, or a name
        /// for a control symbol. Pattern holds six element widths, or seven for Stop, alternating
        /// bar and space and starting with a bar.
        /// </summary>
        private static DataTable CodeCollection
        {
            get
            {
                if (m_CodeCollection == null)
                {
                    m_CodeCollection = new DataTable();
                    // Makes string comparisons in Select case sensitive, so "a" finds value 65 and
                    // "A" finds value 33 rather than both matching.
                    m_CodeCollection.CaseSensitive = true;

                    // The columns are added without a type, so they hold strings; CodeValue is
                    // later compared as text and parsed with Convert.ToInt32.
                    m_CodeCollection.Columns.Add("CodeValue");
                    m_CodeCollection.Columns.Add("Code128");
                    m_CodeCollection.Columns.Add("Pattern");

                    #region Add items

                    // Rows are added in order of symbol value; in set B, value 0 is the space
                    // character.
                    m_CodeCollection.Rows.Add(new object[] { "0", " ", "212222" });
                    m_CodeCollection.Rows.Add(new object[] { "1", "!", "222122" });
                    m_CodeCollection.Rows.Add(new object[] { "2", "\"", "222221" });
                    m_CodeCollection.Rows.Add(new object[] { "3", "#", "121223" });
                    m_CodeCollection.Rows.Add(new object[] { "4", "$", "121322" });
                    m_CodeCollection.Rows.Add(new object[] { "5", "%", "131222" });
                    m_CodeCollection.Rows.Add(new object[] { "6", "&", "122213" });
                    m_CodeCollection.Rows.Add(new object[] { "7", "'", "122312" });
                    m_CodeCollection.Rows.Add(new object[] { "8", "(", "132212" });
                    m_CodeCollection.Rows.Add(new object[] { "9", ")", "221213" });
                    m_CodeCollection.Rows.Add(new object[] { "10", "*", "221312" });
                    m_CodeCollection.Rows.Add(new object[] { "11", "+", "231212" });
                    m_CodeCollection.Rows.Add(new object[] { "12", ",", "112232" });
                    m_CodeCollection.Rows.Add(new object[] { "13", "-", "122132" });
                    m_CodeCollection.Rows.Add(new object[] { "14", ".", "122231" });
                    m_CodeCollection.Rows.Add(new object[] { "15", "/", "113222" });
                    m_CodeCollection.Rows.Add(new object[] { "16", "0", "123122" });
                    m_CodeCollection.Rows.Add(new object[] { "17", "1", "123221" });
                    m_CodeCollection.Rows.Add(new object[] { "18", "2", "223211" });
                    m_CodeCollection.Rows.Add(new object[] { "19", "3", "221132" });
                    m_CodeCollection.Rows.Add(new object[] { "20", "4", "221231" });
                    m_CodeCollection.Rows.Add(new object[] { "21", "5", "213212" });
                    m_CodeCollection.Rows.Add(new object[] { "22", "6", "223112" });
                    m_CodeCollection.Rows.Add(new object[] { "23", "7", "312131" });
                    m_CodeCollection.Rows.Add(new object[] { "24", "8", "311222" });
                    m_CodeCollection.Rows.Add(new object[] { "25", "9", "321122" });
                    m_CodeCollection.Rows.Add(new object[] { "26", ":", "321221" });
                    m_CodeCollection.Rows.Add(new object[] { "27", ";", "312212" });
                    m_CodeCollection.Rows.Add(new object[] { "28", "<", "322112" });
                    m_CodeCollection.Rows.Add(new object[] { "29", "=", "322211" });
                    m_CodeCollection.Rows.Add(new object[] { "30", ">", "212123" });
                    m_CodeCollection.Rows.Add(new object[] { "31", "?", "212321" });
                    m_CodeCollection.Rows.Add(new object[] { "32", "@", "232121" });
                    m_CodeCollection.Rows.Add(new object[] { "33", "A", "111323" });
                    m_CodeCollection.Rows.Add(new object[] { "34", "B", "131123" });
                    m_CodeCollection.Rows.Add(new object[] { "35", "C", "131321" });
                    m_CodeCollection.Rows.Add(new object[] { "36", "D", "112313" });
                    m_CodeCollection.Rows.Add(new object[] { "37", "E", "132113" });
                    m_CodeCollection.Rows.Add(new object[] { "38", "F", "132311" });
                    m_CodeCollection.Rows.Add(new object[] { "39", "G", "211313" });
                    m_CodeCollection.Rows.Add(new object[] { "40", "H", "231113" });
                    m_CodeCollection.Rows.Add(new object[] { "41", "I", "231311" });
                    m_CodeCollection.Rows.Add(new object[] { "42", "J", "112133" });
                    m_CodeCollection.Rows.Add(new object[] { "43", "K", "112331" });
                    m_CodeCollection.Rows.Add(new object[] { "44", "L", "132131" });
                    m_CodeCollection.Rows.Add(new object[] { "45", "M", "113123" });
                    m_CodeCollection.Rows.Add(new object[] { "46", "N", "113321" });
                    m_CodeCollection.Rows.Add(new object[] { "47", "O", "133121" });
                    m_CodeCollection.Rows.Add(new object[] { "48", "P", "313121" });
                    m_CodeCollection.Rows.Add(new object[] { "49", "Q", "211331" });
                    m_CodeCollection.Rows.Add(new object[] { "50", "R", "231131" });
                    m_CodeCollection.Rows.Add(new object[] { "51", "S", "213113" });
                    m_CodeCollection.Rows.Add(new object[] { "52", "T", "213311" });
                    m_CodeCollection.Rows.Add(new object[] { "53", "U", "213131" });
                    m_CodeCollection.Rows.Add(new object[] { "54", "V", "311123" });
                    m_CodeCollection.Rows.Add(new object[] { "55", "W", "311321" });
                    m_CodeCollection.Rows.Add(new object[] { "56", "X", "331121" });
                    m_CodeCollection.Rows.Add(new object[] { "57", "Y", "312113" });
                    m_CodeCollection.Rows.Add(new object[] { "58", "Z", "312311" });
                    m_CodeCollection.Rows.Add(new object[] { "59", "[", "332111" });
                    m_CodeCollection.Rows.Add(new object[] { "60", "\\", "314111" });
                    m_CodeCollection.Rows.Add(new object[] { "61", "]", "221411" });
                    m_CodeCollection.Rows.Add(new object[] { "62", "^", "431111" });
                    m_CodeCollection.Rows.Add(new object[] { "63", "_", "111224" });
                    m_CodeCollection.Rows.Add(new object[] { "64", "`", "111422" });
                    m_CodeCollection.Rows.Add(new object[] { "65", "a", "121124" });
                    m_CodeCollection.Rows.Add(new object[] { "66", "b", "121421" });
                    m_CodeCollection.Rows.Add(new object[] { "67", "c", "141122" });
                    m_CodeCollection.Rows.Add(new object[] { "68", "d", "141221" });
                    m_CodeCollection.Rows.Add(new object[] { "69", "e", "112214" });
                    m_CodeCollection.Rows.Add(new object[] { "70", "f", "112412" });
                    m_CodeCollection.Rows.Add(new object[] { "71", "g", "122114" });
                    m_CodeCollection.Rows.Add(new object[] { "72", "h", "122411" });
                    m_CodeCollection.Rows.Add(new object[] { "73", "i", "142112" });
                    m_CodeCollection.Rows.Add(new object[] { "74", "j", "142211" });
                    m_CodeCollection.Rows.Add(new object[] { "75", "k", "241211" });
                    m_CodeCollection.Rows.Add(new object[] { "76", "l", "221114" });
                    m_CodeCollection.Rows.Add(new object[] { "77", "m", "413111" });
                    m_CodeCollection.Rows.Add(new object[] { "78", "n", "241112" });
                    m_CodeCollection.Rows.Add(new object[] { "79", "o", "134111" });
                    m_CodeCollection.Rows.Add(new object[] { "80", "p", "111242" });
                    m_CodeCollection.Rows.Add(new object[] { "81", "q", "121142" });
                    m_CodeCollection.Rows.Add(new object[] { "82", "r", "121241" });
                    m_CodeCollection.Rows.Add(new object[] { "83", "s", "114212" });
                    m_CodeCollection.Rows.Add(new object[] { "84", "t", "124112" });
                    m_CodeCollection.Rows.Add(new object[] { "85", "u", "124211" });
                    m_CodeCollection.Rows.Add(new object[] { "86", "v", "411212" });
                    m_CodeCollection.Rows.Add(new object[] { "87", "w", "421112" });
                    m_CodeCollection.Rows.Add(new object[] { "88", "x", "421211" });
                    m_CodeCollection.Rows.Add(new object[] { "89", "y", "212141" });
                    m_CodeCollection.Rows.Add(new object[] { "90", "z", "214121" });
                    m_CodeCollection.Rows.Add(new object[] { "91", "{", "412121" });
                    m_CodeCollection.Rows.Add(new object[] { "92", "|", "111143" });
                    m_CodeCollection.Rows.Add(new object[] { "93", "}", "111341" });
                    m_CodeCollection.Rows.Add(new object[] { "94", "~", "131141" });
                    // Control symbols have names of several characters, so a single input
                    // character can never select them. FNC 1 and Start B are written as literals
                    // in ConvertToBarCode, and the check symbol is found by value.
                    m_CodeCollection.Rows.Add(new object[] { "95", "DEL", "114113" });
                    m_CodeCollection.Rows.Add(new object[] { "96", "FNC 3", "114311" });
                    m_CodeCollection.Rows.Add(new object[] { "97", "FNC 2", "411113" });
                    m_CodeCollection.Rows.Add(new object[] { "98", "SHIFT", "411311" });
                    m_CodeCollection.Rows.Add(new object[] { "99", "CODE C", "113141" });
                    m_CodeCollection.Rows.Add(new object[] { "100", "FNC 4", "114131" });
                    m_CodeCollection.Rows.Add(new object[] { "101", "CODE A", "311141" });
                    m_CodeCollection.Rows.Add(new object[] { "102", "FNC 1", "411131" });
                    m_CodeCollection.Rows.Add(new object[] { "103", "Start A", "211412" });
                    m_CodeCollection.Rows.Add(new object[] { "104", "Start B", "211214" });
                    m_CodeCollection.Rows.Add(new object[] { "105", "Start C", "211232" });
                    // Stop has seven widths, the extra final bar closing the symbol;
                    // ConvertToBarCode appends this same string literally.
                    m_CodeCollection.Rows.Add(new object[] { "106", "Stop", "2331112" });
                    #endregion
                }

                return m_CodeCollection;
            }
        }

        /// <summary>
        /// Code128编码方式
        /// </summary>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            // Set to empty first so a successful call reports no error.
            errorInfo = string.Empty;


            // In EAN mode an odd number of characters fails with message B_007 before any encoding
            // is done.
            if (m_IsEANMode && codeValue.Length % 2 != 0)
            {
                errorInfo = Properties.Resources.B_007;
                return null;
            }

            // eanSource collects the width patterns and eanCodes the symbol values, both in the
            // order they follow the start symbol, which is the order the checksum weights them.
            string eanSource = string.Empty;

            List<int> eanCodes = new List<int>();

            //双数编码
            if (m_IsEANMode)
            {
                // FNC 1 (value 102) is added first so it gets weight 1 in the checksum and follows
                // Start B in the output.
                eanSource = "411131";
                eanCodes.Add(102);
            }

            //Code128 B编码
            for (int i = 0; i < codeValue.Length; i++)
            {
                string item = codeValue[i].ToString();

                // An apostrophe would end the quoted literal in the Select filter below, so its
                // value 7 and pattern 122312 are added directly instead of through the table.
                if (item.Equals("'"))
                {
                    eanCodes.Add(7);
                    eanSource += "122312";
                    continue;
                }

                //获取条码查询信息
                DataRow[] rowResult = CodeCollection.Select("Code128 = '" + item + "'");
                // A character with no row, such as a control character or a letter outside ASCII,
                // stops the encoding with message B_002 naming that character.
                if (rowResult.Length != 1)
                {
                    errorInfo = string.Format(Properties.Resources.B_002, item);
                    return null;
                }

                // The value and the pattern are appended together so eanCodes and eanSource stay
                // in step.
                eanCodes.Add(Convert.ToInt32(rowResult[0]["CodeValue"]));
                eanSource += rowResult[0]["Pattern"].ToString();
            }

            // Start B is inserted at the front after the loop, so it comes before the EAN-mode FNC
            // 1. Its value 104 is not in eanCodes but seeds the checksum below.
            eanSource = eanSource.Insert(0, "211214");

            //添加检验码
            int checkCode = 104;
            // The checksum is 104 plus each collected value times its 1-based position. For input
            // "AB": 104 + 33×1 + 34×2 = 205, and 205 mod 103 = 102, so the check symbol is value
            // 102 with pattern 411131.
            for (int i = 0; i < eanCodes.Count; i++) checkCode += eanCodes[i] * (i + 1);
            // The remainder lies between 0 and 102, and each of those values has a row in the
            // table.
            checkCode %= 103;

            // The value is matched as a quoted string because the CodeValue column holds text.
            DataRow[] checkRow = CodeCollection.Select("CodeValue = '" + checkCode + "'");
            if (checkRow.Length != 1)
            {
                errorInfo = string.Format(Properties.Resources.B_002, checkCode);
                return null;
            }

            // The check symbol's pattern and then the stop pattern complete the width sequence.
            eanSource += checkRow[0]["Pattern"].ToString();
            eanSource += "2331112";

            // The result is Start B, the optional FNC 1, the data, check and stop patterns joined
            // with no separators. For "AB" it is 211214, 111323, 131123, 411131, 2331112 in a row.
            return eanSource;
        }
    }
}
