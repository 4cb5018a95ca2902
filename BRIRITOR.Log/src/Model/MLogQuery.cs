using System;

namespace BRIRITOR.Log.Model
{
    /// <summary>
    /// 日志查询条件
    /// </summary>
    public class MLogQuery
    {
        /// <summary>
        /// 日期范围，All 不按日期过滤
        /// </summary>
        public DateRanges DateRange { get; set; }

        /// <summary>
        /// 开始日期（Custom）
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束日期（Custom）
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 是否查询流程日志，否则查询普通日志
        /// </summary>
        public bool IsFlowLog { get; set; }
    }
}
