using System;
using System.IO;

namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 数据块
    /// </summary>
    internal class MBlockInfo
    {
        #region 公共属性

        /// <summary>
        /// 块ID
        /// </summary>
        public string BlockId { get; set; }

        /// <summary>
        /// 领有该块的文件
        /// </summary>
        public MFileInfo Owner { get; set; }

        /// <summary>
        /// 开始点位
        /// </summary>
        public Int32 StartIndex { get; set; }

        /// <summary>
        /// 结束点位
        /// </summary>
        public Int32 EndIndex { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// 数据块
        /// </summary>
        public MBlockInfo()
        {
        }//Function MBlockInfo.

        #endregion
    }//Class MBlockInfo.
}
