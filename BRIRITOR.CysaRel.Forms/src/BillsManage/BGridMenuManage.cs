/*
 * Keeps a grid's right-click menu in step with the current module and state by inserting cached
 * groups of items at a fixed position each time the menu opens. InitGridMenu must run first: it
 * stores the menu, hooks its Opening event, appends the common items and fixes the insertion
 * index. On each opening the handler reads both ids through callbacks. If either id changed, it
 * removes the previous module and state groups and inserts the groups for the new ids. Plugin
 * items are then replaced on every opening. Module and state groups are built once per id by
 * callbacks and kept in dictionaries for reuse.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.UStyle;
using System.ComponentModel;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// Grid动态右键菜单加载控制
    /// </summary>
    internal class BGridMenuManage
    {
        /// <summary>
        /// Module id whose group is currently in the menu; null or empty means there is nothing to
        /// remove.
        /// </summary>
        private string m_PreviousModuleId;
        private ContextMenuStrip m_GridMainMenu;
        /// <summary>
        /// 动态模块菜单列表
        /// </summary>
        private Dictionary<string, List<ToolStripItem>> m_ModuleMenuList;
        /// <summary>
        /// 新建菜单索引位置
        /// </summary>
        private int m_GridMenuIndex;
        /// <summary>
        /// State id whose group is currently in the menu; compared with the new id on each opening.
        /// </summary>
        private string m_PreviousStateId;
        /// <summary>
        /// Per-state cache of items, filled the same way as the module cache and keyed by state id.
        /// </summary>
        private Dictionary<string, List<ToolStripItem>> m_StateMenuList;
        /// <summary>
        /// Plugin items inserted at the last opening, kept so they can be removed at the next
        /// opening.
        /// </summary>
        private List<ToolStripItem> m_PluginMenus;

        public BGridMenuManage()
        {
            // Stays 0 until InitGridMenu sets the real insertion point.
            this.m_GridMenuIndex = 0;
            this.m_ModuleMenuList = new Dictionary<string, List<ToolStripItem>>();
            this.m_StateMenuList = new Dictionary<string, List<ToolStripItem>>();
        }

        /// <summary>
        /// 是否显示组分割线
        /// </summary>
        public bool ShowGroupLine { get; set; }

        /// <summary>
        /// 变更状态菜单
        /// </summary>
        public ToolStripMenuItem ChangeStateItem { get; set; }

        /// <summary>
        /// 读取模块已创建的菜单数据
        /// </summary>
        internal ReadStringEventHandle ReadModuleId { get; set; }

        /// <summary>
        /// 读取状态已创建的菜单数据
        /// </summary>
        internal ReadStringEventHandle ReadStateId { get; set; }

        /// <summary>
        /// 创建公共的菜单
        /// </summary>
        public CreateMenuEventHandle CreateCommonMenu { get; set; }

        /// <summary>
        /// Called only the first time a module id is seen; its list, even null, is cached under
        /// that id.
        /// </summary>
        public CreateSpecialMenuEventHandle CreateModuleMenu { get; set; }

        /// <summary>
        /// Called only the first time a state id is seen; its result is cached like module menus.
        /// </summary>
        public CreateSpecialMenuEventHandle CreateStateMenu { get; set; }

        /// <summary>
        /// Called on every opening with both ids; the result is never cached.
        /// </summary>
        public CreateConditionMenuEventHandle ReadPluginMenus { get; set; }

        /// <summary>
        /// 优先呈现状态菜单
        /// </summary>
        public bool PriorityCreateStateMenus { get; set; }

        /// <summary>
        /// 不禁用临时保存单
        /// </summary>
        internal bool DisableTempState { get; set; }

        /// <summary>
        /// 初始化菜单,仅创建公共菜单
        /// </summary>
        /// <param name="gridRightMenu"></param>
        internal void InitGridMenu(ContextMenuStrip gridRightMenu)
        {
            m_GridMainMenu = gridRightMenu;
            gridRightMenu.Opening += new CancelEventHandler(this.gridRightMenu_Opening);

            // Dynamic groups are inserted starting from position 5, moved past any common items.
            this.m_GridMenuIndex = 5;//公共菜单项

            List<ToolStripItem> commonMenus = this.CreateCommonMenu();
            if (commonMenus != null && commonMenus.Count > 0)
            {
                foreach (ToolStripItem item in commonMenus)
                    gridRightMenu.Items.Add(item);

                // The separator goes after the common items and counts toward the index, e.g. 3
                // common items give 5 + 3 + 1 = 9.
                ToolStripSeparator lineSeparator = new ToolStripSeparator();
                gridRightMenu.Items.Add(lineSeparator);
                this.m_GridMenuIndex += commonMenus.Count + 1;
            }

            gridRightMenu.Refresh();
        }

        /// <summary>
        /// 菜单开始弹出时触发，如果单据页变化则重新创建单据页和状态相关菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridRightMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                string myModuleId = ReadModuleId();
                string myStateId = ReadStateId();

                // Hides the change-state item for the temporary-save state unless DisableTempState
                // is set.
                ChangeStateItem.Visible = (myStateId != FormConfig.TempSaveStateId || this.DisableTempState);

                // True means both groups were removed and must be inserted again, even if only one
                // id changed.
                bool change = RemoveDynamicMenus(myModuleId, myStateId);
                if (change)
                {
                    // Both groups are inserted at the same index, so the one inserted second ends
                    // up above. With this flag set, the state group appears above the module
                    // group; otherwise the module group is on top.
                    if (PriorityCreateStateMenus)
                    {
                        this.InitGridModuleMenus(myModuleId);
                        this.InitGridStateMenus(myStateId);
                    }
                    else//动态添加状态菜单前优先添加业务模块菜单，形成新建工作太明显
                    {
                        this.InitGridStateMenus(myStateId);
                        this.InitGridModuleMenus(myModuleId);
                    }

                }
                // Runs even when the ids are unchanged, and inserts at the same index, so plugin
                // items sit above both groups.
                InitPluginMenus(myModuleId, myStateId);
            }
            catch (Exception ex)
            {
                // Errors from any callback are shown in a message box; the menu still opens
                // because e.Cancel is not set.
                UMessageBox.Exception(ex);
            }

        }

        #region module menu

        /// <summary>
        /// 先移除不同ModuleId或StateId的菜单
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <param name="myStateId"></param>
        private bool RemoveDynamicMenus(string myModuleId, string myStateId)
        {
            // Plain string comparison, so going from null to an empty string counts as a change.
            bool change = myModuleId != m_PreviousModuleId || myStateId != m_PreviousStateId;
            if (!change)
                return false;

            //如果模块变化我们把动态添加的菜单都移除            
            RemoveModuleMenus();
            // Both groups are removed together, because the caller reinserts both.
            RemoveStateMenus();
            return true;
        }

        /// <summary>
        /// 加载当前模块动态菜单
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <returns></returns>
        private void InitGridModuleMenus(string myModuleId)
        {
            // Recorded before lookup, so an id with no items is still remembered and its null or
            // empty cache entry can be found on removal.
            m_PreviousModuleId = myModuleId;

            List<ToolStripItem> moduleSubMenus = this.GetGridModuleSubMenuList(myModuleId);
            if (moduleSubMenus == null || moduleSubMenus.Count == 0)
                return;

            // Inserting from the last item to the first at one index keeps list order, e.g. A,B,C
            // at 9 end as A at 9, B at 10, C at 11.
            for (int i = moduleSubMenus.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = moduleSubMenus[i];
                m_GridMainMenu.Items.Insert(this.m_GridMenuIndex, item);
            }
        }

        /// <summary>
        /// 获取当前模块的动态菜单项
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <returns></returns>
        private List<ToolStripItem> GetGridModuleSubMenuList(string myModuleId)
        {
            List<ToolStripItem> itemList = null;
            if (m_ModuleMenuList.ContainsKey(myModuleId))
                itemList = m_ModuleMenuList[myModuleId];
            else
            {
                itemList = this.CreateModuleMenu(myModuleId);
                // The separator is added once, when the group is first created. Cached lists
                // already contain it, so it is not added again.
                if (ShowGroupLine && itemList != null && itemList.Count > 0)
                {
                    ToolStripSeparator lineSeparator = new ToolStripSeparator();
                    itemList.Insert(0, lineSeparator);
                }
                // The same item instances are reused at every later insertion.
                m_ModuleMenuList.Add(myModuleId, itemList);
            }

            return itemList;
        }

        /// <summary>
        /// 移除所有模块菜单
        /// </summary>
        private void RemoveModuleMenus()
        {
            if (!string.IsNullOrEmpty(m_PreviousModuleId))
            {
                //按实际的情况判断
                List<ToolStripItem> lastMenus = m_ModuleMenuList[m_PreviousModuleId];
                // A module cached as null leaves nothing in the menu to remove.
                if (lastMenus != null)
                {
                    foreach (ToolStripItem item in lastMenus)
                        m_GridMainMenu.Items.Remove(item);
                }
            }
        }

        #endregion

        #region state menu

        /// <summary>
        /// 加载当前状态动态菜单
        /// </summary>
        /// <param name="myStateId"></param>
        /// <returns></returns>
        private void InitGridStateMenus(string myStateId)
        {
            // Recorded before lookup, for the same reason as the module id.
            m_PreviousStateId = myStateId;

            List<ToolStripItem> stateSubMenus = this.GetGridStateSubMenuList(myStateId);

            if (stateSubMenus == null || stateSubMenus.Count == 0)
                return;

            // Reverse insertion keeps the state items in their list order at the insertion index.
            for (int i = stateSubMenus.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = stateSubMenus[i];
                m_GridMainMenu.Items.Insert(this.m_GridMenuIndex, item);
            }
        }

        /// <summary>
        /// 获取当前状态的动态菜单项
        /// </summary>
        /// <param name="myStateId"></param>
        /// <returns></returns>
        private List<ToolStripItem> GetGridStateSubMenuList(string myStateId)
        {
            List<ToolStripItem> itemList = null;

            if (m_StateMenuList.ContainsKey(myStateId))
                itemList = m_StateMenuList[myStateId];
            else
            {
                itemList = this.CreateStateMenu(myStateId);
                // A leading separator is added only for non-empty groups, and only once before
                // caching.
                if (ShowGroupLine && itemList != null && itemList.Count > 0)
                {
                    ToolStripSeparator lineSeparator = new ToolStripSeparator();
                    itemList.Insert(0, lineSeparator);
                }
                m_StateMenuList.Add(myStateId, itemList);
            }

            return itemList;
        }

        /// <summary>
        /// 移除所有状态菜单
        /// </summary>
        private void RemoveStateMenus()
        {
            if (!string.IsNullOrEmpty(m_PreviousStateId))
            {
                //按实际的情况判断
                List<ToolStripItem> lastMenus = m_StateMenuList[m_PreviousStateId];
                // A null cache entry means no state items were inserted.
                if (lastMenus != null)
                {
                    foreach (ToolStripItem item in lastMenus)
                        m_GridMainMenu.Items.Remove(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// 加载插件菜单
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="stateId"></param>
        private void InitPluginMenus(string moduleId, string stateId)
        {
            // Items from the previous opening are removed first so plugin items never pile up.
            if (m_PluginMenus != null)
            {
                foreach (ToolStripItem item in m_PluginMenus)
                    m_GridMainMenu.Items.Remove(item);
            }

            m_PluginMenus = this.ReadPluginMenus(moduleId, stateId);

            // When the callback returns null, m_PluginMenus stays null and nothing is removed at
            // the next opening.
            if (m_PluginMenus == null)
                return;

            for (int i = m_PluginMenus.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = m_PluginMenus[i];
                m_GridMainMenu.Items.Insert(this.m_GridMenuIndex, item);
            }
        }

    }
}
