using System.Windows.Forms;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Forms
{
    /// <summary>
    /// 详细内容
    /// </summary>
    internal partial class DetailForm : UBaseForm
    { 
        /// <summary>
        /// 初始化窗体
        /// </summary>
        public DetailForm(string noteText)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Shown in a read-only multi-line box that scrolls vertically for long text.
            t_txt_Detail.Text = noteText;
        }
    }
}
