using System.Windows.Forms;

namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// 树结点实现此接口后，便实现显示与值的取值源调用点
    /// </summary>
    public interface ITreeNodeSource
    {
        /// <summary>
        /// 结点值
        /// </summary>
        string NodeValue { get; }
        /// <summary>
        /// 结点显示
        /// </summary>
        string NodeDisplay { get; }
    }
}
