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
            // The base always receives SpecialCode; this overwrites it, so ExceptionType ends up
            // as the given type.
            ExceptionType = type;
        }
    }
}
