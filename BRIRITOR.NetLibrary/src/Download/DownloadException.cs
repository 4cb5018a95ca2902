using System;
using System.Runtime.CompilerServices;

namespace BRIRITOR.NetLibrary.Download
{
    /// <summary>
    /// 下载器的异常
    /// </summary>
    public class DownloadException : CommException
    {
        /// <summary>实例化一个异常
        /// </summary>
        /// <param name="type">异常类型</param>
        /// <param name="argument">参数名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadException(ExceptionTypes type, string argument)
            : base(type, argument)
        { }
        /// <summary>实例化异常
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="type">异常类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadException(string message, ExceptionTypes type)
            : base(message, type)
        { }
        /// <summary>构造异常 
        /// </summary>
        /// <param name="ex">系统异常</param>
        /// <param name="type">异常类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadException(Exception ex, ExceptionTypes type)
            : base(ex, type)
        { }
    }
}
