using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 列表控件
    /// </summary>
    public interface IUStyleList : IUStyle
    {
        /// <summary>
        /// 值为空，且选项在可用状态
        /// </summary>
        /// <param name="includeHide">包括隐藏的控件</param>
        bool IsEmptyValue(bool includeHide = false);
    }
}
