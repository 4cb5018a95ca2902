/*
 * Keeps a grid's column visibility, width and display order in step with a column-style submenu,
 * and saves each change through the style data helper. The submenu (BindMenuCollect) begins with
 * three fixed entries: Recover, Manage and a separator. One checkable item per column follows, and
 * its Tag holds that column's MColumnStyle, which is how lookups find a column's item.
 * InitStyleMenus fills the items, a click toggles one column, Recover reloads the stored default
 * styles, and Manage reapplies LocalStyles after its dialog returns OK. While this code changes
 * grid columns itself it sets BeginReSetStyle, so callers can ignore the grid events that result.
 * CurrentGridView, BindMenuCollect and MainColumnMenu must be assigned before the menu methods
 * run.
 */
using BRIRITOR.UStyle.Properties;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using BRIRITOR.UStyle.StyleManage;
using System.Data.SqlClient;


namespace BRIRITOR.UStyle.GridEx
{
    internal class ColumnStyleManage
    {

        #region "参数"

        /// <summary>
        /// Root menu shared with the caller; the getter creates one only if none was assigned
        /// through the setter.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip m_MainColumnMenu;

        /// <summary>
        /// Grid whose columns are shown, hidden, resized and reordered; StyleSource and DataHelper
        /// are both reached through it.
        /// </summary>
        UDataGridViewExtend m_CurrentGridView;

        /// <summary>
        /// Fixed entries are cached on first read, so the same instances are re-added each time the
        /// submenu is cleared and rebuilt.
        /// </summary>
        System.Windows.Forms.ToolStripMenuItem m_RecoverMeunItem;

        System.Windows.Forms.ToolStripMenuItem m_ManageMenuItem;

        System.Windows.Forms.ToolStripSeparator m_ColumnSeparator;

        /// <summary>
        /// 上下文菜单的固定菜单项数
        /// </summary>
        int m_FixedColumnCount;

        #endregion

        #region "构造函数"

        public ColumnStyleManage()
        {
            // Recover, Manage and the separator come before the column items, so a column with
            // DisplayIndex n belongs at submenu position n + 3.
            m_FixedColumnCount = 3;
        }

        #endregion

        #region "属性"

        /// <summary>
        /// 表格控制类
        /// </summary>
        internal DataGridViewStyleConfig StyleSource
        {
            // Reading this before CurrentGridView is assigned throws a NullReferenceException;
            // every style and data-helper lookup in this class goes through it.
            get { return this.CurrentGridView.BindGridStyle; }
        }

        /// <summary>
        /// 数据访问
        /// </summary>
        internal IDataGridViewHelper DataHelper
        {
            get { return this.StyleSource.StyleDataHelper; }
        }

        /// <summary>
        /// 表格
        /// </summary>
        public UDataGridViewExtend CurrentGridView
        {
            get { return m_CurrentGridView; }
            set { m_CurrentGridView = value; }

        }

        /// <summary>
        /// 上下文菜单
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip MainColumnMenu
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
            set { m_MainColumnMenu = value; }
        }

        /// <summary>
        /// 绑定上下文菜单
        /// </summary>
        public System.Windows.Forms.ToolStripItemCollection BindMenuCollect { get; set; }
        
        /// <summary>
        /// 恢复设定 菜单
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem RecoverMenuItem
        {
            get
            {
                if (m_RecoverMeunItem == null)
                {
                    // Built once and reused, so its Click handler is attached only once even
                    // though the submenu is refilled many times.
                    m_RecoverMeunItem = CreateRecoverMenu();
                }
                return m_RecoverMeunItem;
            }
        }
        /// <summary>
        /// 管理设定 菜单
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem ManageMenuItem
        {
            get
            {
                if (m_ManageMenuItem == null)
                {
                    m_ManageMenuItem = CreateManageMenu();
                }
                return m_ManageMenuItem;
            }
        }
        /// <summary>
        /// 分隔符菜单
        /// </summary>
        public System.Windows.Forms.ToolStripSeparator ColumnSeparator
        {
            get
            {
                if (m_ColumnSeparator == null)
                {
                    m_ColumnSeparator = new ToolStripSeparator();
                    m_ColumnSeparator.Name = "ColumnSeparator";
                    // Its Tag is not an MColumnStyle, so scans that look for column entries pass
                    // over it.
                    m_ColumnSeparator.Tag = string.Empty;
                }
                return m_ColumnSeparator;
            }
        }

        /// <summary>
        /// 执行默认样式
        /// </summary>
        public bool BeginReSetStyle { get; set; }

        #endregion


        #region "恢复菜单"

        /// <summary>
        /// 创建恢复菜单
        /// </summary>
        ToolStripMenuItem CreateRecoverMenu()
        {
            ToolStripMenuItem tsm = new ToolStripMenuItem();
            tsm.Name = "MainMenuItemDefault";
            tsm.Tag = string.Empty;
            tsm.Text = ResourcesEx.H_013;
            tsm.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ColumnStyle_Recover);
            tsm.Click += new EventHandler(tsmDefault_Click);
            return tsm;
        }

        /// <summary>
        /// 创建管理菜单
        /// </summary>
        ToolStripMenuItem CreateManageMenu()
        {
            ToolStripMenuItem tsm = new ToolStripMenuItem();
            tsm.Name = "MainMenuItemManage";
            tsm.Tag = string.Empty;
            tsm.Text = ResourcesEx.H_014;
            tsm.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.ColumnStyle_Manage);
            tsm.Click += new EventHandler(tsmManage_Click);
            return tsm;
        }

        /// <summary>
        /// 恢复菜单单击事件
        /// </summary>
        void tsmDefault_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            //开始执行样式限制
            BeginReSetStyle = true;
            // BeginReSetStyle stays true for the whole reload, so the width and order changes it
            // pushes into the grid are not saved back as user edits.
            RecoveDefaultStyles();
            //结束执行样式限制
            BeginReSetStyle = false;
        }

        /// <summary>
        /// 管理菜单单击事件
        /// </summary>
        void tsmManage_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            //执行单击事件
            UColumnStyleForm myForm = new UColumnStyleForm();
            // The dialog receives this manager. Only an OK result reapplies LocalStyles to the
            // grid and submenu; any other result leaves them as they were.
            myForm.StyleManage = this;
            DialogResult ret = myForm.ShowDialog();
            if (ret == DialogResult.OK)
            {
                //开始执行样式限制
                BeginReSetStyle = true;
                ReflashDefaultStyles();
                //结束执行样式限制
                BeginReSetStyle = false;
            }
        }

        #endregion

        #region "列风格菜单方法"

        /// <summary>
        /// 创建 上下文菜单 菜单项
        /// </summary>
        ToolStripMenuItem CreateColumnStyleMenu(string menuName, string title, bool isChecked)
        {
            ToolStripMenuItem tsm = new ToolStripMenuItem();
            // The Tag starts as the caption. CreateStyleMenus then replaces it with the
            // MColumnStyle, which the click handler and the lookup scans depend on.
            tsm.Name = "MainMenuItem_" + menuName;
            tsm.Tag = title;
            tsm.Text = title;
            tsm.Checked = isChecked;
            tsm.Click += OnClickStyleMenu;
            // The selection column's entry is disabled, so it cannot be hidden through the menu.
            if (menuName == Common.ControlConst.SELECT_COLUMN_NAME)
                tsm.Enabled = false;

            return tsm;
        }

        /// <summary>
        /// Toggles one column: the check mark flips first. Then, if the item carries an
        /// MColumnStyle and the grid has that column, the grid column and the style take the new
        /// state and the style's Owner is saved.
        /// </summary>
        void OnClickStyleMenu(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;

            // Flipped by hand, e.g. a checked item becomes unchecked and, below, hides its column.
            item.Checked = !item.Checked;

            MColumnStyle columnStyle = item.Tag as MColumnStyle;
            if (columnStyle == null)
                return;

            // If the grid lacks this column, the mark stays toggled but nothing is applied or
            // saved.
            if (this.CurrentGridView.Columns.Contains(columnStyle.ColumnName))
            {
                this.CurrentGridView.Columns[columnStyle.ColumnName].Visible = item.Checked;

                columnStyle.Visible = item.Checked;

                this.DataHelper.SaveColumnStyles(columnStyle.Owner);
            }
        }


        #endregion

        #region "加载栏位设定"

        /// <summary>
        /// 创建列样式菜单
        /// </summary>
        void CreateStyleMenus(System.Windows.Forms.ToolStripItemCollection myMenuCollect)
        {
            // Without LocalStyles no column items are added, and only the fixed entries remain.
            if (this.StyleSource.LocalStyles == null)
                return;

            foreach (MColumnStyle item in this.StyleSource.LocalStyles.Items)
            {
                ToolStripMenuItem toolMenu = CreateColumnStyleMenu(item.ColumnName, item.Caption, item.Visible);
                // Tagging with the style object lets clicks and later scans map the item back to
                // its column.
                toolMenu.Tag = item;
                toolMenu.Checked = item.Visible;
                // Example: DisplayIndex 0 gives position 3, right after the separator. When the
                // position is greater than MainColumnMenu's item count, the item is appended
                // instead of inserted.
                int toolMenuIndex = item.DisplayIndex + m_FixedColumnCount;
                if (toolMenuIndex > this.MainColumnMenu.Items.Count)
                    myMenuCollect.Add(toolMenu);
                else
                    myMenuCollect.Insert(toolMenuIndex, toolMenu);
                // Applies the stored visibility to the grid column, if the grid has one with this
                // name.
                if (this.CurrentGridView.Columns.Contains(item.ColumnName))
                {
                    this.CurrentGridView.Columns[item.ColumnName].Visible = item.Visible;
                }
            }
        }

        #endregion

        #region "恢复设置 加载默认样式"

        /// <summary>
        /// 恢复栏位样式
        /// </summary>
        ToolStripMenuItem RecoverColumnStyle(string columnName, int width, int displayIndex, bool isVisible)
        {
            // Scans the submenu from the end for the item tagged with this column's style. Skipped
            // entries reset itemRet to null, so with the Recover item at position 0 a miss returns
            // null. On a match, the check mark, the tagged style (marked Modify) and the grid
            // column all take the given values.
            ToolStripMenuItem itemRet = null;
            for (int i = this.BindMenuCollect.Count - 1; i >= 0; i--)
            {
                itemRet = this.BindMenuCollect[i] as ToolStripMenuItem;
                if (itemRet == null)
                    continue;

                MColumnStyle columnStyle = itemRet.Tag as MColumnStyle;
                if (columnStyle == null)
                {
                    itemRet = null;
                    continue;
                }
                if (columnName == columnStyle.ColumnName)
                {
                    //更新菜单显示状态
                    itemRet.Checked = isVisible;
                    //更新栏位样式
                    columnStyle.Visible = isVisible;
                    columnStyle.Width = width;
                    columnStyle.DisplayIndex = displayIndex;
                    columnStyle.State = ColumnStyleStates.Modify;
                    //更新栏位
                    this.CurrentGridView.Columns[columnStyle.ColumnName].Visible = isVisible;
                    this.CurrentGridView.Columns[columnStyle.ColumnName].Width = width;
                    this.CurrentGridView.Columns[columnStyle.ColumnName].DisplayIndex = displayIndex;
                    break;
                }
            }
            return itemRet;
        }

        /// <summary>
        /// 根据自定义样式 获取菜单
        /// </summary>
        SortedList<int, ToolStripMenuItem> GetDefaultStyleMenuItems(List<MColumnStyle> myDefaultStyles)
        {
            // Keyed by display index, so the submenu can be rebuilt in display order. Two styles
            // with the same DisplayIndex make SortedList.Add throw ArgumentException. Columns with
            // no matching menu item are left out.
            SortedList<int, ToolStripMenuItem> ret = new SortedList<int, ToolStripMenuItem>();
            foreach (MColumnStyle iOrgColumn in myDefaultStyles)
            {
                ToolStripMenuItem item = RecoverColumnStyle(iOrgColumn.ColumnName, iOrgColumn.Width, iOrgColumn.DisplayIndex, iOrgColumn.Visible);
                if (item == null)
                    continue;
                ret.Add(iOrgColumn.DisplayIndex, item);
            }
            return ret;
        }

        /// <summary>
        /// 根据表格数据 获取菜单
        /// </summary>
        SortedList<int, ToolStripMenuItem> GetDefaultStyleMenuItems(List<DataGridViewColumn> myDefaultStyles)
        {
            // Same as the style-based overload, but the values come from each grid column's Name,
            // Width, DisplayIndex and Visible.
            SortedList<int, ToolStripMenuItem> ret = new SortedList<int, ToolStripMenuItem>();
            foreach (DataGridViewColumn iOrgColumn in myDefaultStyles)
            {
                ToolStripMenuItem item = RecoverColumnStyle(iOrgColumn.Name, iOrgColumn.Width, iOrgColumn.DisplayIndex, iOrgColumn.Visible);
                if (item == null)
                    continue;
                ret.Add(iOrgColumn.DisplayIndex, item);
            }
            return ret;
        }

        /// <summary>
        /// 根据来源 重新装载 菜单项
        /// </summary>
        void RecoveDefaultStyles()
        {
            //根据指定的配置加载
            ColumnStyleCollection orgDefaultStyles = DataHelper.ReadDefaultColumnStyles(this.StyleSource.GridStyleName);
            SortedList<int, ToolStripMenuItem> menuList = null;

            // DefaultItems wins when present; otherwise the read collection's own Items are
            // applied as the defaults.
            if (orgDefaultStyles.DefaultItems != null)
                menuList = GetDefaultStyleMenuItems(orgDefaultStyles.DefaultItems);
            else
                menuList = GetDefaultStyleMenuItems(orgDefaultStyles.Items);

            //清除旧菜单
            BindMenuCollect.Clear();

            // The fixed entries are re-added first so column items start at position 3 again, then
            // they follow in ascending DisplayIndex. Example: keys 0, 2, 1 end up in positions 3,
            // 4 and 5 as 0, 1, 2.
            BindMenuCollect.Add(RecoverMenuItem);

            BindMenuCollect.Add(ManageMenuItem);

            BindMenuCollect.Add(ColumnSeparator);

            //重新绑定菜单
            for (int i = 0; i < menuList.Count; i++) { BindMenuCollect.Add(menuList.Values[i]); };

            // The current LocalStyles are saved, then replaced by the defaults read above; later
            // saves write the new collection.
            DataHelper.SaveColumnStyles(this.StyleSource.LocalStyles);

            this.StyleSource.LocalStyles = orgDefaultStyles;
        }

        #endregion

        #region "管理设定"

        /// <summary>
        /// 根据自定义样式 获取菜单
        /// </summary>
        SortedList<int, ToolStripMenuItem> GetLocalStyleMenuItems(List<MColumnStyle> myDefaultStyles)
        {
            // Applies LocalStyles after the Manage dialog. Entries in Delete state remove their
            // grid column and are dropped from the list. The other entries update their menu item
            // and grid column through ReSetColumnStyle, then are keyed by DisplayIndex, where a
            // duplicate makes Add throw.
            SortedList<int, ToolStripMenuItem> ret = new SortedList<int, ToolStripMenuItem>();
            for (int i = 0; i < myDefaultStyles.Count; i++)
            {
                MColumnStyle iOrgColumn = myDefaultStyles[i];

                if (iOrgColumn.State == ColumnStyleStates.Delete)
                {
                    //删除
                    int colDisplayIndex = this.CurrentGridView.Columns[iOrgColumn.ColumnName].Index;
                    this.CurrentGridView.Columns.RemoveAt(colDisplayIndex);

                    myDefaultStyles.RemoveAt(i);
                    // Stepping back re-examines the entry that shifted into slot i. Example:
                    // removing at i = 2 sets i to 1, and the loop increment returns to 2.
                    i = i - 1;

                    continue;
                }
                else
                {
                    ToolStripMenuItem item = ReSetColumnStyle(iOrgColumn);
                    if (item == null)
                        continue;
                    ret.Add(iOrgColumn.DisplayIndex, item);
                }

            }
            return ret;
        }

        /// <summary>
        /// 设置栏位样式
        /// </summary>
        ToolStripMenuItem ReSetColumnStyle(MColumnStyle newStyle)
        {
            // Same backward Tag scan as RecoverColumnStyle, except the incoming State is copied
            // instead of being forced to Modify.
            ToolStripMenuItem itemRet = null;

            for (int i = this.BindMenuCollect.Count - 1; i >= 0; i--)
            {
                itemRet = this.BindMenuCollect[i] as ToolStripMenuItem;
                if (itemRet == null)
                    continue;

                MColumnStyle columnStyle = itemRet.Tag as MColumnStyle;
                if (columnStyle == null)
                {
                    itemRet = null;
                    continue;
                }

                if (newStyle.ColumnName == columnStyle.ColumnName)
                {
                    //更新菜单显示状态
                    itemRet.Checked = newStyle.Visible;
                    //更新栏位样式
                    columnStyle.Visible = newStyle.Visible;
                    columnStyle.Width = newStyle.Width;
                    columnStyle.DisplayIndex = newStyle.DisplayIndex;
                    columnStyle.State = newStyle.State;
                    //更新栏位
                    this.CurrentGridView.Columns[columnStyle.ColumnName].Visible = newStyle.Visible;
                    this.CurrentGridView.Columns[columnStyle.ColumnName].Width = newStyle.Width;
                    this.CurrentGridView.Columns[columnStyle.ColumnName].DisplayIndex = newStyle.DisplayIndex;
                    break;
                }
            }
            return itemRet;
        }

        /// <summary>
        /// 刷新配置 加载菜单项
        /// </summary>
        void ReflashDefaultStyles()
        {
            // Must run before the submenu is cleared, because ReSetColumnStyle finds items by
            // scanning the current BindMenuCollect.
            SortedList<int, ToolStripMenuItem> menuList = GetLocalStyleMenuItems(this.StyleSource.LocalStyles.Items);

            //清除旧菜单
            BindMenuCollect.Clear();

            BindMenuCollect.Add(RecoverMenuItem);

            BindMenuCollect.Add(ManageMenuItem);

            BindMenuCollect.Add(ColumnSeparator);

            //重新绑定菜单
            for (int i = 0; i < menuList.Count; i++) { BindMenuCollect.Add(menuList.Values[i]); };

            // Persists the edited styles, with entries in Delete state already removed from the
            // list.
            DataHelper.SaveColumnStyles(this.StyleSource.LocalStyles);
        }

        #endregion

        #region "Grid事件封装"

        /// <summary>
        /// 更新栏位宽度
        /// </summary>
        public void SaveStyleWidth(string columnName, int columnWidth)
        {
            //更新列头 菜单宽度  
            for (int i = 0; i < this.BindMenuCollect.Count; i++)
            {
                // The menu item's style is updated first and the LocalStyles entry after it. Both
                // are marked Modify before LocalStyles is saved.
                ToolStripMenuItem item = this.BindMenuCollect[i] as ToolStripMenuItem;

                if (item == null)
                    continue;

                MColumnStyle columnStyle = item.Tag as MColumnStyle;
                if (columnStyle == null)
                    continue;

                if (columnStyle.ColumnName == columnName)
                {
                    columnStyle.Width = columnWidth;
                    columnStyle.State = ColumnStyleStates.Modify;
                    break;
                }
            }

            // Looked up separately because the LocalStyles entry need not be the same object as
            // the menu item's Tag. A column missing from LocalStyles still triggers a save of the
            // unchanged list.
            MColumnStyle mySubItem = this.StyleSource.LocalStyles.Items.Find(mySub => mySub.ColumnName == columnName);
            if (mySubItem != null)
            {
                mySubItem.Width = columnWidth;
                mySubItem.State = ColumnStyleStates.Modify;
            }

            //同步数据
            this.DataHelper.SaveColumnStyles(this.StyleSource.LocalStyles);
        }

        /// <summary>
        /// 更新栏位显示顺序
        /// </summary>
        public void SaveColumnDisplayIndex(string columnName, int columnDisplayIndex)
        {
            //更新列头 菜单顺序  
            if (this.BindMenuCollect == null)
                return;

            for (int i = 0; i < this.BindMenuCollect.Count; i++)
            {
                ToolStripMenuItem item = this.BindMenuCollect[i] as ToolStripMenuItem;

                if (item == null)
                    continue;

                MColumnStyle columnStyle = item.Tag as MColumnStyle;
                if (columnStyle == null)
                    continue;

                if (columnStyle.ColumnName == columnName)
                {
                    columnStyle.DisplayIndex = columnDisplayIndex;
                    columnStyle.State = ColumnStyleStates.Modify;
                    // Reinserts the item at DisplayIndex + 3, e.g. display index 2 goes to
                    // position 5. The loop breaks straight after, so the changed collection is not
                    // iterated further.
                    this.BindMenuCollect.Insert(columnStyle.DisplayIndex + m_FixedColumnCount, item);
                    break;
                }
            }

            MColumnStyle mySubItem = this.StyleSource.LocalStyles.Items.Find(mySub => mySub.ColumnName == columnName);
            if (mySubItem != null)
            {
                mySubItem.DisplayIndex = columnDisplayIndex;
                mySubItem.State = ColumnStyleStates.Modify;
            }

            //同步数据
            this.DataHelper.SaveColumnStyles(this.StyleSource.LocalStyles);

        }


        #endregion

        #region "公共方法"

        /// <summary>
        /// Builds the column items with BeginReSetStyle raised, so the save handlers ignore grid
        /// changes made during loading.
        /// </summary>
        public void InitStyleMenus(System.Windows.Forms.ToolStripItemCollection myMenuCollect)
        {
            //开始执行样式限制
            BeginReSetStyle = true;
            CreateStyleMenus(myMenuCollect);
            //结束执行样式限制
            BeginReSetStyle = false;
        }

        #endregion

    }
}
