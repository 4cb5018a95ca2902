/*
 * Exception for database helper errors; both constructors take message and type in either order,
 * forwarding them alike.
 */
namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 数据库访问助手的异常。
    /// </summary>
    public class DbHelperException : ExceptionAbstrac
    {
        public DbHelperException(string message, ExceptionType type)
            : base(message, type)
        {
        }

        public DbHelperException(ExceptionType type, string message)
            : base(message, type)
        {
        }
    }
}
