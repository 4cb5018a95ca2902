/*
 * An exception for security-related data errors that writes itself to the log while it is being
 * constructed. Both constructors hand the new instance to LoggingFactory.
 */
namespace BRIRITOR.Common.Security
{
    using System;
    using BRIRITOR.Common.Logging;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 与安全质量相关的异常。采用了<see cref="ExceptionAbstrac"/>设计规范
    /// </summary>
    public class DataSecurityException : ExceptionAbstrac
    {
        /// <summary>
        /// 构造方法，一般用于业务输入不符合规范而抛出
        /// </summary>
        /// <param name="message">要写入日志的信息（基于文本）</param>
        /// <param name="type">异常类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSecurityException(string message, ExceptionType type = ExceptionType.None) : base(message, type)
        {
            // This runs after the base constructor, so the message and type are already set.
            // Merely creating the exception logs it, whether or not it is thrown.
            new LoggingFactory(this).WriteToLog();
        }

        /// <summary>
        /// 构造方法，一般用于捕获更深层次的异常
        /// </summary>
        /// <param name="type">异常类型</param>
        /// <param name="ex">获得的异常</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSecurityException(ExceptionType type, Exception ex)
            : base(type, ex, "")
        {
            new LoggingFactory(this).WriteToLog();
        }
    }


}
