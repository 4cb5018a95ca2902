/*
 * Runs QueueTaskAbstract tasks one at a time on a background thread that Start launches once.
 * AddSysQueue enqueues and signals a ManualResetEvent under the queue lock. LoopExecMsg sleeps on
 * that event while the queue is empty, starts each dequeued task and polls once a second until the
 * task sets IsFinish. Any exception ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.SysQueue
{
    /// <summary>
    /// 主线程任务管理队列
    /// </summary>
    [Obsolete("请改用BizQueueManage来创建业务队列")]
    public class MainQueueManage
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainQueueManage()
        {
            m_SysStartQueue = new Queue<QueueTaskAbstract>();
            m_ThreadReset = new ManualResetEvent(false);
            m_QueueThread = new Thread(LoopExecMsg);
            m_QueueThread.IsBackground = true;
        }

        /// <summary>
        /// 队列异常后委托
        /// </summary>
        public QueueExceptionEventHandle AfterQueueExcepton { get; set; }

        /// <summary>
        /// 循环执行消息
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoopExecMsg()
        {
            while (true)
            {
                bool isEmpty;
                // The empty check and Reset share the lock that AddSysQueue holds for Enqueue and
                // Set, so a Set cannot land between them and be cleared. At worst, a Set after the
                // unlock makes WaitOne return at once and the loop checks again.
                lock (m_SysStartQueue)
                {
                    isEmpty = m_SysStartQueue.Count == 0;
                    if (isEmpty)
                    {
                        m_ThreadReset.Reset();
                    }
                }
                if (isEmpty)
                {
                    m_ThreadReset.WaitOne();
                }
                else
                {
                    QueueTaskAbstract myModel = null;

                    try
                    {
                        lock (m_SysStartQueue)
                        {
                            myModel = m_SysStartQueue.Dequeue();
                        }
                        myModel.Start();

                        // Completion depends on the task itself setting IsFinish, since nothing in
                        // this class sets it.
                        while (!myModel.IsFinish)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (AfterQueueExcepton != null)
                        {
                            // The handler receives null for the message, and the break ends the
                            // thread. Start calls Start on this same thread object, and a finished
                            // thread cannot be started again, so later tasks are not run.
                            AfterQueueExcepton.Invoke(null, ex);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 启动
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Calling this a second time throws ThreadStateException, because a thread can be
            // started only once.
            m_QueueThread.Start();
        }

        /// <summary>
        /// 添加操作队列的消息
        /// </summary>
        /// <param name="myModel"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddSysQueue(QueueTaskAbstract myModel)
        {
            if (myModel == null)
            {
                throw new CysaRelException(ExceptionType.ArgumentNull, "队列消息实体为空");
            }

            lock (m_SysStartQueue)
            {
                m_SysStartQueue.Enqueue(myModel);
                m_ThreadReset.Set();
            }
        }

        /// <summary>
        /// 主线程处理队列
        /// </summary>
        private Queue<QueueTaskAbstract> m_SysStartQueue;

        /// <summary>
        /// 线程
        /// </summary>
        private Thread m_QueueThread;

        /// <summary>
        /// 线程控制对象
        /// </summary>
        private ManualResetEvent m_ThreadReset;
    }
}
