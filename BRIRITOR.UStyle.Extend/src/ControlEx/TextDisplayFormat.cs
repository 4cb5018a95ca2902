/*
 * Cuts the query key out of a cell's display text: the part between StartChar and EndChar, with a
 * space meaning that side is open. When FormatString is empty the text is returned whole, so
 * StartChar and EndChar matter only once a format string is set.
 */
using System;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 单元格文本框的值显示格式化
    /// </summary>
    public sealed class TextDisplayFormat
    {
        /// <summary>
        /// A space means no start character, so the key begins at index 0.
        /// </summary>
        private char m_StartChar = ' ';
        /// <summary>
        /// 获取或设置查询文本的起始样式
        /// </summary>
        public char StartChar
        {
            get { return m_StartChar; }
            set { m_StartChar = value; }
        }

        /// <summary>
        /// A space means no end character, so the key runs to the end of the text.
        /// </summary>
        private char m_EndChar = ' ';
        /// <summary>
        /// 获取或设置查询文本的终止样式
        /// </summary>
        public char EndChar
        {
            get { return m_EndChar; }
            set { m_EndChar = value; }
        }

        private string m_FormatString;
        /// <summary>
        /// 获取或设置格式化文本的规则，为空时不进行格式化
        /// </summary>
        public string FormatString
        {
            get { return m_FormatString; }
            set { m_FormatString = value; }
        }

        /// <summary>
        /// 截取起始字符与终止字符之间的文本作为查询文本
        /// </summary>
        public string GetQueryKeyText(string oldText)
        {
            if (string.IsNullOrEmpty(oldText)) return string.Empty;
            if (string.IsNullOrEmpty(FormatString)) return oldText;

            // With both ends open there would be nothing to cut, so this is treated as a parameter
            // error.
            if (StartChar == ' ' && EndChar == ' ') throw new UStyleException(Properties.Resources.H_001, ExceptionType.ParameterError);

            // A start character that is not found gives IndexOf -1, and adding 1 makes that 0, so
            // the key then starts at the beginning.
            int sIndex = StartChar == ' ' ? 0 : (oldText.IndexOf(StartChar) + 1);
            if (sIndex < 0) sIndex = 0;
            // Example: "abc[key]def" with '[' and ']' gives sIndex 4 and eIndex 7, so the result
            // is "key". A missing end character makes the key run to the end.
            int eIndex = EndChar == ' ' ? -1 : oldText.IndexOf(EndChar, sIndex);
            if (eIndex < 0) eIndex = oldText.Length;

            // The end char is searched from sIndex on; an eIndex below sIndex would give
            // Substring a negative length.
            if (eIndex < sIndex) throw new UStyleException(Properties.Resources.H_002, ExceptionType.FormatError);

            string result = oldText.Substring(sIndex, eIndex - sIndex);
            return result;
        }
    }
}
