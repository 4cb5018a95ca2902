using BRIRITOR.UStyle.GridEx;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 细节单元格点击引发的事件
    /// </summary>
    /// <param name="sender">GridEx的DataGridView</param>
    /// <param name="e">DataGridView的单元格点击事件</param>
    public delegate void DetailCellContentClickEventHandle(object sender, DataGridViewCellEventArgs e);
}
