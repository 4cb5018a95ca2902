/*
 * Reads and saves the current user's module items through LocalConfigHelper. GetModuleItem queries
 * one group for the logged-in user, ordered for display. UpdateModuleItem saves a list between
 * BeginUpdate and EndUpdate, cancelling the update if any save throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.Common.DBUtility.RJEntity;

namespace BRIRITOR.CysaRel.Manage.MainForm.SysPanel
{
    /// <summary>
    /// 本地的功能项管理
    /// </summary>
    internal class BLocalItemManage
    {
        /// <summary>
        /// 获取模块信息
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<MModuleItem> GetModuleItem(string groupId)
        {
            //从登录的用户信息中查询
            StringBuilder sbrSQl = new StringBuilder();
            // Both values are escaped, so O'Neil becomes O''Neil; UserPersonalize.UserInfo must be
            // set, because it is dereferenced here.
            sbrSQl.AppendFormat("SELECT * FROM T_User_Module_Item where group_id='{0}' and user_id='{1}' ", EscapeSql(groupId), EscapeSql(UserPersonalize.UserInfo.UserId));
            // Item_Id breaks ties between items with equal Seq_No, which keeps the order stable.
            sbrSQl.AppendFormat(" order by Seq_No,Item_Id");

            List<MModuleItem> ol = LocalConfigHelper.GetList<MModuleItem>(sbrSQl.ToString(), false, true);
            return ol;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null becomes the empty string, and every single quote is doubled.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// 更新资料
        /// </summary>
        public void UpdateModuleItem(List<MModuleItem> myCollect)
        {
            try
            {
                // An empty list still begins and ends an update without saving anything.
                LocalConfigHelper.BeginUpdate();
                foreach (MModuleItem m in myCollect)
                    LocalConfigHelper.UpdateModel(m);
                LocalConfigHelper.EndUpdate();
            }
            catch (Exception ex)
            {
                // Cancels the pending update before rethrowing, so a failed save leaves no
                // half-applied update open.
                LocalConfigHelper.CancelUpdate();
                throw ex;
            }
        }
    }
}
