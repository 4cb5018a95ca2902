/*
 * Text-handling exception that passes its message and ExceptionType on to ExceptionAbstrac.
 */
namespace BRIRITOR.Common.Text
{
    /// <summary>
    /// 文本处理的异常。
    /// </summary>
    public class TextException : ExceptionAbstrac
    {
        public TextException(ExceptionType type, string message)
            : base(message, type)
        {
        }
    }
}
