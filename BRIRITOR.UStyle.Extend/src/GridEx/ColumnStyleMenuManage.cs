/*
 * Attaches a column-style submenu to a grid's context menu and forwards the grid's width and order
 * changes to a ColumnStyleManage. LoadGridViewColumnStyle creates a fresh ColumnStyleManage that
 * shares this grid and root menu, then either attaches and fills the submenu or removes it. The
 * submenu goes into the grid's existing context menu, or into a root menu this class creates and
 * assigns when the grid has none. Its DropDownItems become BindMenuCollect, which both save
 * methods require before doing anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.UStyle.StyleManage;
using System.Drawing.Printing;
using System.Data.SqlClient;


namespace BRIRITOR.UStyle.GridEx
{
    class ColumnStyleMenuManage
    {
        #region "参数"

        /// <summary>
        /// 表格
        /// </summary>
        UDataGridViewExtend m_CurrentGridView;

        #endregion

        #region "构造函数"

        public ColumnStyleMenuManage(UDataGridViewExtend sender)
        {
            m_CurrentGridView = sender;
        }

        #endregion

        #region "属性"

        /// <summary>
        /// 根菜单
        /// </summary>
        System.Windows.Forms.ContextMenuStrip m_MainColumnMenu;
        /// <summary>
        /// 根菜单
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip MainColumnMenu
        {
            get
            {
                if (m_MainColumnMenu == null)
                {
                    m_MainColumnMenu = new ContextMenuStrip();

                    m_MainColumnMenu.Name = "MainColumnMenu";
                }
                return m_MainColumnMenu;
            }
            set
            {
                m_MainColumnMenu = value;
            }
        }

        /// <summary>
        /// 绑定上下文菜单
        /// </summary>
        System.Windows.Forms.ToolStripMenuItem m_SubColumnMenu;

        /// <summary>
        /// 绑定上下文菜单
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem SubColumnMenu
        {
            get
            {
                if (m_SubColumnMenu == null)
                {
                    m_SubColumnMenu = new ToolStripMenuItem();
                    m_SubColumnMenu.Name = "MenuItemColumnStyle";
                    m_SubColumnMenu.Text = ResourcesEx.H_012;
                    m_SubColumnMenu.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ColumnStyle_Setting);
                    m_SubColumnMenu.Tag = string.Empty;
                    // Visibility is read from AlawayHideStyleMenu only when the item is first
                    // built; later changes to that flag do not reach it.
                    m_SubColumnMenu.Visible = !this.m_CurrentGridView.AlawayHideStyleMenu;

                }
                return m_SubColumnMenu;
            }
            set
            {
                m_SubColumnMenu = value;
            }
        }

        /// <summary>
        /// 绑定上下文菜单项
        /// </summary>
        System.Windows.Forms.ToolStripItemCollection m_BindMenuCollect;

        /// <summary>
        /// 绑定上下文菜单项
        /// </summary>
        public System.Windows.Forms.ToolStripItemCollection BindMenuCollect
        {
            get { return m_BindMenuCollect; }
            set { m_BindMenuCollect = value; }
        }

        /// <summary>
        /// 是否需要重新绑定
        /// </summary>
        public bool IsReBindData { get; set; }

        /// <summary>
        /// 栏位屏蔽处理类
        /// </summary>
        private ColumnStyleManage StyleRealizeObj { get; set; }

        #endregion

        #region "设置 栏位菜单属性"

        /// <summary>
        /// 显示栏位菜单
        /// </summary>
        void SetColumnMenuVisible(bool isVisible)
        {
            if (isVisible)
                CreateColumnMenu();
            else HideColumnMenu();
        }

        /// <summary>
        /// 创建 上下文菜单
        /// </summary>
        void CreateColumnMenu()
        {
            // A rebind detaches the submenu and empties it so it can be refilled. Example: a grid
            // menu that held only this submenu becomes empty, is dropped, and the root menu is
            // attached again below.
            if (this.IsReBindData)
            {
                if (this.m_CurrentGridView.ContextMenuStrip != null)
                {
                    if (this.m_CurrentGridView.ContextMenuStrip.Items.Contains(this.SubColumnMenu))
                        this.m_CurrentGridView.ContextMenuStrip.Items.Remove(this.SubColumnMenu);
                }

                this.SubColumnMenu.DropDownItems.Clear();
                if (this.m_CurrentGridView.ContextMenuStrip != null && this.m_CurrentGridView.ContextMenuStrip.Items.Count == 0)
                    this.m_CurrentGridView.ContextMenuStrip = null;
                
                this.IsReBindData = false;
            }
            
            // With no grid menu, the class's own root menu is assigned and holds the submenu;
            // otherwise the submenu is appended to the grid's existing menu.
            if (this.m_CurrentGridView.ContextMenuStrip == null)
            {
                this.m_CurrentGridView.ContextMenuStrip = MainColumnMenu;
                this.MainColumnMenu.Items.Add(this.SubColumnMenu);
                BindMenuCollect = this.SubColumnMenu.DropDownItems;
            }
            else
            {
                this.m_CurrentGridView.ContextMenuStrip.Items.Add(this.SubColumnMenu);
                BindMenuCollect = this.SubColumnMenu.DropDownItems;
            }

            // Filling happens only when the collection is empty, so a repeat call without
            // IsReBindData keeps the existing items.
            CreateGridColumnMenu(BindMenuCollect);
        }

        /// <summary>
        /// 关闭 上下文菜单
        /// </summary>
        void HideColumnMenu()
        {
            if (this.m_CurrentGridView.ContextMenuStrip == null)
                return;

            // Uses the field rather than the property, so hiding never creates the submenu just to
            // remove it.
            if (m_SubColumnMenu != null && this.m_CurrentGridView.ContextMenuStrip.Items.Contains(m_SubColumnMenu))
                this.m_CurrentGridView.ContextMenuStrip.Items.Remove(m_SubColumnMenu);
        }


        /// <summary>
        /// 创建栏位菜单
        /// </summary>
        void CreateGridColumnMenu(System.Windows.Forms.ToolStripItemCollection myMenuCollect)
        {
            // Any existing items mean the submenu was already built, so nothing is added twice.
            if (myMenuCollect.Count > 0)
                return;

            // The fixed entries go in first, giving the three-item offset ColumnStyleManage uses
            // to position column items.
            myMenuCollect.Add(StyleRealizeObj.RecoverMenuItem);

            myMenuCollect.Add(StyleRealizeObj.ManageMenuItem);

            myMenuCollect.Add(StyleRealizeObj.ColumnSeparator);

            // ColumnStyleManage gets the same collection, so its rebuilds and reorders act on the
            // submenu the user sees.
            StyleRealizeObj.BindMenuCollect = BindMenuCollect;

            StyleRealizeObj.InitStyleMenus(myMenuCollect);
        }

        #endregion

        #region "边界处理"

        /// <summary>
        /// 触发装载栏位屏蔽模块
        /// </summary>
        public void LoadGridViewColumnStyle(DataGridViewStyleConfig sender, bool isShowMenu)
        {
            if (sender == null)
                return;

            //栏位菜单

            StyleRealizeObj = new ColumnStyleManage();

            // Each load makes a new ColumnStyleManage that shares this grid and root menu before
            // the submenu is shown or hidden.
            StyleRealizeObj.CurrentGridView = m_CurrentGridView;
            StyleRealizeObj.MainColumnMenu = MainColumnMenu;
            SetColumnMenuVisible(isShowMenu);

        }

        #endregion

        #region "Grid中事件处理"

        /// <summary>
        /// 更新栏位宽度
        /// </summary>
        public void SaveColumnWidth(string columnName, int columnWidth, bool isShowColumnMenu)
        {
            // Returns without saving when the menu is off, when it was never built, or while
            // ColumnStyleManage is applying styles itself, so its own grid changes are not stored
            // as user edits.
            if (!isShowColumnMenu)
                return;

            // Within this class, BindMenuCollect is assigned only after StyleRealizeObj exists, so
            // passing this check means the next lines have an object to read.
            if (this.BindMenuCollect == null)
                return;

            if (this.StyleRealizeObj.BeginReSetStyle)
                return;

            this.StyleRealizeObj.SaveStyleWidth(columnName, columnWidth);

        }

        /// <summary>
        /// 更新栏位显示顺序
        /// </summary>
        public void SaveColumnDisplayIndex(string columnName, int columnDisplayIndex, bool isShowColumnMenu)
        {
            // Same guards as SaveColumnWidth before the new display index is stored.
            if (!isShowColumnMenu)
                return;

            if (this.BindMenuCollect == null)
                return;

            if (this.StyleRealizeObj.BeginReSetStyle)
                return;

            this.StyleRealizeObj.SaveColumnDisplayIndex(columnName, columnDisplayIndex);
        }

        #endregion

    }
}
