/*
 * Turns a query's DateRange into inclusive start and end times. Day starts at today's midnight,
 * LastThree starts at midnight two days earlier (today plus the two days before), and Custom uses
 * the query's own dates. All, or any other value, spans DateTime.MinValue to MaxValue.
 */
using System;
using BRIRITOR.Log.Model;

namespace BRIRITOR.Log
{
    /// <summary>
    /// 日志查询的日期范围
    /// </summary>
    internal static class BLogQueryRange
    {
        /// <summary>
        /// 按查询条件取开始、结束时间（含两端）
        /// </summary>
        public static void GetDateRange(MLogQuery myCondition, out DateTime startDate, out DateTime endDate)
        {
            startDate = DateTime.MinValue;
            endDate = DateTime.MaxValue;
            switch (myCondition.DateRange)
            {
                case DateRanges.Day:
                    startDate = DateTime.Today;
                    break;
                case DateRanges.LastThree:
                    startDate = DateTime.Today.AddDays(-2);
                    break;
                case DateRanges.Custom:
                    startDate = myCondition.StartDate;
                    endDate = myCondition.EndDate;
                    break;
            }
        }
    }
}
