/*
 * Library exception whose two constructors take the message and the type in either order. The
 * given type replaces the FunctionData passed to the base.
 */
using BRIRITOR.Common;

namespace BRIRITOR.UStyle
{
    public class UStyleException : ExceptionAbstrac
    {
        public UStyleException(string message, ExceptionType myType)
            : base(message, ExceptionType.FunctionData)
        {
            base.ExceptionType = myType;
        }

        public UStyleException(ExceptionType myType, string message)
            : this(message, myType)
        {
        }
    }

}
