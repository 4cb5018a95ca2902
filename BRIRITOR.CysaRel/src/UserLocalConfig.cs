/*
 * Chooses which user id scopes each kind of per-user data: local codes, base data, required input,
 * switches, rules, bill templates, printing and data entry. Each GetCurrent…UserId method returns
 * the shared UNIFIED_USER_ID unless its matching Using… flag is true. In that case it returns the
 * logged-in user's id from UserPersonalize.UserInfo. The flags are plain static properties set
 * from outside, and UpdateUserConfig passes its work to BRunConfigManage. The address methods look
 * up an MLocalAddress row by type in the local default database and return its URL, or an empty
 * string.
 */
using System;
using BRIRITOR.Common;
using BRIRITOR.CysaRel.LocalConfig;
using BRIRITOR.CysaRel.FlowManage;


namespace BRIRITOR.CysaRel
{
    /// <summary>
    /// 用户本地化配置信息
    /// </summary>
    public static class UserLocalConfig
    {
        #region 是否启用特定用户的本地化代码方案

        /// <summary>
        /// 统一登记码的用户
        /// </summary>
        public static string UNIFIED_USER_ID = "喝酒骑摩托车-经览高速車兩台才駛入艋舺夜色被汽燈映的斑爛";

        /// <summary>
        /// 是否启用特定用户的本地化代码方案
        /// </summary>
        public static bool UsingUserLocalCode { get; set; }

        /// <summary>
        /// 是否启用特定用户的必须录入
        /// </summary>
        public static bool UsingUserMustInput { get; set; }

        /// <summary>
        /// 是否启用特定用户的业务基础初始化
        /// </summary>
        public static bool UsingUserBaseCode { get; set; }

        /// <summary>
        /// 是否启用特定用户的业务参数
        /// </summary>
        public static bool UsingUserSwitch { get; set; }

        /// <summary>
        /// 是否启用特定用户的规则
        /// </summary>
        public static bool UsingUserRule { get; set; }

        /// <summary>
        /// 是否启用特定用户的报表
        /// </summary>
        public static bool UsingUserBillTemplate { get; set; }

        /// <summary>
        /// 是否启用特定用户的录入
        /// </summary>
        public static bool UsingUserEntering { get; set; }

        /// <summary>
        /// 是否启用特定用户的打印
        /// </summary>
        public static bool UsingUserPrint { get; set; }

        /// <summary>
        /// 取得当前登记码使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentLocalCodeUserId()
        {
            // While UsingUserLocalCode is false, every user shares the same id and so the same
            // local-code data.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserLocalCode)
            {
                // UserPersonalize.UserInfo is read only when the flag is on, so a logged-in user
                // is needed only in that case.
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentBaseDataUserId()
        {
            // Controlled by UsingUserBaseCode.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserBaseCode)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentMustInputUserId()
        {
            // Controlled by UsingUserMustInput.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserMustInput)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentSwitchUserId()
        {
            // Controlled by UsingUserSwitch.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserSwitch)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentRuleUserId()
        {
            // Controlled by UsingUserRule.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserRule)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentTemplateUserId()
        {
            // Controlled by UsingUserBillTemplate, the flag for report and bill templates.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserBillTemplate)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentPrintUserId()
        {
            // Controlled by UsingUserPrint.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserPrint)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 取得当前使用的userId
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentEnteringUserId()
        {
            // Controlled by UsingUserEntering.
            string userId = UNIFIED_USER_ID;
            if (UserLocalConfig.UsingUserEntering)
            {
                userId = UserPersonalize.UserInfo.UserId;
            }
            return userId;
        }

        /// <summary>
        /// 修改用户配置是否使用用户自定义功能模块
        /// </summary>
        public static void UpdateUserConfig()
        {
            // The update is done entirely by BRunConfigManage.UpdateUserConfig; this method only
            // exposes it on the static class.
            BRunConfigManage manage = new BRunConfigManage();
            manage.UpdateUserConfig();
        }

        #endregion

        #region 植入 地址特征码

        /// <summary>
        /// 获取的升级地址
        /// </summary>
        /// <returns></returns>
        public static string GetUpgradeAddress()
        {
            // The column is uppercased before comparison, so rows stored as "upgrade" or "Upgrade"
            // also match the fixed value.
            string strWhere = "1=1 AND UPPER(Address_Type)='UPGRADE'";
            MLocalAddress addressModel = DataAccess.LocalDefaultHelper.GetModelByCondition<MLocalAddress>(strWhere, true, true);
            // A missing row gives an empty string rather than null, so callers can test for it
            // with string.IsNullOrEmpty.
            if (addressModel == null)
            {
                return string.Empty;
            }
            return addressModel.AddressUrl;
        }

        /// <summary>
        /// 获取地址
        /// </summary>
        /// <param name="addressType"></param>
        /// <returns></returns>
        public static string GetAddress(string addressType)
        {
            // Single quotes are doubled to keep the value inside the SQL literal; for example, A'B
            // becomes 'A''B'.
            string safeAddressType = addressType == null ? null : addressType.Replace("'", "''");
            // A null addressType formats as an empty literal, giving Address_Type=''.
            string strWhere = string.Format("1=1 AND UPPER(Address_Type)='{0}'", safeAddressType);
            MLocalAddress addressModel = DataAccess.LocalDefaultHelper.GetModelByCondition<MLocalAddress>(strWhere, true, true);
            // As in GetUpgradeAddress, no matching row returns an empty string.
            if (addressModel == null)
            {
                return string.Empty;
            }
            return addressModel.AddressUrl;
        }

        #endregion
    }


}
