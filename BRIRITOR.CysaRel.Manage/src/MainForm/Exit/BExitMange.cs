/*
 * Reads and saves the setting that decides whether the floating exit icon at the top right of the
 * main window is shown, through a BRunConfigManage created with the object.
 */
using BRIRITOR.CysaRel.LocalConfig;

namespace BRIRITOR.CysaRel.Manage.MainForm.Exit
{
    /// <summary>
    /// 退出程序的业务逻辑处理类
    /// </summary>
    class BExitMange
    {
        #region 变量声明

        private BRunConfigManage m_ConfigManager;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public BExitMange()
        {
            m_ConfigManager = new BRunConfigManage();
        }

        #endregion

        #region 方法
        /// <summary>
        /// 从配置表中读取值，确定是否显示悬浮于主窗口右上角的退出图标
        /// 默认为显示
        /// </summary>
        /// <returns></returns>
        public bool IsShowExit()
        {
            // The second argument, CONFIG_YES, is passed with the CONFIG_SHOW_EXIT key, in line
            // with the summary's rule that the icon shows by default.
            string myResult = m_ConfigManager.ReadSystemConfig(CysaRelStaticField.CONFIG_SHOW_EXIT, CysaRelStaticField.CONFIG_YES);
            // Only an exact match with CONFIG_YES gives true; CONFIG_NO or any other value gives
            // false.
            if (myResult == CysaRelStaticField.CONFIG_YES) return true;
            return false;
        }

        /// <summary>
        /// 将是否显示悬浮于主窗口右上角的退出图标的状态保存
        /// </summary>
        /// <param name="isShow">是否显示</param>
        public void UpdateExitSign(bool isShow)
        {
            // The flag is stored as the same yes or no strings that IsShowExit compares against.
            string myResult = isShow ? CysaRelStaticField.CONFIG_YES : CysaRelStaticField.CONFIG_NO;
            m_ConfigManager.UpdateSystemConfig(CysaRelStaticField.CONFIG_SHOW_EXIT, myResult);
        }
        #endregion
    }
}
