/*
 * Base class for the bill toolbar button creators. It keeps the bill configuration passed to its
 * constructor, so derived creators can read the menu name and feature flags when they set button
 * fields and choose the button kind.
 */
using System.Windows.Forms;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 创建工具条基础按钮
    /// </summary>
    abstract class BCreateAbstract:CreateMenuAbstract
    {
        /// <summary>
        /// 默认按钮构造函数
        /// </summary>
        /// <param name="myConfig">当前配置信息</param>
        public BCreateAbstract(MBillsConfig myConfig)
        {
            CurrentConfig = myConfig;
        }

        #region 基础方法及属性

        /// <summary>
        /// 单据配置
        /// </summary>
        private MBillsConfig m_CurrentConfig;

        /// <summary>
        /// 当前单据窗体配置信息
        /// </summary>
        protected MBillsConfig CurrentConfig
        {
            get { return m_CurrentConfig; }
            // The private setter means the configuration is assigned only in the constructor.
            private set { m_CurrentConfig = value; }
        }

        #endregion
    }
}
