/*
 * Holds tray icon settings, with defaults filled in by the constructor. The hide-hint flag is on,
 * the menu text comes from resources, and the title and icon come from
 * FrameRunConfig.SoftwareDefine when it is present. The executable's own icon is the final
 * fallback.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.CysaRel.Manage;

namespace BRIRITOR.CysaRel.Manage.MainForm.ConciseForm
{
    /// <summary>
    /// 托盘图标配置信息
    /// </summary>
    public class MTrayConfig
    {
        #region ====变量====

        private bool m_SupportHideHint = false;

        #endregion

        #region ====构造函数====

        public MTrayConfig()
        {
            // Set through the property, so IsShowHideHint also starts as true.
            this.SupportHideHint = true;
            this.OpenMenuTitle = Properties.Resources.H_367;
            if (FrameRunConfig.SoftwareDefine != null)
            {
                // When SoftwareDefine is null, TrayHintTitle stays null.
                this.TrayHintTitle = string.Format(Properties.Resources.H_214, FrameRunConfig.SoftwareDefine.AppTitle);
                this.Icon = FrameRunConfig.SoftwareDefine.TrayIcon;
            }
            // The fallback also applies when SoftwareDefine provides a null TrayIcon.
            if (this.Icon == null)
                this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        #endregion

        #region ====属性====

        /// <summary>
        /// 是否显示隐藏提示框
        /// </summary>
        internal bool IsShowHideHint { set; get; }
        /// <summary>
        /// 托盘图标 
        /// </summary>
        public Icon Icon { set; get; }
        /// <summary>
        /// 是否支持隐藏提示框
        /// </summary>
        public bool SupportHideHint
        {
            set
            {
                m_SupportHideHint = value;
                // Setting SupportHideHint overwrites IsShowHideHint, so set IsShowHideHint
                // afterwards if it needs a different value.
                this.IsShowHideHint = value;
            }
            get
            {
                return m_SupportHideHint;
            }
        }
        /// <summary>
        /// 开机启动时是否直接隐藏
        /// </summary>
        public bool StartHide { set; get; }
        /// <summary>
        /// 打开主程序的菜单文本
        /// </summary>
        public string OpenMenuTitle { set; get; }
        /// <summary>
        /// 托盘图标的说明文本
        /// </summary>
        public string TrayHintTitle { set; get; }
        /// <summary>
        /// 附加的菜单
        /// </summary>
        public List<ToolStripMenuItem> SubMenus { set; get; }
        #endregion
    }
}
