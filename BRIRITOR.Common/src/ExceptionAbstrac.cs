/*
 * Abstract base for the library's exceptions, adding a settable ExceptionType to Exception. The
 * second constructor also keeps an inner exception.
 */
using System;

namespace BRIRITOR.Common
{
    /// <summary>
    /// 异常基类：各模块的异常均由此派生，并带有异常类型。
    /// </summary>
    public abstract class ExceptionAbstrac : Exception
    {
        protected ExceptionAbstrac(string message, ExceptionType type)
            : base(message)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// The argument order differs from the first constructor: type first, then inner exception,
        /// then message.
        /// </summary>
        protected ExceptionAbstrac(ExceptionType type, Exception ex, string message)
            : base(message, ex)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// 异常类型。
        /// </summary>
        public ExceptionType ExceptionType { get; set; }
    }
}
