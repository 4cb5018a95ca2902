using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// URichTextBox的ProcessCmdKey事件的Handle
    /// </summary>
    internal delegate bool CmdKeyEventHandler(ref Message msg, Keys keyData);
}
