/*
 * Holds static settings shared by the library: the temporary folder, the message title and the
 * exception-form callback. It also holds a form-state handler that InitControl installs. When the
 * handler sees a minimized form, it minimizes that form's owners (in the modal case) or every
 * other titled open form, and records their earlier states. For any other state it restores every
 * other titled form to its recorded state, or to Normal. m_CurrentForm is set for the duration of
 * a call so that nested calls return immediately.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 该静态类定义了共享的内容
    /// </summary>
    public static class UStyleConfig
    {
        #region 变量

        /// <summary>
        /// 打开异常处理窗体后触发
        /// </summary>
        public static ExceptionEventHandle AfterOpenExceptionForm { get; set; }

        /// <summary>
        /// 临时文件夹                                             
        /// </summary>
        public static String TempDirectory { get; set; }

        /// <summary>
        /// 统一的消息弹出框标题
        /// </summary>
        public static String UnifiedMessageTitle { get; set; }

        /// <summary>
        /// 窗体状态改变时的处理
        /// </summary>
        internal static Action<Form> FormStateChanged { get; set; }

        /// <summary>
        /// 最小化前各窗体的状态
        /// </summary>
        private static Dictionary<Form, FormWindowState> m_FormStates;

        /// <summary>
        /// 当前正在处理的窗体
        /// </summary>
        private static Form m_CurrentForm;

        /// <summary>
        /// Sets a default of a temp folder under the application's startup path. It can be replaced
        /// through the setter before InitControl deletes it.
        /// </summary>
        static UStyleConfig()
        {
            // 初始化临时文件夹路径
            TempDirectory = Application.StartupPath + @"\temp";
        }
        #endregion

        #region 外部方法
        /// <summary>
        /// 最小化当前弹窗的父窗体以及窗口
        /// </summary>
        private static void SetFormMinimized(Form myFrm)
        {
            // Modal mode applies when the form itself is shown modally with an owner. Otherwise every other titled
            // open form is minimized.
            bool isModal = myFrm.Owner != null && myFrm.Modal;
            // The modal path does not touch m_FormStates, so a later restore uses the states
            // recorded by an earlier non-modal minimize, or Normal.
            if (isModal)
            {
                // 若模态窗口，则设置当前模态窗口为普通，则首窗体为最小化，设置模态窗口的父窗口为最小化
                myFrm.WindowState = FormWindowState.Normal;

                // 若窗口的Owner的Owner不为空，则将父窗体的 Owner 设置为最小化状态
                if (myFrm.Owner.Owner != null)
                    myFrm.Owner.Owner.WindowState = FormWindowState.Minimized;

                // 设置模态窗口的父窗口为可视化，因父窗口若是最小化状态，模态窗口不会显示
                myFrm.Owner.Visible = true;
                // 设置模态窗口的父窗口为最小化状态
                myFrm.Owner.WindowState = FormWindowState.Minimized;
            }
            else
            {
                // Starts a new dictionary on each non-modal minimize, which drops any states
                // recorded before.
                m_FormStates = new Dictionary<Form, FormWindowState>();
                foreach (Form frm in Application.OpenForms)
                {
                    // Skips the form being handled and any form with an empty title.
                    if (frm == myFrm || string.IsNullOrEmpty(frm.Text)) continue;
                    m_FormStates.Add(frm, frm.WindowState);
                    frm.WindowState = FormWindowState.Minimized;
                }

                /// 以防意外性窗体内容未启用，导致最小化无效果
                if (!myFrm.Visible)
                    myFrm.Visible = true;
            }
        }

        /// <summary>
        /// 还原当前弹窗的父窗体以及窗口
        /// </summary>
        private static void SetFormNormal(Form myFrm)
        {
            foreach (Form frm in Application.OpenForms)
            {
                if (frm == myFrm || string.IsNullOrEmpty(frm.Text))
                    continue;

                // Falls back to Normal for forms with no recorded state. For example, a form
                // recorded as Maximized before minimizing is set back to Maximized.
                FormWindowState ws = FormWindowState.Normal;
                if (m_FormStates != null
                    && m_FormStates.ContainsKey(frm))
                {
                    ws = m_FormStates[frm];
                }
                // 如果窗体为最大化，则不再改变其状态；一般为特殊情况。
                if (frm.WindowState != FormWindowState.Maximized)
                {
                    frm.WindowState = ws;
                    if (!frm.Visible)
                        frm.Visible = true;
                }
            }
        }

        /// <summary>
        /// 初始化控件：清理临时文件夹，并注册窗体状态改变的处理
        /// </summary>
        public static void InitControl()
        {
            // Deletes the folder recursively. Exceptions from the delete are not caught here and
            // reach the caller.
            if (Directory.Exists(TempDirectory))
                Directory.Delete(TempDirectory, true);

            // Replaces any earlier handler on each call.
            FormStateChanged = (myFrm) =>
            {
                // 防止处理过程中再次触发
                if (m_CurrentForm != null)
                    return;

                m_CurrentForm = myFrm;
                try
                {
                    if (myFrm.WindowState == FormWindowState.Minimized)
                        SetFormMinimized(myFrm);
                    else
                        SetFormNormal(myFrm);
                }
                catch { }
                finally
                {
                    // Clearing the guard in finally lets later calls run even after an exception
                    // that was swallowed.
                    m_CurrentForm = null;
                }
            };
        }
        #endregion
    }
}
