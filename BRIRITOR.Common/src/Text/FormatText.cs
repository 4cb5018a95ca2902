/*
 * A single shared helper instance fills "{Name}" placeholders from a DataRowView's columns or from
 * an object's public properties. It caches the names parsed from each format string in a
 * dictionary. It also reads and writes properties by name, measures and trims strings by byte
 * count, splits text on '\n' to count, select and measure lines with a Graphics object, converts
 * between hex text and bytes, and maps ASCII to and from full-width forms. The name cache and the
 * lazily created GB2312 encoding are the only state, and both live on the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Reflection;
using System.Drawing;

namespace BRIRITOR.Common.Text
{
    public sealed class FormatText
    {
        #region 字段属性

        /// <summary>
        /// 自身静态变量
        /// </summary>
        private static FormatText s_Instance;

        /// <summary>
        /// 当前文字格式集合
        /// </summary>
        private Dictionary<string, List<string>> m_MemberCollect;

        /// <summary>
        /// Created on first read of TextEncoding and used by GetCharCountByString and
        /// GetAppointCharCount. GetStringCharCount and SetCharLength use Encoding.Default instead,
        /// so their byte counts can differ from these.
        /// </summary>
        private System.Text.Encoding m_TextEncoding;

        /// <summary>
        /// Created on the first access, and every later access returns that same object. All
        /// callers using Instance therefore share one placeholder cache.
        /// </summary>
        public static FormatText Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new FormatText();
                return s_Instance;
            }
        }

        /// <summary>
        /// Keyed by the whole format string, with the parsed placeholder names as the value.
        /// Nothing shown removes entries, so it holds one entry per distinct format string ever
        /// used.
        /// </summary>
        private Dictionary<string, List<string>> MemberCollect
        {
            get
            {
                if (m_MemberCollect == null)
                    m_MemberCollect = new Dictionary<string, List<string>>();
                return m_MemberCollect;
            }
            set
            {
                m_MemberCollect = value;
            }
        }

        public Encoding TextEncoding
        {
            get
            {
                if (m_TextEncoding == null)
                    m_TextEncoding = System.Text.Encoding.GetEncoding("gb2312");
                return m_TextEncoding;
            }
        }
        #endregion

        #region 获取使用者自定义格式

        /// <summary>
        /// 获取使用者自定义格式
        /// </summary>
        /// <param name="textFormat">待解析的文字</param>
        private List<string> GetShowMembers(string textFormat)
        {
            // On a hit, the stored list itself is returned, so every caller of the same format
            // shares it and only reads it.
            if (MemberCollect.ContainsKey(textFormat))
                return MemberCollect[textFormat];
            // For example, "{A}-{B}" splits into "", "A}-" and "B}". The first piece has no '}'
            // (IndexOf gives -1) and is skipped, leaving A and B. "{}" gives index 0 and is also
            // skipped. "{A}{A}" yields A twice.
            var members = textFormat.Split('{');
            var memberSource = new List<string>();
            for (var index = 0; index < members.Length; index++)
            {
                var splitEnd = members[index].IndexOf('}');
                if (splitEnd <= 0)
                    continue;
                memberSource.Add(members[index].Substring(0, splitEnd));
            }
            MemberCollect.Add(textFormat, memberSource);
            return memberSource;
        }

        #endregion

        #region 获取格式化文字

        /// <summary>
        /// 获取格式化文字
        /// </summary>
        /// <param name="bindRowView">含有属性的行</param>
        /// <param name="customFormat">格式化字符串 如:{Address},{Num}等</param>
        public string GetFormatText(DataRowView bindRowView, string customFormat)
        {
            if (bindRowView == null)
                throw new TextException(ExceptionType.ArgumentNull, "bindRowView");
            if (string.IsNullOrEmpty(customFormat))
                throw new TextException(ExceptionType.ArgumentNull, "customFormat");
            var showMembers = GetShowMembers(customFormat);
            // Column lookup by DataColumnCollection.Contains ignores case. A name with no matching
            // column is skipped, so its "{Name}" stays in the result unchanged.
            for (var index = 0; index < showMembers.Count; index++)
            {
                if (!bindRowView.DataView.Table.Columns.Contains(showMembers[index]))
                    continue;
                // A database null comes back as DBNull, whose ToString is empty, so the
                // placeholder is replaced with nothing.
                var realMemberValue = bindRowView[showMembers[index]].ToString();
                // String.Replace swaps every occurrence at once. Later names are searched in the
                // already-replaced text, so a value containing "{B}" would itself be filled when B
                // comes up.
                customFormat = customFormat.Replace("{" + showMembers[index] + "}", realMemberValue);
            }
            return customFormat;
        }

        /// <summary>
        /// 获取格式化文字
        /// </summary>
        /// <param name="myClass">类</param>
        /// <param name="customFormat">格式化字符串 如:{Address},{Num}等</param>
        public string GetFormatText<T>(T myClass, string customFormat) where T : class
        {
            if (myClass == null)
                throw new TextException(ExceptionType.ArgumentNull, "myClass");
            if (string.IsNullOrEmpty(customFormat))
                throw new TextException(ExceptionType.ArgumentNull, "customFormat");
            // Unlike the DataRowView overload, unknown names are not skipped: GetAttributeValue
            // throws for any placeholder that is not a public instance property.
            var showMembers = GetShowMembers(customFormat);
            for (var index = 0; index < showMembers.Count; index++)
            {
                var realMemberValue = GetAttributeValue<T>(myClass, showMembers[index]);
                var showText = realMemberValue == null ? string.Empty : realMemberValue.ToString();
                customFormat = customFormat.Replace("{" + showMembers[index] + "}", showText);
            }
            return customFormat;
        }
        #endregion

        #region 获取设置类中属性

        /// <summary>
        /// 获取类中属性的值
        /// </summary>
        /// <typeparam name="T">类</typeparam>
        /// <param name="myClass">类实例</param>
        /// <param name="attributeName">属性名</param>
        public object GetAttributeValue<T>(T myClass, string attributeName) where T : class
        {
            if (myClass == null)
                throw new TextException(ExceptionType.ArgumentNull, "myClass");
            if (string.IsNullOrEmpty(attributeName))
                throw new TextException(ExceptionType.ArgumentNull, "attributeName");
            // Looks up the property on the runtime type, not on T, with a case-sensitive name. A
            // missing property makes InvokeMember throw a MissingMethodException.
            var result = myClass.GetType().InvokeMember(attributeName,
                                            BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty,
                                            null, myClass, null);
            return result;
        }

        /// <summary>
        /// 设置类中属性的值
        /// </summary>
        /// <typeparam name="T">类</typeparam>
        /// <param name="myClass">类实例</param>
        /// <param name="attributeName">属性名</param>
        /// <param name="attributeValue">属性值</param>
        public void SetAttributeValue<T>(T myClass, string attributeName, object attributeValue) where T : class
        {
            if (myClass == null)
                throw new TextException(ExceptionType.ArgumentNull, "myClass");
            if (string.IsNullOrEmpty(attributeName))
                throw new TextException(ExceptionType.ArgumentNull, "attributeName");
            // The value goes through the default binder without the ChangeType conversion done in
            // SetAttributeValueWithConvert, so it must already fit the property type.
            myClass.GetType().InvokeMember(attributeName,
                                            BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty,
                                            null, myClass, new object[] { attributeValue });
        }

        /// <summary>
        /// 设置类中属性的值 带转换
        /// </summary>
        /// <typeparam name="T">类</typeparam>
        /// <param name="myClass">类实例</param>
        /// <param name="attributeName">属性名</param>
        /// <param name="attributeValue">属性值</param>
        public void SetAttributeValueWithConvert<T>(T myClass, string attributeName, object attributeValue) where T : class
        {
            if (myClass == null)
                throw new TextException(ExceptionType.ArgumentNull, "myClass");
            if (string.IsNullOrEmpty(attributeName))
                throw new TextException(ExceptionType.ArgumentNull, "attributeName");
            // GetProperty returns null for an unknown name, and the next property call then throws
            // NullReferenceException.
            var property = myClass.GetType().GetProperty(attributeName);
            if (attributeValue == null)
            {
                property.SetValue(myClass, null, null);
                return;
            }
            // Only Nullable<T> is handled among generic types. For other generic property types
            // such as List<int>, nothing is assigned. For example, "12" for an int? property
            // becomes ChangeType("12", int) = 12. A value like "abc" makes ChangeType throw
            // FormatException.
            if (property.PropertyType.IsGenericType)
            {
                if (property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    property.SetValue(myClass, Convert.ChangeType(attributeValue, Nullable.GetUnderlyingType(property.PropertyType)), null);

            }
            else
            {
                property.SetValue(myClass, Convert.ChangeType(attributeValue, property.PropertyType), null);
            }
        }
        #endregion

        #region 字符串与字节数转换方法

        /// <summary>
        /// 字符串转换为字节数
        /// </summary>
        /// <param name="str">输入字符串</param>
        public int GetCharCountByString(string str)
        {
            // GB2312 uses one byte for ASCII and two for each Chinese character, so "ab中" counts
            // as 4. A null str throws ArgumentNullException.
            return TextEncoding.GetByteCount(str);
        }

        /// <summary>
        /// 按字节长度截取字符串
        /// </summary>
        /// <param name="str">输入字符串</param>
        /// <param name="appointCount">指定字符数量</param>
        public string GetAppointCharCount(string str, int appointCount)
        {
            // A cut in the middle of a two-byte character decodes to a replacement character. The
            // result is then no longer a prefix of str, and the branch below catches that. For
            // example, with "ab中文" (6 bytes) and a count of 3, the first decode is "ab" plus the
            // replacement, and the retry with 2 bytes gives "ab". A negative count makes GetString
            // throw.
            var myByte = TextEncoding.GetBytes(str);
            var newStr = TextEncoding.GetString(myByte, 0, Math.Min(appointCount, myByte.Length));
            // IndexOf is culture-sensitive, and an empty newStr gives 0. A count of zero therefore
            // returns an empty string. A count above the byte length returns the whole string.
            if (str.IndexOf(newStr) != 0)
            {
                // Stepping back one byte is enough because a GB2312 character is at most two
                // bytes.
                newStr = TextEncoding.GetString(myByte, 0, appointCount - 1);
            }
            return newStr;
        }

        /// <summary>
        /// 设置字符串长度(按字节算)
        /// </summary>
        /// <param name="input">输入字符串</param>
        /// <param name="charLength">指定结果长度</param>
        public void SetCharLength(ref string input, int charLength)
        {
            // Removes one trailing character per recursive call until the Encoding.Default byte
            // count fits. For example, with a two-byte encoding, "ab中文" and a limit of 4 go from 6
            // bytes to "ab中". A null input throws.
            var length = this.GetStringCharCount(input);
            if (length > charLength)
            {
                input = input.Substring(0, input.Length - 1);
                this.SetCharLength(ref input, charLength);
            }
        }

        #endregion

        #region 获取参数值进行判断操作

        /// <summary>
        /// 获取字符行数
        /// </summary>
        /// <param name="sValue">参数值</param>
        public int GetStringRowCounts(string sValue)
        {
            // A trailing '\n' leaves an empty last piece, so "a\n" counts as 2 rows. With "\r\n"
            // endings, the '\r' stays on each piece.
            if (String.IsNullOrEmpty(sValue)) return 0;

            var dataBox = sValue.Split('\n');//数据隔行集合
            return dataBox.Length;
        }

        /// <summary>
        /// 获取字符总数(按照Default默认编码转换)
        /// </summary>
        /// <param name="sValue">参数值</param> 
        public int GetStringCharCount(string sValue)
        {
            var count = sValue.Length; //字符串总长度
            // Encoding.Default is the system ANSI code page on .NET Framework but UTF-8 on .NET
            // Core, where a Chinese character takes 3 bytes, not 2.
            var charNum = System.Text.Encoding.Default.GetBytes(sValue); //转换为编码按照默认算法算出值(一个汉字2个字符)
            count = charNum.Length; //一个汉字算两个字符
            return count;
        }

        /// <summary>
        /// 检查文本中是否存在某一行中字数大于指定值
        /// </summary>
        /// <param name="sValue">文本内容</param>
        /// <param name="maxCharNum">每行指定字数</param>
        public bool ValidateEachRowOutOfCharNum(string sValue, int maxCharNum)
        {
            // Trim drops leading and trailing blank lines, and TrimEnd drops a row's '\r'. Rows
            // are compared by character count, not bytes. For example, "abc\r\nde" with a maximum
            // of 3 gives false.
            var rows = sValue.Trim().Split('\n'); //去除结尾回车隔行键换行
            foreach (var row in rows)
            {
                if (row.TrimEnd().Length > maxCharNum)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 按指定行数获取字符
        /// </summary>
        /// <param name="sValue">原始字符</param>
        /// <param name="startRow">开始行数</param>
        /// <param name="endRow">结束行数</param>
        public string GetStringByRowRange(string sValue, int startRow, int endRow)
        {
            // startRow is 1-based: a startRow of 0 reaches index -1 and throws
            // IndexOutOfRangeException. For example, "a\nb\nc" with rows 2..5 clamps endRow to 3
            // and returns "b\nc". A startRow above endRow returns an empty string.
            if (string.IsNullOrEmpty(sValue) || startRow < 0 || endRow < 0) return string.Empty;

            var dataBox = sValue.Split('\n'); //数据隔行集合
            var sbdata = new StringBuilder();
            if (endRow > dataBox.Length) endRow = dataBox.Length;
            for (var i = startRow - 1; i < endRow; i++)
            {
                if (i == endRow - 1) sbdata.Append(dataBox[i]); //换行不加隔行键
                else sbdata.Append(dataBox[i] + "\n");
            }
            var str = sbdata.ToString();
            // Split pieces never contain '\n', so this fires only when the last selected row is
            // empty. For example, rows 1..2 of "a\n\nb" build "a\n", which becomes "a\n\n".
            if (str.Length > 0 && str.Substring(str.Length - 1, 1) == "\n") str += "\n"; //结尾避免换行数少一位
            return str;
        }

        /// <summary>
        /// 获取字符串最大高度(绘图区)
        /// </summary>
        /// <param name="g">绘图区</param>
        /// <param name="sValue">字符串</param>
        /// <param name="myFont">字体</param>
        /// <param name="blankLine">是否加入空行</param>
        /// <returns>字符串最大高度值</returns>
        public int GetStringMaxHeight(Graphics g, string sValue, Font myFont, bool blankLine = false)
        {
            // Each line is measured without a width limit, so long lines are not wrapped.
            // blankLine measures a space for empty lines so that they take one line of height.
            float sumH = 0; //字符串合计高度
            foreach (var s in sValue.Trim().Split(new[] { "\n" }, StringSplitOptions.None))
            {
                SizeF mySF;
                if (String.IsNullOrEmpty(s) & blankLine) mySF = g.MeasureString(" ", myFont); //处理空行情况
                else mySF = g.MeasureString(s, myFont);
                sumH += mySF.Height;
            }
            // Convert.ToInt32 rounds a float to the nearest integer, with ties going to the even
            // number (12.5 gives 12).
            return Convert.ToInt32(sumH);
        }

        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="g">绘图区</param>
        /// <param name="sValue">字符串</param>
        /// <param name="myFont">字体</param>
        /// <param name="myHeight">指定高度</param>
        /// <param name="myWidth">指定宽度</param>
        /// <param name="blankLine">是否加入空行</param>
        /// <returns>字符串</returns>
        public string GetStringByHeight(Graphics g, string sValue, Font myFont, int myHeight, int myWidth, bool blankLine = false)
        {
            // Lines are measured wrapped at myWidth, so a long line counts at its wrapped height.
            // Collection stops at the first line that would exceed myHeight, and all lines after
            // it are dropped. For example, heights of 15, 15 and 15 with myHeight 40 keep two
            // lines, since 45 > 40.
            float sumH = 0; //字符串合计高度
            var sBack = string.Empty;
            foreach (var s in sValue.Trim().Split(new[] { "\n" }, StringSplitOptions.None))
            {
                SizeF mySF;
                if (String.IsNullOrEmpty(s) & blankLine) mySF = g.MeasureString(" ", myFont, myWidth); //处理空行情况
                else mySF = g.MeasureString(s, myFont, myWidth);
                sumH += mySF.Height;
                if (sumH > myHeight)
                {
                    break;
                }
                // Every kept line gets a '\n', so a non-empty result always ends with one.
                sBack += s + "\n"; //换行加入隔行键 否则换行结果显示有问题
            }
            return sBack;
        }

        /// <summary>
        /// 获取字符串最大宽度(绘图区)
        /// </summary>
        /// <param name="g">绘图区</param>
        /// <param name="sValue">字符串</param>
        /// <param name="myFont">字体</param>
        /// <returns>字符串最大宽度值</returns>
        public int GetStringMaxWidth(Graphics g, string sValue, Font myFont)
        {
            float sumW = 0; //字符串最大宽度
            // Trim strips the first line's leading and the last line's trailing spaces, and so
            // changes their widths. A '\r' left by CRLF text is measured with its line.
            foreach (var sValueItem in sValue.Trim().Split('\n'))
            {
                var mySF = g.MeasureString(sValueItem, myFont);
                if (mySF.Width > sumW) sumW = mySF.Width;
            }
            return Convert.ToInt32(sumW);
        }
        #endregion

        #region 16进制转换
        /// <summary>
        /// 将16进制字符串转化为字节数组
        /// </summary>
        /// <param name="szHex">16进制字符(eg,48656C6C6F20204E6574776F726B) </param> 
        public byte[] HexToByte(string szHex)
        {
            var iNum = szHex.Length;
            // Empty or odd-length input returns null, and a null szHex throws
            // NullReferenceException.
            if (iNum <= 0 || iNum % 2 != 0) return null;

            var iBNum = iNum / 2;
            var btBox = new byte[iBNum];
            for (var i = 0; i < iBNum; i++)
            {
                // 'A'..'F' minus 55 gives 10..15, and digits minus 48 give 0..9. Lowercase letters
                // (for example, 'a' gives 42) and characters below '0' (negative values wrapping
                // to a large uint) reach 16 or more and make the method return null. For example,
                // "4A" gives 4*16+10 = 74.
                var HvB = (uint)(szHex[i * 2] - ((szHex[i * 2] >= 'A') ? 55 : 48)); //A-F以上范围从10开始否则从0开始
                if (HvB >= 0x10) return null;

                var LvB = (uint)(szHex[i * 2 + 1] - ((szHex[i * 2 + 1] >= 'A') ? 55 : 48));//A-F以上范围从10开始否则从0开始
                if (LvB >= 0x10) return null;

                btBox[i] = (byte)(HvB * 0x10 + LvB);
            }
            return btBox;
        }

        /// <summary>
        /// 字节数组转16进制字符
        /// </summary>
        /// <param name="vByte">字节数组</param>
        public string ByteToHex(byte[] vByte)
        {
            // Null or empty input returns null rather than an empty string.
            if (vByte == null || vByte.Length < 1) return null;

            var szHex = new StringBuilder(vByte.Length * 2);
            for (var i = 0; i < vByte.Length; i++)
            {
                if (vByte[i] < 0) return null;

                var tmp = (uint)vByte[i] / 16;
                // Produces uppercase digits: a nibble of 0..9 is added to '0', and 10..15 plus 55
                // gives 'A'..'F'. For example, byte 74 gives '4' then 'A'.
                szHex.Append((char)(tmp + ((tmp <= 9) ? '0' : 55)));

                tmp = (uint)vByte[i] % 16;
                szHex.Append((char)(tmp + ((tmp <= 9) ? '0' : 55)));
            }

            return szHex.ToString();
        }

        #endregion

        #region 全角半角转换
        /// <summary>
        /// 转全角的函数(SBC case) 
        ///  全角空格为12288，半角空格为32 
        ///  其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248 
        /// </summary> 
        public string ToSBC(string input)
        {
            // For example, 'A' (65) becomes 65313, its full-width form. Characters outside ASCII
            // pass through unchanged. A null input throws.
            var c = input.ToCharArray();
            for (var i = 0; i < c.Length; i++)
            {
                if (c[i] == ' ')
                {
                    c[i] = (char)12288;
                    continue;
                }
                // Control chars below 32 are kept as they are. Only 33..126 are shifted by 65248.
                if (c[i] > 32 && c[i] < 127)
                    c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 转半角的函数(DBC case) 
        ///  全角空格为12288，半角空格为32 
        ///  其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248 
        /// </summary> 
        public string ToDBC(string input)
        {
            // This reverses ToSBC, but full-width characters already present in the input also
            // become half-width. Characters outside 65281..65374 and 12288 stay as they are.
            var c = input.ToCharArray();
            for (var i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        #endregion
    }
}
