/*
 * Supplies identifiers and per-user document numbering rules stored in the business database.
 * Rules are looked up for the user that UserLocalConfig returns. When that user has none, the
 * standard rules are copied into user rules and saved, so later reads find them. GetMaxCodeNum
 * finds the running counter for a rule, scoped to the current year or a day and optionally to a
 * business code, or returns a fresh unsaved counter at zero. Every string value placed in a filter
 * condition goes through EscapeSqlValue.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using BRIRITOR.CysaRel.LocalCode;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility;
using System.Runtime.CompilerServices;

namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 本地编号管理
    /// </summary>
    public static class LocalCodeManage
    {
        /// <summary>
        /// 创建一个UUID
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateUUID()
        {
            // Format D gives 32 hex digits in hyphenated groups, 36 characters in total.
            return Guid.NewGuid().ToString("D");
        }
        /// <summary>
        /// 创建一个简单的Id
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateShortId()
        {
            long iKey = 1;
            Guid g = Guid.NewGuid();
            foreach (byte item in g.ToByteArray())
            {
                // Sixteen factors of 1 to 256 can exceed the long range, and the multiplication
                // wraps silently in an unchecked context, which is the default.
                iKey *= (item + 1);
            }
            // Subtracting the current ticks and formatting with x gives lowercase hex of up to 16
            // digits. A negative difference prints as its 16-digit two's complement.
            return string.Format("{0:x}", iKey - DateTime.Now.Ticks);
        }
        /// <summary>
        /// 根据模块Id获取编号规则
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MUserCodeRule GetCodeRule(string moduleId)
        {
            string userId = UserLocalConfig.GetCurrentLocalCodeUserId();
            // Lookup order is the exact module ID for the user, then its first two characters (for
            // "0103", "01"), then standard rules whose Rule_UUID equals those two characters.
            string strMydu = string.Format(@"Module_Id='{0}' and User_Id='{1}'", EscapeSqlValue(moduleId), EscapeSqlValue(userId));
            MUserCodeRule myRule = null;
            myRule = DataAccess.BizEntityHelper.GetModelByCondition<MUserCodeRule>(strMydu, false, false);
            if (myRule == null)
            {
                // Substring(0, 2) throws ArgumentOutOfRangeException for a module ID shorter than
                // two characters.
                strMydu = string.Format(@"Module_Id='{0}' and User_Id='{1}'", EscapeSqlValue(moduleId.Substring(0, 2)), EscapeSqlValue(userId));
                myRule = DataAccess.BizEntityHelper.GetModelByCondition<MUserCodeRule>(strMydu, false, false);
                if (myRule == null)
                {
                    strMydu = string.Format(@"Rule_UUID='{0}'", EscapeSqlValue(moduleId.Substring(0,2)));
                    BindingList<MStdCodeRule> lastList = DataAccess.BizEntityHelper.GetBindingList<MStdCodeRule>(strMydu, false, false);
                    if (lastList == null || lastList.Count == 0)
                    {
                        // With no standard rule under the two-character prefix, no rule can be
                        // made, so H_017 is raised with the full module ID.
                        throw new CysaRelException(string.Format(Properties.Resources.H_017, moduleId), Common.ExceptionType.Business);
                    }
                   // The copied rules are saved and the whole lookup runs again, so the result is
                   // read back from the database rather than taken from the in-memory copies.
                   BindingList<MUserCodeRule> myList= CreateLocalRuleInfo(lastList);
                   UpdateCodeRule(myList);
                    myRule = GetCodeRule(moduleId);
                }
            }
            return myRule;
        }
        /// <summary>
        /// 获取编号最大值
        /// </summary>
        /// <param name="myRule"></param>
        /// <param name="bizCode">业务编码</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MMaxCodeNum GetMaxCodeNum(MUserCodeRule myRule, string bizCode)
        {
            DatabaseTypes databaseType = DataAccess.BizEntityHelper.DbHelper.DatabaseType;
            StringBuilder sqlSub = new StringBuilder();
            sqlSub.AppendFormat("Rule_UUID='{0}'", EscapeSqlValue(myRule.RuleId));
            string datetimeScript = string.Empty;
            // WithTypeAndBizNo rules count per calendar year. Every other rule type uses the day
            // filter on Number_Date, which DateTimeScript writes for the active database type.
            if (myRule.CodeRuleType == CodeRuleTypes.WithTypeAndBizNo)
            {
                datetimeScript = DateTimeScript.Instance.GetFilterSqlByFixedYear(databaseType, "Number_Date", DateTime.Now.Year);
            }
            else
            {
                datetimeScript = DateTimeScript.Instance.GetFilterSqlByDay(databaseType, "Number_Date");
            }
            sqlSub.AppendFormat(" and {0}", datetimeScript);
            if (!string.IsNullOrEmpty(bizCode))
            {
                // With no business code, the filter ignores Biz_Code.
                sqlSub.AppendFormat(" and Biz_Code='{0}'", EscapeSqlValue(bizCode));
            }
            MMaxCodeNum myNum = DataAccess.BizEntityHelper.GetModelByCondition<MMaxCodeNum>(sqlSub.ToString(), false, true);
            if (myNum == null)
            {
                // Nothing is saved here. The new counter starts at zero with the current date, its
                // own UUID and the given business code.
                myNum = new MMaxCodeNum(true);
                myNum.NumberId = CreateUUID();
                myNum.RuleId = myRule.RuleId;
                myNum.NumberDate = DateTime.Now;
                myNum.MaxNumber = 0;
                myNum.BizCode = bizCode;
            }
            if (myNum.NumberPrefix == null)
            {
                // A null prefix becomes an empty string, so callers can concatenate it without a
                // null check.
                myNum.NumberPrefix = string.Empty;
            }
            return myNum;
        }
        /// <summary>
        /// 获取规则库
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BindingList<MUserCodeRule> GetCodeRuleList()
        {
            string userId = UserLocalConfig.GetCurrentLocalCodeUserId();
            string strMydu = string.Format(@"User_Id='{0}'", EscapeSqlValue(userId));
            BindingList<MUserCodeRule> list = DataAccess.BizEntityHelper.GetBindingList<MUserCodeRule>(strMydu, false, true);
            // With no user rules, every standard rule is copied and saved. A null standard list
            // returns null, and an empty one yields an empty list.
            if (list == null || list.Count == 0)
            {
                BindingList<MStdCodeRule> lastList = DataAccess.BizEntityHelper.GetBindingList<MStdCodeRule>("", false, false);
                if (lastList == null)
                {
                    return null;
                }
                list = CreateLocalRuleInfo(lastList);
                UpdateCodeRule(list);
            }
            else
            {
                // Compares the number of system user rules with the number of standard rules. Only
                // on a mismatch are the standard rules with no user rule of the same ModuleId
                // copied, saved one by one and added to the list.
                int count1 = list.Count(item => item.IsSystem);
                int count2 = DataAccess.BizEntityHelper.GetCount<MStdCodeRule>("");
                if (count1 != count2)
                {
                    BindingList<MStdCodeRule> lastList = DataAccess.BizEntityHelper.GetBindingList<MStdCodeRule>("", false, false);
                    foreach (MStdCodeRule myItem in lastList)
                    {
                        if (!list.Any(mySub => mySub.ModuleId == myItem.ModuleId))
                        {
                            MUserCodeRule myInfo = SubCreateLocalRuleInfo(myItem);
                            DataAccess.BizEntityHelper.UpdateModel(myInfo);
                            list.Add(myInfo);
                        }
                    }
                }
            }
            // Entries without a module name are dropped from the returned list only, not from the
            // database. The i-- keeps the loop on the element that shifted into the removed slot.
            for (int i = 0; i < list.Count; i++)
            {
                if (string.IsNullOrEmpty(list[i].ModuleName))
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
            return list;
        }
        /// <summary>
        /// 删除单据编号规则
        /// </summary>
        /// <param name="myModel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteCodeRule(MUserCodeRule myModel)
        {
            DataAccess.BizEntityHelper.DeleteModel(myModel);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateCodeRule(BindingList<MUserCodeRule> myCollect)
        {
            // All rules are saved in one call, through the helper that ExecuteInTransaction passes
            // in.
            DataAccess.BizEntityHelper.ExecuteInTransaction((myHelper) =>
            {
                foreach (MUserCodeRule myModel in myCollect)
                {
                    myHelper.UpdateModel(myModel);
                }
            });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BindingList<MUserCodeRule> CreateLocalRuleInfo(BindingList<MStdCodeRule> mySource)
        {
            if (mySource == null)
            {
                return null;
            }
            BindingList<MUserCodeRule> newList = new BindingList<MUserCodeRule>();
            foreach (MStdCodeRule myItem in mySource)
            {
                MUserCodeRule myInfo = SubCreateLocalRuleInfo(myItem);
                newList.Add(myInfo);
            }
            return newList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MUserCodeRule SubCreateLocalRuleInfo(MStdCodeRule myItem)
        {
            // Each copy gets a fresh RecordId, so copying the same standard rule twice creates two
            // distinct records, both owned by the current user.
            MUserCodeRule myInfo = new MUserCodeRule(true)
            {
                RecordId = CreateUUID(),
                RuleId = myItem.RuleId,
                ModuleId = myItem.ModuleId,
                CodeRuleType = myItem.CodeRuleType,
                CodePrefix = myItem.CodePrefix,
                StartNumber = myItem.StartNumber,
                NumberLength = myItem.NumberLength,
                IsSystem = myItem.IsSystem,
                IsVisible = myItem.IsVisible,
                UpdateSign = myItem.UpdateSign,
                UserId = UserLocalConfig.GetCurrentLocalCodeUserId()
            };
            return myInfo;
        }
        /// <summary>
        /// 转义条件中的字符串值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Doubling single quotes keeps the value inside its quoted literal; for example,
            // O'Neil becomes O''Neil. A null returns null, which string.Format writes as an empty
            // string between the quotes.
            return value.Replace("'", "''");
        }
    }
}
