/*
 * Lists the system-setting modules and the refresh contract for setting panels.
 */
namespace BRIRITOR.CysaRel.Manage.SystemSetting
{
    /// <summary>
    /// 系统设置中的功能模块；名称即模块的排序编号（SortId）
    /// </summary>
    public enum SystemModules
    {
        /// <summary>
        /// Unknown takes value 0, the default for an unset variable of this type.
        /// </summary>
        Unknown,
        RegisteManage,
        UserManage,
        AccountManage,
        PopedomManage,
        CodeManage,
        NoticeManage,
        StyleManage,
        LogoutManage,
        ClientManage,
        PageMode
    }

    /// <summary>
    /// 系统设置中可刷新数据的功能面板
    /// </summary>
    internal interface IManagePanel
    {
        /// <summary>
        /// Reloads the panel's displayed data on demand.
        /// </summary>
        void RefreshData();
    }
}
