using System;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 按数据库类型生成日期筛选条件（按日比较字段的日期部分）
    /// </summary>
    public class DateTimeScript
    {
        private static readonly DateTimeScript s_Instance = new DateTimeScript();

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static DateTimeScript Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// 字段日期与指定日期按运算符比较
        /// </summary>
        public string GetFilterSqlCompare(DatabaseTypes dbType, string fieldName, string operatorText, DateTime value)
        {
            return string.Format("{0} {1} {2}", DayOfField(dbType, fieldName), operatorText, DayText(value));
        }

        /// <summary>
        /// 今天
        /// </summary>
        public string GetFilterSqlByDay(DatabaseTypes dbType, string fieldName)
        {
            return GetFilterSqlCompare(dbType, fieldName, "=", DateTime.Today);
        }

        /// <summary>
        /// 最近一周（含今天共七天）
        /// </summary>
        public string GetFilterSqlByWeek(DatabaseTypes dbType, string fieldName)
        {
            return GetFilterSqlCompare(dbType, fieldName, ">=", DateTime.Today.AddDays(-6));
        }

        /// <summary>
        /// 最近一个月
        /// </summary>
        public string GetFilterSqlByMonth(DatabaseTypes dbType, string fieldName)
        {
            return GetFilterSqlCompare(dbType, fieldName, ">=", DateTime.Today.AddMonths(-1));
        }

        /// <summary>
        /// 起止日期之间（含两端）
        /// </summary>
        public string GetFilterSqlByCustom(DatabaseTypes dbType, string fieldName, DateTime startDate, DateTime endDate)
        {
            return GetFilterSqlCompare(dbType, fieldName, ">=", startDate) + " and " + GetFilterSqlCompare(dbType, fieldName, "<=", endDate);
        }

        /// <summary>
        /// 指定年份
        /// </summary>
        public string GetFilterSqlByFixedYear(DatabaseTypes dbType, string fieldName, int year)
        {
            return GetFilterSqlByCustom(dbType, fieldName, new DateTime(year, 1, 1), new DateTime(year, 12, 31));
        }

        /// <summary>
        /// 字段的日期部分，文本 yyyy-MM-dd
        /// </summary>
        private static string DayOfField(DatabaseTypes dbType, string fieldName)
        {
            switch (dbType)
            {
                case DatabaseTypes.SQLite:
                    return string.Format("date({0})", fieldName);
                case DatabaseTypes.MySQL:
                    return string.Format("date_format({0},'%Y-%m-%d')", fieldName);
                case DatabaseTypes.Oracle:
                    return string.Format("to_char({0},'yyyy-mm-dd')", fieldName);
                case DatabaseTypes.Access:
                case DatabaseTypes.OleDb:
                    return string.Format("format({0},'yyyy-mm-dd')", fieldName);
                default:
                    return string.Format("convert(varchar(10),{0},120)", fieldName);
            }
        }

        /// <summary>
        /// 日期文本 'yyyy-MM-dd'
        /// </summary>
        private static string DayText(DateTime value)
        {
            return "'" + value.ToString("yyyy-MM-dd") + "'";
        }
    }
}
