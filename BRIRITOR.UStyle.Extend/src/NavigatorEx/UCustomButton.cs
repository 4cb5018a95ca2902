/*
 * Describes one extra navigator button. The caller supplies its caption, tooltip, image, shortcut
 * and click handler, while ButtonWidth and ButtonObject are filled in internally.
 * NavigatorUIManage reads it to create and restyle the actual UButton.
 */
using BRIRITOR.UStyle.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.NavigatorEx
{
    /// <summary>
    /// 自定义导航按钮
    /// </summary>
    public sealed class UCustomButton
    {
        #region Private Fields
        private string m_ButtonText;
        #endregion

        #region Public Properties
        /// <summary>
        /// 按钮文本
        /// </summary>
        public string ButtonText
        {
            get { return m_ButtonText; }
            set
            {
                m_ButtonText = value;
                // The text is measured in StringData.F_051 at 9 points, and the width plus 9
                // becomes ButtonWidth for the standard style. If the text is never set,
                // ButtonWidth stays 0.
                Size textSize = TextRenderer.MeasureText(value, new Font(StringData.F_051, 9F));
                ButtonWidth = textSize.Width + 9;
            }
        }

        public string ButtonTip { get; set; }

        public Image ButtonImage { get; set; }

        /// <summary>
        /// 快捷键
        /// </summary>
        public Keys ShortcutKey { get; set; }

        internal int ButtonWidth { get; set; }
        internal UButton ButtonObject { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// This is a delegate property, not an event. Its value is attached to Click when the
        /// button is created, so assigning it afterwards does not affect that button.
        /// </summary>
        public EventHandler ButtonClick { get; set; }
        #endregion
    }
}
