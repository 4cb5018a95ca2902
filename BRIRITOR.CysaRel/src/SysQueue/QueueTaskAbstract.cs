using System;

namespace BRIRITOR.CysaRel.SysQueue
{
    /// <summary>
    /// 系统队列
    /// </summary>
    [Obsolete("请改用QueueMsgAbstract来创建业务队列消息")]
    public abstract class QueueTaskAbstract
    {
        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// 扩展属性
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 启动
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// 任务完成后事件
        /// </summary>
        public AfterTaskFinishEventHandle AfterTaskFinish { get; set; }
    }
}
