/*
 * Creates database access objects from a database type and a connection string. GetDataHelper
 * picks the script-based helper for the type, and GetEntityExecute wraps that helper in an
 * EntityExecute. The class also holds process-wide static settings for finding model mappings,
 * which affect every caller once set. It also builds where clauses from condition fragments.
 */
using System.IO;
using System.Reflection;
using System.Text;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.Script;

namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 读取模型映射数据的委托。
    /// </summary>
    /// <param name="assemblyName">模型所在模块名称。</param>
    /// <param name="objName">模型类型名称。</param>
    public delegate Stream ReadMappingEventHandle(string assemblyName, string objName);

    /// <summary>
    /// 数据库访问助手工厂。
    /// </summary>
    public static class DataHelperFactory
    {
        /// <summary>
        /// 读取模型属性时使用的绑定方式。
        /// </summary>
        public const BindingFlags ATTRIBUTE_BINDING_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// XML映射文件所在的目录。
        /// </summary>
        public static string MappingFilePath { get; set; }

        /// <summary>
        /// 读取模型映射数据的方法，设置后优先于映射文件目录。
        /// </summary>
        public static ReadMappingEventHandle ReadMappingData { get; set; }

        /// <summary>
        /// 获取指定数据库的访问助手。
        /// </summary>
        public static IDataHelper GetDataHelper(DatabaseTypes dbType, string connectString)
        {
            // Access and OleDb share the OleDb helper. Oracle and Json reach the default branch
            // and throw DbHelperException NotSupported, with the type name as the message.
            switch (dbType)
            {
                case DatabaseTypes.SqlServer:
                    return new ScriptDataHelperOfSql(connectString);
                case DatabaseTypes.Access:
                case DatabaseTypes.OleDb:
                    return new ScriptDataHelperOfOledb(connectString);
                case DatabaseTypes.SQLite:
                    return new ScriptDataHelperOfSqlite(connectString);
                case DatabaseTypes.MySQL:
                    return new ScriptDataHelperOfMySql(connectString);
                default:
                    throw new DbHelperException(ExceptionType.NotSupported, dbType.ToString());
            }
        }

        /// <summary>
        /// 获取指定数据库的实体访问器。
        /// </summary>
        public static EntityExecute GetEntityExecute(DatabaseTypes dbType, string connectString)
        {
            // Each call builds a fresh helper, so two executors never share a helper instance.
            return new EntityExecute(GetDataHelper(dbType, connectString));
        }

        /// <summary>
        /// 以 and 连接各条件，忽略空条件；有条件时返回 " where ..."，否则返回空串。
        /// </summary>
        public static string JoinWhereString(string[] conditions)
        {
            StringBuilder result = new StringBuilder();
            foreach (string item in conditions)
            {
                // Null, empty and whitespace-only items are skipped, so they never produce an
                // empty "and".
                if (string.IsNullOrEmpty(item) || item.Trim().Length == 0) continue;
                // For example, {"a=1", "", " ", "b=2"} gives " where a=1 and b=2", while all-empty
                // input gives an empty string; the leading space lets the result follow a table
                // name directly.
                result.Append(result.Length == 0 ? " where " : " and ");
                result.Append(item);
            }
            return result.ToString();
        }
    }
}
