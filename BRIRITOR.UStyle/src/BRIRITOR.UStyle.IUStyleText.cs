using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 输入框
    /// </summary>
    public interface IUStyleText : IUStyleEntering
    {

        #region 属性
   
        /// <summary>
        /// 最大字符数
        /// </summary>
        int MaxLength { get; set; }

        /// <summary>
        /// 当前选中的字符串长度
        /// </summary>
        int SelectionLength { get; set; }

        /// <summary>
        /// 当前选中的起点
        /// </summary>
        int SelectionStart { get; set; }

        /// <summary>
        /// 文本值
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// 选中文本
        /// </summary>
        string SelectedText { get; set; }

        /// <summary>
        /// 启用空值提示
        /// </summary>
        bool EnableEmptyTextTip { get; set; }

        /// <summary>
        /// 空值提示
        /// </summary>
        string EmptyTextTipValue { get; set; }

        /// <summary>
        /// 禁止粘贴
        /// </summary>
        bool DisablePaste { get; set; }

        #endregion

        #region 事件

        /// <summary>
        /// 按下键盘而生成
        /// </summary>
        event KeyEventHandler KeyDown;

        #endregion
    }
}
