/*
 * Per-table key lists used while backing up and recovering. Every list is created empty at
 * construction, so callers can add to it directly. Key values are kept as strings whatever the
 * column type.
 */
using System.Collections.Generic;

namespace BRIRITOR.DataManage.Model
{
    /// <summary>
    /// 备份时一张表已导出的主键值
    /// </summary>
    public class MBackupCache
    {
        public string TableName { get; set; }

        /// <summary>
        /// A List does not reject duplicates, so adding the same key twice keeps both entries.
        /// </summary>
        public List<string> PrimaryValues { get; set; } = new List<string>();
    }

    /// <summary>
    /// 恢复时一张表的主键缓存
    /// </summary>
    public class MRecoveryCache
    {
        public string TableName { get; set; }

        /// <summary>
        /// 本地在备份之后仍有的记录
        /// </summary>
        public List<string> AfterIds { get; set; } = new List<string>();

        /// <summary>
        /// 本地在备份之前已有的记录
        /// </summary>
        public List<string> BeforeIds { get; set; } = new List<string>();

        /// <summary>
        /// 被过滤（未恢复）的记录
        /// </summary>
        public List<string> FilterIds { get; set; } = new List<string>();

        /// <summary>
        /// 从备份中写入的记录
        /// </summary>
        public List<string> BackupIds { get; set; } = new List<string>();

        /// <summary>
        /// 写入前要删除的本地记录
        /// </summary>
        public List<string> DeleteIds { get; set; } = new List<string>();
    }
}
