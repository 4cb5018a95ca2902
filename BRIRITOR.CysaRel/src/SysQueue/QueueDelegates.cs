using System;

namespace BRIRITOR.CysaRel.SysQueue
{
    /// <summary>
    /// 队列消息状态
    /// </summary>
    public enum QueueMsgStates
    {
        Running,
        WaitOne,
        Complated,
        Exception
    }

    /// <summary>
    /// 队列执行异常
    /// </summary>
    public delegate void QueueExceptionEventHandle(QueueMsgAbstract sender, Exception ex);

    /// <summary>
    /// 队列消息完成
    /// </summary>
    public delegate void QueueMsgEventHandler(QueueMsgAbstract sender);

    /// <summary>
    /// 队列任务完成
    /// </summary>
    public delegate void AfterTaskFinishEventHandle(QueueTaskAbstract sender);
}
