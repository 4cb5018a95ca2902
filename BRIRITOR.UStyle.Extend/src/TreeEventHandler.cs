using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 选择框相关的操作
    /// </summary>
    /// <param name="isChecked">是否被选中</param>
    /// <param name="selectedNode">选中的节点</param>
    internal delegate void CheckBoxChangedEventHandle(bool isChecked, TreeNode selectedNode);
}
