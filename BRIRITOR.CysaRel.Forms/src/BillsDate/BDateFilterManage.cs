/*
 * Loads and saves the per-user date filter setting for a module. A lookup builds a condition from
 * the module id and the current user's id, and each value has its single quotes doubled. When no
 * record matches, a default record is built, saved at once and returned. The caller can therefore
 * always change the returned entity and pass it back to SaveDateFilterParam.
 */
using System;

using BRIRITOR.BizComm.Storage;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common;

namespace BRIRITOR.CysaRel.Forms.BillsDate
{
    /// <summary>
    /// 单据日期过滤管理员。
    /// </summary>
    class BDateFilterManage
    {
        /// <summary>
        /// 获取日期过滤参数。
        /// </summary>
        /// <param name="moduleId">模块编号。</param>
        /// <returns>日期过滤参数。</returns>
        public MDateFilterParam GetDateFilterParam(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId))
                throw new CysaRelException(ExceptionType.ArgumentIsNullOrEmpty, "moduleId");
            // Both values go through QuoteValue, so a quote inside an id cannot end the literal
            // early. For example, module "a'b" becomes ModuleId='a''b'.
            string condition = string.Format("ModuleId='{0}' AND UserSign='{1}'", QuoteValue(moduleId), QuoteValue(UserPersonalize.UserInfo.UserId));
            //查询是否存在
            MDateFilterParam param = DataAccess.BizEntityHelper.GetModelByCondition<MDateFilterParam>(condition, false, true);
            // If no row exists for this module and user, a default is created: no date
            // restriction, with both dates set to now.
            if (param == null)
            {
                param = new MDateFilterParam(true);
                param.UUID = LocalCodeManage.CreateUUID();
                param.ModuleId = moduleId;
                param.UserSign = UserPersonalize.UserInfo.UserId;
                param.IsRemember = true;
                param.DateFilterType = DateFilterTypes.All;
                param.StartDate = DateTime.Now;
                param.EndDate = DateTime.Now;
                // The default is saved right away, so later calls find this record instead of
                // creating a new one with a different UUID.
                SaveDateFilterParam(param);
            }
            return param;

        }

        /// <summary>
        /// 保存参数。
        /// </summary>
        /// <param name="myParam">参数实体。</param>
        public void SaveDateFilterParam(MDateFilterParam myParam)
        {
            if (myParam == null)
                throw new CysaRelException(ExceptionType.ArgumentIsNull, "myParam");
            DataAccess.BizEntityHelper.UpdateModel(myParam);
        }

        /// <summary>
        /// A null value gives an empty string, and every single quote is doubled for use inside a
        /// quoted SQL literal.
        /// </summary>
        private static string QuoteValue(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }
    }
}
