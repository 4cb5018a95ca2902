/*
 * Base class for a unit of work run by BizQueueManage, with a small state machine that the queue
 * polls. Start sets Running and calls ExecuteMsg. If the subclass left the state at Running, Join
 * marks it complete and fires AfterComplated. A subclass can instead call WaitOne to keep the
 * queue waiting, then call Join or SetException itself later. An exception from ExecuteMsg goes
 * through SetException.
 */
using System;

namespace BRIRITOR.CysaRel.SysQueue
{
    /// <summary>
    /// 队列消息
    /// </summary>
    public abstract class QueueMsgAbstract
    {
        /// <summary>
        /// 是否完成
        /// </summary>
        internal bool IsComplated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Running and WaitOne count as not complete. The Exception state counts as
                // complete, so the queue moves on.
                if (State == QueueMsgStates.Complated || State == QueueMsgStates.Exception)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// 消息状态
        /// </summary>
        public QueueMsgStates State { get; private set; }

        /// <summary>
        /// 队列名称
        /// </summary>
        public string QueueName { get; set; }

        /// <summary>
        /// 异常信息
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// 消息执行体<para />
        /// 主要用于携带传入参数和传出的结果
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 完成后委托
        /// </summary>
        public QueueMsgEventHandler AfterComplated { get; set; }

        /// <summary>
        /// 忽略异常状态
        /// </summary>
        public bool IgnoreException { get; set; }

        /// <summary>
        /// 启动
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Start()
        {
            State = QueueMsgStates.Running;

            try
            {
                ExecuteMsg();

                // If ExecuteMsg already called Join, SetException or WaitOne, the state is no
                // longer Running and Join is skipped, so this path does not fire AfterComplated a
                // second time.
                if (State == QueueMsgStates.Running)
                {
                    Join();
                }
            }
            catch (Exception ex)
            {
                // SetException rethrows unless IgnoreException is set, and that exception then
                // leaves Start and reaches the queue's catch.
                SetException(ex);
            }
        }

        /// <summary>
        /// 执行队列总消息
        /// </summary>
        public abstract void ExecuteMsg();

        /// <summary>
        /// 数据操作后执行，一般和BizQueueManage同一个线程使用，和Join方法功能相同，只是状态表示不一样<para />
        /// 当调用Wait后，BizQueueManage线程 会停止剩下逻辑代码的执行
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WaitOne()
        {
            // Only the state changes here. No callback fires until Join or SetException is called.
            State = QueueMsgStates.WaitOne;
        }

        /// <summary>
        /// 数据操作后执行，一般和BizQueueManage同一个线程使用
        /// 当调用Join后，BizQueueManage线程会继续执行
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Join()
        {
            State = QueueMsgStates.Complated;

            // The state is set before the callback, so the handler already sees Complated.
            if (AfterComplated != null)
            {
                AfterComplated.Invoke(this);
            }
        }

        /// <summary>
        /// 设置异常信息
        /// </summary>
        /// <param name="ex"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetException(Exception ex)
        {
            // A null exception leaves the state and the callbacks untouched.
            if (ex == null)
            {
                return;
            }

            this.Exception = ex;
            State = QueueMsgStates.Exception;

            if (AfterComplated != null)
            {
                AfterComplated.Invoke(this);
            }

            // The callback runs before the rethrow, so handlers see the Exception state even when
            // the exception propagates.
            if (!this.IgnoreException)
            {
                throw ex;
            }
        }
    }
}
