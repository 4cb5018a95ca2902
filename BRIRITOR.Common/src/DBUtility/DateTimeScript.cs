/*
 * Builds where-clause text for date filters, writing each date literal in the form the target
 * database takes. Every range filter goes through GetFilterSqlByCustom, which turns whole days
 * into a half-open range. The single shared instance holds no state.
 */
using System;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 按数据库类型生成日期时间过滤条件(用于 where 子句)
    /// </summary>
    public sealed class DateTimeScript
    {
        /// <summary>
        /// Eagerly created singleton; the private constructor prevents other instances.
        /// </summary>
        private static readonly DateTimeScript s_Instance = new DateTimeScript();

        private DateTimeScript()
        {
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static DateTimeScript Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// 字段与日期时间值比较：field op 'value'
        /// </summary>
        public string GetFilterSqlCompare(DatabaseTypes dbType, string fieldName, string compareOperator, DateTime value)
        {
            // Unlike the range filters, this keeps the time part of the value.
            return string.Format("{0} {1} {2}", fieldName, compareOperator, GetDateTimeValue(dbType, value));
        }

        /// <summary>
        /// 字段在当天
        /// </summary>
        public string GetFilterSqlByDay(DatabaseTypes dbType, string fieldName)
        {
            return GetFilterSqlByCustom(dbType, fieldName, DateTime.Today, DateTime.Today);
        }

        /// <summary>
        /// 字段在本周(周一起)
        /// </summary>
        public string GetFilterSqlByWeek(DatabaseTypes dbType, string fieldName)
        {
            // Shifts DayOfWeek so Monday counts as 0: Sunday (0) steps back 6 days and Wednesday
            // (3) steps back 2. The range then ends on the following Sunday.
            DateTime start = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            return GetFilterSqlByCustom(dbType, fieldName, start, start.AddDays(6));
        }

        /// <summary>
        /// 字段在本月
        /// </summary>
        public string GetFilterSqlByMonth(DatabaseTypes dbType, string fieldName)
        {
            DateTime start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The last day of the month is the first of the next month minus one day;
            // GetFilterSqlByCustom adds that day back as the exclusive bound.
            return GetFilterSqlByCustom(dbType, fieldName, start, start.AddMonths(1).AddDays(-1));
        }

        /// <summary>
        /// 字段在指定年份
        /// </summary>
        public string GetFilterSqlByFixedYear(DatabaseTypes dbType, string fieldName, int year)
        {
            DateTime start = new DateTime(year, 1, 1);
            return GetFilterSqlByCustom(dbType, fieldName, start, start.AddYears(1).AddDays(-1));
        }

        /// <summary>
        /// 字段在起止日期之间(含两端的整天)
        /// </summary>
        public string GetFilterSqlByCustom(DatabaseTypes dbType, string fieldName, DateTime startDate, DateTime endDate)
        {
            // Times are dropped, and the upper bound is the day after endDate, exclusive, so any
            // time on endDate still matches. For example, start and end both today give field >=
            // today 00:00:00 and field < tomorrow 00:00:00.
            return string.Format("{0} >= {1} and {0} < {2}", fieldName,
                GetDateTimeValue(dbType, startDate.Date), GetDateTimeValue(dbType, endDate.Date.AddDays(1)));
        }

        private static string GetDateTimeValue(DatabaseTypes dbType, DateTime value)
        {
            switch (dbType)
            {
                // Oracle gets to_date with a matching format mask, and Access and OleDb get #
                // delimiters. Every other type, SQLite and MySQL included, gets a quoted
                // yyyy-MM-dd HH:mm:ss string.
                case DatabaseTypes.Oracle:
                    return string.Format("to_date('{0:yyyy-MM-dd HH:mm:ss}','yyyy-mm-dd hh24:mi:ss')", value);
                case DatabaseTypes.Access:
                case DatabaseTypes.OleDb:
                    return string.Format("#{0:yyyy-MM-dd HH:mm:ss}#", value);
                default:
                    return string.Format("'{0:yyyy-MM-dd HH:mm:ss}'", value);
            }
        }
    }
}
