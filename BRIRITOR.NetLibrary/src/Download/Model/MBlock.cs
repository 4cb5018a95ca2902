/*
 * Holds one byte range of a download with its progress, retry count and state, and forwards
 * progress and some state changes to the owning MFileInfo. Received bytes are counted locally and
 * passed to the owner in batches larger than the owner's BlockLength, so the file total grows in
 * steps rather than per read. The owner is not serialized and the constructor accepts null, so
 * Owner must be set before any method that reports to it.
 */
using System;
using System.Runtime.CompilerServices;

namespace BRIRITOR.NetLibrary.Download.Model
{
    /// <summary>文件分块信息
    /// </summary>
    [Serializable]
    internal class MBlock
    {
        /// <summary>
        /// Starts with one retry, state None and nothing accumulated; BlockManage passes null here,
        /// leaving Owner to be assigned later.
        /// </summary>
        public MBlock(MFileInfo owner)
        {
            this.Owner = owner;
            this.RetryCount = 1;
            this.State = DownloadState.None;
            m_Accumulator = 0;
        }

        #region 属性

        /// <summary>该块下标
        /// </summary>
        public int Index { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>分块缓存文件
        /// </summary>
        public string BlockTempPath { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>该块所属文件
        /// </summary>
        [NonSerialized]
        private MFileInfo m_Owner;
        /// <summary>
        /// ReSetStartPost, AddDownloadDataLength, DownloadComplete and SetBlockState may
        /// dereference this, so it must be set before they run.
        /// </summary>
        public MFileInfo Owner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Owner; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Owner = value; }
        }

        /// <summary>当前数据块开始位置
        /// </summary>
        private long m_StartIndex;
        public long StartIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_StartIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the start also moves CurrentPos to it, so StartIndex must be assigned
                // before any saved CurrentPos, or that progress is overwritten.
                this.m_StartIndex = value;
                m_CurrentPos = value;
            }
        }
        /// <summary>当前数据块结束位置
        /// </summary>
        public long EndIndex { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>当前数据接收的位置
        /// </summary>
        private long m_CurrentPos;
        public long CurrentPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentPos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_CurrentPos = value;
            }
        }
        /// <summary>分块状态
        /// </summary>
        public DownloadState State { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        /// <summary>错误信息
        /// </summary>
        public Exception BlockException { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int RetryCount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        #region 下载相关处理

        /// <summary>重置开始位置
        /// </summary>
        /// <param name="post"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReSetStartPost(int post, bool firstDownload)
        {
            // post is the count of bytes already present for this block: StartIndex 251 with post
            // 100 moves CurrentPos to 351.
            this.CurrentPos = this.StartIndex + post;
            m_Accumulator = post;
            // Only when firstDownload is true are those bytes added to the owner's total; the
            // accumulator is cleared either way, dropping any unreported bytes.
            if (firstDownload)
            {
                this.Owner.AddDownloadTotalLength(m_Accumulator);
            }
            m_Accumulator = 0;
        }
        /// <summary>累加该块总保存的文件长度
        /// </summary>
        /// <param name="myLength"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddDownloadDataLength(int myLength)
        {
            this.CurrentPos += myLength;
            m_Accumulator += myLength;
            //逐步加大文件大小，太小容易消耗性能；太大用户体验不好
            if (m_Accumulator > this.Owner.BlockLength)
            {
                this.Owner.AddDownloadTotalLength(m_Accumulator);
                m_Accumulator = 0;
            }
        }
        /// <summary>分块下载完成
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadComplete()
        {
            // A block in the Exception state does not notify the owner; a Fail state still does.
            if (this.State == DownloadState.Exception) { return; }
            //通知文档下载完成
            this.Owner.ValidateDownloadFile();
        }

        /// <summary>
        /// Bytes received but not yet added to the owner's total.
        /// </summary>
        private long m_Accumulator;
        #endregion

        #region 状态处理
        /// <summary>设置错误
        /// </summary>
        /// <param name="ex"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetException(Exception ex)
        {
            this.BlockException = ex;
            // Marking the Exception state makes DownloadComplete skip the owner notification.
            this.State = DownloadState.Exception;
        }
        /// <summary>设置下载失败
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDownloadFail()
        {
            this.State = DownloadState.Fail;
        }
        /// <summary>设置分块状态
        /// </summary>
        /// <param name="state"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBlockState(DownloadState state)
        {
            this.State = state;
            // Only the Process state is passed on to the owner; every other state changes the
            // block alone.
            switch (State)
            {
                case DownloadState.Process:
                    Owner.SetFileState(DownloadState.Process);
                    break;
            }
        }

        #endregion
    }
}
