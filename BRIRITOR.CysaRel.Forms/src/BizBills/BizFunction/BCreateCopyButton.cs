/*
 * Sets up the copy button's image, name, title and tooltip from the bill configuration, and always
 * creates it as a plain button.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 复制按钮
    /// </summary>
    class BCreateCopyButton : BCreateAbstract
    {
        /// <summary>
        /// 复制按钮构造函数
        /// </summary>
        /// <param name="myConfig">当前配置信息</param>
        public BCreateCopyButton(MBillsConfig myConfig, ToolStrip myToolBar)
            : base(myConfig)
        {
            ButtonImage = Resources.Copy;
            ButtonName = "CopyButton";
            // The title is a resource pattern filled with the bill's menu name.
            ButtonTitle = string.Format(Resources.H_2131, myConfig.MenuName);
            // The tooltip is the title with one resource text replaced by another.
            ToolTipText = this.ButtonTitle.Replace(Resources.H_2081, Resources.H_2063);
        }

        #region 创建按钮及菜单

        /// <summary>
        /// 创建按钮
        /// </summary>
        internal override ToolStripItem CreateButton()
        {
            ToolStripItem newButton = CreateNormalButton();
            return newButton;
        }

        #endregion
    }
}
