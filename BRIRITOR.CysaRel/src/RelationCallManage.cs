/*
 * Keeps a registry that maps a business type name to one handler, so a caller needs only the type
 * name to reach that handler. RegisterRelationCall adds handlers. ExecuteRelationCall runs them,
 * passing the event sign and the parameters through and returning whatever the handler returns.
 */
using System.Collections.Generic;
using BRIRITOR.CysaRel.Properties;
using BRIRITOR.Common;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 关联调用业务管理
    /// </summary>
    public static class RelationCallManage
    {
        /// <summary>
        /// 关联调用的缓存记录
        /// </summary>
        private readonly static Dictionary<string, RelationCallEventHandle> m_RelationCallMapping;
        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RelationCallManage()
        {
            m_RelationCallMapping = new Dictionary<string, RelationCallEventHandle>();
        }
        /// <summary>
        /// 注册关联调用
        /// </summary>
        /// <param name="bizType">业务类型</param>
        /// <param name="afterRelationCall">关联调用方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterRelationCall(string bizType, RelationCallEventHandle afterRelationCall)
        {
            // Both arguments are required: a missing type raises H_016 and a missing handler
            // raises H_018.
            if (string.IsNullOrEmpty(bizType))
            {
                throw new CysaRelException(ExceptionType.Argument, Resources.H_016);
            }
            if (afterRelationCall == null)
            {
                throw new CysaRelException(ExceptionType.Argument, Resources.H_018);
            }
            // The first handler for a type wins, and later registrations for the same name are
            // ignored without an error. Keys use the dictionary's default comparer, so they are
            // case-sensitive.
            if (!m_RelationCallMapping.ContainsKey(bizType))
            {
                m_RelationCallMapping.Add(bizType, afterRelationCall);
            }
        }
        /// <summary>
        /// 执行关联调用的方法
        /// </summary>
        /// <param name="bizType">业务类型</param>
        /// <param name="mySign">登记事件标识</param>
        /// <param name="myParams">参数对象</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object ExecuteRelationCall(string bizType, string mySign, object myParams)
        {
            if (string.IsNullOrEmpty(bizType))
            {
                throw new CysaRelException(ExceptionType.Argument, Resources.H_016);
            }
            if (string.IsNullOrEmpty(mySign))
            {
                throw new CysaRelException(ExceptionType.Argument, Resources.H_020);
            }            
            // An unregistered type raises a business error, H_019, instead of returning null.
            if(!m_RelationCallMapping.ContainsKey(bizType))
            {
                throw new CysaRelException(string.Format(Resources.H_019,bizType), ExceptionType.Business);
            }
            // The handler's return value, including null, is passed straight back to the caller,
            // and any exception it throws propagates unchanged.
            return m_RelationCallMapping[bizType].Invoke(mySign, myParams);
        }
    }
}
