/*
 * Runs a caller-supplied load delegate on a background thread and returns its completion callback
 * and any error dialog to the UI thread of the bound control through Control.Invoke. BeginLoadData
 * cancels any load still running and then starts a new thread, passing it the cache.
 * ExecuteMethodInThread wraps a load delegate so that the end delegate runs afterwards unless the
 * thread was aborted. A running flag shared by these methods tells CancelDataLoad whether there is
 * a thread to abort.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 从数据源中读取数据,木偶线程类
    /// </summary>
    internal class DataLoadThread
    {
        /// <summary>
        /// Control whose thread runs the end callback and the error dialog; both are skipped while
        /// its handle is not created.
        /// </summary>
        Control m_BindControl;
        Thread m_ExecuteThread;
        /// <summary>
        /// Set just before the thread starts and cleared when the wrapped method finishes or on
        /// cancel; CancelDataLoad aborts only while this is true.
        /// </summary>
        bool m_IsThreadRunnging;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataLoadThread(Control sender)
        {
            m_BindControl = sender;
        }

        /// <summary>
        /// 锁定线程完成后执行
        /// </summary>
        private void ExecuteEndModth(ParameterizedThreadStart endloadMethod, PaginationCache myCache)
        {
            AnonymityEventHandle myEvent = delegate()
            {
                endloadMethod.Invoke(myCache);
            };
            try
            {
                // When the control is not created, the end delegate is not run at all.
                if (m_BindControl.Created)
                    m_BindControl.Invoke(myEvent);
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception ex)
            {
                // Exceptions thrown by the end delegate come back through Invoke and are shown
                // here.
                this.ShowExceptionBox(ex);
            }
        }

        /// <summary>
        /// 弹出错误信息提示框
        /// </summary>
        private void ShowExceptionBox(Exception ex)
        {
            AnonymityEventHandle myEvent = delegate()
            {
                UMessageBox.Exception(ex);
            };
            // When the control is not created, the exception is dropped without a dialog.
            if (m_BindControl.Created)
                m_BindControl.Invoke(myEvent);
        }

        /// <summary>
        /// 开始加载数据
        /// </summary>
        public void BeginLoadData(ParameterizedThreadStart loadMethod, PaginationCache myCache)
        {
            // Cancelling first keeps at most one load thread per instance.
            this.CancelDataLoad();
            m_ExecuteThread = new Thread(loadMethod);
            // Background, so the thread does not keep the process alive on exit.
            m_ExecuteThread.IsBackground = true;
            // Set before Start, so a cancel issued right afterwards still finds the thread marked
            // as running.
            m_IsThreadRunnging = true;
            m_ExecuteThread.Start(myCache);
        }

        /// <summary>
        /// 在线程任务
        /// </summary>
        public void ExecuteMethodInThread(ParameterizedThreadStart loadMethod, ParameterizedThreadStart endloadMethod, PaginationCache myCache)
        {
            bool isCancel = false;
            try
            {
                loadMethod.Invoke(myCache);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ThreadAbortException is rethrown automatically after this catch; the flag only
                // stops the end callback.
                isCancel = true;
            }
            catch (Exception ex)
            {
                // After a normal exception the finally block still runs the end delegate.
                this.ShowExceptionBox(ex);
            }
            finally
            {
                m_IsThreadRunnging = false;
                if (!isCancel)
                {
                    this.ExecuteEndModth(endloadMethod, myCache);
                }
            }
        }

        /// <summary>
        /// 撤消数据加载
        /// </summary>
        public void CancelDataLoad()
        {
            try
            {
                if (m_ExecuteThread != null && m_IsThreadRunnging)
                {
                    // Any exception raised by Abort is ignored by the empty catch below.
                    m_ExecuteThread.Abort();
                    m_IsThreadRunnging = false;
                }
            }
            catch
            { }
        }
    }
}
