/*
 * Runs one piece of work on a background thread and passes its result to a follow-up action
 * through the MainThreadMethodEventHandle given to the constructor. Start first cancels any work
 * still running by aborting its thread, then starts a new background thread. That thread runs the
 * work and routes any exception to AfterExecuteException through the same delegate. Unless it was
 * aborted, it then runs the follow-up action with the result. m_IsThreadRunnging records whether
 * the latest thread is still working, so Cancel aborts only live work.
 */
using System;
using System.Threading;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// Description:单线程调用帮助类
    /// CreateDate:2012年6月21日
    /// </summary>
    public class SingleThead
    {
        /// <summary>
        /// The most recently started thread; Cancel and the finally block in ExecuteMethodInThread
        /// compare against it.
        /// </summary>
        Thread m_ExecuteThread;
        //主线程方法
        MainThreadMethodEventHandle m_MainthreadDelegate;
        /// <summary>
        /// With a null delegate, neither the follow-up action nor the exception callback is ever
        /// run.
        /// </summary>
        public SingleThead(MainThreadMethodEventHandle myMainThreadHelper)
        {
            this.m_MainthreadDelegate = myMainThreadHelper;
        }
        //线程释放
        bool m_IsThreadRunnging = false;
        /// <summary>
        /// 后台线程终端
        /// </summary>
        public ExecptionEventHandle AfterExecuteException { get; set; }

        //实现线程
        #region 实现比较通用的线程异步处理

        /// <summary>
        /// 线程执行
        /// </summary>
        /// <param name="threadExecuteMehtod">后台线程执行代码</param>
        /// <param name="mainExectueThread">执行完后台线程后主线程要执行的代码</param>
        private void ExecuteMethodInThread(Func<object> threadExecuteMehtod, Action<object> mainExectueThread)
        {
            //是否中途线程中断执行
            bool isExcuteInterrupt = false;
            object myParams = null;
            try
            {
                // A ThreadAbortException here comes from Cancel; it sets the interrupt flag so the
                // follow-up action is skipped.
                myParams = threadExecuteMehtod();
            }
            catch (ThreadAbortException ex)
            {
                //线程中断
                isExcuteInterrupt = true;
            }
            catch (Exception ex)
            {
                ShowExceptionBox(ex);
            }
            finally
            {
                // The running flag is cleared only if this thread is still the latest one, so an
                // old thread finishing late cannot mark a newer thread as stopped.
                if (m_ExecuteThread == Thread.CurrentThread)
                {
                    m_IsThreadRunnging = false;
                }
                // After an ordinary exception the follow-up action still runs, with myParams left
                // null.
                if (!isExcuteInterrupt)
                {
                    ExecuteEndMethod(mainExectueThread, myParams);
                }
            }
        }
        /// <summary>
        /// 在主线程执行代码
        /// </summary>
        /// <param name="mainExectueThread"></param>
        private void ExecuteEndMethod(Action<object> mainExectueThread, object myParams)
        {
            if (this.m_MainthreadDelegate == null) return;
            try
            {
                // The follow-up action is wrapped in a parameterless delegate and handed over;
                // exceptions thrown back from that call go to ShowExceptionBox.
                m_MainthreadDelegate(delegate()
                {
                    mainExectueThread(myParams);
                });
            }
            catch (ThreadAbortException ex)
            {
                //线程中断
            }
            catch (Exception ex)
            {
                ShowExceptionBox(ex);
            }
        }



        /// <summary>
        /// 显示异常框
        /// </summary>
        /// <param name="ex"></param>
        private void ShowExceptionBox(Exception ex)
        {
            // The exception is dropped without notice if either the main-thread delegate or
            // AfterExecuteException is unset.
            if (this.m_MainthreadDelegate == null || AfterExecuteException == null) return;
            m_MainthreadDelegate(delegate()
            {
                this.AfterExecuteException(ex);
            });
        }


        #endregion
        /// <summary>
        /// 启动线程
        /// </summary>
        /// <param name="threadExecuteMehtod">需要线程执行的方法 必须返回一个对象 用于远程调用是的参数</param>
        /// <param name="mainExectueThread">线程执行完成后需要执行的方法 包含线程执行的返回值</param>
        public void Start(Func<object> threadExecuteMehtod, Action<object> mainExectueThread)
        {
            //中转处理函数
            this.Cancel();
            m_ExecuteThread = new Thread(delegate(object vSender)
            {
                this.ExecuteMethodInThread(threadExecuteMehtod, mainExectueThread);
            });
            // Marked as background, so this thread does not keep the process alive at exit.
            m_ExecuteThread.IsBackground = true;
            // Set before Start so that a Cancel issued right away finds the thread marked as
            // running.
            m_IsThreadRunnging = true;
            m_ExecuteThread.Start();
        }
        /// <summary>
        /// 提前中断线程
        /// </summary>
        public void Cancel()
        {
            try
            {
                // Does nothing when no thread was started or it has already finished; any
                // exception from Abort is swallowed.
                if (m_ExecuteThread != null && m_IsThreadRunnging)
                {
                    m_ExecuteThread.Abort();
                    m_IsThreadRunnging = false;
                }
            }
            catch
            {

            }

        }


    }

}
