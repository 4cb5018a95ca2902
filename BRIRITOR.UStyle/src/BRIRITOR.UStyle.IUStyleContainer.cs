using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// UStyle 容器基类
    /// </summary>
    public interface IUStyleContainer : IUStyleEntering
    {
        /// <summary>
        /// 获取控件集合中为空的必填项控件
        /// </summary>
        /// <param name="includeHide">包括隐藏的控件</param>
        /// <returns></returns>
        Control GetEmptyMustInputControl(bool includeHide = false);
    }
}
