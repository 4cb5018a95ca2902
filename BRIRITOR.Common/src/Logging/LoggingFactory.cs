/*
 * Writes one exception through Trace.TraceError, so it reaches the configured trace listeners.
 * Only the exception's full type name and message are written, not the stack trace.
 */
using System;
using System.Diagnostics;

namespace BRIRITOR.Common.Logging
{
    /// <summary>
    /// 将异常写入日志（框架的跟踪侦听器）。
    /// </summary>
    internal class LoggingFactory
    {
        private readonly Exception m_Exception;

        public LoggingFactory(Exception ex)
        {
            m_Exception = ex;
        }

        public void WriteToLog()
        {
            Trace.TraceError("{0}: {1}", m_Exception.GetType().FullName, m_Exception.Message);
        }
    }
}
