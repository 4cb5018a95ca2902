namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 字段映射信息。
    /// </summary>
    public class MFieldInfo
    {
        public MFieldInfo()
        {
            Length = -1;
        }
        /// <summary>
        /// 数据库字段名。
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// 模型属性名。
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 属性数据类型。
        /// </summary>
        public AttributeTypes AttributeTypeName { get; set; }
        /// <summary>
        /// 字段来源（为空时属于本表）。
        /// </summary>
        public MFieldSourceInfo SourceInfo { get; set; }
        /// <summary>
        /// 排序方式。
        /// </summary>
        public SortedTypes SortedType { get; set; }
        /// <summary>
        /// 长度，-1为不指定。
        /// </summary>
        public int Length { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsEnum { get; set; }
        public bool IsForeignKey { get; set; }
        public string DefaultValue { get; set; }
    }
}
