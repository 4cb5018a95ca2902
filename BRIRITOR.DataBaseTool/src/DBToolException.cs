using BRIRITOR.Common;

namespace BRIRITOR.DataBaseTool
{
    /// <summary>
    /// 翻录工具异常类
    /// </summary>
    public class DBToolException : ExceptionAbstrac
    {
        /// <summary>
        /// RJ翻录工具数据库异常类
        /// </summary>
        /// <param name="message">异常信息</param>
        /// <param name="myType">异常类型</param>
        public DBToolException(string message, ExceptionType myType) : base(message, ExceptionType.ErrFlybarDB)
        {
            // Runs after the base constructor, so the caller's myType replaces the ErrFlybarDB set
            // there.
            this.ExceptionType = myType;
        }
    }
}
