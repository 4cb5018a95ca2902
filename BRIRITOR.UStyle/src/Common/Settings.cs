using System.Drawing;

namespace BRIRITOR.UStyle.Common
{
    /// <summary>
    /// Defaults shared by the controls.
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// Family of the form caption font.
        /// </summary>
        public static readonly FontFamily DefaultFont = SystemFonts.DefaultFont.FontFamily;
    }
}
