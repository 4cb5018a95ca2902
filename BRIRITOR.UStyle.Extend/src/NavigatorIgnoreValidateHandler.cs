using System.Collections.Generic;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 导航栏未验证控件
    /// </summary>
    /// <param name="rowIndex">当前的行索引</param>
    public delegate List<Control> NavigatorIgnoreValidateHandler(int rowIndex);
}
