/*
 * Supplies the grid's right-click menu and the print split button for a bills-management view, on
 * top of PrintAbstract. Derived classes provide the menu items through the virtual Create methods,
 * which return null here. Print items are built once per module id and cached. Each time the print
 * drop-down opens, the previous module's items are swapped out for the current module's. Grid
 * menus are handed to a BGridMenuManage together with this object's delegates and flags, and
 * plugin menus are cached per module and state pair. ReadModuleId must be set before menus are
 * used, and CreateMainPrintMenu must run before the drop-down opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BRIRITOR.UStyle;
using BRIRITOR.Common;
using BRIRITOR.ReportPrint;
using BRIRITOR.ReportPrint.Model;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using System.Data;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary>
    /// 右键菜单管理
    /// 1、右键菜单
    /// 2、打印菜单
    /// </summary>
    public abstract class ManageMenuAbstract : PrintAbstract
    {
        #region 成员

        /// <summary>
        /// Cache of plugin menu lists, with one entry per module and state pair; CreatePluginMenus
        /// searches it linearly.
        /// </summary>
        private List<PluginConfig> m_PluginMenuList;
        /// <summary>
        /// Module id whose print items are currently in the drop-down. It starts null, so the first
        /// opening builds items unless the module id read at that time is also null.
        /// </summary>
        private string m_PreviousPrintModuleId = null;
        /// <summary>
        /// 主打印菜单
        /// </summary>
        private ToolStripSplitButton m_MainPrintMenu = null;
        /// <summary>
        /// Print items per module id, each non-empty list headed by a separator. A module whose
        /// creator returned null keeps a null entry, so it is never built again.
        /// </summary>
        private Dictionary<string, List<ToolStripItem>> m_PrintMenuList;

        #endregion

        #region 属性

        /// <summary>
        /// ModuleId and the print menu logic both invoke this delegate, so it must be assigned
        /// before either is used; invoking an unset delegate throws.
        /// </summary>
        internal ReadStringEventHandle ReadModuleId { get; set; }

        public string StateId {
            get {
                return this.ReadStateId();
            }
        }

        /// <summary>
        /// StateId invokes this delegate, and InitGridMenu passes it on, so it must be assigned
        /// first.
        /// </summary>
        internal ReadStringEventHandle ReadStateId { get; set; }

        public string ModuleId {
            get {
                return this.ReadModuleId();
            }
        }

        public bool ShowGroupLine { get; set; }

        /// <summary>
        /// 是否支持打印
        /// </summary>
        public bool SupportPrint { get; set; }

        public int PrintItemOffset { get; set; }
        /// <summary>
        /// 获取当前行
        /// </summary>
        public ReadCurrentRowEventHandle GetCurrentRow { get; internal set; }
        /// <summary>
        /// 插件管理类
        /// </summary>
        internal BBizManagePlugin PluginManager { get; set; }
        /// <summary>
        /// 优先创建状态菜单
        /// </summary>
        public bool PriorityCreateStateMenus { get; set; }
        /// <summary>
        /// 是否禁用暂存状态
        /// </summary>
        internal bool DisableTempState { get; set; }

        #endregion

        #region ctor

        public ManageMenuAbstract()
        {
            // The collections are created here so cache lookups work before any menu has been
            // built.
            this.PrintItemOffset = 2;
            m_PrintMenuList = new Dictionary<string, List<ToolStripItem>>();
            m_PluginMenuList = new List<PluginConfig>();
        }

        #endregion

        #region 创建打印菜单

        /// <summary>
        /// Errors raised while refreshing the print items are shown in a message box instead of
        /// escaping the event handler.
        /// </summary>
        private void m_MainPrintMenu_DropDownOpening( object sender, EventArgs e )
        {
            try
            {
                this.InitSubPrintMenus();
            }
            catch( Exception ec )
            {
                UMessageBox.Exception( ec );
            }
        }

        /// <summary>
        /// Replaces the module-specific print items when the module changes. For example, the list
        /// [separator, A, B] is inserted last to first at index 2: B, then A, then the separator.
        /// They end up in the order separator, A, B, right after the first two existing entries.
        /// </summary>
        private void InitSubPrintMenus()
        {
            var lastModuleId = m_PreviousPrintModuleId;
            var newModuleId = this.ReadModuleId();
            //与上一次的模块相同就中止
            if( newModuleId == lastModuleId )
            {
                return;
            }
            // Items are removed only for a non-empty previous id. Its key is always present,
            // because GetPrintModuleSubMenuList added it before the id was recorded.
            if( !string.IsNullOrEmpty( lastModuleId ) )
            {
                var lastMenuList = this.m_PrintMenuList[lastModuleId];
                if( lastMenuList != null )
                {
                    foreach( var myMenu in lastMenuList )
                    {
                        m_MainPrintMenu.DropDownItems.Remove( myMenu );
                    }
                }
            }

            var printSubItemList = this.GetPrintModuleSubMenuList( newModuleId );
            // A null list means there is nothing to insert. The id is still recorded, so the next
            // opening for the same module returns early.
            if( printSubItemList == null )
            {
                m_PreviousPrintModuleId = newModuleId;
                return;
            }
            //反向插入
            for( int i = printSubItemList.Count - 1; i >= 0; i-- )
            {
                ToolStripItem myItem = printSubItemList[i];
                m_MainPrintMenu.DropDownItems.Insert( 2, myItem );
            }
            m_PreviousPrintModuleId = newModuleId;
        }

        /// <summary>
        /// Returns the cached list if the module id has been seen before. Otherwise it calls
        /// CreatePrintModuleMenus once, puts a separator in front of a non-empty result, and caches
        /// the result even when it is null or empty.
        /// </summary>
        private List<ToolStripItem> GetPrintModuleSubMenuList( string myModuleId )
        {
            List<ToolStripItem> printSubItemList = null;
            if( this.m_PrintMenuList.ContainsKey( myModuleId ) )
            {
                printSubItemList = this.m_PrintMenuList[myModuleId];
            }
            else
            {
                printSubItemList = this.CreatePrintModuleMenus( myModuleId );
                if( printSubItemList != null && printSubItemList.Count > 0 )
                {
                    var mySeparator = new ToolStripSeparator();
                    printSubItemList.Insert( 0, mySeparator );
                }
                //加入菜单集合
                m_PrintMenuList.Add( myModuleId, printSubItemList );
            }
            return printSubItemList;
        }

        /// <summary>
        /// Override to supply print items for a module; returning null or an empty list adds
        /// nothing to the drop-down.
        /// </summary>
        protected virtual List<ToolStripItem> CreatePrintModuleMenus( string moduleId )
        {
            return null;
        }

        #endregion

        #region 获取打印资源

        /// <summary>
        /// Reads the selected rows together with their module id and turns them into a print
        /// source. The module id is handed back to the caller through the out parameter.
        /// </summary>
        protected MSourceCollection GetPrintSource( out string moduleId )
        {
            List<DataRowView> rowList = this.ReadSelectedRows( out moduleId );
            //已经检查的记录
            var sourceList = this.CreatePrintSource( moduleId, rowList );
            return sourceList;
        }

        #endregion

        #region 菜单

        /// <summary>
        /// Calls the base class's CreateButton explicitly, not the one declared below. It hooks
        /// DropDownOpening so the print items follow the current module, and it sets the button
        /// that InitSubPrintMenus edits.
        /// </summary>
        internal ToolStripItem CreateMainPrintMenu()
        {
            m_MainPrintMenu = base.CreateButton() as ToolStripSplitButton;
            m_MainPrintMenu.DropDownOpening += new EventHandler( m_MainPrintMenu_DropDownOpening );
            return m_MainPrintMenu;
        }
        /// <summary>
        /// Always throws a CysaRelException of type ConfigException.
        /// </summary>
        public ToolStripItem CreateButton()
        {
            throw new CysaRelException( string.Format( Resources.H_2112, "写在派生类中" ), ExceptionType.ConfigException );
        }

        /// <summary>
        /// The flags and delegates are copied to the manager at call time. Later changes to
        /// ShowGroupLine, PriorityCreateStateMenus or DisableTempState on this object do not reach
        /// it.
        /// </summary>
        internal void InitGridMenu( ContextMenuStrip gridRightMenu, ToolStripMenuItem changeStateItem )
        {
            var myMenuManager = new BGridMenuManage();
            myMenuManager.CreateCommonMenu = this.CreateGridCommonMenus;
            myMenuManager.ChangeStateItem = changeStateItem;
            myMenuManager.ReadModuleId = this.ReadModuleId;
            myMenuManager.ReadStateId = this.ReadStateId;
            myMenuManager.CreateModuleMenu = this.CreateGridModuleMenus;
            myMenuManager.CreateStateMenu = this.CreateGridStateMenus;
            myMenuManager.ShowGroupLine = this.ShowGroupLine;
            myMenuManager.ReadPluginMenus = this.CreatePluginMenus;
            myMenuManager.PriorityCreateStateMenus = this.PriorityCreateStateMenus;
            myMenuManager.DisableTempState = this.DisableTempState;
            myMenuManager.InitGridMenu( gridRightMenu );
        }

        /// <summary>
        /// 创建公共菜单
        /// </summary>
        /// <returns></returns>
        protected virtual List<ToolStripItem> CreateGridCommonMenus()
        {
            return null;
        }

        protected virtual List<ToolStripItem> CreateGridModuleMenus( string moduleId )
        {
            return null;
        }

        protected virtual List<ToolStripItem> CreateGridStateMenus( string stateId )
        {
            return null;
        }

        #endregion

        /// <summary>
        /// 插件菜单
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="stateId"></param>
        /// <returns></returns>
        private List<ToolStripItem> CreatePluginMenus( string moduleId, string stateId )
        {
            // Looks for the cached entry matching both ids, and asks PluginManager only when there
            // is no match. The result is cached even when null, so each pair reaches PluginManager
            // at most once; PluginManager must be set before the first miss.
            var myItem = this.m_PluginMenuList.Find(
                delegate( PluginConfig candidate )
                {
                    return candidate.ModuleId == moduleId
                            && candidate.StateId == stateId;
                } );
            if( myItem == null )
            {
                myItem = new PluginConfig();
                myItem.ModuleId = moduleId;
                myItem.StateId = stateId;
                myItem.MenuList = this.PluginManager.CreatePluginRightMenu( moduleId, stateId );
                this.m_PluginMenuList.Add( myItem );
            }
            return myItem.MenuList;
        }

        #region ***缓存结构体***

        /// <summary>
        /// Cache entry for the plugin menus of one module and state pair.
        /// </summary>
        private class PluginConfig
        {
            /// <summary>
            /// 模块Id
            /// </summary>
            public string ModuleId { get; set; }

            /// <summary>
            /// 状态Id
            /// </summary>
            public string StateId { get; set; }

            /// <summary>
            /// 右键菜单列表
            /// </summary>
            public List<ToolStripItem> MenuList { get; set; }
        }

        #endregion
    }
}
