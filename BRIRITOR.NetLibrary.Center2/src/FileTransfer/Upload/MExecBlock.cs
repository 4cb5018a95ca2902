/*
 * Holds the state of one upload package: its owning block, its batch, the proxy and URL used to
 * send it, and whether sending failed and with what message.
 */
using BRIRITOR.NetLibrary.Center2.Model.File;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer.Upload
{
    /// <summary>
    /// Cheetah包对象
    /// </summary>
    internal class MExecBlock
    {
        public MExecBlock()
        {
            IsException = false;
        }
        #region 字段声明

        MBlockInfo m_Owner;
        #endregion

        #region 属性声明


        /// <summary>
        /// 获取或设置包所属块
        /// </summary>
        public MBlockInfo Owner
        {
            // Reading Owner before it has been assigned throws a CenterException of type BizDeal,
            // so the owning block must be set before any code reads it.
            get
            {
                if (m_Owner == null)
                    throw new CenterException("框架逻辑代码错误，块的Owner属性不能为null", ExceptionTypes.BizDeal);
                return m_Owner;
            }
            set
            {
                m_Owner = value;
            }
        }

        /// <summary>
        /// 获取或设置执行过程中是否发生异常
        /// </summary>
        public bool IsException { get; set; }

        /// <summary>
        /// 获取或设置异常信息
        /// </summary>
        public string ExcetpionInfo { get; set; }

        /// <summary>
        /// 获取或设置发送包的代理
        /// </summary>
        public MNetProxy Proxy { get; set; }

        /// <summary>
        /// 获取或设置上传的地址
        /// </summary>
        public string UploadUrl { get; set; }

        /// <summary>
        /// 获取或设置包所属批次
        /// </summary>
        public MExecBatch ExecBatch { get; set; }
        #endregion
    }
}
