/*
 * Exception for configuration reading and writing errors, forwarding the message and error type to
 * its base.
 */
namespace BRIRITOR.Common.Config
{
    /// <summary>
    /// 配置读写的异常。
    /// </summary>
    public class ConfigException : ExceptionAbstrac
    {
        public ConfigException(ExceptionType type, string message)
            : base(message, type)
        {
        }
    }
}
