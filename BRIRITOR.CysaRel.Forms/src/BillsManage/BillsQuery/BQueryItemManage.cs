/*
 * Manages a user's saved query-condition items for each module, stored as MUserQueryItem rows
 * keyed by module id and the current user's id. GetQueryItem reads these rows in Seq_No order.
 * When the read yields null, it seeds up to five items from the OnReadDefaultItem handler and
 * saves them in one transaction. AddQueryItem and RemoveQueryItem then change that saved set, and
 * every value put into a filter string passes through EscapeSql first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.CysaRel;
using BRIRITOR.Common;
using BRIRITOR.Common.RuleEngine;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsQuery
{
    class BQueryItemManage
    {
        /// <summary>
        /// 读取加载模块的查询条件项
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public List<MUserQueryItem> GetQueryItem(string moduleId)
        {
            if (string.IsNullOrEmpty(moduleId)) throw new CysaRelException(ExceptionType.SysError, "模块Id为空");
            // The filter is raw SQL condition text, so both values are quote-escaped; the user id
            // comes from UserPersonalize, so each user reads only their own items.
            string mySql = string.Format("Module_Id = '{0}' and User_Sign = '{1}' order by Seq_No", EscapeSql(moduleId), EscapeSql(UserPersonalize.UserInfo.UserId));
            List<MUserQueryItem> myCollect = DataAccess.BizEntityHelper.GetList<MUserQueryItem>(mySql, false, false);
            // Any non-null result, even an empty list, is returned as is, and no defaults are
            // seeded.
            if (myCollect != null) return myCollect;
            else
            {
                myCollect = new List<MUserQueryItem>();
                // The handler is invoked directly, so OnReadDefaultItem must be assigned before a
                // first call for a module that has no saved items.
                List<UQueryBindItem> myItems = OnReadDefaultItem(moduleId);
                if (myItems == null) return myCollect;

                // Only the first five defaults are kept; for example, eight defaults give five
                // items with SeqNo 0 to 4, which fixes their order.
                int myCount = Math.Min(myItems.Count, 5);
                for (int inx = 0; inx < myCount; inx++)
                {
                    MUserQueryItem myModel = new MUserQueryItem(true);
                    myModel.ItemId = LocalCodeManage.CreateUUID();
                    myModel.ItemName = myItems[inx].ValueMember;
                    myModel.ModuleId = moduleId;
                    myModel.UserSign = UserPersonalize.UserInfo.UserId;
                    myModel.SeqNo = inx;
                    myCollect.Add(myModel);
                }
                // The seeded rows are saved together in one transaction, so the next call reads
                // them back instead of seeding again.
                DataAccess.BizEntityHelper.ExecuteInTransaction(delegate(EntityExecute myHelper)
                    {
                        foreach (MUserQueryItem myModel in myCollect) myHelper.UpdateModel(myModel);
                    }); 
                return myCollect;
            }
        }

        /// <summary>
        /// 添加一项
        /// </summary>
        /// <param name="myItem"></param>
        public void AddQueryItem(MUserQueryItem myItem)
        {
            if (myItem == null) throw new CysaRelException(ExceptionType.SysError, "用户项为空");
            DataAccess.BizEntityHelper.UpdateModel(myItem); 
        }

        /// <summary>
        /// 移除一项
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="itemName"></param>
        public void RemoveQueryItem(string moduleId, string itemName)
        {
            if (string.IsNullOrEmpty(moduleId)) throw new CysaRelException(ExceptionType.SysError, "模块Id为空");
            if (string.IsNullOrEmpty(itemName)) throw new CysaRelException(ExceptionType.SysError, "项值为空");
            StringBuilder mySql = new StringBuilder();
            mySql.AppendFormat("Module_Id = '{0}'", EscapeSql(moduleId));
            mySql.AppendFormat(" and Item_Name = '{0}' and User_Sign = '{1}'", EscapeSql(itemName), EscapeSql(UserPersonalize.UserInfo.UserId));
            // Only the row that matches this module, item name and current user is deleted; other
            // users' items are untouched.
            DataAccess.BizEntityHelper.Delete<MUserQueryItem>(mySql.ToString());
        }

        /// <summary>
        /// 读取默认查询条件项事件
        /// </summary>
        public ReadQueryItemEventHandler OnReadDefaultItem { get; set; }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, for
            // example a'b becomes a''b; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
