/*
 * Shows a modal wait dialog while a business delegate runs on a thread-pool thread. BeginExecute
 * stores the delegate and blocks in ShowDialog; the Load handler starts the delegate
 * asynchronously, and its completion callback records any exception and closes the form on the UI
 * thread. Once ShowDialog returns, BeginExecute rethrows that exception. LoadData can be called
 * from a worker thread to change the hint and resize the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle.BaseForm
{
    /// <summary>
    /// Form等待组件，用于在进行线程处理时，提供等待状态图示效果
    /// </summary>
    internal partial class FrmThreadWating : UBaseForm
    {
        #region 窗体构造器

        public FrmThreadWating()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Must be assigned before ShowDialog, because the Load handler that calls it runs inside
        /// ShowDialog.
        /// </summary>
        private ExecuteEventHandler m_BizMethod;
        // What the business method threw, kept by CloseCurrentForm for BeginExecute to throw.
        private Exception m_BizError;
        /// <summary>
        /// 开始执行线程
        /// </summary>
        /// <param name="myExecuteMothed">线程事件</param>
        /// <param name="myDefaultHint">待提示的消息</param>
        /// <param name="owner">容器窗体</param>
        public void BeginExecute(ExecuteEventHandler myExecuteMothed, string myDefaultHint, System.Windows.Forms.Form owner)
        {
            if (!String.IsNullOrEmpty(myDefaultHint)) this.t_lbl_Hint.Text = myDefaultHint;
            // Before the form is first shown, Created is false, so this call changes nothing then.
            this.LoadData(myDefaultHint);
            m_BizMethod = myExecuteMothed;
            // Cleared so that an error from an earlier run is not rethrown.
            m_BizError = null;
            this.ShowDialog(owner);
            // A failed operation reaches the caller here, on the caller's thread, instead of a Tag
            // that this run did not set.
            if (m_BizError != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(m_BizError).Throw();
        }
        /// <summary>
        /// 关闭本窗体
        /// </summary>
        private void CloseCurrentForm(IAsyncResult sender)
        {
            // EndInvoke ends the call and throws what the business method threw.
            try { ((AnonymityEventHandle)sender.AsyncState).EndInvoke(sender); }
            catch (System.Exception myEx) { m_BizError = myEx; }
            // The completion callback runs on a pool thread, so Close is marshalled to the UI
            // thread.
            AnonymityEventHandle myHandle = delegate()
            {
                this.Close();
            };
            if (this.Created) this.Invoke(myHandle);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        internal void LoadData(string hintMsg)
        {
            // Invoke blocks the calling thread until the label, size and z-order have been updated
            // on the UI thread.
            AnonymityEventHandle myHandle = delegate()
            {
                this.t_lbl_Hint.Text = hintMsg;
                this.ResetFormSize();
                WindowsAPI.SendFormToFront(this);
            };
            if (this.Created) this.Invoke(myHandle);
        }
        /// <summary>
        /// 调整窗体大小
        /// </summary>
        private void ResetFormSize()
        {
            // Width 172 matches the hint label in the 300-wide form. If the text is under 70 high
            // it stays 300×160; otherwise it is measured again at 272 for the 400-wide form. For
            // example, a 120-high result there gives a height of 70+120=190.
            Graphics g = this.CreateGraphics();
            SizeF sizeF = g.MeasureString(this.t_lbl_Hint.Text, this.t_lbl_Hint.Font, 172);
            if (sizeF.Height < 70)
            {
                this.Width = 300;
                this.Height = 160;
            }
            else
            {
                sizeF = g.MeasureString(this.t_lbl_Hint.Text, this.t_lbl_Hint.Font, 272);
                if (sizeF.Height < 70)
                {
                    this.Width = 400;
                    this.Height = 160;
                }
                else
                {
                    this.Width = 400;
                    if (sizeF.Height > 92) this.Height = 70 + (int)sizeF.Height;
                    else this.Height = 160;
                }
            }
        }
        /// <summary>
        /// 载入等待界面时加载图片资源
        /// </summary>
        private void UThreadWating_Load(object sender, EventArgs e)
        {
            try
            {
                this.t_lbl_Image.Image = SkinStyleManage.CurrentSkin.ReadImage(StringDecryptHelper.GetString(4508));
                AnonymityEventHandle myHandle = delegate()
                {
                    MExecuteArgs myArgs = new MExecuteArgs();
                    myArgs.Owner = this;
                    // The return value is written to Tag from the worker thread.
                    this.Tag = this.m_BizMethod(myArgs);
                };
                // Passing myHandle as the state lets CloseCurrentForm call EndInvoke on it.
                myHandle.BeginInvoke(CloseCurrentForm, myHandle);
            }
            catch (System.Exception myEx)
            {
                // This catches only errors from reading the image or starting the call; the
                // business method's own exceptions reach CloseCurrentForm.
                UMessageBox.Exception(myEx);
            }
        }
    }
}
