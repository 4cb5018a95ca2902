/*
 * Attributes that map models to the database. A class names its table and its source tables. Each
 * property names its field, with usage flags, length and an enum flag. Relation properties say
 * whether related objects are read and updated, and ItemEmptyAttribute sets how a property counts
 * when judging whether an item is empty. Each attribute may appear once per target and is
 * inherited by subclasses.
 */
using System;

namespace BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute
{
    /// <summary>
    /// 模型对应的数据库表。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class DBTableAttribute : Attribute
    {
        /// <summary>
        /// Only the table name is required; LastedModifyFieldName and IsConfigByXml stay null and
        /// false unless set as named arguments.
        /// </summary>
        public DBTableAttribute(string tableName)
        {
            TableName = tableName;
        }
        public string TableName { get; set; }
        /// <summary>
        /// 最后修改时间字段名。
        /// </summary>
        public string LastedModifyFieldName { get; set; }
        /// <summary>
        /// 是否由XML映射文件配置（否则由特性配置）。
        /// </summary>
        public bool IsConfigByXml { get; set; }
    }

    /// <summary>
    /// 属性对应的数据库字段。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class DBFieldAttribute : Attribute
    {
        /// <summary>
        /// Chains with usage None, so a field given only a name carries no key or usage flag.
        /// </summary>
        public DBFieldAttribute(string fieldName)
            : this(fieldName, DBFieldUsages.None)
        {
        }
        public DBFieldAttribute(string fieldName, DBFieldUsages usage)
        {
            FieldName = fieldName;
            Usage = usage;
            // -1 stands for no length.
            Length = -1;
        }
        public string FieldName { get; set; }
        public DBFieldUsages Usage { get; set; }
        /// <summary>
        /// 长度，-1为不指定。
        /// </summary>
        public int Length { get; set; }
        public bool IsEnum { get; set; }
        /// <summary>
        /// 来源表编号（字段来自来源表时）。
        /// </summary>
        public string SourceID { get; set; }
    }

    /// <summary>
    /// 关系属性。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class DBRelationAttribute : Attribute
    {
        /// <summary>
        /// There are no defaults; both relation flags must be given.
        /// </summary>
        public DBRelationAttribute(bool isRelationRead, bool isRelationUpdate)
        {
            IsRelationRead = isRelationRead;
            IsRelationUpdate = isRelationUpdate;
        }
        public bool IsRelationRead { get; set; }
        public bool IsRelationUpdate { get; set; }
    }

    /// <summary>
    /// 模型的来源表集合。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class DBSourceAttribute : Attribute
    {
        /// <summary>
        /// The list is created with the attribute and never replaced; attribute arguments cannot
        /// carry a list, so sources are added through the Items getter.
        /// </summary>
        private readonly System.Collections.Generic.List<Model.MSourceInfo> m_Items = new System.Collections.Generic.List<Model.MSourceInfo>();
        public System.Collections.Generic.List<Model.MSourceInfo> Items
        {
            get { return m_Items; }
        }
    }

    /// <summary>
    /// 判断集合项是否为空时该属性的空值配置。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ItemEmptyAttribute : Attribute
    {
        /// <summary>
        /// 所在的属性名。
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// 是否不参与判断。
        /// </summary>
        public bool IsIgnore { get; set; }
        /// <summary>
        /// 视为空的值。
        /// </summary>
        public object EmptyValue { get; set; }
    }
}
