/*
 * Attaches a login-user head-portrait area to a host control and decides whether a hit-test point
 * falls on that portrait. AddLoginUserImage must run first: it keeps the host, builds a BLoginUser
 * from the current BeforeDraw and HeadPortraitType values, and initialises it at the given
 * offsets. The remaining methods forward to that user object; ResetHeaderPost and ShowLoginForm do
 * nothing before it exists. SetLoginUserEnableClick is fed window messages and only acts on
 * WM_NCHITTEST while the portrait is not locked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.Manage.MainForm.ConciseForm;
using BRIRITOR.CysaRel.Manage.MainForm;
using BRIRITOR.UStyle;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.CysaRel.Manage.MainForm
{
    /// <summary>
    /// 界面个性化处理类
    /// </summary>
    public class BFormCustomize
    {
        #region 内部属性

        /// <summary>
        /// 重绘事件
        /// </summary>
        public StyleDrawEventHandle BeforeDraw { get; set; }

        /// <summary>
        /// 头像模式
        /// </summary>
        public HeadPortraitTypes HeadPortraitType { get; set; }

        /// <summary>
        /// 指示当前界面是否被锁定
        /// </summary>
        public bool IsLocak { get; set; }

        #endregion

        #region 内部变量

        /// <summary>
        /// 登录
        /// </summary>
        private BLoginUser m_UserManager;
        /// <summary>
        /// 锁定子面板时使用
        /// </summary>
        private UBaseForm m_CurrentForm;

        private Control m_Owner;

        #endregion

        #region 界面操作

        /// <summary>
        /// 将登录用户处理添加到界面上
        /// </summary>
        /// <param name="sender">页面挂载</param>
        /// <param name="leftPos">界面左侧偏移</param>
        /// <param name="topPos">界面头部偏移</param>
        public void AddLoginUserImage(Control sender, int leftPos = 20, int topPos = 12)
        {
            if (sender == null)
                throw new CysaRelException(ExceptionType.Logic, Manage.Properties.Resources.Tip_EmptyForm);

            m_Owner = sender;
            // Null when the host is not a UBaseForm, in which case the custom-button lock check in
            // SetLoginUserEnableClick is skipped.
            m_CurrentForm = sender as UBaseForm;
            m_UserManager = new BLoginUser();
            // BeforeDraw and HeadPortraitType are copied at this point, so assigning them after
            // AddLoginUserImage does not reach the user object.
            m_UserManager.BeforeDraw = this.BeforeDraw;
            m_UserManager.CurrentForm = sender;
            m_UserManager.HeadPortraitType = this.HeadPortraitType;
            m_UserManager.Init(leftPos, topPos);
        }

        /// <summary>
        /// 设置登录用户区的点击回调
        /// </summary>
        public void SetLoginUserEnableClick(ref Message m)
        {
            // Every other message, and any call before AddLoginUserImage, leaves the message
            // untouched.
            if (m.Msg != Win32.WM_NCHITTEST || m_UserManager == null)
                return;

            //在具有NAV_BAR样式的FORM(即spForm)里,被锁定时不允许点击头像
            if (m_CurrentForm != null && m_CurrentForm.IsLockCustomButton) return;

            //被锁定时不允许点击头像
            if (this.IsLocak) return;

            // Any failure during the hit test is swallowed, leaving m.Result as it was.
            try
            {
                //上下左右BORDER的像素点
                int pval = (int)m.LParam.ToInt64();
                // LParam packs screen coordinates as low word x and high word y; the short casts
                // keep negative positions on monitors left of or above the primary one, e.g.
                // 0x00C8FFF6 gives x = -10, y = 200.
                Point point = new Point((short)(pval & 0xFFFF), (short)((pval >> 16) & 0xffff));

                // IsClickUserHeadPortrait works in client coordinates of the host, so the screen
                // point is converted first.
                point = m_UserManager.CurrentForm.PointToClient(point);
                bool result = m_UserManager.IsClickUserHeadPortrait(point);
                // 1 is HTCLIENT, so Windows treats the portrait as client area and sends it
                // ordinary mouse messages; otherwise the result set earlier is kept.
                if (result) m.Result = new IntPtr(1);
            }
            catch { }
        }

        /// <summary>
        /// 设置界面用户信息状态
        /// </summary>
        /// <param name="isException">是否发生了异常</param>
        /// <param name="ex">异常信息</param>
        public void SetUserInfoState(bool isException, Exception ex)
        {
            m_UserManager.SetUserInfoState(isException, ex);
        }

        /// <summary>
        /// 设置用户头像位置(无头部界面使用)
        /// </summary>
        public void ResetHeaderPost(int left, int top)
        {
            if (m_UserManager == null) return;

            m_UserManager.ResetHeaderPost(left, top);
        }

        /// <summary>
        /// 重置界面用户信息
        /// </summary>
        public void ShowLoginForm()
        {
            if (m_UserManager != null)
                m_UserManager.ShowLoginForm();
        }

        #endregion
    }
}
