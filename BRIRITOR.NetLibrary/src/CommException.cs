using System;

namespace BRIRITOR.NetLibrary
{
    /// <summary>
    /// 通讯异常
    /// </summary>
    public class CommException : Exception
    {
        private string m_Message;

        /// <summary>
        /// 参数异常
        /// </summary>
        /// <param name="type">异常类型</param>
        /// <param name="argument">参数名或说明</param>
        public CommException(ExceptionTypes type, string argument)
            : base(argument)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// 对象的属性为空
        /// </summary>
        /// <param name="objectName">对象名</param>
        /// <param name="attributeName">属性名</param>
        public CommException(string objectName, string attributeName)
            : base(string.Format("{0}:{1}", objectName, attributeName))
        {
            this.ExceptionType = ExceptionTypes.AttributeNull;
        }

        /// <summary>
        /// 异常信息
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="type">异常类型</param>
        public CommException(string message, ExceptionTypes type)
            : base(message)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// 带内部异常的异常信息
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="ex">内部异常</param>
        /// <param name="type">异常类型</param>
        public CommException(string message, Exception ex, ExceptionTypes type)
            : base(message, ex)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// 由系统异常构造
        /// </summary>
        /// <param name="ex">系统异常</param>
        /// <param name="type">异常类型</param>
        public CommException(Exception ex, ExceptionTypes type)
            : base(ex.Message, ex)
        {
            this.ExceptionType = type;
        }

        /// <summary>
        /// 异常类型
        /// </summary>
        public ExceptionTypes ExceptionType { get; private set; }

        /// <summary>
        /// 处理建议
        /// </summary>
        public string Suggest { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public override string Message
        {
            get { return m_Message ?? base.Message; }
        }

        /// <summary>
        /// 更新错误信息
        /// </summary>
        /// <param name="message">新的错误信息</param>
        protected void UpdateMessage(string message)
        {
            m_Message = message;
        }
    }
}
