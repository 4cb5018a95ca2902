/*
 * Extension method that formats a method as its declaring type's full name, a dot, and the method
 * name.
 */
using System.Reflection;

namespace BRIRITOR.NetLibrary.Center2
{
    /// <summary>
    /// 方法所在位置
    /// </summary>
    internal static class MethodPosition
    {
        /// <summary>
        /// 取得方法的位置：类型全名.方法名
        /// </summary>
        internal static string GetMethodPosition(this MethodBase method)
        {
            return string.Format("{0}.{1}", method.DeclaringType.FullName, method.Name);
        }
    }
}
