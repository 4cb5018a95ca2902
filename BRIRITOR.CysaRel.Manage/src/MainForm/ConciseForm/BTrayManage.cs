/*
 * Keeps the owner form reachable through a system tray icon and decides what a close request does.
 * CreateTrayNotify must run first, because it stores the MTrayConfig that the icon and menu
 * builders, ShowTrayHint and JudgeAndCloseForm all read, and it creates the icon that ShowTrayHint
 * and HideForm use. Double-clicking the icon and clicking the open menu item both lead to
 * ShowFormToFront. The exit item sets the owner's ExitType to HintExit and closes it.
 * JudgeAndCloseForm then hides the form to the tray when ExitType is None, and otherwise asks the
 * user to confirm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using BRIRITOR.CysaRel;
using BRIRITOR.UStyle;
using BRIRITOR.CysaRel.Manage.Properties;

namespace BRIRITOR.CysaRel.Manage.MainForm.ConciseForm
{
    /// <summary>
    /// 简洁主窗体业务。
    /// </summary>
    class BTrayManage
    {
        /// <summary>
        /// Form that is hidden and shown here; its ExitType is both read and written by this class
        /// to steer close handling.
        /// </summary>
        private FrmMainBase m_Owner;
        private IContainer m_Components;
        /// <summary>
        /// Set by CreateTrayNotify and null until then.
        /// </summary>
        private NotifyIcon m_Currentnotify;
        /// <summary>
        /// Mutated here: JudgeAndCloseForm clears IsShowHideHint on the instance passed in.
        /// </summary>
        private MTrayConfig m_CurrentConfig;

        /// <summary>
        /// 托盘管理。
        /// </summary>
        /// <param name="owner">宿主窗体。</param>
        /// <param name="components">组件容器。</param>
        public BTrayManage(FrmMainBase owner, IContainer components)
        {
            // Both arguments are required; a null one raises CysaRelException of type Parameter.
            if (owner == null)
                throw new CysaRelException(Common.ExceptionType.Parameter, "参数'owner'不能为空。");
            
            if (components == null)
                throw new CysaRelException(Common.ExceptionType.Parameter, "参数'components'不能为空。");

            m_Components = components;
            m_Owner = owner;
        }

        #region 托盘创建

        /// <summary>
        /// 创建托盘。
        /// </summary>
        private NotifyIcon CreateNotifyIcon()
        {
            // Passing the container adds the icon to it, so the icon is disposed together with the
            // container.
            NotifyIcon notify = new NotifyIcon(m_Components);
            notify.Visible = true;
            notify.DoubleClick += new EventHandler(MyControl_DoubleClick);

            // The menu builders read m_CurrentConfig, so the config must already be stored.
            notify.ContextMenuStrip = CreateTrayMenu();

            notify.Icon = m_CurrentConfig.Icon;
            // With no SoftwareDefine, the tooltip text and balloon title keep their defaults.
            if (FrameRunConfig.SoftwareDefine != null)
            {
                notify.Text = FrameRunConfig.SoftwareDefine.AppTitle;
                notify.BalloonTipTitle = FrameRunConfig.SoftwareDefine.AppTitle;
            }

            return notify;
        }

        private void MyControl_DoubleClick(object sender, EventArgs e)
        {
            // Errors are shown in a message box instead of escaping the event handler.
            try
            {
                ShowFormToFront();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            
        }

        /// <summary>
        /// 创建菜单。
        /// </summary>
        private ContextMenuStrip CreateTrayMenu()
        {
            ToolStripSeparator separator1 = new System.Windows.Forms.ToolStripSeparator();
            separator1.Name = "toolStripSeparator1";
            separator1.Size = new System.Drawing.Size(133, 6);

            var openMenu = CreateShowFormMenu();
            var exitMenu = CreateExitMenu();

            var menu = new System.Windows.Forms.ContextMenuStrip(m_Components);
            menu.SuspendLayout();
            menu.Name = "contextMenuStrip1";
            menu.Size = new System.Drawing.Size(137, 54);
            // Base order is open item, separator, exit item.
            menu.Items.AddRange(new ToolStripItem[] { openMenu, separator1, exitMenu });

            if (m_CurrentConfig.SubMenus != null)
            {
                // Each submenu is inserted at index 1, directly after the open item, so later
                // entries land above earlier ones. With SubMenus [A, B] the final order is open,
                // B, A, separator, exit.
                foreach(ToolStripMenuItem menui in m_CurrentConfig.SubMenus)
                    menu.Items.Insert(1,menui);
            }
             // Resumes layout without forcing an immediate layout pass.
             menu.ResumeLayout(false);

            return menu;
        }

        /// <summary>
        /// 创建退出菜单。
        /// </summary>
        /// <returns></returns>
        private ToolStripMenuItem CreateExitMenu()
        {
            ToolStripMenuItem exitTool = new System.Windows.Forms.ToolStripMenuItem();
            exitTool.Name = "退出ToolStripMenuItem";
            exitTool.Size = new System.Drawing.Size(136, 22);
            exitTool.Text = Resources.H_368;
            exitTool.Click += new EventHandler(MyExit_Click);

            return exitTool;
        }

        void MyExit_Click(object sender, EventArgs e)
        {
            // Marks this close as a requested exit, so JudgeAndCloseForm takes the confirmation
            // branch instead of hiding the form.
            m_Owner.ExitType = ExitTypes.HintExit;
            m_Owner.Close();
        }

        /// <summary>
        /// 创建打开主窗体菜单。
        /// </summary>
        private ToolStripMenuItem CreateShowFormMenu()
        {
            ToolStripMenuItem showFormTool = new System.Windows.Forms.ToolStripMenuItem();
            showFormTool.Name = "显示窗体ToolStripMenuItem";
            showFormTool.Size = new System.Drawing.Size(136, 22);
            showFormTool.Text = m_CurrentConfig.OpenMenuTitle;
            showFormTool.Click += new EventHandler(MyShowForm_Click);

            return showFormTool;
        }

        void MyShowForm_Click(object sender, EventArgs e)
        {
            try
            {
                ShowFormToFront();
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 把窗体放到合适的位置，显示到前台。
        /// </summary>
        private void ShowFormToFront()
        {
            // A minimized form stays minimized after Show, so it is restored first.
            if (m_Owner.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                m_Owner.WindowState = System.Windows.Forms.FormWindowState.Normal;

            // Taskbar presence and full opacity are set regardless of their earlier values.
            m_Owner.ShowInTaskbar = true;
            m_Owner.Opacity = 1;
            m_Owner.Show();

            BRIRITOR.UStyle.Common.WindowsAPI.SendFormToFront(m_Owner);
        }

        #endregion

        /// <summary>
        /// 创建托盘图标。
        /// </summary>
        /// <param name="myConfig">托盘配置信息。</param>
        public void CreateTrayNotify(MTrayConfig myConfig)
        {
            // Must be stored before CreateNotifyIcon, which reads it.
            m_CurrentConfig = myConfig;

            //创建托盘图标。
            m_Currentnotify = CreateNotifyIcon();

        }

        /// <summary>
        /// 判断是否确认退出，并关闭相关窗体信息。
        /// </summary>
        public bool JudgeAndCloseForm()
        {
            // None means no exit was requested, so the close hides the form to the tray.
            if (m_Owner.ExitType == ExitTypes.None)
            {
                //如果要隐藏窗体，先检查是否显示托盘消息。
                if (m_CurrentConfig.IsShowHideHint)
                {
                    ShowTrayHint(Resources.H_215);
                    // Clearing the flag limits the hint to once per config instance.
                    m_CurrentConfig.IsShowHideHint = false;
                }

                HideForm();

                // Returning false tells the caller to keep the form open.
                return false;//窗体不能退出。
            }
            else
            {
                //询问用户是否退出应用程序
                string msg = string.Format(Resources.H_216, FrameRunConfig.SoftwareDefine != null ? FrameRunConfig.SoftwareDefine.AppTitle : string.Empty);
                DialogResult ret = UMessageBox.Ask(msg, BRIRITOR.UStyle.Model.DialogSizes.Standard);

                if (ret == System.Windows.Forms.DialogResult.Yes)
                    return true;//窗体可以退出。
                else
                {
                    // On any answer other than Yes, ExitType is reset so the next close hides the
                    // form instead of asking again.
                    m_Owner.ExitType = ExitTypes.None;
                    return false;//窗体不能退出。
                }
            }
            
        }

        /// <summary>
        /// 显示托盘消息。
        /// </summary>
        /// <param name="msg">消息内容。</param>
        public void ShowTrayHint(string msg)
        {
            // Shows the balloon with a 3000 ms timeout, the config's title and the info icon.
            m_Currentnotify.ShowBalloonTip(3000, m_CurrentConfig.TrayHintTitle, msg, ToolTipIcon.Info);
        }

        /// <summary>
        /// 隐藏主窗体。
        /// </summary>
        public void HideForm()
        {
            // The icon is forced visible before hiding, so the hidden form can still be reached
            // from the tray.
            m_Currentnotify.Visible = true;
            m_Owner.Hide();
        }
    }
}
