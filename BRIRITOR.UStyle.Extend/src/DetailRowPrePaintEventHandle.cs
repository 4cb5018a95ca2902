using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 在行绘制之前首先触发的事件
    /// </summary>
    /// <param name="sender">DataGridView</param>
    /// <param name="e">DataGridView的行绘制之前的事件类型</param>
    public delegate void DetailRowPrePaintEventHandle(object sender, DataGridViewRowPrePaintEventArgs e);
}
