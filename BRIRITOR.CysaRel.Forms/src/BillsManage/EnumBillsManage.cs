namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// 单据管理界面的节点创建规则
    /// </summary>
    public enum NodeCreateTypes
    {
        /// <summary>
        /// 节点创建标准：顶层是单据的分类，分类节点下就是具体的单据状态，此模式适合于单据数据量超过 20 条以上  
        /// </summary>
        Standard,
        /// <summary>
        /// 节点创建规则：按模块优先顺序为节点创建规则，每个业务模块在树菜单独占一个顶层节点。此模式适合于每个模块数据量较少，而且按模块管理突出的情况下  
        /// </summary>
        ModulePriority
    }

    /// <summary>
    /// 单据管理节点里业务单据的显示模式
    /// </summary>
    public enum NodeDisplayModes
    {
        /// <summary>
        /// 不显示业务模块菜单
        /// </summary>
        HideMenu,
        /// <summary>
        /// 显示所有的业务菜单
        /// </summary>
        DisplayAllBill,
        /// <summary>
        /// 只显示存在业务单据的业务菜单
        /// </summary>
        DisplayExistBill
    }
}
