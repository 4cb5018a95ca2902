/*
 * Plain data holders for source mapping. They describe the source tables joined into a query, the
 * link from a field to its source, and the pairs of original and new primary-key values recorded
 * while data is read.
 */
namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 来源表信息。
    /// </summary>
    public class MSourceInfo
    {
        public string SourceID { get; set; }
        public string TableName { get; set; }
        public JoinChars JoinChar { get; set; }
        public string JoinFieldName { get; set; }
        public string ParentJoinFieldName { get; set; }
        /// <summary>
        /// 来源表在查询中的别名。
        /// </summary>
        public string Aliases { get; set; }
    }

    /// <summary>
    /// 字段的来源信息。
    /// </summary>
    public class MFieldSourceInfo
    {
        /// <summary>
        /// Matches the SourceID of an MSourceInfo, which is also that source's key in
        /// MTableInfo.SourceCollection.
        /// </summary>
        public string SourceID { get; set; }
        public SourceTypes SourceType { get; set; }
    }

    /// <summary>
    /// 主键映射：读取数据集时原主键值与新主键值的对应。
    /// </summary>
    internal class MPrimaryMapped
    {
        public string PrimaryKey { get; set; }
        public string OriginalValue { get; set; }
        public string NewValue { get; set; }
    }
}
