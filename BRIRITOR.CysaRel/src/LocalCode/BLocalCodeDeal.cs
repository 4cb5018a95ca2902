/*
 * Keeps each user's own copy of the numbering rules in step with the shared standard rule table.
 * GetCodeRuleList is the entry point: it loads the current user's rows, seeds them from the
 * standard rules when there are none, otherwise adds copies for standard rules whose module the
 * user lacks, then drops every rule whose module name was not resolved. SubCreateLocalRuleInfo
 * turns a standard rule into a user copy on both paths, while UpdateCodeRule and DeleteCodeRule
 * write changes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BRIRITOR.CysaRel.AuthInfo;
using System.ComponentModel;
using BRIRITOR.Common;
using BRIRITOR.Common.DBUtility.RJEntity;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.CysaRel.Properties;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel.LocalCode
{
    /// <summary>
    /// BLocalCodeDeal(单据编号逻辑处理类)
    /// </summary>
    internal class BLocalCodeDeal
    {
        #region CreateLocalRuleInfo
        /// <summary>
        /// 创建(单据编号信息)
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BindingList<MUserCodeRule> CreateLocalRuleInfo()
        {
            // Reads every standard rule; a null result makes GetCodeRuleList return null without
            // writing anything.
            BindingList<MStdCodeRule> myCollection = BizEntityHelper.GetBindingList<MStdCodeRule>(MStdCodeRule_YZMUtil.Sys_C_Code_Rule, false, false);
            if (myCollection == null)
            {
                return null;
            }

            BindingList<MUserCodeRule> result = new BindingList<MUserCodeRule>();
            string userId = UserLocalConfig.GetCurrentLocalCodeUserId();
            foreach (MStdCodeRule item in myCollection)
            {
                MUserCodeRule myCode = SubCreateLocalRuleInfo(userId, item);

                result.Add(myCode);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MUserCodeRule SubCreateLocalRuleInfo(string userId, MStdCodeRule myItem)
        {
            // Each copy gets a fresh RecordId as its key, while RuleId still points back to its
            // standard rule. Assigning ModuleId fills ModuleName and assigning CodeRuleType fills
            // CodeRuleName through the MUserCodeRule setters, and UpdateSign is not copied.
            MUserCodeRule myCode = new MUserCodeRule(true);
            myCode.RecordId = LocalCodeManage.CreateUUID();
            myCode.RuleId = myItem.RuleId;
            myCode.ModuleId = myItem.ModuleId;
            myCode.CodeRuleType = myItem.CodeRuleType;
            myCode.CodePrefix = myItem.CodePrefix;
            myCode.StartNumber = myItem.StartNumber;
            myCode.NumberLength = myItem.NumberLength;
            myCode.IsSystem = myItem.IsSystem;
            myCode.IsVisible = myItem.IsVisible;
            myCode.UserId = userId;

            return myCode;
        }

        #endregion

        #region DeleteNoBuyModules
        /// <summary>
        /// 删除未购买的模块
        /// </summary>
        /// <param name="myCollection">集合引用，里面可能有未购买的模块</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteNoBuyModules(ref BindingList<MUserCodeRule> myCollection)
        {
            // Removal changes only the list object, not the database, so the stored rows remain
            // and are filtered again on every GetCodeRuleList call.
            for (int i = 0; i < myCollection.Count; i++)
            {
                if (string.IsNullOrEmpty(myCollection[i].ModuleName))
                {
                    myCollection.RemoveAt(i);
                    // Stepping i back re-checks the slot the next item moved into; for names [A,
                    // "", "", B] both empty entries are removed, leaving [A, B].
                    i--;
                }
            }
        }
        #endregion

        #region AddUserLocalCode 增加用户本地编号
        /// <summary>
        /// 增加用户本地编号
        /// </summary>
        /// <param name="userCodeList">用户本地编号集合</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BindingList<MUserCodeRule> AddUserLocalCode(BindingList<MUserCodeRule> userCodeList)
        {
            // The empty filter counts all standard rows; if the user already holds that many
            // IsSystem rules nothing is added, while 5 against 7 runs the full comparison below.
            int systemCount = userCodeList.Count(mySub => mySub.IsSystem);
            int dataCount = BizEntityHelper.GetCount<MStdCodeRule>("");
            if (systemCount == dataCount)
            {
                return userCodeList;
            }

            BindingList<MStdCodeRule> myCollection = BizEntityHelper.GetBindingList<MStdCodeRule>(MStdCodeRule_YZMUtil.Sys_C_Code_Rule, false, false);

            string myUserId = UserLocalConfig.GetCurrentLocalCodeUserId();
            foreach (MStdCodeRule myItem in myCollection)
            {
                // Missing rules are found by ModuleId, not RuleId, so a standard rule whose module
                // already appears in the user's list is skipped.
                if (!userCodeList.Any(mySub => mySub.ModuleId == myItem.ModuleId))
                {
                    MUserCodeRule myNewCodeRule = SubCreateLocalRuleInfo(myUserId, myItem);

                    // Each new copy is saved on its own as soon as it is created, outside any
                    // transaction, and then appended to the returned list.
                    BizEntityHelper.UpdateModel(myNewCodeRule);
                    userCodeList.Add(myNewCodeRule);
                }
            }
            return userCodeList;
        }
        #endregion

        #region DeleteCodeRule  删除编号规则
        /// <summary>
        /// 删除编号规则
        /// </summary>
        /// <param name="myModel">要删除的模块对象,这里是MUserCodeRule</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCodeRule(MUserCodeRule myModel)
        {
            if (myModel == null)
            {
                throw new CysaRelException(ExceptionType.PARAMETER, CommonMessage.ParameterNotNull);
            }

            BizEntityHelper.DeleteModel(myModel);
        }
        #endregion

        #region 更新编号规则
        /// <summary>
        /// 更新编号规则
        /// </summary>
        /// <param name="myCollect">源代码(链表)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCodeRule(BindingList<MUserCodeRule> myCollect)
        {
            if (myCollect == null)
            {
                throw new CysaRelException(ExceptionType.PARAMETER, CommonMessage.ParameterNotNull);
            }

            // All updates run inside one transaction through the helper passed to the callback; an
            // empty list makes no updates.
            BizEntityHelper.ExecuteInTransaction(myHelper =>
                {
                    foreach (MUserCodeRule mySub in myCollect)
                    {
                        myHelper.UpdateModel(mySub);
                    }

                });
        }

        #endregion

        #region GetCodeRuleList(获取编号规则列表)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BindingList<MUserCodeRule> GetCodeRuleList()
        {
            string myUserId = UserLocalConfig.GetCurrentLocalCodeUserId();

            string myFilter = string.Format(MUserCodeRule_YZMUtil.UserId____0_, myUserId);
            BindingList<MUserCodeRule> result = BizEntityHelper.GetBindingList<MUserCodeRule>(myFilter, false, true);

            if (result == null || result.Count == 0)//或者默认编号规则被意外删除
            {
                result = CreateLocalRuleInfo();
                if (result == null)
                {
                    return null;
                }
                // A freshly seeded list is saved in one batch before it is returned.
                UpdateCodeRule(result);
            }
            else//防止新增的规则没有
            {
                result = AddUserLocalCode(result);
            }

            // Runs on both paths, so seeded and stored rules alike lose entries whose module was
            // not found in UserPersonalize.ModuleCollection.
            DeleteNoBuyModules(ref result);

            return result;
        }
        #endregion

        #region 获取编号规则取值类型
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<DictionaryEntry> GetCodeRuleType()
        {
            // Pairs each CodeRuleTypes value with the same resource text that
            // MUserCodeRule.CodeRuleType assigns to CodeRuleName, so both must change together.
            return new List<DictionaryEntry>
            { 
                new DictionaryEntry(CodeRuleTypes.Manual, Resources.H_011),
                new DictionaryEntry(CodeRuleTypes.Standard, Resources.H_012),
                new DictionaryEntry(CodeRuleTypes.WithModule, Resources.H_013),
                new DictionaryEntry(CodeRuleTypes.WithTypeAndBizNo, Resources.H_014)
            };
        }
        #endregion
    }
}
