/*
 * Keeps one process-wide cache of MTableInfo mappings, one per type, and builds each mapping on
 * its first request. GetTableConfigInfo looks the type up under a lock on the cache. On a miss,
 * JudgeIsSaveConfigByXml reads the type's DBTableAttribute to choose between CreateMappingByXml
 * and CreateMappingByReflection, and the result is stored for later calls. Callers reach the cache
 * through the lazily created Instance.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility.RJEntity.Model;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BRIRITOR.Common.DBUtility.RJEntity.Mapping
{
    /// <summary>
    /// 对象映射管理器
    /// </summary>
    internal class ObjectMapping
    {
        #region 成员

        /// <summary>
        /// The single shared instance, created on first access to Instance.
        /// </summary>
        private static ObjectMapping s_Instance;
        /// <summary>
        /// 表配置信息集合属性
        /// </summary>
        private Dictionary<string, MTableInfo> m_ConfigCollection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ObjectMapping()
        {
            m_ConfigCollection = new Dictionary<string, MTableInfo>();
        }

        #endregion

        #region 属性

        internal static ObjectMapping Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (s_Instance == null)
                    s_Instance = new ObjectMapping();
                return s_Instance;
            }
        }

        #endregion

        #region 返回某个类型的配置信息

        /// <summary>
        /// 判断是否通过xml创建映射信息
        /// </summary>
        /// <param name="myType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean JudgeIsSaveConfigByXml(Type myType)
        {
            // Defaults to true, so a type with no DBTableAttribute, or with more than one, is
            // mapped from XML.
            bool isSaveConfigByXml = true;
            object[] objs = myType.GetCustomAttributes(typeof(CustomAttribute.DBTableAttribute), true);
            if (objs.Length == 1)
            {
                CustomAttribute.DBTableAttribute attr = (CustomAttribute.DBTableAttribute)objs[0];
                isSaveConfigByXml = attr.IsConfigByXml;
            }
            return isSaveConfigByXml;
        }

        /// <summary>
        /// 根据要保存的配置类型创建对象映射
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="isSaveConfigByXml"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MTableInfo CreateOjbectMapping(Type objType, bool isSaveConfigByXml)
        {
            MTableInfo tableInfo = null;
            // A new builder is made on each miss, so the XML builder reads the mapping directory
            // as it stands at that moment.
            if (isSaveConfigByXml)
            {
                Mapping.CreateMappingByXml createMapping = new Mapping.CreateMappingByXml();
                tableInfo = createMapping.CreateTableInfo(objType);
            }
            else
            {
                Mapping.CreateMappingByReflection createMapping = new Mapping.CreateMappingByReflection();
                tableInfo = createMapping.CreateTableInfo(objType);
            }
            return tableInfo;
        }

        /// <summary>
        /// 获取强类型对应表格映射信息（在多命名空间中使用请指定命名空间跟类型）
        /// </summary>
        /// <typeparam name="T">强类型</typeparam>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTableInfo GetTableConfigInfo<T>() where T : class
        {
            // Forwards to the Type overload, so both overloads share one cache entry per type.
            Type type = typeof(T);
            MTableInfo tableConfigInfo = GetTableConfigInfo(type);
            return tableConfigInfo;
        }

        /// <summary>
        /// 获取指定类型对应的表映射信息（在多命名空间中使用请指定命名空间跟类型）
        /// </summary>
        /// <param name="objType">类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTableInfo GetTableConfigInfo(Type objType)
        {
            // A null type throws DbHelperException, while the builders throw RJEntityException.
            if (objType == null)
                throw new DbHelperException(ExceptionType.ArgumentNull, "objType");
            // The cache is keyed by the full type name, so types sharing a simple name across
            // namespaces keep separate mappings.
            string paraStr = objType.FullName ?? objType.Name;
            MTableInfo myConfig = null;
            // The dictionary itself is the lock object, so lookups and builds for different types
            // are serialized too.
            lock (m_ConfigCollection)
            {
                if (m_ConfigCollection.ContainsKey(paraStr))
                {
                    myConfig = m_ConfigCollection[paraStr];
                }
                else
                {
                    // 通过自定义特性判断创建配置的方式
                    bool isSaveConfigByXml = JudgeIsSaveConfigByXml(objType);
                    myConfig = CreateOjbectMapping(objType, isSaveConfigByXml);
                    // The lock makes concurrent misses build and add the mapping once. A failed
                    // build throws before this point, so nothing is cached and the next call retries.
                    m_ConfigCollection.Add(paraStr, myConfig);
                }
            }
            // A cached mapping is returned as the same object on every call, so a change made to
            // it is seen by every later caller.
            return myConfig;
        }

        #endregion
    }
}
