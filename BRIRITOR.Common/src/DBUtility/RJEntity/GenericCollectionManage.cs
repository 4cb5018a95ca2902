/*
 * Builds a generic collection at run time when the element type is known only as a Type, and fills
 * it through reflection. Each constructor maps a short collection name to List<> or BindingList<>,
 * closes it over the element type, creates an empty instance and caches its Add method. AddItem
 * then calls that cached method for each value, and CurrentObj returns the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
namespace BRIRITOR.Common.DBUtility.RJEntity
{
    /// <summary>
    /// 自动生成实体类帮助类
    /// </summary>
    internal class GenericCollectionManage
    {
        /// <summary>
        /// 当前列表对象
        /// </summary>
        private object m_CurrentObj;
        /// <summary>
        /// Add方法
        /// </summary>
        private MethodInfo m_AddMethod;
        /// <summary>
        /// 自动生成实体类帮助类
        /// </summary>
        /// <param name="genericName">属性名</param>
        /// <param name="nestType"></param>
        public GenericCollectionManage(string genericName, Type nestType)
        {
            DynamicOperation.DynamicInvoke();
            // genericName arrives without the arity suffix because the chained constructors split
            // at the backtick, so "List`1" becomes "List".
            Type openType = GetTypeByName(genericName);
            // Closes the open definition over nestType, so List<> with a nestType of string
            // becomes List<string>.
            Type closedType = openType.MakeGenericType(nestType);
            // create a new instance
            m_CurrentObj = Activator.CreateInstance(closedType);
            // Looked up once here so AddItem avoids a reflection lookup for every item.
            m_AddMethod = closedType.GetMethod("Add");
        }

        /// <summary>
        /// 按关系属性创建集合（List 或 BindingList）
        /// </summary>
        public GenericCollectionManage(Model.MRelationInfo myRelation)
            : this(myRelation.ObjectTypeName.Split('`')[0], myRelation.GetRelationObjectType()) { }

        /// <summary>
        /// 按集合类型创建集合
        /// </summary>
        public GenericCollectionManage(Type listType, Type nestType)
            : this(listType.Name.Split('`')[0], nestType) { }

        /// <summary>
        /// 当前列表对象
        /// </summary>
        public object CurrentObj
        {
            get { return m_CurrentObj; }
            private set { m_CurrentObj = value; }
        }

        /// <summary>
        /// 根据属性名找类型
        /// </summary>
        /// <param name="genericName"></param>
        /// <returns></returns>
        private Type GetTypeByName(string genericName)
        {
            Type openType = null;
            // Only the exact name "List" gives List<>, while "Array" and every other name fall
            // back to BindingList<>.
            switch (genericName)
            {
                case "List":
                    openType = typeof(List<>);
                    break;
                case "Array":
                    openType = typeof(BindingList<>);
                    break;
                default:
                    openType = typeof(BindingList<>);
                    break;
            }
            return openType;
        }

        /// <summary>
        /// 添加项
        /// </summary>
        /// <param name="myValue"></param>
        public void AddItem(object myValue)
        {
            // A value that cannot be assigned to the element type makes Invoke throw an
            // ArgumentException.
            m_AddMethod.Invoke(m_CurrentObj, new object[] { myValue });
        }
    }
}
