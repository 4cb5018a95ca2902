using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 带一个对象参数无返回值的委托
    /// </summary>
    public delegate void ObjectParamVoidDelegate(object sender);
}
