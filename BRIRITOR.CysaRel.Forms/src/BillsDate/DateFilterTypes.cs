namespace BRIRITOR.CysaRel.Forms.BillsDate
{
    /// <summary>
    /// 指定特定的业务日期过滤类型
    /// </summary>
    public enum DateFilterTypes
    {
        /// <summary>
        /// 当天
        /// </summary>
        Today,
        /// <summary>
        /// 本周
        /// </summary>
        Week,
        /// <summary>
        /// 本月
        /// </summary>
        Month,
        /// <summary>
        /// 全部
        /// </summary>
        All,
        /// <summary>
        /// 自定义
        /// </summary>
        Custom,
        /// <summary>
        /// 本年
        /// </summary>
        Year,
        /// <summary>
        /// 近一年（按月）
        /// </summary>
        YearMonth
    }
}
