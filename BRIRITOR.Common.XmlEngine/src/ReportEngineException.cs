/*
 * Exception type for report engine errors. Each constructor ends in the first one, where the type
 * given by the caller replaces the SpecialCode value that was passed to the base.
 */
using BRIRITOR.Common.XmlEngine.Properties;

namespace BRIRITOR.Common.XmlEngine
{
    /// <summary>
    /// 报表异常类（未统一字符库）
    /// </summary>
    public class ReportEngineException : ExceptionAbstrac
    {
        /// <summary>
        /// ReportEngineException
        /// </summary>
        public ReportEngineException(string message, ExceptionType type)
            : base(message, ExceptionType.SpecialCode)
        {
            // This assignment runs after the base constructor, so ExceptionType holds the caller's
            // type and not SpecialCode.
            ExceptionType = type;
        }

        /// <summary>
        /// ReportEngineException（类型在前的调用形式）
        /// </summary>
        public ReportEngineException(ExceptionType type, string message)
            : this(message, type)
        {
        }

        /// <summary>
        /// ReportEngineException（来源和说明：回调未分配）
        /// </summary>
        public ReportEngineException(string source, string message)
            : this(message, ExceptionType.InvalidCall)
        {
            // This form always uses InvalidCall. ReportManage passes an empty source and the name
            // of the unassigned callback as the message.
            Source = source;
        }
    }
}
