/*
 * Named references used to bind the execute-log grid columns. Each Field stores the property name
 * that its column reads.
 */
namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 执行日志的数据字典：日志表格各列绑定的 MExecuteLog 属性
    /// </summary>
    internal static class DataDictionaryExecuteLog
    {
        internal sealed class Field
        {
            public Field(string name)
            {
                Name = name;
            }

            /// <summary>
            /// Set only by the constructor, so each instance's name never changes.
            /// </summary>
            public string Name { get; private set; }
        }

        public static readonly Field LogType = new Field("LogType");

        /// <summary>
        /// Field names differ from the names they carry: RecordDate binds CreateDate and DeviceName
        /// binds ClientId. Search by the string, not the field name.
        /// </summary>
        public static readonly Field RecordDate = new Field("CreateDate");

        public static readonly Field DeviceName = new Field("ClientId");

        public static readonly Field IsSucceed = new Field("IsSucceed");

        public static readonly Field IsAutoExecute = new Field("IsAutoExecute");

        public static readonly Field Remark = new Field("Detail");
    }
}
