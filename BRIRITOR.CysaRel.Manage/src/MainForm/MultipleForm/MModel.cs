using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BRIRITOR.CysaRel.Manage.MainForm.MultipleForm
{
    /// <summary>
    /// 业务系统配置类
    /// </summary>
    public class MBizSystem
    {
        #region 变量声明

        /// <summary>
        /// Stays null until BindPanel is first read.
        /// </summary>
        private Control m_BindPanel;

        #endregion

        #region 属性

        /// <summary>
        /// 系统ID
        /// 系统标识，用于区分各个模块(核心模块除外)
        /// </summary>
        public string SystemId { get; set; }

        /// <summary>
        /// 系统名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 按钮提示信息
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// 快捷键设置
        /// 为Alt组合键的Ascii代码
        /// 如果设置快捷键，则仅在主程序界面的按钮有效
        /// </summary>
        public Keys ShortcutKey { get; set; }

        /// <summary>
        /// 按钮图片
        /// </summary>
        public Image ButtonImage { get; set; }

        /// <summary>
        /// 该系统是否被禁用
        /// </summary>
        public bool IsForidden { get; set; }

        /// <summary>
        /// 系统主导航窗体
        /// </summary>
        public Control BindPanel
        {
            get
            {
                // The panel is created once, on the first read, and then cached. If the creator
                // returns null, it is called again on the next read. Reading this while
                // OnCreateBindPanel is unset throws a NullReferenceException.
                if (m_BindPanel == null) m_BindPanel = OnCreateBindPanel(SystemId);
                return m_BindPanel;
            }
        }

        /// <summary>
        /// 系统主界面控件的创建
        /// 每个模块的实现可能不一样
        /// </summary>
        public CreatePanelEventHandle OnCreateBindPanel { get; set; }

        #endregion

    }

    /// <summary>
    /// 多窗体模式下的配置参数类
    /// </summary>
    public class MMultipleConfig
    {
        #region 变量声明

        private Control m_HomePage;

        #endregion

        #region 属性

        /// <summary>
        /// 快捷信息界面(主界面)
        /// </summary>
        public Control HomePage
        {
            get
            {
                return m_HomePage;
            }
            set
            {
                m_HomePage = value;
            }
        }

        /// <summary>
        /// 业务系统集合
        /// </summary>
        public List<MBizSystem> BizSystemCollection { get; set; }

        #endregion


    }
}
