using System;
using System.Collections.Generic;

namespace BRIRITOR.NetLibrary.Center2.Model.Storage {
    /// <summary>
    /// 业务成员集合
    /// </summary>
    public class MStorageCollection {

        /// <summary>
        /// 构造
        /// </summary>
        public MStorageCollection() { }

        #region 属性成员

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess {
            get {
                // Only the exact, case-sensitive code "0000" counts as success. An unset (null)
                // ResultCode reads as failure.
                if (ResultCode == "0000") return true;
                else return false;
            }
        }

        /// <summary>
        /// 业务结果代码
        /// </summary>
        public string ResultCode { get; internal set; }

        /// <summary>
        /// 业务结果描述
        /// </summary>
        public string ResultDesc { get; internal set; }

        /// <summary>
        /// 中心返回时间
        /// </summary>
        public DateTime ResponseDate { get; internal set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int PageNo { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// 业务项目列表
        /// </summary>
        public List<MStorageInfo> Items { get; set; }


        #endregion

    }
}
