/*
 * Saves one user's date-filter choice for a module as a row of Sys_L_Date_Filter, mapped through
 * DBTable and DBField attributes. It also turns the chosen filter type into an SQL condition on a
 * given date column. GetFilterSql reads the database type from
 * DataAccess.BizEntityHelper.DbHelper, which must be ready first, and passes the SQL building to
 * DateTimeScript for each type. StartDate and EndDate are used only by Custom.
 */
using System;
using BRIRITOR.Common.DBUtility;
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
            DatabaseTypes dbType = DataAccess.BizEntityHelper.DbHelper.DatabaseType;
            // Read once, so each case uses one date even if the call crosses midnight.
            DateTime today = DateTime.Today;
            switch (DateFilterType)
            {
                case DateFilterTypes.Today:
                    return DateTimeScript.Instance.GetFilterSqlByDay(dbType, dateFieldName);
                case DateFilterTypes.Week:
                    return DateTimeScript.Instance.GetFilterSqlByWeek(dbType, dateFieldName);
                case DateFilterTypes.Month:
                    return DateTimeScript.Instance.GetFilterSqlByMonth(dbType, dateFieldName);
                case DateFilterTypes.Year:
                    // Passes the current calendar year as a fixed year, not a rolling twelve
                    // months.
                    return DateTimeScript.Instance.GetFilterSqlByFixedYear(dbType, dateFieldName, today.Year);
                case DateFilterTypes.YearMonth:
                    // Starts at the 1st of the current month one year back and ends today. For
                    // example, on the 15th of month M in year Y, the range runs from the 1st of M
                    // in Y-1 to the 15th of M in Y.
                    return DateTimeScript.Instance.GetFilterSqlByCustom(dbType, dateFieldName, new DateTime(today.Year, today.Month, 1).AddYears(-1), today);
                case DateFilterTypes.Custom:
                    return DateTimeScript.Instance.GetFilterSqlByCustom(dbType, dateFieldName, StartDate, EndDate);
                default:
                    // Any type not listed above adds no condition.
                    return string.Empty;
            }
        }
    }
}
