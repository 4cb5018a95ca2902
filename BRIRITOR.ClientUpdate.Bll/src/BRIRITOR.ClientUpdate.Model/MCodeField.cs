/*
 * One code table column, with its name, alias, FieldTypes type and Length, and LocalFieldName kept
 * beside them; MCodeTable holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 代码表字段
    /// </summary>
    [Serializable]
    public class MCodeField
    {
        public string FieldName { get; set; }

        public string FieldAlias { get; set; }

        public FieldTypes FieldType { get; set; }

        public int Length { get; set; }

        public string LocalFieldName { get; set; }
    }
}
