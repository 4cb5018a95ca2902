using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 可下拉选择
    /// </summary>
    internal interface IUStyleDrop
    {
        /// <summary>
        /// 下拉框高度
        /// </summary>
        int DropMenuHeight { get; set; }

        /// <summary>
        /// 获取或设置选定项目的文本
        /// </summary>
        string SelectedText { get; set; }

        /// <summary>
        /// 获取或设置选定项目的值
        /// </summary>
        object SelectedValue { get; set; }

        /// <summary>
        /// 显示成员
        /// </summary>
        string DisplayMember { get; set; }

        /// <summary>
        /// 值成员
        /// </summary>
        string ValueMember { get; set; }

        /// <summary>
        /// 选中记录
        /// </summary>
        object SelectedRecord { get; }
    }
}
