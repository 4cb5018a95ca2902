/*
 * Sets up the Save button with Ctrl+S as its shortcut. When templates or temporary saving are
 * supported, it builds a split button instead of a plain one. With temporary saving on, the split
 * button gets a Temp Save item with the shortcut Ctrl+T. Clicking that item raises OnClickTempSave
 * with the clicked item, and any exception from a handler is shown in a message box.
 */
using System;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.BizFunction
{
    /// <summary>
    /// 保存按钮
    /// </summary>
    class BCreateSaveButton : BCreateAbstract
    {
        /// <summary>
        /// 保存按钮构造函数
        /// </summary>
        /// <param name="myConfig">当前配置信息</param>
        public BCreateSaveButton(MBillsConfig myConfig, ToolStrip myToolBar)
            : base(myConfig)
        {
            ButtonImage = Resources.Save;
            ButtonName = "SaveButton";
            ButtonTitle = string.Format(Resources.H_2128, myConfig.MenuName);
            ToolTipText = this.ButtonTitle.Replace(Resources.H_2081, Resources.H_2062);
            SubButtonKeys = Keys.Control | Keys.S;
        }

        #region 临时保存菜单处理

        /// <summary>
        /// 临时保存事件
        /// </summary>
        private event ClickMenuItemEvent m_ClickTempSave;
        /// <summary>
        /// 临时保存事件
        /// </summary>
        public event ClickMenuItemEvent OnClickTempSave
        {
            // The custom accessors forward to the private event, which is raised only from
            // BillsTempSave.
            add { m_ClickTempSave += value; }
            remove { m_ClickTempSave -= value; }
        }

        /// <summary>
        /// 临时保存菜单
        /// </summary>
        private ToolStripMenuItem m_TempSaveMenu;
        /// <summary>
        /// 临时保存菜单
        /// </summary>
        public ToolStripMenuItem TempSaveMenu
        {
            // Stays null unless temporary saving is supported and CreateButton has built the split
            // button.
            get { return m_TempSaveMenu; }
            private set { m_TempSaveMenu = value; }
        }

        /// <summary>
        /// 创建保存菜单项
        /// </summary>
        private void CreateSubMenuItems(ToolStripSplitButton sender)
        {
            //创建临时保存菜单
            if (CurrentConfig.SupportTempSave)
            {
                // This item is created only when SupportTempSave is set; when only templates are
                // supported, no item is added to the drop-down here.
                ToolStripMenuItem tempSaveMenu = new ToolStripMenuItem();
                tempSaveMenu.Image = Resources.TempSave;
                tempSaveMenu.Margin = new Padding(1, 0, 0, 0);
                tempSaveMenu.Name = "TempSaveMenu";
                tempSaveMenu.Size = new System.Drawing.Size(159, 22);
                tempSaveMenu.Text = Resources.H_2127;
                tempSaveMenu.ShortcutKeys = Keys.Control | Keys.T;
                tempSaveMenu.Click += BillsTempSave;
                // The item is kept so other code can reach it through TempSaveMenu after the
                // button is built.
                this.TempSaveMenu = tempSaveMenu;
                sender.DropDownItems.Add(tempSaveMenu);
            }
        }
        /// <summary>
        /// 临时保存菜单触发事件
        /// </summary>
        private void BillsTempSave(object sender, EventArgs e)
        {
            try
            {
                // Handlers receive the clicked item; with no subscribers the click does nothing.
                if (m_ClickTempSave != null) m_ClickTempSave(sender as ToolStripItem);
            }
            catch (Exception ex)
            {
                // Exceptions from handlers are shown to the user instead of propagating out of the
                // menu click.
                BRIRITOR.UStyle.UMessageBox.Exception(ex);
            }
        }
        #endregion

        #region 创建按钮及菜单

        /// <summary>
        /// 创建按钮
        /// </summary>
        internal override ToolStripItem CreateButton()
        {
            ToolStripItem newButton;
            // Either feature needs a drop-down, so either flag produces a split button.
            if (CurrentConfig.SupportBillsTemlate || CurrentConfig.SupportTempSave)
            {
                newButton = CreateDropDownSplitButton();
                // The cast succeeds because the branch above created a split button.
                CreateSubMenuItems(newButton as ToolStripSplitButton);
            }
            else
                newButton = CreateNormalButton();
            return newButton;
        }

        #endregion
    }
}
