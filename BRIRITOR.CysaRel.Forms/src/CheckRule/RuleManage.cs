/*
 * Caches the user's editable check rules per module and keeps them in step with the local database
 * and BRIRITOR.Common.RuleEngine.RuleConfig. GetRuleInfo returns a cached MRuleCache or builds one
 * with CreateRuleCacheInfo. That method loads the module record, then the current user's rules for
 * the module's package. When the user has none, it copies the standard rules into new user rows
 * and saves them. UpdateRuleInfo saves edited caches and evicts them, and ResumeRuleInfo deletes
 * the user's rows for a module prefix and evicts the matching caches, so the next GetRuleInfo
 * reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.CheckRule
{
    /// <summary>
    /// 规则管理类
    /// </summary>
    internal class RuleManage
    {
        #region 私有变量
        /// <summary>
        /// The single shared instance, created on first access to Instance.
        /// </summary>
        private static RuleManage s_Instance;

        //存储每个对象的编辑基本信息
        Dictionary<string, MRuleCache> m_RuleCollection;
        #endregion

        private RuleManage()
        {
            m_RuleCollection = new Dictionary<string, MRuleCache>();
        }
        /// <summary>
        /// 获取统一实例
        /// </summary>
        public static RuleManage Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new RuleManage();
                return s_Instance;
            }
        }
        /// <summary>
        /// 获得当前模块下的规则
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public MRuleCache GetRuleInfo(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new CysaRelException(ExceptionType.Exception, "规则管理不支持模块编号为空");
            }
            MRuleCache myInfo = null;

            // On a cache hit every caller gets the same MRuleCache object, so edits to its Items
            // or IsChanged are seen by all of them.
            if (m_RuleCollection.ContainsKey(moduleId))
            {
                return m_RuleCollection[moduleId];
            }
            else
            {
                //创建规则对象
                myInfo = CreateRuleCacheInfo(moduleId, false);
                // A null result is not cached, so a later call tries the load again.
                if (myInfo == null) return null;
                m_RuleCollection.Add(moduleId, myInfo);
                return myInfo;
            }
        }
        /// <summary>
        /// 重置规则集合
        /// </summary>
        public void ReSetCache()
        {
            if (m_RuleCollection != null)
            {
                m_RuleCollection.Clear();
            }
            // Also clears the rule engine's configuration, so its entries are dropped together
            // with the cached modules.
            BRIRITOR.Common.RuleEngine.RuleConfig.Clear();
        }
        /// <summary>
        /// 加载规则模块信息
        /// </summary>
        /// <returns></returns>
        public List<MRuleModule> GetRuleModule(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new CysaRelException(ExceptionType.Exception, "规则管理不支持模块编号为空");
            }
            // Only the first two characters of moduleId go into the condition; for example "2101"
            // becomes "21". An id of one character makes Substring throw
            // ArgumentOutOfRangeException.
            string myWhere=string.Format(Token.sg_ConditionTwoWhere , moduleId.Substring(0,2) );
            //获取模块信息
            List<MRuleModule> items= DataAccess.BizEntityHelper.GetList<MRuleModule>(myWhere, true , false );
            // A null result from the data layer is treated as an empty list.
            if (items == null) items = new List<MRuleModule>();
            // Walks backwards so that RemoveAt does not shift entries that have not been checked
            // yet. Modules with a null or empty ModuleName are dropped.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(items[i].ModuleName))
                {
                    items.RemoveAt(i);
                }
            }
            return items;
        }

        /// <summary>
        /// 创建规则对象
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public MRuleCache CreateRuleCacheInfo(string moduleId, bool isInit)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new CysaRelException(ExceptionType.Exception, "规则管理不支持模块编号为空");
            }
            string myWhere=string.Format(Token.sg_ConditionOneWhere , moduleId );

            MRuleModule myModule = DataAccess.BizEntityHelper.GetModelByCondition<MRuleModule>(myWhere, isInit, true);
            // With no module record there is nothing to build, and GetRuleInfo then caches
            // nothing.
            if (myModule == null) return null;
            string userId = UserLocalConfig.GetCurrentRuleUserId();
            //载入用户本地规则
            myWhere = string.Format(Token.sg_UserRuleConditionWhere, myModule.PackageId, userId);
            // The user's own rows are selected by the module's PackageId and the current rule user
            // id.
            BindingList<MUserRuleDefine> myItems = DataAccess.BizEntityHelper.GetBindingList<MUserRuleDefine>(myWhere, false, isInit);
            //如果没有取得，则从标准中取
            if (myItems == null || myItems.Count == 0)
            {
                //取标准规则含分组
                myWhere = string.Format(Token.sg_RuleConditionWhere, myModule.PackageId);
                BindingList<MStdRuleDefine> myStdItems = DataAccess.BizEntityHelper.GetBindingList<MStdRuleDefine>(myWhere , false, false);
                // Only a null standard list aborts here. An empty one goes on and yields an empty
                // cache, with nothing written.
                if (myStdItems == null) return null;
                //创建用户对应分组次序编号
                myItems = CreateLocalRuleInfo(myStdItems);
                //写入本地数据库
                UpdateLocalRuleInfo(myItems);
            }
            // IsChanged starts as false; callers set it after editing Items so that UpdateRuleInfo
            // saves them.
            MRuleCache myInfo = new MRuleCache();
            myInfo.ModuleId = moduleId;
            myInfo.Items = myItems;
            return myInfo;
        }
        /// <summary>
        /// 更新规则，当退出时需要更新规则
        /// </summary>
        public void UpdateRuleInfo(Dictionary<string, MRuleCache> myCollection)
        {
            if (myCollection == null)
            {
                throw new CysaRelException(ExceptionType.Exception, "更新规则集合不支持空值");
            }
            foreach (MRuleCache myModuleRule in myCollection.Values)
            {
                // Unchanged modules are neither saved nor evicted.
                if (!myModuleRule.IsChanged) continue;
                //将规则写入数据库
                UpdateLocalRuleInfo(myModuleRule.Items);
                // Eviction uses the cache's own ModuleId and only applies when this manager holds
                // that id. Removing the entry forces a reload on the next GetRuleInfo, and
                // RemoveRuleCache drops the module's rule ids from RuleConfig.
                if (m_RuleCollection.ContainsKey(myModuleRule.ModuleId))
                {
                    //清空过时集合
                    m_RuleCollection.Remove(myModuleRule.ModuleId);
                    RemoveRuleCache(myModuleRule.Items);
                }
            }
        }
        /// <summary>
        /// 重置规则，当系统规则改变后触发，用户必须恢复才能获取最新规则
        /// </summary> 
        /// <param name="moduleId">2位前缀的模块号</param>
        public void ResumeRuleInfo(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
            {
                throw new CysaRelException(ExceptionType.Exception, "规则管理不支持模块编号为空");
            }
            // A null user id is formatted as an empty string, so the delete then matches rows
            // whose user_id is ''.
            string userId = UserLocalConfig.GetCurrentRuleUserId();
            StringBuilder mySB = new StringBuilder();
            //删除用户的数据
            mySB.Append("delete from rule_define_u where ");

            // Single quotes are doubled to keep the value inside the SQL literal. The whole
            // moduleId is the LIKE prefix here, while memory eviction below uses only its first
            // two characters. For example, "2101" deletes packageID like '2101%' but evicts every
            // cached key starting with "21".
            mySB.AppendFormat("packageID like '{0}%' and ", moduleId.Replace("'", "''"));
            mySB.AppendFormat("user_id ='{0}' ", userId == null ? null : userId.Replace("'", "''"));
            DataAccess.BizEntityHelper.DbHelper.ExecuteCommand(mySB.ToString());
            //删除内存中数据
            List<string> myKey = new List<string>();
            // Keys are collected first, because removing from a Dictionary while enumerating its
            // Keys throws InvalidOperationException.
            foreach (string key in m_RuleCollection.Keys)
            {
                if (key.StartsWith(moduleId.Substring(0, 2)))
                    myKey.Add(key);
            }
            foreach (string item in myKey)
            {
                MRuleCache myCache = m_RuleCollection[item];
                //清空过时集合
                m_RuleCollection.Remove(item);
                RemoveRuleCache(myCache.Items);
            }
        }

        #region 私有方法
        /// <summary>
        /// 移除规则缓冲
        /// </summary>
        /// <param name="myCollection"></param>
        private void RemoveRuleCache(BindingList<MUserRuleDefine> myCollection)
        {
            // Null or empty input returns without touching RuleConfig.
            if (myCollection == null || myCollection.Count == 0) return;
            List<string> myRuleSql = new List<string >();
            foreach (MUserRuleDefine myRule in myCollection)
            {
                // Collects each rule's RuleId, duplicates included, for removal from the rule
                // engine.
                myRuleSql.Add(myRule.RuleId );
            }
            // The cast picks the RemoveRule overload whose first parameter is a List<string>, and
            // passes null for it.
            BRIRITOR.Common.RuleEngine.RuleConfig.RemoveRule((List<string>)null , myRuleSql);
        }
        /// <summary>
        /// 创建当前集合
        /// </summary>
        /// <param name="mySource"></param>
        /// <returns></returns>
        private BindingList<MUserRuleDefine> CreateLocalRuleInfo(BindingList<MStdRuleDefine> mySource)
        {
            if (mySource == null) return null;
            BindingList<MUserRuleDefine> items = new BindingList<MUserRuleDefine>();
            foreach (MStdRuleDefine myRule in mySource)
            {
                MUserRuleDefine myStdRule = new MUserRuleDefine(true);
                // Each copy gets a new UUID as its own row identifier, while RuleId keeps the link
                // to the standard rule.
                myStdRule.UUID = LocalCodeManage.CreateUUID();
                myStdRule.RuleId = myRule.RuleId;
                myStdRule.RuleCode = myRule.RuleCode;
                myStdRule.RuleName = myRule.RuleName;
                myStdRule.RuleExpression = myRule.RuleExpression;
                myStdRule.VersionNo = myRule.VersionNo;
                myStdRule.PackageId = myRule.PackageId;
                myStdRule.SortId = myRule.SortId;
                myStdRule.RuleState = myRule.RuleState;
                myStdRule.StartDate = myRule.StartDate;
                myStdRule.EndDate = myRule.EndDate;
                myStdRule.CreateDate = myRule.CreateDate;
                myStdRule.ModifyDate = myRule.ModifyDate;
                myStdRule.PriorityLevel = myRule.PriorityLevel;
                myStdRule.Describle = myRule.Describle;
                myStdRule.RuleTableName = myRule.RuleTableName;
                myStdRule.ExecuteType = myRule.ExecuteType;
                myStdRule.IsLoopCondition = myRule.IsLoopCondition;
                myStdRule.UserEdit = myRule.UserEdit;
                // The copy is tagged with the current rule user, so the user-rule condition in
                // CreateRuleCacheInfo finds it on the next load.
                myStdRule.UserId = UserLocalConfig.GetCurrentRuleUserId();
                myStdRule.UpdateSign = myRule.UpdateSign;
                items.Add(myStdRule);
            }
            return items;
        }

        /// <summary>
        /// 更新本地的规则信息
        /// </summary>
        /// <param name="myCollection"></param>
        private void UpdateLocalRuleInfo(BindingList<MUserRuleDefine> myCollection)
        {
            // All rows are written inside one transaction through the helper passed in. The
            // collection must not be null, since the foreach would throw on it.
            DataAccess.BizEntityHelper.ExecuteInTransaction(myHelper =>
            {
                foreach (MUserRuleDefine myItem in myCollection)
                {
                    myHelper.UpdateModel(myItem);
                }
            });

        }
        #endregion
    }
}
