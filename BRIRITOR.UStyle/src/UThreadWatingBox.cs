/*
 * Runs a caller's delegate through one reusable waiting form. The constructor fixes the owner
 * form, and Start copies Title and SupportForceStop onto that form, passes it the delegate,
 * description and owner, and returns the form's Tag.
 */
using System.Windows.Forms;
using BRIRITOR.UStyle.BaseForm;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// UStyle 进度提示条类
    /// </summary>
    public class UThreadWatingBox
    {
        private FrmThreadWating m_WatingForm;
        private Form m_Owner;
        /// <summary>
        /// 创建一个进度提示条
        /// </summary>
        /// <param name="owner">进度提示条关联的窗体</param>
        public UThreadWatingBox(Form owner = null)
        {
            m_Owner = owner;
            // With no owner passed, the form active at construction time is used; Form.ActiveForm
            // is itself null when no application form is active.
            if (m_Owner == null)
                m_Owner = Form.ActiveForm;
            // One waiting form per box, reused by every Start on this instance.
            m_WatingForm = new FrmThreadWating();
        }
        /// <summary>
        /// 提示标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 默认显示的文字说明
        /// </summary>
        public string DefaultDescrible { get; set; }
        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        public bool SupportForceStop { get; set; }
        /// <summary>
        /// 启动一个进度提示条(模式提示框)
        /// </summary>
        /// <param name="myExecuteMothed">要执行的方法（将会在子线程中调用）</param>
        /// <returns>返回子线程执行myExecuteMothed委托的结果</returns>
        public object Start(ExecuteEventHandler myExecuteMothed)
        {
            if (myExecuteMothed == null)
                throw new UStyleException(ExceptionType.NullRefrence,"执行的线程方法不能为空");
            // Copied on every Start, so changes made between calls apply to the next run.
            m_WatingForm.ControlBox = this.SupportForceStop;
            m_WatingForm.Text = this.Title;
            m_WatingForm.BeginExecute(myExecuteMothed, DefaultDescrible,m_Owner);
            // The result is whatever the waiting form's Tag holds once BeginExecute returns.
            return m_WatingForm.Tag;
        }

    }
}
