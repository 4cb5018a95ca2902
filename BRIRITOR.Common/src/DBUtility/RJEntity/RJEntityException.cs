/*
 * Exception for the entity layer. Both constructors pass the message and type to ExceptionAbstrac
 * and differ only in argument order.
 */
namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 实体映射与访问的异常。
    /// </summary>
    public class RJEntityException : ExceptionAbstrac
    {
        public RJEntityException(string message, ExceptionType type)
            : base(message, type)
        {
        }

        public RJEntityException(ExceptionType type, string message)
            : base(message, type)
        {
        }
    }
}
