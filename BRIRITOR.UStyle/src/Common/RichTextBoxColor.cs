/*
 * Colors XML text in a bound URichTextBox by moving the box's selection over character ranges and
 * setting SelectionColor on each, so every step overwrites the box's current selection. The
 * constructor paints the whole text black. SetXmlFormat then colors tags, then the declaration,
 * then comment ranges, and each later pass overrides earlier colors where they overlap; at the end
 * it collapses the selection to the start. SetKeyWord and SetKeyWordRange can also be called on
 * their own, and both search through the shared SetKeyWordColor helper.
 */
using System;
using System.Drawing;

namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// RichTextBox中文本高亮的扩展类。
    /// </summary>
    public sealed class RichTextBoxColor
    {
        /// <summary>
        /// 相关RichTextBox
        /// </summary>
        private URichTextBox m_BindTextBox;

        /// <summary>
        /// 构造方法，传入关联的RichTextBox。
        /// </summary>
        /// <param name="sender"></param>
        public RichTextBoxColor(URichTextBox sender)
        {
            // Painting the whole text black first means colors from an earlier formatting run do
            // not carry over into a new one.
            m_BindTextBox = sender;
            m_BindTextBox.SelectionStart = 0;
            m_BindTextBox.SelectionLength = m_BindTextBox.TextLength;
            m_BindTextBox.SelectionColor = Color.Black;
        }

        /// <summary>
        /// XML格式文本中，为&lt;&gt;中标签设置格式。
        /// </summary>
        private void SetXmlMainBodyFormat()
        {
            // Pairs each '<' with the next '>' after it, left to right, and stops at the first '<'
            // that has no later '>' or when no '<' remains.
            int startIndex = 0;
            int endIndex = 0;
            while (true)
            {
                startIndex = m_BindTextBox.Text.IndexOf('<', startIndex);
                if (startIndex < 0)
                    return;
                endIndex = m_BindTextBox.Text.IndexOf('>', startIndex);
                if (endIndex < 0)
                    return;
                int myBracketLen;
                SetLeftBracketColor(startIndex, out myBracketLen);
                // Example "<a/>": '<' is at 0, '>' is at 3 and the bracket length is 1, so the
                // selection starts at 1 with length 3-0-1+1=3 ("a/>") in dark red, and
                // SetRightBracketColor then recolors "/>" blue. For "</a>" the bracket length is 2
                // and the dark red part is "a>".
                m_BindTextBox.SelectionStart = startIndex + myBracketLen;
                m_BindTextBox.SelectionLength = endIndex - startIndex - myBracketLen + 1;
                m_BindTextBox.SelectionColor = Color.DarkRed;
                SetRightBracketColor(endIndex);
                // Resuming just past '>' keeps the loop from finding the same tag again.
                startIndex = endIndex + 1;
            }
        }

        private void SetRightBracketColor(int myStartIndex)
        {
            int myBracketLen = 1;
            // Detects a self-closing "/>" so that both characters turn blue; the caller's '>'
            // always comes after a '<', so the index checked here is never negative.
            if (m_BindTextBox.Text[myStartIndex - 1] == '/')
            {
                myStartIndex--;
                myBracketLen = 2;
            }
            m_BindTextBox.SelectionStart = myStartIndex;
            m_BindTextBox.SelectionLength = myBracketLen;
            m_BindTextBox.SelectionColor = Color.Blue;
        }

        private void SetLeftBracketColor(int myStartIndex, out int bracketLen)
        {
            bracketLen = 1;
            // Guards against reading past the end when '<' is the last character.
            if (m_BindTextBox.TextLength > myStartIndex + 1)
            {
                if (m_BindTextBox.Text[myStartIndex + 1] == '/')
                    bracketLen = 2;
            }
            m_BindTextBox.SelectionStart = myStartIndex;
            m_BindTextBox.SelectionLength = bracketLen;
            m_BindTextBox.SelectionColor = Color.Blue;
        }

        private void SetDeclareFormat()
        {
            // Treats everything before the first '>' as the declaration and paints it blue.
            int myEndIndex = m_BindTextBox.Text.IndexOf('>');
            if (myEndIndex < 0)
                return;
            m_BindTextBox.SelectionStart = 0;
            m_BindTextBox.SelectionLength = myEndIndex;
            m_BindTextBox.SelectionColor = Color.Blue;

            int myStartIndex = 0;
            // Each keyword search starts where the previous keyword was found, so the keywords
            // must appear in this order; once one is missing the index becomes -1 and the later
            // calls return at once.
            SetKeyWordColor("<?xml", ref myStartIndex, Color.DarkRed);
            SetKeyWordColor("version=\"1.0\"", ref myStartIndex, Color.Red);
            SetKeyWordColor("encoding=\"gb2312\"", ref myStartIndex, Color.Red);

            // Recolors the single character just before the first '>' blue.
            m_BindTextBox.SelectionStart = myEndIndex - 1;
            m_BindTextBox.SelectionLength = 1;
            m_BindTextBox.SelectionColor = Color.Blue;

            myStartIndex = 1;
            for (int i = 0; i < 4; i++)
                SetKeyWordColor("?", ref myStartIndex, Color.Black);
        }

        /// <summary>
        /// On a match, startIndex is left on the match's first character rather than past it, so a
        /// looping caller must advance it; with no match it becomes -1.
        /// </summary>
        private void SetKeyWordColor(string myWord, ref int startIndex, Color myColor)
        {
            if (startIndex < 0)
                return;
            startIndex = m_BindTextBox.Text.IndexOf(myWord, startIndex);
            if (startIndex < 0)
                return;
            m_BindTextBox.SelectionStart = startIndex;
            m_BindTextBox.SelectionLength = myWord.Length;
            m_BindTextBox.SelectionColor = myColor;
        }

        public void SetXmlFormat()
        {
            SetXmlMainBodyFormat();
            SetDeclareFormat();
            // Comments are colored last so their gray body overrides any tag colors applied inside
            // them.
            SetKeyWordRange("<!--", "-->", Color.Blue, Color.Gray);
            m_BindTextBox.SelectionStart = 0;
            m_BindTextBox.SelectionLength = 0;
        }

        public void SetKeyWord(Color myColor, params string[] keyWords)
        {
            if (m_BindTextBox.TextLength == 0)
                return;
            foreach (string myStr in keyWords)
            {
                int myStartIndex = 0;
                while (true)
                {
                    SetKeyWordColor(myStr, ref myStartIndex, myColor);
                    if (myStartIndex < 0)
                        break;
                    // Stepping one past the match start stops the same occurrence from being found
                    // forever; overlapping matches such as "aa" in "aaa" are both colored.
                    myStartIndex++;
                }
            }
        }

        /// <summary>
        /// The end marker is searched from just after the start marker, so a range never ends
        /// inside its own start marker.
        /// </summary>
        public void SetKeyWordRange(string startText, string endText, Color rangeColor, Color bodyColor)
        {
            if (string.IsNullOrEmpty(startText))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "startText文本为null或空字符串。");
            if (string.IsNullOrEmpty(endText))
                throw new UStyleException(BRIRITOR.Common.ExceptionType.PARAMETER, "endText文本为null或空字符串。");

            int startPos = 0;
            while (true)
            {
                SetKeyWordColor(startText, ref startPos, rangeColor);
                if (startPos < 0)
                    return;
                // Example "<!--x-->": the start marker is at 0, the body begins at 4, the end
                // marker is found at 5, so "x" (start 4, length 1) gets bodyColor and the next
                // search begins at 8.
                int bodyStartPos = startPos + startText.Length;
                startPos = bodyStartPos;
                SetKeyWordColor(endText, ref startPos, rangeColor);
                if (startPos < 0)
                    return;
                m_BindTextBox.SelectionStart = bodyStartPos;
                m_BindTextBox.SelectionLength = startPos - bodyStartPos;
                m_BindTextBox.SelectionColor = bodyColor;
                startPos += endText.Length;
            }
        }
    }
}
