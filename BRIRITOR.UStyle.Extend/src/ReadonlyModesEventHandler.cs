using BRIRITOR.UStyle.Model;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 点击ComboBox只读按钮后产生事件
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="oldReadonly">原先值</param>
    /// <param name="isDoubleClick">是否双击</param>
    public delegate void ReadonlyClickEventHandle(object sender, ReadOnlyTypes oldReadonly, bool isDoubleClick);
}
