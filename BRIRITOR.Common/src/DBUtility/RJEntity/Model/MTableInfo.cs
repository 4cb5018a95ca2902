using System;
using System.Collections.Generic;

namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 模型对应的表映射信息。
    /// </summary>
    public class MTableInfo
    {
        /// <summary>
        /// 模型类型。
        /// </summary>
        public Type ObjType { get; set; }
        /// <summary>
        /// 表名。
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 最后修改时间字段名。
        /// </summary>
        public string LastedModifyFieldName { get; set; }
        /// <summary>
        /// 字段集合（以字段名为键）。
        /// </summary>
        public FieldCollection FieldCollection { get; set; }
        /// <summary>
        /// 关系集合。
        /// </summary>
        public List<MRelationInfo> RelationCollection { get; set; }
        /// <summary>
        /// 来源表集合（以来源编号为键）。
        /// </summary>
        public Dictionary<string, MSourceInfo> SourceCollection { get; set; }
    }
}
