using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 验证自定义组件（如用户控件）数据
    /// </summary>
    public delegate bool ValidateExtendControlEventHandler(UserControl myContainer);
}
