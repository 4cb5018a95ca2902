using System;

namespace BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute
{
    /// <summary>
    /// 字段的用途。
    /// </summary>
    [Flags]
    public enum DBFieldUsages
    {
        /// <summary>
        /// 普通字段。
        /// </summary>
        None = 0,
        /// <summary>
        /// 主键。
        /// </summary>
        PrimaryKey = 1,
        /// <summary>
        /// 关系外键。
        /// </summary>
        RelationKey = 2,
        /// <summary>
        /// 用于查询的字段。
        /// </summary>
        SelectUsage = 4,
        /// <summary>
        /// 用于条件的字段。
        /// </summary>
        WhereUsage = 8,
        /// <summary>
        /// 用于表的字段。
        /// </summary>
        TableUsage = 16,
        /// <summary>
        /// 由调用方赋值的主键（插入时本就写入所有字段，与主键相同）。
        /// </summary>
        PrimaryKey_Assign = PrimaryKey
    }
}
