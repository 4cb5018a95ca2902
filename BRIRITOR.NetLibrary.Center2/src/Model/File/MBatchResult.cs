using System;
using System.Linq;

namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 批次处理状态（和文件的请求状态不同）
    /// </summary>
    public class MBatchResult
    {
        #region 内部变量

        /// <summary>
        /// 完成个数
        /// </summary>
        private int m_ComplateCount;

        #endregion

        #region 构造函数

        /// <summary>
        /// 批次处理状态（和文件的请求状态不同）
        /// </summary>
        public MBatchResult()
        {
            m_ComplateCount = 0;

        }//Function MBatchResult.

        #endregion

        #region 事件与属性

        /// <summary>
        /// 批次任务完成
        /// </summary>
        internal event DownloadEventHandle AfterDownloadComplete;

        /// <summary>
        /// 批次ID
        /// </summary>
        public string BatchId { get; internal set; }

        /// <summary>
        /// 是否存在错误
        /// </summary>
        public bool IsExcetion { get; private set; }

        /// <summary>
        /// 错误文件的描述人
        /// </summary>
        public string ExecptionDesc { get; private set; }

        /// <summary>
        /// 批次信息
        /// </summary>
        public MBatchInfo Detail { get; internal set; }

        /// <summary>
        /// 批次执行开始时间
        /// </summary>
        internal DateTime StartTime { get; set; }

        /// <summary>
        /// 批次执行结束时间
        /// </summary>
        internal DateTime EndTime { get; set; }

        /// <summary>
        /// 磁盘存储地址
        /// </summary>
        internal string SaveDir { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        internal TransferStates State { get; private set; }

        #endregion
        #region 方法

         
        /// <summary>
        /// 取消当前文件
        /// </summary>
        /// <param name="model"></param>
        internal void CancelFile(MFileInfo model)
        {
            lock (this)
            {
                // A cancelled file counts toward completion just like a finished one, so a batch
                // that has cancellations still completes.
                m_ComplateCount++;
                State = TransferStates.Process;
                // Detail must be set before the first call, because the completion check reads
                // Detail.Items.Count. With zero items the count is already 1 after the first call,
                // so an empty batch completes only through a direct SetBatchCompleted call.
                DealBatchState();
            }
        }

        /// <summary>
        /// 增加结果
        /// </summary>
        internal void AddResult(MFileInfo model, Exception myException = null)
        {
            lock (this)
            {
                // Each call counts one file, and calling twice for the same file counts it twice.
                // Completion is tested by exact equality, so an early duplicate can complete the
                // batch too soon, and overshooting the count means it never completes.
                m_ComplateCount++;
                State = TransferStates.Process;

                //记录错误
                if (myException != null)
                {
                    IsExcetion = true;
                    // Errors are appended rather than replaced. The first append starts from null,
                    // which concatenates as an empty string.
                    ExecptionDesc += string.Format(Properties.Resources.H110, model.FileId, myException.ToString());
                }//if

                //检查整体状态
                DealBatchState();

            }//lock out.
        }//Function AddResult.

        /// <summary>
        /// 设置批次任务已经完成
        /// </summary>
        internal void SetBatchCompleted()
        {
            //设置
            EndTime = DateTime.Now;
            // When reached through DealBatchState this runs inside the caller's lock, so
            // AfterDownloadComplete handlers execute while the lock is held.
            State = TransferStates.Complate;

            //通知批次完成
            if (AfterDownloadComplete != null)
                AfterDownloadComplete(this);

        }//Function SetBatchCompleted.

        /// <summary>
        /// 处理状态
        /// </summary>
        private void DealBatchState()
        {
            //检查总状态
            if (m_ComplateCount == Detail.Items.Count)
                SetBatchCompleted();
        }//Function DealBatchState.

        #endregion



    }//Class MBatchResult.
}
