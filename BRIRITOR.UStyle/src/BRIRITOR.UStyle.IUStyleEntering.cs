using System;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;
using System.Drawing;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 文字录入控件
    /// </summary>
    public interface IUStyleEntering : IUStyleList
    {
        #region 属性  
   
        /// <summary>
        /// 获取或设置是否为只读状态
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// 只读时的显示颜色
        /// </summary>
        ReadOnlyColors ReadOnlyColor { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// 是否为必填项
        /// </summary>
        bool MustInput { get; set; }
        
        /// <summary>
        /// 显示隐藏
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// 是否按回车键将焦点转换到下一控件
        /// </summary>
        bool GoToNextControlByEnter { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        Color BackColor { get; set; }
        #endregion

        #region 事件

        /// <summary>
        /// 确定是否为不可编辑状态
        /// </summary>
        event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 确定是否为必填项目
        /// </summary>
        event EventHandler MustInputChanged;
        #endregion
    }
}
