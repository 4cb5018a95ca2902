/*
 * Holds field mappings keyed by database field name. Once the fields are added, EndInit derives
 * the primary-key list and the first foreign-key field. Callers must add every field before
 * calling EndInit and read PrimaryFields or RelationField only after it; until then PrimaryFields
 * is null.
 */
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity.Model;

namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 字段集合，以数据库字段名为键，按加入的次序排列。
    /// </summary>
    public class FieldCollection : Dictionary<string, MFieldInfo>
    {
        /// <summary>
        /// 所属的表信息。
        /// </summary>
        public MTableInfo Owner { get; set; }
        /// <summary>
        /// 主键字段（EndInit后有效）。
        /// </summary>
        public List<MFieldInfo> PrimaryFields { get; private set; }
        /// <summary>
        /// 关系外键字段（EndInit后有效，没有时为空）。
        /// </summary>
        public MFieldInfo RelationField { get; private set; }

        /// <summary>
        /// 字段加入完成后，整理主键与关系字段。
        /// </summary>
        public void EndInit()
        {
            // Both results are rebuilt from scratch, so calling EndInit again after more fields
            // are added replaces them and does not add to them.
            PrimaryFields = new List<MFieldInfo>();
            RelationField = null;
            foreach (MFieldInfo item in this.Values)
            {
                if (item.IsPrimaryKey) PrimaryFields.Add(item);
                // Only the first foreign key met while enumerating Values is kept, and any later
                // ones are ignored.
                if (item.IsForeignKey && RelationField == null) RelationField = item;
            }
        }
    }
}
