namespace BRIRITOR.Common.XmlEngine.Model
{
    /// <summary>
    /// 数据公共配置
    /// </summary>
    internal static class DataPublicConfig
    {
        /// <summary>
        /// 关联值字段：DataSet读取嵌套XML时为每层表生成的关联列（表名_Id）的后半部分
        /// </summary>
        public const string Field_RelationValue = "Id";
    }
}
