/*
 * Reads the link category records through the local default data helper and returns the list
 * unchanged. FrmLinksInfo lays them out as labelled rows of link items.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace BRIRITOR.CysaRel.Manage.SystemSetting.Links
{
    /// <summary>
    /// 菜单管理业务类
    /// </summary>
    class BLinksManage
    {
        /// <summary>
        /// 获取链接菜单集合
        /// </summary>
        public List<MLinksSort> GetLinksCollection()
        {
            List<MLinksSort> myColl = DataAccess.LocalDefaultHelper.GetList<MLinksSort>("", true,false);
            return myColl;
        }
    }
}
