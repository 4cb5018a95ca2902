using System;
using System.Reflection;

namespace BRIRITOR.Common.DBUtility.RJEntity.Model
{
    /// <summary>
    /// 关系映射信息。
    /// </summary>
    public class MRelationInfo
    {
        /// <summary>
        /// 关系属性名。
        /// </summary>
        public string AttributeName { get; set; }
        public bool IsRelationRead { get; set; }
        public bool IsRelationUpdate { get; set; }
        /// <summary>
        /// 关系属性是否为集合。
        /// </summary>
        public bool IsGenericType { get; set; }
        /// <summary>
        /// 关系属性的类型名称（如 List、BindingList）。
        /// </summary>
        public string ObjectTypeName { get; set; }
        /// <summary>
        /// 关系对象所在的程序集名称。
        /// </summary>
        public string AssemblyName { get; set; }
        /// <summary>
        /// 关系对象的类型全名。
        /// </summary>
        public string NestedTypeName { get; set; }
        /// <summary>
        /// 关系对象的类型。
        /// </summary>
        public Type NestedType { get; set; }

        /// <summary>
        /// 获取关系对象的类型：已知类型直接返回，否则由程序集与类型名加载。
        /// </summary>
        public Type GetRelationObjectType()
        {
            if (NestedType == null)
                NestedType = Assembly.Load(AssemblyName).GetType(NestedTypeName, true);
            return NestedType;
        }
    }
}
