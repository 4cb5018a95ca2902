/*
 * Turns strings into enum values with Enum.Parse, differing only in how failure is handled. The
 * drive-type parse and the defaulting generic overload swallow any error and return a fallback.
 * The database-type parse and the single-argument generic throw a FormatException formatted from a
 * resource string. ReadAttributeTypeName builds on the defaulting overload.
 */
namespace BRIRITOR.Common
{
    using System;
    using System.Runtime.CompilerServices;
    using BRIRITOR.Common.Properties;
    using BRIRITOR.Common.DBUtility;
    using BRIRITOR.Common.Device;
    using BRIRITOR.Common.DBUtility.RJEntity.Model;

    /// <summary>
    /// 扩展公共的转换方法，提供自动类型转换
    /// </summary>
    /// <version>3.3</version>
    public static class SwitchObject
    {
        /// <summary>
        /// 字符串转换为驱动器类型
        /// </summary>
        /// <param name="message">接受要转换的字符串</param>
        /// <returns>返回一个驱动器类型</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DriveTypes SwitchToDriveType(string message)
        {
            try {
                // Enum.Parse matches names case-sensitively and also accepts numeric strings, even
                // ones that match no member. For example, "99" yields (DriveTypes)99 rather than
                // Error.
                DriveTypes driveType = (DriveTypes)Enum.Parse(typeof(DriveTypes), message);
                return driveType;
            } catch {
                // Null, empty and unknown names all end up here, because the catch takes every
                // exception.
                return DriveTypes.Error;
            }
        }

        /// <summary>
        /// 字符串转换为数据存储类型
        /// </summary>
        /// <param name="message">接受要转换的字符串</param>
        /// <returns>返回一个数据存储类型</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DatabaseTypes SwitchToDataStorage(string message)
        {
            try {
                DatabaseTypes db = (DatabaseTypes)Enum.Parse(typeof(DatabaseTypes), message);
                return db;
            } catch {
                // Any parse failure is rethrown as a FormatException whose text is built from the
                // input string and the enum type.
                throw new FormatException(string.Format(Resources.E_002, message, typeof(DatabaseTypes)));
            }
        }


        /// <summary>
        /// 把字符串转换为枚举类型
        /// </summary>
        /// <typeparam name="T">限定为Enum类型</typeparam>
        /// <param name="msg">需要转换的枚举字串</param>
        /// <returns>返回目标类型</returns>
        /// <creative date="2012-12-15" version="2.14"></creative>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SwitchToEnumValue<T>(string msg)
        {
            try {
                // T is unconstrained, so a non-enum T makes Enum.Parse throw, and that failure is
                // reported through the same FormatException.
                T output = (T)Enum.Parse(typeof(T), msg);
                return output;
            } catch {
                throw new FormatException(string.Format(Resources.E_002, msg, typeof(T).Name));
            }
        }

        /// <summary>
        /// 把字符串转换为枚举类型
        /// </summary>
        /// <typeparam name="T">限定为Enum类型</typeparam>
        /// <param name="msg">需要转换的枚举字串</param>
        /// <param name="myDefault">转换失败时的默认返回值</param>
        /// <returns>返回目标类型</returns>
        /// <creative date="2012-12-15" version="2.14"></creative>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SwitchToEnumValue<T>(string msg, T myDefault)
        {
            try {
                T output = (T)Enum.Parse(typeof(T), msg);
                return output;
            } catch {
                return myDefault;
            }
        }

        /// <summary>
        /// 类型名称转换为属性数据类型，不认识的类型按字符串处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AttributeTypes ReadAttributeTypeName(string typeName)
        {
            // Unknown or null names yield AttributeTypes.String, so "Foo" gives String, while a
            // name spelled exactly like a member returns that member.
            return SwitchToEnumValue(typeName, AttributeTypes.String);
        }
    }
}
