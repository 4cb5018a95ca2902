/*
 * Singleton text checks built on anchored regular expressions and on DateTime.TryParse. Every
 * check returns false for null or empty input rather than throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace BRIRITOR.Common.Text
{
    /// <summary>
    /// 文本校验。
    /// </summary>
    public class TextToCheck
    {
        private static readonly TextToCheck s_Instance = new TextToCheck();

        private TextToCheck()
        {
        }

        public static TextToCheck Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// 是否为整数（可带负号）。
        /// </summary>
        public bool IsInt(string text)
        {
            // "-12" passes, while "+12" and "1.0" fail. .NET \d also accepts non-ASCII Unicode
            // digits, and $ also matches before a final newline.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^-?\d+$");
        }

        /// <summary>
        /// 是否为数字（可带负号与小数）。
        /// </summary>
        public bool IsNumeric(string text)
        {
            // "3.14" and "-0.5" pass, while ".5" and "5." fail.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^-?\d+(\.\d+)?$");
        }

        /// <summary>
        /// 是否全为英文字母。
        /// </summary>
        public bool IsEnglish(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[A-Za-z]+$");
        }

        /// <summary>
        /// 是否为日期。
        /// </summary>
        public bool IsDate(string text)
        {
            DateTime value;
            // Parses with the current culture, so the same text can pass on one machine and fail
            // on another.
            return DateTime.TryParse(text, out value);
        }

        /// <summary>
        /// 是否含有全角字符。
        /// </summary>
        public bool IsIncludeQuanJiao(string text)
        {
            // Matches the ideographic space U+3000 or a full-width form from U+FF01 to U+FF5E. One
            // such character anywhere is enough.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"[\u3000\uFF01-\uFF5E]");
        }
    }
}
