/*
 * Three plain data holders: a table's name, alias and field map; the information for one column;
 * and an attached business's config paths. FieldMapping starts as an empty dictionary, so entries
 * can be added without a null check.
 */
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 表及字段的别名映射
    /// </summary>
    public class MAliasMapping
    {
        public string TableName { get; set; }

        public string TableAlias { get; set; }

        /// <summary>
        /// 原字段名 -> 列信息
        /// </summary>
        public Dictionary<string, MColumnInfo> FieldMapping { get; set; } = new Dictionary<string, MColumnInfo>();
    }

    /// <summary>
    /// 列信息
    /// </summary>
    public class MColumnInfo
    {
        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every instance
        /// needs all four values.
        /// </summary>
        public MColumnInfo(string columnName, string aliasName, string columnType, int length)
        {
            ColumnName = columnName;
            AliasName = aliasName;
            ColumnType = columnType;
            Length = length;
        }

        public string ColumnName { get; set; }

        public string AliasName { get; set; }

        public string ColumnType { get; set; }

        public int Length { get; set; }
    }

    /// <summary>
    /// 附属业务的配置
    /// </summary>
    public class MExtendConfig
    {
        /// <summary>
        /// 附属业务的反射配置目录
        /// </summary>
        public string BizConfigPath { get; set; }

        /// <summary>
        /// 附属业务的 BackupConfig.db 路径
        /// </summary>
        public string ConfigDbPath { get; set; }
    }
}
