/*
 * Encodes a string as a Code 128 set A bar pattern: a string of module-width digits with a start
 * pattern, one six-digit pattern per character, a check pattern and a stop pattern. A lazily
 * built, shared lookup table maps each symbol value to its character and width pattern.
 * ConvertToBarCode looks up each input character in that table, collects the symbol values, and
 * computes the weighted modulo-103 check value from them. On failure it returns null and puts a
 * formatted message in errorInfo. In EAN mode it requires an even-length input and prefixes an FNC
 * 1 symbol.
 */
using BRIRITOR.Common.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    /// <summary>
    /// Set A encoder; the base class calls ConvertToBarCode through its protected override.
    /// </summary>
    class PrintCode128A:AbstractPrintCode
    {
        public PrintCode128A(bool isEANMode)
        {
            m_IsEANMode = isEANMode;
        }

        /// <summary>
        /// When true, input length must be even and an FNC 1 symbol (value 102) is placed before
        /// the data and counted in the checksum.
        /// </summary>
        bool m_IsEANMode = false;
        /// <summary>
        /// Static, so one table is shared by every instance; it is filled on the first read of
        /// CodeCollection.
        /// </summary>
        static DataTable m_CodeCollection;

        /// <summary>
        /// Builds the 107-row symbol table on first access and returns the same instance
        /// afterwards.
        /// </summary>
        static DataTable CodeCollection
        {
            get 
            {
                if (m_CodeCollection == null)
                {
                    m_CodeCollection = new DataTable();
                    // Makes Select compare case-sensitively, so a lowercase 'a' does not match the
                    // row for "A" and is reported as unsupported.
                    m_CodeCollection.CaseSensitive = true;
                    // Columns added by name only are string typed, so ValueIndex is matched as
                    // text in filters and parsed with Convert.ToInt32 when read.
                    m_CodeCollection.Columns.Add("ValueIndex");
                    m_CodeCollection.Columns.Add("Value");
                    m_CodeCollection.Columns.Add("LineWidth");

                    // Each row holds a symbol value, its set A meaning and six module widths; row
                    // order follows the value, from 0 to 106.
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
                    // Rows from here on hold multi-character names, so a single input character
                    // can never select them; they stay reachable only by ValueIndex, for example
                    // as a check symbol.
                    m_CodeCollection.Rows.Add(new object[] { "64", "NUL", "111422" });
                    m_CodeCollection.Rows.Add(new object[] { "65", "SOH", "121124" });
                    m_CodeCollection.Rows.Add(new object[] { "66", "STX", "121421" });
                    m_CodeCollection.Rows.Add(new object[] { "67", "ETX", "141122" });
                    m_CodeCollection.Rows.Add(new object[] { "68", "EOT", "141221" });
                    m_CodeCollection.Rows.Add(new object[] { "69", "ENQ", "112214" });
                    m_CodeCollection.Rows.Add(new object[] { "70", "ACK", "112412" });
                    m_CodeCollection.Rows.Add(new object[] { "71", "BEL", "122114" });
                    m_CodeCollection.Rows.Add(new object[] { "72", "BS", "122411" });
                    m_CodeCollection.Rows.Add(new object[] { "73", "HT", "142112" });
                    m_CodeCollection.Rows.Add(new object[] { "74", "LF", "142211" });
                    m_CodeCollection.Rows.Add(new object[] { "75", "VT", "241211" });
                    m_CodeCollection.Rows.Add(new object[] { "76", "FF", "221114" });
                    m_CodeCollection.Rows.Add(new object[] { "77", "CR", "413111" });
                    m_CodeCollection.Rows.Add(new object[] { "78", "SO", "241112" });
                    m_CodeCollection.Rows.Add(new object[] { "79", "SI", "134111" });
                    m_CodeCollection.Rows.Add(new object[] { "80", "DLE", "111242" });
                    m_CodeCollection.Rows.Add(new object[] { "81", "DC1", "121142" });
                    m_CodeCollection.Rows.Add(new object[] { "82", "DC2", "121241" });
                    m_CodeCollection.Rows.Add(new object[] { "83", "DC3", "114212" });
                    m_CodeCollection.Rows.Add(new object[] { "84", "DC4", "124112" });
                    m_CodeCollection.Rows.Add(new object[] { "85", "NAK", "124211" });
                    m_CodeCollection.Rows.Add(new object[] { "86", "SYN", "411212" });
                    m_CodeCollection.Rows.Add(new object[] { "87", "ETB", "421112" });
                    m_CodeCollection.Rows.Add(new object[] { "88", "CAN", "421211" });
                    m_CodeCollection.Rows.Add(new object[] { "89", "EM", "212141" });
                    m_CodeCollection.Rows.Add(new object[] { "90", "SUB", "214121" });
                    m_CodeCollection.Rows.Add(new object[] { "91", "ESC", "412121" });
                    m_CodeCollection.Rows.Add(new object[] { "92", "FS", "111143" });
                    m_CodeCollection.Rows.Add(new object[] { "93", "GS", "111341" });
                    m_CodeCollection.Rows.Add(new object[] { "94", "RS", "131141" });
                    m_CodeCollection.Rows.Add(new object[] { "95", "US", "114113" });
                    m_CodeCollection.Rows.Add(new object[] { "96", "FNC3", "114311" });
                    m_CodeCollection.Rows.Add(new object[] { "97", "FNC2", "411113" });
                    m_CodeCollection.Rows.Add(new object[] { "98", "SHIFT", "411311" });
                    m_CodeCollection.Rows.Add(new object[] { "99", "Code C", "113141" });
                    m_CodeCollection.Rows.Add(new object[] { "100", "FNC4", "114131" });
                    m_CodeCollection.Rows.Add(new object[] { "101", "Code B", "311141" });
                    m_CodeCollection.Rows.Add(new object[] { "102", "FNC 1", "411131" });
                    // This pattern is the one inserted at the front of every result, and its value
                    // 103 is the checksum's starting sum.
                    m_CodeCollection.Rows.Add(new object[] { "103", "Start code A", "211412" });
                    m_CodeCollection.Rows.Add(new object[] { "104", "Start code B", "211214" });
                    m_CodeCollection.Rows.Add(new object[] { "105", "Start code C", "211232" });
                    // The stop pattern has seven widths instead of six and is appended as a
                    // literal after the check symbol.
                    m_CodeCollection.Rows.Add(new object[] { "106", "Stop Character", "2331112" });
                }

                return m_CodeCollection;
            }
        }

        /// <summary>
        /// Returns the concatenated width digits, or null with errorInfo set; on success errorInfo
        /// is left empty.
        /// </summary>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            errorInfo = string.Empty;

            // EAN mode rejects odd-length input before any lookup, returning the B_007 message.
            if (m_IsEANMode && (codeValue.Length % 2 != 0))
            {
                errorInfo = Resources.B_007;
                return null;
            }

            string retVal = string.Empty;
            List<int> values = new List<int>();

            // Puts the FNC 1 pattern and value 102 first, so it gets weight 1 in the checksum and
            // each data character shifts one weight up.
            if (m_IsEANMode)
            {
                retVal = "411131";
                values.Add(102);             
            }

            // Characters are handled one at a time, so each must map to exactly one
            // single-character row or the whole call fails.
            foreach (var i in codeValue)
	        {
                string code = i.ToString();
                // An apostrophe would end the quoted literal in the Select filter and break the
                // expression, so it bypasses the lookup.
                if (!code.Equals("'"))
                {
                    // Filter syntax is Value='x'; the result is the matching rows, expected to be
                    // exactly one.
                    var drs1 = CodeCollection.Select("Value='" + code + "'");

                    // Zero matches means the character has no set A symbol (lowercase letters, for
                    // instance); the character is reported through B_002.
                    if (drs1.Length != 1)
                    {
                        errorInfo = string.Format(Resources.B_002,code);
                        return null;
                    }
                    // The value is kept separately from the pattern because the checksum needs the
                    // numbers, not the widths.
                    values.Add(Convert.ToInt32(drs1[0]["ValueIndex"]));
                    retVal += drs1[0]["LineWidth"].ToString();
                }
                else
                {
                    // Same value and pattern as the table's row for "'", supplied directly.
                    values.Add(7);
                    retVal += "122312";
                }    
	        }

            // The start code A pattern is inserted after the loop, so it sits before any FNC 1
            // prefix and all data.
            retVal = retVal.Insert(0, "211412");

            // The checksum starts at the start code's value 103 with weight 1, then adds each
            // collected value times its 1-based position.
            int productCode = 103;
            for (int i = 0; i < values.Count; i++)
            {
                // Example for "AB" without EAN mode: values are 33 and 34, so 103 + 33×1 + 34×2 =
                // 204, and 204 mod 103 = 101.
                productCode += values[i] * (i + 1);
            }

            // The remainder is always in 0..102, so it names one of the table's ordinary symbols;
            // in the "AB" example it is row 101.
            productCode %= 103;

            // The numeric check value is compared as text against the string-typed ValueIndex
            // column.
            var drs2 = CodeCollection.Select("ValueIndex='" + productCode + "'");
            if (drs2.Length != 1)
            {
                errorInfo = string.Format(Resources.B_002,productCode);
                return null;
            }

            // The check symbol's widths go after the data, before the stop pattern; for "AB" this
            // appends 311141.
            retVal += drs2[0]["LineWidth"].ToString();
            // Closes the symbol with the seven-width stop pattern, matching row 106 of the table.
            retVal += "2331112";
            
            // For "AB" without EAN mode the result is 211412 111323 131123 311141 2331112, written
            // without spaces.
            return retVal;
        }

    }
}
