using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// UStyle控件基类
    /// </summary>
    public interface IUStyle
    {
        /// <summary>
        /// 获取控件类型
        /// </summary>
        ControlTypes ControlType { get; }

        /// <summary>
        /// Focus This Control
        /// </summary>
        /// <returns></returns>
        bool Focus();
    }
}
