using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 文件处理信息
    /// </summary>
    public class MFileInfo
    {
        #region 内部变量

        /// <summary>
        /// 文件处理块
        /// </summary>
        private List<MBlockInfo> m_Items;

        #endregion

        #region 构造函数

        /// <summary>
        /// 文件处理信息
        /// </summary>
        public MFileInfo()
        {
        }//Function MFileInfo.

        #endregion

        #region 公共属性

        /// <summary>
        /// 文件案业务编号
        /// </summary>
        public string FileBizId { get; internal set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; internal set; }

        /// <summary>
        /// 文件校验码
        /// </summary>
        public string FileMd5 { get; internal set; }

        /// <summary>
        /// 兆
        /// </summary>
        public string FileSize { get; internal set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        public FileTypes FileType { get; internal set; }

        /// <summary>
        /// 报文类型
        /// </summary>
        public string ReportType { get; internal set; }

        /// <summary>
        /// 附加属性
        /// </summary>
        public string Attributes { get; internal set; }

        /// <summary>
        /// 文件路径地址，下载时此路径有数据则存入该文件，无数据则文件内容反馈为二进制数组
        /// 上传时此路径有文件则读取此文件二进制文件，无数据则读取文件二进制数据
        /// </summary>
        public string FilePath { get; internal set; }

        #endregion

        #region 内部属性

        /// <summary>
        /// 系统中的ID
        /// </summary>
        internal string FileId { get; set; }

 
        /// <summary>
        /// 状态
        /// </summary>
        internal TransferStates State { get; set; }

        /// <summary>
        /// 文件块
        /// </summary>
        internal List<MBlockInfo> Items
        {
            // This returns the stored list itself, so blocks added to it through the getter never
            // get Owner set by the setter below.
            get { return m_Items; }
            set
            {
                // Owner is set only when a whole list is assigned. Later changes to the list leave
                // each block's Owner as it was.
                m_Items = value;
                // A null list is accepted and simply clears the blocks without touching any Owner.
                if (m_Items != null)
                {
                    // A block taken from another file's list is re-owned by this file, so sharing
                    // one block instance between two files leaves it pointing at the last
                    // assigner.
                    foreach (MBlockInfo model in m_Items)
                        model.Owner = this;
                }
            }
        }//Property Items.

        /// <summary>
        /// 要与对端进行交换的数据
        /// </summary>
        internal byte[] Body { get; set; }

        /// <summary>
        /// 是否压缩传输
        /// </summary>
        internal bool IsCompressTranfer { get; set; }

        /// <summary>
        /// 所属批次
        /// </summary>
        internal MBatchResult DownloadOwner { get; set; }

     
        #endregion

    }//Class MFileInfo.

}
