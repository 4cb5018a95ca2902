/*
 * Turns an even-length string of digits into a string of symbol characters by reading it two
 * digits at a time and appending a check character computed modulo 103. A static table, built on
 * first use, maps each two-digit value to the character that stands for it. ConvertToBarCode looks
 * each pair up there, collecting the numeric values for the checksum while it builds the output. A
 * mode flag set in the constructor puts the value 102 ahead of the data, which shifts every weight
 * and changes the odd-length error text. Failures come back as a null result with a message in
 * errorInfo, not as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIRITOR.Common.Text;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    class PrintCode128C : AbstractPrintCode
    {
        /// <summary>
        /// When true, ConvertToBarCode seeds the checksum list with 102 before the data pairs and
        /// uses the B_007 message instead of B_005 for odd-length input.
        /// </summary>
        private bool m_IsEANMode = false;

        /// <summary>
        /// Built once and then shared by every instance, whatever its mode, since nothing in the
        /// table depends on m_IsEANMode.
        /// </summary>
        private static DataTable m_CodeCollection;
        public PrintCode128C(bool isEANMode)
        {
            m_IsEANMode = isEANMode;
        }

        /// <summary>
        /// Builds the lookup table on the first read and returns the same instance afterwards.
        /// ConvertToBarCode queries it twice per call: once for each data pair and once for the
        /// check value.
        /// </summary>
        private static DataTable CodeCollection
        {
            get
            {
                if (m_CodeCollection == null)
                {
                    m_CodeCollection = new DataTable();
                    // Makes string comparisons inside Select filter expressions case-sensitive, so
                    // lookups match the stored text exactly.
                    m_CodeCollection.CaseSensitive = true;
                    m_CodeCollection.Columns.Add("DigitValue");
                    m_CodeCollection.Columns.Add("Encode");
                    m_CodeCollection.Columns.Add("Code");


                    // Each row holds a value as text, a number and the output character. Lookups
                    // match on DigitValue and read Code, so a pair's text must equal DigitValue
                    // exactly, including the leading zero for values below 10.
                    m_CodeCollection.Rows.Add(new object[] { "00", "2780", ";" });
                    m_CodeCollection.Rows.Add(new object[] { "01", "2798", "<" });
                    m_CodeCollection.Rows.Add(new object[] { "02", "2814", "=" });
                    m_CodeCollection.Rows.Add(new object[] { "03", "2830", ">" });
                    m_CodeCollection.Rows.Add(new object[] { "04", "2850", "?" });
                    m_CodeCollection.Rows.Add(new object[] { "05", "2868", "@" });
                    m_CodeCollection.Rows.Add(new object[] { "06", "2886", "A" });
                    m_CodeCollection.Rows.Add(new object[] { "07", "2902", "B" });
                    m_CodeCollection.Rows.Add(new object[] { "08", "2922", "C" });
                    m_CodeCollection.Rows.Add(new object[] { "09", "2942", "D" });
                    m_CodeCollection.Rows.Add(new object[] { "10", "10", "E" });
                    m_CodeCollection.Rows.Add(new object[] { "11", "11", "F" });

                    m_CodeCollection.Rows.Add(new object[] { "12", "12", "G" });
                    m_CodeCollection.Rows.Add(new object[] { "13", "13", "H" });
                    m_CodeCollection.Rows.Add(new object[] { "14", "14", "I" });
                    m_CodeCollection.Rows.Add(new object[] { "15", "15", "J" });
                    m_CodeCollection.Rows.Add(new object[] { "16", "16", "K" });
                    m_CodeCollection.Rows.Add(new object[] { "17", "17", "L" });
                    m_CodeCollection.Rows.Add(new object[] { "18", "18", "M" });
                    m_CodeCollection.Rows.Add(new object[] { "19", "19", "N" });
                    m_CodeCollection.Rows.Add(new object[] { "20", "20", "O" });
                    m_CodeCollection.Rows.Add(new object[] { "21", "21", "P" });
                    m_CodeCollection.Rows.Add(new object[] { "22", "22", "Q" });
                    m_CodeCollection.Rows.Add(new object[] { "23", "23", "R" });
                    m_CodeCollection.Rows.Add(new object[] { "24", "24", "S" });
                    m_CodeCollection.Rows.Add(new object[] { "25", "25", "T" });
                    m_CodeCollection.Rows.Add(new object[] { "26", "26", "U" });
                    m_CodeCollection.Rows.Add(new object[] { "27", "27", "V" });
                    m_CodeCollection.Rows.Add(new object[] { "28", "28", "W" });
                    m_CodeCollection.Rows.Add(new object[] { "29", "29", "X" });
                    m_CodeCollection.Rows.Add(new object[] { "30", "30", "Y" });
                    m_CodeCollection.Rows.Add(new object[] { "31", "31", "Z" });

                    m_CodeCollection.Rows.Add(new object[] { "32", "32", "[" });
                    m_CodeCollection.Rows.Add(new object[] { "33", "33", "\\" });
                    m_CodeCollection.Rows.Add(new object[] { "34", "34", "]" });
                    m_CodeCollection.Rows.Add(new object[] { "35", "35", "^" });
                    m_CodeCollection.Rows.Add(new object[] { "36", "36", "_" });
                    m_CodeCollection.Rows.Add(new object[] { "37", "37", "`" });
                    m_CodeCollection.Rows.Add(new object[] { "38", "38", "a" });
                    m_CodeCollection.Rows.Add(new object[] { "39", "39", "b" });
                    m_CodeCollection.Rows.Add(new object[] { "40", "40", "c" });
                    m_CodeCollection.Rows.Add(new object[] { "41", "41", "d" });
                    m_CodeCollection.Rows.Add(new object[] { "42", "42", "e" });
                    m_CodeCollection.Rows.Add(new object[] { "43", "43", "f" });

                    m_CodeCollection.Rows.Add(new object[] { "44", "44", "g" });
                    m_CodeCollection.Rows.Add(new object[] { "45", "45", "h" });
                    m_CodeCollection.Rows.Add(new object[] { "46", "46", "i" });
                    m_CodeCollection.Rows.Add(new object[] { "47", "47", "j" });


                    m_CodeCollection.Rows.Add(new object[] { "48", "48", "k" });
                    m_CodeCollection.Rows.Add(new object[] { "49", "49", "l" });
                    m_CodeCollection.Rows.Add(new object[] { "50", "50", "m" });
                    m_CodeCollection.Rows.Add(new object[] { "51", "51", "n" });
                    m_CodeCollection.Rows.Add(new object[] { "52", "52", "o" });
                    m_CodeCollection.Rows.Add(new object[] { "53", "53", "p" });
                    m_CodeCollection.Rows.Add(new object[] { "54", "54", "q" });
                    m_CodeCollection.Rows.Add(new object[] { "55", "55", "r" });
                    m_CodeCollection.Rows.Add(new object[] { "56", "56", "s" });
                    m_CodeCollection.Rows.Add(new object[] { "57", "57", "t" });
                    m_CodeCollection.Rows.Add(new object[] { "58", "58", "u" });
                    m_CodeCollection.Rows.Add(new object[] { "59", "59", "v" });


                    m_CodeCollection.Rows.Add(new object[] { "60", "60", "w" });
                    m_CodeCollection.Rows.Add(new object[] { "61", "61", "x" });
                    m_CodeCollection.Rows.Add(new object[] { "62", "62", "y" });
                    m_CodeCollection.Rows.Add(new object[] { "63", "63", "z" });


                    m_CodeCollection.Rows.Add(new object[] { "64", "64", "{" });
                    m_CodeCollection.Rows.Add(new object[] { "65", "65", "|" });
                    m_CodeCollection.Rows.Add(new object[] { "66", "66", "}" });
                    m_CodeCollection.Rows.Add(new object[] { "67", "67", "~" });
                    // From 68 upward the Code text is empty, so such a value adds nothing visible
                    // to the output string although it still counts in the checksum.
                    m_CodeCollection.Rows.Add(new object[] { "68", "68", "" });
                    m_CodeCollection.Rows.Add(new object[] { "69", "69", "" });
                    m_CodeCollection.Rows.Add(new object[] { "70", "70", "" });
                    m_CodeCollection.Rows.Add(new object[] { "71", "71", "" });
                    m_CodeCollection.Rows.Add(new object[] { "72", "72", "" });
                    m_CodeCollection.Rows.Add(new object[] { "73", "73", "" });
                    m_CodeCollection.Rows.Add(new object[] { "74", "74", "" });
                    m_CodeCollection.Rows.Add(new object[] { "75", "75", "" });
                    m_CodeCollection.Rows.Add(new object[] { "76", "76", "" });
                    m_CodeCollection.Rows.Add(new object[] { "77", "77", "" });
                    m_CodeCollection.Rows.Add(new object[] { "78", "78", "" });
                    m_CodeCollection.Rows.Add(new object[] { "79", "79", "" });

                    m_CodeCollection.Rows.Add(new object[] { "80", "80", "" });
                    m_CodeCollection.Rows.Add(new object[] { "81", "81", "" });
                    m_CodeCollection.Rows.Add(new object[] { "82", "82", "" });
                    m_CodeCollection.Rows.Add(new object[] { "83", "83", "" });
                    m_CodeCollection.Rows.Add(new object[] { "84", "84", "" });
                    m_CodeCollection.Rows.Add(new object[] { "85", "85", "" });
                    m_CodeCollection.Rows.Add(new object[] { "86", "86", "" });
                    m_CodeCollection.Rows.Add(new object[] { "87", "87", "" });
                    m_CodeCollection.Rows.Add(new object[] { "88", "88", "" });
                    m_CodeCollection.Rows.Add(new object[] { "89", "89", "" });
                    m_CodeCollection.Rows.Add(new object[] { "90", "90", "" });
                    m_CodeCollection.Rows.Add(new object[] { "91", "91", "" });
                    m_CodeCollection.Rows.Add(new object[] { "92", "92", "" });
                    m_CodeCollection.Rows.Add(new object[] { "93", "93", "" });
                    m_CodeCollection.Rows.Add(new object[] { "94", "94", "" });
                    m_CodeCollection.Rows.Add(new object[] { "95", "95", "" });

                    m_CodeCollection.Rows.Add(new object[] { "96", "96", "" });
                    m_CodeCollection.Rows.Add(new object[] { "97", "97", "" });
                    m_CodeCollection.Rows.Add(new object[] { "98", "98", "" });
                    m_CodeCollection.Rows.Add(new object[] { "99", "99", "" });
                    m_CodeCollection.Rows.Add(new object[] { "100", "100", "" });
                    m_CodeCollection.Rows.Add(new object[] { "101", "101", "" });

                    // Row 102 matters for the check lookup, because a sum modulo 103 can be any
                    // value from 0 to 102 and each of those needs a row.
                    m_CodeCollection.Rows.Add(new object[] { "102", "3344", "" });

                    m_CodeCollection.Rows.Add(new object[] { "104", "24356", "" });


                    m_CodeCollection.Rows.Add(new object[] { "105", "24394", "" });
                    m_CodeCollection.Rows.Add(new object[] { "106", "24432", "" });
                    m_CodeCollection.Rows.Add(new object[] { "107", "24474", "" });
                    m_CodeCollection.Rows.Add(new object[] { "108", "24516", "" });
                    m_CodeCollection.Rows.Add(new object[] { "109", "24558", "" });

                }

                return m_CodeCollection;
            }
        }

        /// <summary>
        /// Returns the symbol string, or null with errorInfo set. Steps: validate the length, look
        /// up each pair, then compute the weighted sum from the collected values. Worked example
        /// for "01" without the mode flag: value 1 gives Code "&lt;", sum 105 + 1×1 = 106, 106 %
        /// 103 = 3, and row "03" gives "&gt;", so the result is "¦&lt;&gt;÷".
        /// </summary>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            errorInfo = string.Empty;
            // Pairs are read by stepping two characters at a time, so an odd length would leave
            // one digit with no pair. An empty string passes this check and encodes to "¦=÷" (sum
            // 105 % 103 = 2). A null value throws here on the Length read.
            if (codeValue.Length % 2 != 0)
            {
                errorInfo = BRIRITOR.Common.Properties.Resources.B_005;
                if (m_IsEANMode)
                    errorInfo = BRIRITOR.Common.Properties.Resources.B_007;
                return null;
            }


            string unicode = string.Empty;
            List<int> barcodeSeed = new List<int>();
            // 102 takes weight 1, so every data pair's weight goes up by one. For "01", the sum is
            // 105 + 102×1 + 1×2 = 209, which is 3 modulo 103.
            if (m_IsEANMode)
            {
                unicode = "";
                barcodeSeed.Add(102);
            }
            for (int i = 0; i < codeValue.Length; i += 2)
            {
                // Each pair is first checked to be an integer, so non-numeric text is rejected
                // with B_006 before the table is queried.
                string text = codeValue.Substring(i, 2);
                bool isNum = TextToCheck.Instance.IsInt(text);
                if (!isNum)
                {
                    errorInfo = string.Format(BRIRITOR.Common.Properties.Resources.B_006, text);
                    return null;
                }
                // A pair that passes the integer check but matches no DigitValue text returns
                // B_002. Because each value appears in only one row, a match finds exactly one
                // row.
                DataRow[] rows = CodeCollection.Select("DigitValue='" + text + "'");
                if (rows.Length != 1)
                {
                    errorInfo = string.Format(BRIRITOR.Common.Properties.Resources.B_002, text);
                    return null;
                }
                // The checksum uses the row's numeric value, which equals the pair's own value,
                // e.g. "07" becomes 7.
                int codeunicode = Convert.ToInt32(rows[0]["DigitValue"]);
                barcodeSeed.Add(codeunicode);
                // Output characters are collected in the same order as the values in barcodeSeed,
                // one per pair.
                unicode += rows[0]["Code"].ToString();


            }
            // The leading "¦" is added after the loop, so it sits ahead of every data character,
            // and in EAN mode also ahead of whatever unicode was set to at the start.
            unicode = unicode.Insert(0, "¦");
            // The sum starts at 105 with weight 1 for that start term. Position i in barcodeSeed
            // then gets weight i + 1.
            int uWeightSum = 105;
            for (int i = 0; i < barcodeSeed.Count; i++)
            {
                // Example for "1234": 105 + 12×1 + 34×2 = 185.
                uWeightSum = uWeightSum + (barcodeSeed[i]) * (i + 1);
            }
            // The remainder lies between 0 and 102, and each of those has a row in the table.
            uWeightSum = uWeightSum % 103;
            // The check value is an int, so it is written with at least two digits to match the
            // text of its row, e.g. "82" or "02".
            DataRow[] cRow = CodeCollection.Select("DigitValue ='" + uWeightSum.ToString("00") + "'");
            // If no single row matches the formatted check value, errorInfo reports the number and
            // the result is null.
            if (cRow.Length != 1)
            {
                errorInfo = string.Format(BRIRITOR.Common.Properties.Resources.B_002, uWeightSum);
                return null;
            }

            // The check character follows the last data character, and "÷" closes the string.
            unicode = unicode + cRow[0]["Code"];
            unicode += "÷";
            return unicode;
        }
    }
}
