/*
 * Encodes an even-length string of digits as an EAN-128 pattern string in which each character is
 * a run of bar and space widths. ConvertToBarCode splits the input into two-digit pairs and looks
 * each pair up in the lazily built CodeCollection table. It prefixes the StartC and FNC1 patterns,
 * appends a weighted modulo-103 check character, and finishes with the Stop pattern. Each failure
 * sets errorInfo from a resource string and returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    /// <summary>
    /// 条形码信息封装到EAN128条码。
    /// </summary>
    class PrintEAN128 : AbstractPrintCode
    {
        /// <summary>
        /// Backing field for CodeCollection; it stays null until the table is first read, then it
        /// is shared by every instance.
        /// </summary>
        static DataTable m_CodeCollection;

        /// <summary>
        /// Symbol table with one row per value 0..106: ID is the symbol value used in the checksum,
        /// Char is the text it stands for, and Code is its width pattern. It is built on first
        /// read.
        /// </summary>
        private static DataTable CodeCollection
        {
            get
            {
                if (m_CodeCollection == null)
                {
                    m_CodeCollection = new DataTable();
                    // Makes string comparisons in Select case-sensitive, so names such as CODEB
                    // match only with the same letter case.
                    m_CodeCollection.CaseSensitive = true;
                    // Columns are added by name only, so all three hold strings; numeric IDs are
                    // stored and compared as text such as "25".
                    m_CodeCollection.Columns.Add("ID");
                    m_CodeCollection.Columns.Add("Char");
                    m_CodeCollection.Columns.Add("Code");

                    // Values 0..99 map to the two-digit text "00".."99", so each digit pair from
                    // the input has exactly one matching row.
                    m_CodeCollection.Rows.Add("0", "00", "212222");
                    m_CodeCollection.Rows.Add("1", "01", "222122");
                    m_CodeCollection.Rows.Add("2", "02", "222221");
                    m_CodeCollection.Rows.Add("3", "03", "121223");
                    m_CodeCollection.Rows.Add("4", "04", "121322");
                    m_CodeCollection.Rows.Add("5", "05", "131222");
                    m_CodeCollection.Rows.Add("6", "06", "122213");
                    m_CodeCollection.Rows.Add("7", "07", "122312");
                    m_CodeCollection.Rows.Add("8", "08", "132212");
                    m_CodeCollection.Rows.Add("9", "09", "221213");
                    m_CodeCollection.Rows.Add("10", "10", "221312");
                    m_CodeCollection.Rows.Add("11", "11", "231212");
                    m_CodeCollection.Rows.Add("12", "12", "112232");
                    m_CodeCollection.Rows.Add("13", "13", "122132");
                    m_CodeCollection.Rows.Add("14", "14", "122231");
                    m_CodeCollection.Rows.Add("15", "15", "113222");
                    m_CodeCollection.Rows.Add("16", "16", "123122");
                    m_CodeCollection.Rows.Add("17", "17", "123221");
                    m_CodeCollection.Rows.Add("18", "18", "223211");
                    m_CodeCollection.Rows.Add("19", "19", "221132");
                    m_CodeCollection.Rows.Add("20", "20", "221231");
                    m_CodeCollection.Rows.Add("21", "21", "213212");
                    m_CodeCollection.Rows.Add("22", "22", "223112");
                    m_CodeCollection.Rows.Add("23", "23", "312131");
                    m_CodeCollection.Rows.Add("24", "24", "311222");
                    m_CodeCollection.Rows.Add("25", "25", "321122");
                    m_CodeCollection.Rows.Add("26", "26", "321221");
                    m_CodeCollection.Rows.Add("27", "27", "312212");
                    m_CodeCollection.Rows.Add("28", "28", "322112");
                    m_CodeCollection.Rows.Add("29", "29", "322211");
                    m_CodeCollection.Rows.Add("30", "30", "212123");
                    m_CodeCollection.Rows.Add("31", "31", "212321");
                    m_CodeCollection.Rows.Add("32", "32", "232121");
                    m_CodeCollection.Rows.Add("33", "33", "111323");
                    m_CodeCollection.Rows.Add("34", "34", "131123");
                    m_CodeCollection.Rows.Add("35", "35", "131321");
                    m_CodeCollection.Rows.Add("36", "36", "112313");
                    m_CodeCollection.Rows.Add("37", "37", "132113");
                    m_CodeCollection.Rows.Add("38", "38", "132311");
                    m_CodeCollection.Rows.Add("39", "39", "211313");
                    m_CodeCollection.Rows.Add("40", "40", "231113");
                    m_CodeCollection.Rows.Add("41", "41", "231311");
                    m_CodeCollection.Rows.Add("42", "42", "112133");
                    m_CodeCollection.Rows.Add("43", "43", "112331");
                    m_CodeCollection.Rows.Add("44", "44", "132131");
                    m_CodeCollection.Rows.Add("45", "45", "113123");
                    m_CodeCollection.Rows.Add("46", "46", "113321");
                    m_CodeCollection.Rows.Add("47", "47", "133121");
                    m_CodeCollection.Rows.Add("48", "48", "313121");
                    m_CodeCollection.Rows.Add("49", "49", "211331");
                    m_CodeCollection.Rows.Add("50", "50", "231131");
                    m_CodeCollection.Rows.Add("51", "51", "213113");
                    m_CodeCollection.Rows.Add("52", "52", "213311");
                    m_CodeCollection.Rows.Add("53", "53", "213131");
                    m_CodeCollection.Rows.Add("54", "54", "311123");
                    m_CodeCollection.Rows.Add("55", "55", "311321");
                    m_CodeCollection.Rows.Add("56", "56", "331121");
                    m_CodeCollection.Rows.Add("57", "57", "312113");
                    m_CodeCollection.Rows.Add("58", "58", "312311");
                    m_CodeCollection.Rows.Add("59", "59", "332111");
                    m_CodeCollection.Rows.Add("60", "60", "314111");
                    m_CodeCollection.Rows.Add("61", "61", "221411");
                    m_CodeCollection.Rows.Add("62", "62", "431111");
                    m_CodeCollection.Rows.Add("63", "63", "111224");
                    m_CodeCollection.Rows.Add("64", "64", "111422");
                    m_CodeCollection.Rows.Add("65", "65", "121124");
                    m_CodeCollection.Rows.Add("66", "66", "121421");
                    m_CodeCollection.Rows.Add("67", "67", "141122");
                    m_CodeCollection.Rows.Add("68", "68", "141221");
                    m_CodeCollection.Rows.Add("69", "69", "112214");
                    m_CodeCollection.Rows.Add("70", "70", "112412");
                    m_CodeCollection.Rows.Add("71", "71", "122114");
                    m_CodeCollection.Rows.Add("72", "72", "122411");
                    m_CodeCollection.Rows.Add("73", "73", "142112");
                    m_CodeCollection.Rows.Add("74", "74", "142211");
                    m_CodeCollection.Rows.Add("75", "75", "241211");
                    m_CodeCollection.Rows.Add("76", "76", "221114");
                    m_CodeCollection.Rows.Add("77", "77", "413111");
                    m_CodeCollection.Rows.Add("78", "78", "241112");
                    m_CodeCollection.Rows.Add("79", "79", "134111");
                    m_CodeCollection.Rows.Add("80", "80", "111242");
                    m_CodeCollection.Rows.Add("81", "81", "121142");
                    m_CodeCollection.Rows.Add("82", "82", "121241");
                    m_CodeCollection.Rows.Add("83", "83", "114212");
                    m_CodeCollection.Rows.Add("84", "84", "124112");
                    m_CodeCollection.Rows.Add("85", "85", "124211");
                    m_CodeCollection.Rows.Add("86", "86", "411212");
                    m_CodeCollection.Rows.Add("87", "87", "421112");
                    m_CodeCollection.Rows.Add("88", "88", "421211");
                    m_CodeCollection.Rows.Add("89", "89", "212141");
                    m_CodeCollection.Rows.Add("90", "90", "214121");
                    m_CodeCollection.Rows.Add("91", "91", "412121");
                    m_CodeCollection.Rows.Add("92", "92", "111143");
                    m_CodeCollection.Rows.Add("93", "93", "111341");
                    m_CodeCollection.Rows.Add("94", "94", "131141");
                    m_CodeCollection.Rows.Add("95", "95", "114113");
                    m_CodeCollection.Rows.Add("96", "96", "114311");
                    m_CodeCollection.Rows.Add("97", "97", "411113");
                    m_CodeCollection.Rows.Add("98", "98", "411311");
                    m_CodeCollection.Rows.Add("99", "99", "113141");
                    // Rows 100..106 are control symbols rather than digit pairs; the encoder reads
                    // FNC1, StartC and Stop from them.
                    m_CodeCollection.Rows.Add("100", "CODEB", "114131");
                    m_CodeCollection.Rows.Add("101", "CODEA", "311141");
                    m_CodeCollection.Rows.Add("102", "FNC1", "411131");
                    m_CodeCollection.Rows.Add("103", "StartA", "211412");
                    m_CodeCollection.Rows.Add("104", "StartB", "211214");
                    m_CodeCollection.Rows.Add("105", "StartC", "211232");
                    // Stop has seven widths, unlike the six used by every other row.
                    m_CodeCollection.Rows.Add("106", "Stop", "2331112");
                }

                return m_CodeCollection;
            }
        }

        /// <summary>
        /// Returns the concatenated width pattern, or null with errorInfo set when the input is
        /// rejected. An empty string has even length and yields only start, FNC1, check and stop
        /// patterns.
        /// </summary>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            errorInfo = String.Empty;

            // Digits are consumed two at a time, so an odd count such as "123" is rejected with
            // B_007 before any lookup.
            if ((codeValue.Length % 2) != 0)
            {
                errorInfo = Properties.Resources.B_007;
                return null;
            }

            // Starts the body with the FNC1 pattern (row 102); the StartC pattern is inserted in
            // front after the loop.
            string characterCode = "411131";
            List<int> characterValue = new List<int>();
            // FNC1's value is listed first so it gets weight 1 in the checksum, and the data pairs
            // get weights 2, 3 and so on.
            characterValue.Add(102);

            //根据固定的两个字符，转为表格的ID字段
            for (int i = 0; i < codeValue.Length; i += 2)
            {
                // Takes the pair at positions i and i+1; the even-length check guarantees both
                // exist.
                string code = codeValue.Substring(i, 2);
                // A pair that fails IsInt is reported through B_008 with the offending text.
                bool isInt = BRIRITOR.Common.Text.TextToCheck.Instance.IsInt(code);
                if (!isInt)
                {
                    errorInfo = string.Format(Properties.Resources.B_008, code);
                    return null;
                }

                // The pair is placed directly inside the filter expression and must match exactly
                // one Char row, otherwise B_002 is reported.
                DataRow[] foundChar = CodeCollection.Select("Char = '" + code + "'");
                if (foundChar.Length != 1)
                {
                    errorInfo = string.Format(Properties.Resources.B_002, code);
                    return null;
                }

                // Keeps the parsed ID for the checksum, in the same order as the patterns are
                // appended.
                characterValue.Add(Convert.ToInt32(foundChar[0]["ID"]));
                // Appends the pair's width pattern to the body.
                characterCode += foundChar[0]["Code"].ToString();
            }

            //完成字符编码
            characterCode = characterCode.Insert(0, "211232");

            // The checksum starts from 105, the StartC value, which takes no weight. Example: for
            // "12", values [102, 12] give 105 + 102×1 + 12×2 = 231.
            int checkSum = 105;
            for (int i = 0; i < characterValue.Count; i++)
                checkSum += characterValue[i] * (i + 1);

            // Reduces the sum to 0..102. Continuing the example, 231 % 103 = 25.
            checkSum %= 103;

            // The check value is matched as text against the ID column; every value in 0..102 has
            // a row. For 25 this finds pattern "321122".
            DataRow[] foundCheck = CodeCollection.Select("ID = '" + checkSum + "'");
            if (foundCheck.Length != 1)
            {
                errorInfo = string.Format(Properties.Resources.B_002, checkSum);
                return null;
            }

            // The check pattern goes after all data pairs and before Stop.
            characterCode += foundCheck[0]["Code"].ToString();
            // Closes the symbol with the Stop pattern from row 106. For "12" the result is 211232
            // 411131 112232 321122 2331112, joined without spaces.
            characterCode += "2331112";

            // The caller receives only the width string; turning it into bars is left to the
            // caller.
            return characterCode;
        }

    }
}
