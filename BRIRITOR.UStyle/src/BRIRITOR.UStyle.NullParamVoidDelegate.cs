using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 无参数无返回值的委托
    /// </summary>
    public delegate void NullParamVoidDelegate();
}
