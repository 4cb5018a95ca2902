using System;
using System.Text;

namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    /// <summary>
    /// Inherits the download filters and adds paging and record filters. Unset dates stay
    /// DateTime.MinValue, so callers should set both ends of the range.
    /// </summary>
    public class MStorageQueryParam : MStorageDownloadParam
    {
        public MStorageQueryParam()
            : base()
        {
            // This matches the int default of 0, so PageNo starts at 0 unless a caller changes it.
            this.PageNo = 0;
        }

        public int PageNo { get; set; }

        /// <summary>
        /// 记录状态
        /// </summary>
        public RecordStates RecordState { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string ReportType { get; set; }

        /// <summary>
        /// 业务码
        /// </summary>
        public string BizCode { get; set; }

        /// <summary>
        /// 模块标识
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 扩展字段1
        /// </summary>
        public string BizField1 { get; set; }

        /// <summary>
        /// 扩展字段2
        /// </summary>
        public string BizField2 { get; set; }

        /// <summary>
        /// 扩展字段3
        /// </summary>
        public string BizField3 { get; set; }

        /// <summary>
        /// 接收时间起始时间
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 接收时间结束时间
        /// </summary>
        public DateTime EndDate { get; set; }

        public override string GetCommConfig()
        {
            StringBuilder sb = new StringBuilder();

            return sb.ToString();
        }
    }
}
