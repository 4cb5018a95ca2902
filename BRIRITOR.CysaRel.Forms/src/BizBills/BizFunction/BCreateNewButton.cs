/*
 * Sets up the New button with Ctrl+N as its shortcut, and builds it as a split button when the
 * bill supports templates, otherwise as a plain button.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 新建按钮
    /// </summary>
    class BCreateNewButton : BCreateAbstract
    {
        /// <summary>
        /// 新建按钮构造函数
        /// </summary>
        /// <param name="myConfig">当前配置信息</param>
        public BCreateNewButton(MBillsConfig myConfig) : base(myConfig)
        {
            ButtonImage = Resources.New;
            ButtonName = "NewButton";
            ButtonTitle = string.Format(Resources.H_2130, CurrentConfig.MenuName);
            ToolTipText = this.ButtonTitle.Replace(Resources.H_2081, Resources.H_2061);
            SubButtonKeys = Keys.Control | Keys.N;
        }

        #region 创建按钮及菜单
        
        /// <summary>
        /// 创建按钮
        /// </summary>
        internal override ToolStripItem CreateButton()
        {
            ToolStripItem newButton;
            // A split button has a drop-down to which template menu items can later be added,
            // which a plain button lacks.
            if (CurrentConfig.SupportBillsTemlate)
            {
                newButton = CreateDropDownSplitButton();
            }
            else
                newButton = CreateNormalButton();
            return newButton;
        }

        #endregion
    }
}
