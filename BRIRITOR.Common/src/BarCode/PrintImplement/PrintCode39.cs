/*
 * Converts a text value into a Code 39 digit string and paints it as black bars. ConvertToBarCode
 * upper-cases the text and rejects any character outside the pattern table. It can append a
 * modulo-43 check character from the value table, then wraps the text in '*' start and stop
 * characters and joins each character's nine-unit pattern plus a narrow gap. PrintBarCodeImage
 * sizes one narrow unit so the whole code fits between the side margins, then draws even positions
 * as bars and odd positions as spaces. Both lookup tables are static and built on first access, so
 * all instances share them.
 */
using BRIRITOR.Common.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace BRIRITOR.Common.BarCode.PrintImplement
{
    /// <summary>
    /// Code 39条码
    /// </summary>
    internal class PrintCode39 : AbstractPrintCode
    {
        /// <summary>
        /// Set once in the constructor and read only in ConvertToBarCode, where true appends a
        /// check character before the start and stop characters are added.
        /// </summary>
        private bool m_UseCheckCode = false;
        /// <summary>
        /// Both fields stay null until their property getter first runs; the rest of the class
        /// reads the tables only through CheckCollection and CodeCollection.
        /// </summary>
        private static Dictionary<string, int> m_CheckCollection = null;
        private static Dictionary<string, string> m_CodeCollection = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="checkCode">是否使用校验码</param>
        public PrintCode39(bool checkCode)
        {
            m_UseCheckCode = checkCode;
        }

        /// <summary>
        /// 校验码
        /// </summary>
        /// <remarks>
        /// Key为文本，Value为序号
        /// </remarks>
        private static Dictionary<string, int> CheckCollection
        {
            // The values 0 to 42 are the modulo-43 results. Each value maps back to one key; '*'
            // shares 42 with '%', which is added first and so is the key the lookup finds.
            get
            {
                //首次调用时，需要进行初始化
                if (m_CheckCollection == null)
                {
                    // Keys are one-character strings, so callers look up a char through
                    // thisChar.ToString().
                    m_CheckCollection = new Dictionary<string, int>();
                    //照搬提供的资料
                    m_CheckCollection.Add("0", 0);
                    m_CheckCollection.Add("1", 1);
                    m_CheckCollection.Add("2", 2);
                    m_CheckCollection.Add("3", 3);
                    m_CheckCollection.Add("4", 4);
                    m_CheckCollection.Add("5", 5);
                    m_CheckCollection.Add("6", 6);
                    m_CheckCollection.Add("7", 7);
                    m_CheckCollection.Add("8", 8);
                    m_CheckCollection.Add("9", 9);
                    m_CheckCollection.Add("A", 10);
                    m_CheckCollection.Add("B", 11);
                    m_CheckCollection.Add("C", 12);
                    m_CheckCollection.Add("D", 13);
                    m_CheckCollection.Add("E", 14);
                    m_CheckCollection.Add("F", 15);
                    m_CheckCollection.Add("G", 16);
                    m_CheckCollection.Add("H", 17);
                    m_CheckCollection.Add("I", 18);
                    m_CheckCollection.Add("J", 19);
                    m_CheckCollection.Add("K", 20);
                    m_CheckCollection.Add("L", 21);
                    m_CheckCollection.Add("M", 22);
                    m_CheckCollection.Add("N", 23);
                    m_CheckCollection.Add("O", 24);
                    m_CheckCollection.Add("P", 25);
                    m_CheckCollection.Add("Q", 26);
                    m_CheckCollection.Add("R", 27);
                    m_CheckCollection.Add("S", 28);
                    m_CheckCollection.Add("T", 29);
                    m_CheckCollection.Add("U", 30);
                    m_CheckCollection.Add("V", 31);
                    m_CheckCollection.Add("W", 32);
                    m_CheckCollection.Add("X", 33);
                    m_CheckCollection.Add("Y", 34);
                    m_CheckCollection.Add("Z", 35);
                    m_CheckCollection.Add("-", 36);
                    m_CheckCollection.Add(".", 37);
                    m_CheckCollection.Add(" ", 38);
                    m_CheckCollection.Add("$", 39);
                    m_CheckCollection.Add("/", 40);
                    m_CheckCollection.Add("+", 41);
                    m_CheckCollection.Add("%", 42);
                    // '*' has an entry so a value that already contains the start/stop character
                    // can still be summed; it then adds 42 to the check sum.
                    m_CheckCollection.Add("*", 42);
                }

                // Later calls skip the null test and return the same instance.
                return m_CheckCollection;
            }
        }

        /// <summary>
        /// 条码集合
        /// </summary>
        /// <remarks>
        /// Key为文本，Value为条码值
        /// ，说明：依次为5条4空共9个单元，0代表窄单元，1代表宽单元
        /// </remarks>
        private static Dictionary<string, string> CodeCollection
        {
            get
            {
                //首次调用时，需要进行初始化
                if (m_CodeCollection == null)
                {
                    // Both tables have the same 44 keys, so any character that passes the
                    // membership test in ConvertToBarCode can also be summed for the check
                    // character.
                    m_CodeCollection = new Dictionary<string, string>();
                    //Code 39标准的条空宽度（9个单元中3个为宽单元）
                    m_CodeCollection.Add("0", "000110100");
                    m_CodeCollection.Add("1", "100100001");
                    m_CodeCollection.Add("2", "001100001");
                    m_CodeCollection.Add("3", "101100000");
                    m_CodeCollection.Add("4", "000110001");
                    m_CodeCollection.Add("5", "100110000");
                    m_CodeCollection.Add("6", "001110000");
                    m_CodeCollection.Add("7", "000100101");
                    m_CodeCollection.Add("8", "100100100");
                    m_CodeCollection.Add("9", "001100100");
                    m_CodeCollection.Add("A", "100001001");
                    m_CodeCollection.Add("B", "001001001");
                    m_CodeCollection.Add("C", "101001000");
                    m_CodeCollection.Add("D", "000011001");
                    m_CodeCollection.Add("E", "100011000");
                    m_CodeCollection.Add("F", "001011000");
                    m_CodeCollection.Add("G", "000001101");
                    m_CodeCollection.Add("H", "100001100");
                    m_CodeCollection.Add("I", "001001100");
                    m_CodeCollection.Add("J", "000011100");
                    m_CodeCollection.Add("K", "100000011");
                    m_CodeCollection.Add("L", "001000011");
                    m_CodeCollection.Add("M", "101000010");
                    m_CodeCollection.Add("N", "000010011");
                    m_CodeCollection.Add("O", "100010010");
                    m_CodeCollection.Add("P", "001010010");
                    m_CodeCollection.Add("Q", "000000111");
                    m_CodeCollection.Add("R", "100000110");
                    m_CodeCollection.Add("S", "001000110");
                    m_CodeCollection.Add("T", "000010110");
                    m_CodeCollection.Add("U", "110000001");
                    m_CodeCollection.Add("V", "011000001");
                    m_CodeCollection.Add("W", "111000000");
                    m_CodeCollection.Add("X", "010010001");
                    m_CodeCollection.Add("Y", "110010000");
                    m_CodeCollection.Add("Z", "011010000");
                    m_CodeCollection.Add("-", "010000101");
                    m_CodeCollection.Add(".", "110000100");
                    m_CodeCollection.Add(" ", "011000100");
                    m_CodeCollection.Add("$", "010101000");
                    m_CodeCollection.Add("/", "010100010");
                    m_CodeCollection.Add("+", "010001010");
                    m_CodeCollection.Add("%", "000101010");
                    // This pattern is placed at both ends of every code; ConvertToBarCode adds it
                    // only where the text does not already begin or end with '*'.
                    m_CodeCollection.Add("*", "010010100");//启用和停止符
                }

                return m_CodeCollection;
            }
        }

        /// <summary>
        /// 转换为条码值
        /// </summary>
        /// <param name="codeValue">码值</param>
        /// <param name="errorInfo">错误信息</param>
        /// <returns>返回条码对应的值</returns>
        protected override string ConvertToBarCode(string codeValue, out string errorInfo)
        {
            // Success is a non-null result with an empty errorInfo; each failure path sets a
            // message and returns null. A null codeValue throws at the ToUpper call.
            errorInfo = string.Empty;
            //小写转为大写
            codeValue = codeValue.ToUpper();
            //是否全为大写
            bool checkHaveLower = Regex.IsMatch(codeValue, "[a-z]");
            if (checkHaveLower)
            {
                // No digits are produced on this path; the caller gets only the resource message.
                errorInfo = Resources.B_009;
                return null;
            }
            //码值须在Code 39字符集内
            foreach (char thisChar in codeValue)
            {
                // The whole text is checked before any encoding, so an invalid character anywhere
                // stops the conversion and the first one is reported; for "AB#" the message is
                // formatted with '#'. Because '*' is in the table, a caller may pass its own start
                // and stop characters.
                if (!CodeCollection.ContainsKey(thisChar.ToString()))
                {
                    errorInfo = string.Format(Resources.B_002, thisChar);
                    return null;
                }
            }

            /****这里开始是关键步骤。处理校验码: 
             * 校验码值 为 传入码值 所有字母对应的数值（参照上述资料）的总和，再除以43取其余数，得出的余数再从校验库里对应出校验码，标准业界称为：Mod 43校验码，结果附加到条码上。
             * 如：D1 -- D+1+*
             * 值为13+1=14(43)14 --> 0E -->E
             */
            if (m_UseCheckCode)
            {
                // Sum of the table values of every character, including any '*' the caller passed,
                // which counts 42.
                int myValue = 0;
                //第一步：条码值相加
                foreach (char thisChar in codeValue)
                {
                    // Every character was found in the table above. For example, "12" sums to
                    // 1 + 2 = 3, and 3 % 43 = 3, so "3" is appended.
                    myValue += CheckCollection[thisChar.ToString()];
                }
                //第二步：除以43取余数
                myValue %= 43;
                //第三步：从校验库里对应出校验码
                foreach (KeyValuePair<string, int> check in CheckCollection)
                {
                    // The sum is already reduced to 0..42 by the modulo, so an entry matches;
                    // for 42 the first one added, '%', is found before '*'.
                    if (check.Value == myValue)
                    {
                        //将校验码追加到原条码值后面
                        codeValue += check.Key;
                        // Stopping at the first match appends exactly one check character.
                        break;
                    }
                }
            }
            //启用和停止符都应为“*”；如果没传则自动为传入码值的头部添加“*”
            if (!codeValue.StartsWith("*"))
            {
                // The check character was appended first, so it sits before the stop '*'. With no
                // check code, "AB" becomes "*AB*", while "*AB" only gains the trailing '*'.
                codeValue = "*" + codeValue;
            }
            //启用和停止符都应为“*”；如果没传则自动为传入码值的尾部添加“*”
            if (!codeValue.EndsWith("*"))
            {
                codeValue += "*";
            }
            //数字条码集合
            string myCode = string.Empty;
            //遍历码值
            foreach (char thisChar in codeValue)
            {
                //依次查找对应的条码值
                myCode += CodeCollection[thisChar.ToString()] + "0";//每个字符之间，用0相隔
            }
            // Each character gives 10 digits: its 9-unit pattern and a "0" narrow gap, including a
            // gap after the final '*'. "*A*" therefore becomes 30 digits. Because every block has
            // an even length, each block's first digit falls on an even index, which
            // PrintBarCodeImage draws as a bar.
            return myCode;
        }

        /// <summary>
        /// 打印条码
        /// </summary>
        /// <param name="g">绘图对象</param>
        /// <param name="rect">打印范围</param>
        /// <param name="barCode">条码值</param>
        protected override void PrintBarCodeImage(Graphics g, Rectangle rect, string barCode)
        {
            // barCode is the digit string from ConvertToBarCode; '0' marks a narrow unit and any
            // other digit a wide one.
            char[] myBarCodes = barCode.ToCharArray();
            //第一步：获取Code39条码的总计值
            int allValue = SumBarCodeTotalValue(myBarCodes);
            //第二步：计算X坐标初始值
            float recX = rect.X + BothSideSpace;
            //第三步：计算每一个值的宽度   (向下取整时，为4.9999)
            float valueWidth = float.Parse(((float)(rect.Width - BothSideSpace * 2) / (float)allValue).ToString("f4"));
            //第四步：遍历，填充每一个条码文本
            for (int i = 0; i < myBarCodes.Length; i++)
            {
                //宽度
                float myWidth = 1f;
                //单数为条，双数为白
                if (i % 2 == 0)
                {
                    // Even indexes are bars. A narrow bar is one unit wide and a wide bar three,
                    // the same 1 and 3 that SumBarCodeTotalValue counts, so the drawn units fill
                    // the width used to compute valueWidth. Example: a rectangle 200 wide with
                    // BothSideSpace 10 and a total of 90 units gives valueWidth = 180 / 90 = 2, so
                    // a narrow bar is 2 wide and a wide one 6. valueWidth is rounded to four
                    // decimals, so the last edge can land a little off the margin.
                    if (myBarCodes[i].ToString() == "0")
                    {
                        myWidth = valueWidth;
                        g.FillRectangle(Brushes.Black, new RectangleF(recX, rect.Y, myWidth, rect.Height));
                    }
                    else
                    {
                        myWidth = valueWidth * 3f;
                        g.FillRectangle(Brushes.Black, new RectangleF(recX, rect.Y, myWidth, rect.Height));
                    }
                    //X+当前宽度
                    recX += myWidth;
                }
                else
                {
                    // Spaces only move the x position. The final "0" gap after the stop character
                    // is advanced over but not drawn, which leaves one narrow unit of blank before
                    // the right margin.
                    if (myBarCodes[i].ToString() == "0")
                        recX += valueWidth;
                    else
                        recX += valueWidth * 3f;
                }
            }
        }

        /// <summary>
        /// 获取Code39条码的总计值
        /// </summary>
        /// <param name="myCollect">条码值</param>
        /// <returns>返回总计值</returns>
        private int SumBarCodeTotalValue(char[] myCollect)
        {
            //统计值
            int allValue = 0;
            // Each '0' counts 1 unit and any other character 3. For "*A*", the 'A' pattern
            // "100001001" and the '*' pattern "010010100" each have three wide units, so each
            // counts 6 + 9 = 15, and its gap adds 1, giving 3 × 16 = 48 units.
            foreach (char myValue in myCollect)
            {
                //窄单元计1
                if (myValue == '0')
                    allValue++;
                else//宽单元计3
                    allValue += 3;
            }
            // For any string from ConvertToBarCode this total is at least the two '*' blocks, 32
            // units, because both start and stop characters are always present.
            return allValue;
        }
    }
}
