/*
 * Lists client registration records, deletes a single one, and hands software logout to
 * BRegisterManage. The records map to the Sys_Register_Client table through MClientInfo.
 */
using System.ComponentModel;
using BRIRITOR.Monitoring.Bll;
using static BRIRITOR.CysaRel.DataAccess;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Logout
{
    /// <summary>
    /// 客户端管理业务逻辑类。
    /// </summary>
    internal class BClientManage
    {
        /// <summary>
        /// 获取客户端集合。
        /// </summary>
        public BindingList<MClientInfo> GetClientCollection()
        {
            // Sorting Is_Main_Client in descending order lists the main client before all others.
            BindingList<MClientInfo> clients = BizEntityHelper.GetBindingList<MClientInfo>("ORDER BY Is_Main_Client DESC", false, false);

            // A null result becomes an empty list, so callers can bind to it without a null check.
            if (clients==null) clients = new BindingList<MClientInfo>();
            return clients;
        }

        /// <summary>
        /// 注销客户端
        /// </summary>
        public void LogoutClient(MClientInfo model)
        {
            // A null model is ignored instead of reaching the delete call.
            if (model == null) return;

            //客户端登录注销操作
            DataAccess.BizEntityHelper.DeleteModel(model);
        }

        /// <summary>
        /// 客户端退出系统（也具有注销所有客户端的功能）
        /// </summary>
        public void LogoutSoftware()
        {
            BRegisterManage bll = new BRegisterManage();
            bll.Clear();
        }
    }
}
