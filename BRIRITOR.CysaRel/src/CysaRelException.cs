/*
 * Framework exception built on ExceptionAbstrac. The constructors differ in how the message and
 * ExceptionType reach the base: passed straight through, joined from a caption and a message with
 * "\r\n" under the default type, or wrapping an inner exception.
 */
using System;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.FlowManage;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.CysaRel.Check;
using System.ServiceProcess;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 框架异常
    /// </summary>
    public class CysaRelException : ExceptionAbstrac
    {
        /// <summary>
        /// The base receives the default ExceptionType, and the given type is assigned to the
        /// ExceptionType property in the body.
        /// </summary>
        public CysaRelException(string message, BRIRITOR.Common.ExceptionType type)
            : base(message, default(BRIRITOR.Common.ExceptionType))
        {
            // Because this assignment runs after the base constructor, anything the base does with
            // the type during construction sees the default value, not this one.
            this.ExceptionType = type;
        }

        /// <summary>
        /// 框架异常(类型在前)
        /// </summary>
        public CysaRelException(BRIRITOR.Common.ExceptionType type, string message)
            : base(message, type)
        {
        }

        /// <summary>
        /// 框架异常(标题与消息)
        /// </summary>
        public CysaRelException(string caption, string message)
            : base(caption + "\r\n" + message, default(BRIRITOR.Common.ExceptionType))
        {
        }

        /// <summary>
        /// 系统异常
        /// </summary>
        /// <param name="type">异常类型</param>
        /// <param name="msg">消息</param>
        /// <param name="ex">异常</param>
        public CysaRelException(ExceptionType type, string msg, Exception ex)
            : base(type, ex, msg)
        {

        }
    }

}
