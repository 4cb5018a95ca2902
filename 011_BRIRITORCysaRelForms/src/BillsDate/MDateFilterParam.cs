using System;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.BillsDate
{
    /// <summary>
    /// 单据日期过滤参数（按模块、按用户保存）。
    /// </summary>
    [DBTable("Sys_L_Date_Filter")]
    public class MDateFilterParam : MObjectAbstract
    {
        public MDateFilterParam()
            : base()
        {
        }

        public MDateFilterParam(bool isSetAdd)
            : base(isSetAdd)
        {
        }

        [DBField("UUID", DBFieldUsages.PrimaryKey)]
        public string UUID { get; set; }

        [DBField("ModuleId")]
        public string ModuleId { get; set; }

        [DBField("UserSign")]
        public string UserSign { get; set; }

        [DBField("IsRemember")]
        public bool IsRemember { get; set; }

        [DBField("DateFilterType", IsEnum = true)]
        public DateFilterTypes DateFilterType { get; set; }

        [DBField("StartDate")]
        public DateTime StartDate { get; set; }

        [DBField("EndDate")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 获取日期过滤的sql语句（全部时为空）。
        /// </summary>
        public string GetFilterSql(string dateFieldName)
        {
            DateTime today = DateTime.Today;
            DateTime start, end;
            switch (DateFilterType)
            {
                case DateFilterTypes.Today:
                    start = today; end = today;
                    break;
                case DateFilterTypes.Week:
                    start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)); end = start.AddDays(6);
                    break;
                case DateFilterTypes.Month:
                    start = new DateTime(today.Year, today.Month, 1); end = start.AddMonths(1).AddDays(-1);
                    break;
                case DateFilterTypes.Year:
                    start = new DateTime(today.Year, 1, 1); end = new DateTime(today.Year, 12, 31);
                    break;
                case DateFilterTypes.YearMonth:
                    start = new DateTime(today.Year, today.Month, 1).AddYears(-1); end = today;
                    break;
                case DateFilterTypes.Custom:
                    start = StartDate.Date; end = EndDate.Date;
                    break;
                default:
                    return string.Empty;
            }
            return string.Format("{0} >= '{1:yyyy-MM-dd} 00:00:00' and {0} <= '{2:yyyy-MM-dd} 23:59:59'", dateFieldName, start, end);
        }
    }
}
