using System.Collections.Generic;
using System.Text;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Upload
{
    /// <summary>
    /// 一个批次的传输块信息。
    /// </summary>
    internal class MExecBatch
    {
        #region 私有字段。
        private int m_BlockCount;
        /// <summary>
        /// Holds blocks in the order they finished, which need not be the order they were queued.
        /// </summary>
        private List<MExecBlock> m_Items;
        private bool m_IsComplete;
        #endregion

        #region 构造函数。

        /// <summary>
        /// Initializes a new instance of the <see cref="MExecBatch"/> class.
        /// </summary>
        /// <param name="batchId">The batch id.</param>
        /// <param name="blockCount">The block count.</param>
        public MExecBatch(string batchId, int blockCount)
        {
            BatchId = batchId;
            m_Items = new List<MExecBlock>();
            m_BlockCount = blockCount;
            m_IsComplete = false;
            IsException = false;
        }
        #endregion

        #region 公共属性。
        /// <summary>
        /// Gets or sets the batch id.
        /// </summary>
        /// <value>The batch id.</value>
        public string BatchId { get; private set; }

        /// <summary>
        /// Gets or sets the exception info.
        /// </summary>
        /// <value>The exception info.</value>
        public string ExceptionInfo { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is exception.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is exception; otherwise, <c>false</c>.
        /// </value>
        public bool IsException { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is complete.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is complete; otherwise, <c>false</c>.
        /// </value>
        public bool IsComplete
        {
            get
            {
                return m_IsComplete;
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public List<MExecBlock> Items
        {
            get
            {
                return m_Items;
            }
        }
        #endregion

        #region 私有方法。

        /// <summary>
        /// 分析所有块的上传结果。
        /// </summary>
        private void AnalyseUploadResult()
        {
            // One H107 entry is appended per failed block. With no failures, ExceptionInfo is
            // empty and IsException is false.
            IsException = false;
            var myMsg = new StringBuilder();
            foreach (var myBlock in Items)
            {
                if (myBlock.IsException)
                {
                    myMsg.AppendFormat(Resources.H107, myBlock.Owner.BlockId, myBlock.ExcetpionInfo);
                    IsException = true;
                }
            }
            ExceptionInfo = myMsg.ToString();
        }
        #endregion

        #region 公共方法。
        /// <summary>
        /// Adds the response item.
        /// </summary>
        /// <param name="model">The model.</param>
        public void AddResponseItem(MExecBlock model)
        {
            // Workers report concurrently, so the add and the completion check share one lock.
            lock (this)
            {                
                m_Items.Add(model);
                // Completion fires once, when the count equals the expected total. With 3 blocks,
                // the third report sets it and builds the result, and later reports do not trigger
                // it again.
                if (m_Items.Count == m_BlockCount) { m_IsComplete = true; AnalyseUploadResult(); }
            }
        }
        #endregion
    }
}
