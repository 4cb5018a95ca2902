/*
 * Runs queued QueueMsgAbstract messages one at a time, in the order they were added, on a single
 * background thread. AddQueueMsg enqueues under a lock and wakes the worker. LoopExecMsg dequeues
 * each message, starts it and polls until it reports completion before taking the next. In
 * resident mode the thread starts at construction and sleeps on a ManualResetEvent while the queue
 * is empty. Otherwise there is no event, the thread ends as soon as the queue drains, and Start
 * must be called to run what has been added.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.SysQueue
{
    /// <summary>
    /// 业务处理队列
    /// </summary>
    public sealed class BizQueueManage
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BizQueueManage(bool isResident = false)
        {
            m_BizQueueCollection = new Queue<QueueMsgAbstract>();
            m_QueueThread = new Thread(LoopExecMsg);
            // A background thread does not keep the process alive, so messages still queued are
            // not run once the application exits.
            m_QueueThread.IsBackground = true;

            if (isResident)
            {
                m_ThreadReset = new ManualResetEvent(false);
                m_QueueThread.Start();
            }
        }

        /// <summary>
        /// 是否忽略异常
        /// </summary>
        public bool IgnoreException { get; set; }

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
                //如果队列为空
                if (GetQueueCount() == 0)
                {
                    //靠一个对象的阻塞，来实现不是让队列一直为空，还停顿，
                    if (m_ThreadReset == null)
                    {
                        // Without an event, which is non-resident mode, an empty queue ends the
                        // thread.
                        break;
                    }

                    // Reset comes before the second count check. If AddQueueMsg enqueues and calls
                    // Set just before Reset, the recheck sees the new item. If it enqueues after
                    // Reset, its Set releases WaitOne. Either way the worker does not sleep on a
                    // non-empty queue.
                    m_ThreadReset.Reset();
                    if (GetQueueCount() == 0)
                    {
                        m_ThreadReset.WaitOne();
                    }
                }
                else
                {
                    QueueMsgAbstract myModel = null;

                    try
                    {
                        lock (m_BizQueueCollection)
                        {
                            myModel = m_BizQueueCollection.Dequeue();
                        }
                        myModel.Start();

                        // A message that called WaitOne stays incomplete after Start returns, so
                        // the worker keeps polling once a second until Join or SetException is
                        // called on it from elsewhere.
                        while (!myModel.IsComplated)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions reach here when a message's SetException rethrows. The
                        // message's IgnoreException decides whether the exception propagates, and
                        // this manager's IgnoreException decides whether the loop goes on. When
                        // the loop stops, later messages wait for Start.
                        if (AfterQueueExcepton != null)
                        {
                            AfterQueueExcepton.Invoke(myModel, ex);
                        }

                        if (!this.IgnoreException)
                        {
                            break;
                        }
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
            // A thread that has finished cannot be started again, so a new thread replaces it
            // once a non-resident loop has ended.
            if (!m_QueueThread.IsAlive)
            {
                // A thread that was never started is not Stopped, so it is started as it is.
                if ((m_QueueThread.ThreadState & ThreadState.Stopped) != 0)
                {
                    m_QueueThread = new Thread(LoopExecMsg);
                    m_QueueThread.IsBackground = true;
                }
                m_QueueThread.Start();
            }
        }

        /// <summary>
        /// 添加操作队列的消息
        /// </summary>
        /// <param name="myModel"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddQueueMsg(QueueMsgAbstract myModel)
        {
            if (myModel == null)
            {
                throw new CysaRelException(ExceptionType.ArgumentNull, "队列消息实体为空");
            }

            // The queue is a plain Queue<T> shared with the worker thread, so access takes a lock on it.
            lock (m_BizQueueCollection)
            {
                m_BizQueueCollection.Enqueue(myModel);
            }

            // Only resident queues have an event. Non-resident ones need Start after messages are
            // added.
            if (m_ThreadReset != null)
            {
                m_ThreadReset.Set();
            }
        }

        /// <summary>
        /// 业务处理消息队列集合
        /// </summary>
        private Queue<QueueMsgAbstract> m_BizQueueCollection;

        /// <summary>
        /// 线程
        /// </summary>
        private Thread m_QueueThread;

        /// <summary>
        /// 线程控制对象
        /// </summary>
        private ManualResetEvent m_ThreadReset;

        private int GetQueueCount()
        {
            lock (m_BizQueueCollection)
            {
                return m_BizQueueCollection.Count;
            }
        }
    }
}
