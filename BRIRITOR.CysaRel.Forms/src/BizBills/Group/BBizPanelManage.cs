/*
 * Shows a group of bill entry panels as tabs in a UTabControl, one per sub-module of
 * BillFormConfig, with a drop-down menu whose check marks decide which tabs are open. Per-user
 * load settings come from Sys_L_Group_Load; each MLoadConfig holds its panel in BindPanel and is
 * the Tag of both its menu item and its tab page, which is how the handlers find it. All
 * properties must be set before InitBillPanel, which also creates the page cache used later.
 * Switching tabs submits the old panel and pushes its model to the others, and visibility changes
 * are saved with BizEntityHelper.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills.Group
{
    using BRIRITOR.Common;
    using BRIRITOR.Common.DBUtility.RJEntity;
    using BRIRITOR.Common.IO;
    using BRIRITOR.CysaRel;
    using BRIRITOR.CysaRel.AuthInfo;
    using BRIRITOR.CysaRel.Forms.BizBills;
    using static BRIRITOR.CysaRel.DataAccess;
    using BRIRITOR.CysaRel.Forms.Properties;
    using BRIRITOR.UStyle;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 单据面板管理
    /// </summary>
    internal class BBizPanelManage
    {
        /// <summary>
        /// Tab pages by BillModuleId; hidden pages stay here, so showing a bill again reuses its
        /// page and panel instead of building new ones.
        /// </summary>
        Dictionary<String, TabPage> m_LoadPageList;
        UTabControl m_BindContainer;
        /// <summary>
        /// The page whose panel is submitted on the next tab switch; null until InitBillPanel
        /// selects a page.
        /// </summary>
        TabPage m_PreviousPage;
        String m_FormModuleId;
        MBillGroupConfig m_BillFormConfig;
        ContextMenuStrip m_BillsDropMenu;
        BEnterManage m_EnterManager;
        ReadBizObjectEventHandle m_ReadBizObject;

        public String FormModuleId
        {
            get
            {
                return this.m_FormModuleId;
            }

            set
            {
                this.m_FormModuleId = value;
            }
        }

        public MBillGroupConfig BillFormConfig
        {
            get
            {
                return this.m_BillFormConfig;
            }

            set
            {
                this.m_BillFormConfig = value;
            }
        }

        public ContextMenuStrip BillsDropMenu
        {
            get
            {
                return this.m_BillsDropMenu;
            }

            set
            {
                this.m_BillsDropMenu = value;
            }
        }

        public UTabControl BindContainer
        {
            get
            {
                return this.m_BindContainer;
            }

            set
            {
                // Each assignment adds the add, close and selecting handlers to the assigned
                // control.
                this.m_BindContainer = value;
                this.m_BindContainer.AfterClickAddButton += new AddPageEventHandle(m_BindContainer_AfterClickAddButton);
                this.m_BindContainer.AfterClickCloseButton += new EventHandler(m_BindContainer_AfterClickCloseButton);
                this.m_BindContainer.Selecting += new TabControlCancelEventHandler(m_BindContainer_Selecting); 
            }
        }

        public BEnterManage EnterManager
        {
            get
            {
                return this.m_EnterManager;
            }

            set
            {
                this.m_EnterManager = value;
            }
        }

        public ReadBizObjectEventHandle ReadBizObject
        {
            get
            {
                return this.m_ReadBizObject;
            }

            set
            {
                this.m_ReadBizObject = value;
            }
        }

        /// <summary>
        /// Adds one menu item per load config, opens a tab for each checked item and selects the
        /// page for defGroupId, or the first tab if that bill has no tab. The defGroupId item is
        /// checked even when its stored IsVisible is false, without changing the stored value. A
        /// duplicate BillModuleId in the list makes the dictionary Add throw.
        /// </summary>
        public void InitBillPanel(String defGroupId)
        {
            List<MLoadConfig> list = this.GetLoadConfigList();
            this.m_LoadPageList = new Dictionary<String, TabPage>();
            TabPage defPage = null;
            // Layout is suspended while the tabs are added and resumed once after the loop.
            this.BindContainer.SuspendLayout();
            foreach (var billFormConfig in list)
            {
                ToolStripMenuItem menu = this.CreateBillMenu(billFormConfig);
                menu.Tag = billFormConfig;
                this.BillsDropMenu.Items.Add(menu);
                if (billFormConfig.BillModuleId == defGroupId)
                {
                    if (!menu.Checked) menu.Checked = true;
                }
                if (menu.Checked)
                {
                    TabPage page = this.CreateEnteringPanel(billFormConfig);
                    this.BindContainer.TabPages.Add(page);
                    this.m_LoadPageList.Add(billFormConfig.BillModuleId, page);
                    billFormConfig.BindPanel.RefreshData();
                    if (billFormConfig.BillModuleId == defGroupId) defPage = page;
                }
            }
            this.BindContainer.ResumeLayout(false);
            if (this.BindContainer.TabPages.Count > 0)
            {
                if (defPage == null) defPage = this.BindContainer.TabPages[0];
                // If this selection raises Selecting, the handler returns early because
                // m_PreviousPage is still null, so no submit runs during startup.
                this.BindContainer.SelectedTab = defPage;
                this.m_PreviousPage = this.BindContainer.SelectedTab;
            }
        }

        /// <summary>
        /// 刷新表单数据
        /// </summary>
        public void RefreshData(IModelOperate model)
        {
            // Every tab gets the same model, so a null model is rejected before any panel changes;
            // tabs whose Tag is not an MLoadConfig are skipped.
            if (model == null) throw new CysaRelException(ExceptionType.Debug, Resources.H_2123);
            foreach (TabPage page in this.BindContainer.TabPages)
            {
                MLoadConfig config = page.Tag as MLoadConfig;
                if (config == null) continue;
                config.BindPanel.CurrentModel = model;
                config.BindPanel.RefreshData();
            }
        }

        /// <summary>
        /// 保存当前选中子窗体上的数据
        /// </summary>
        public void SubmitAllData()
        {
            // Only the selected tab's panel is submitted; when no tab is selected, nothing
            // happens.
            if (this.BindContainer.SelectedTab == null) return;
            MLoadConfig config = this.BindContainer.SelectedTab.Tag as MLoadConfig;
            config.BindPanel.SubmitData();
        }

        /// <summary>
        /// 刷新菜单
        /// </summary>
        /// <param name="myCollection"></param>
        public void RefreshMenus(List<MLoadConfig> myCollection)
        {
            // Clears every tab, keeps the first two menu items, then adds back the bill items in
            // myCollection order, so tabs and menu follow the new order. Each config in
            // myCollection must match an existing item by BillModuleId, or the dictionary lookup
            // throws; items not in myCollection are dropped. The old config's BindPanel moves to
            // the new config before SetTabPageVisible refreshes it, and a cached page is reused.
            this.BindContainer.TabPages.Clear();
            ToolStripItem formItem = this.BillsDropMenu.Items[0];
            ToolStripItem cancelItem = this.BillsDropMenu.Items[1];
            Dictionary<String, ToolStripMenuItem> exitItems = new Dictionary<String, ToolStripMenuItem>();
            foreach (ToolStripItem menu in this.BillsDropMenu.Items)
            {
                MLoadConfig config = menu.Tag as MLoadConfig;
                if (config == null) continue;
                exitItems.Add(config.BillModuleId, menu as ToolStripMenuItem);
            }
            this.BillsDropMenu.Items.Clear();
            this.BillsDropMenu.Items.Add(formItem);
            this.BillsDropMenu.Items.Add(cancelItem);
            foreach (var config in myCollection)
            {
                ToolStripMenuItem menu = exitItems[config.BillModuleId];
                menu.Checked = config.IsVisible;
                this.BillsDropMenu.Items.Add(menu);
                MLoadConfig localConfig = menu.Tag as MLoadConfig;
                config.BindPanel = localConfig.BindPanel;
                menu.Tag = config;
                SetTabPageVisible(menu, config, false);
            }
        }

        /// <summary>
        /// 获取加载配置列表
        /// </summary>
        /// <returns></returns>
        public List<MLoadConfig> GetLoadConfigList()
        {
            // Starts from the stored configs (or defaults) and adds a config for each sub-module
            // with none. New ones are numbered from SubModuleIds.Count upward, after the default
            // range: with three sub-modules and a stored list holding two, the missing one gets
            // ShowIndex 3. A sub-module absent from the current user's ModuleList is removed from
            // the result, even if its config was just created and saved. Stored configs whose
            // BillModuleId is not a sub-module are kept, with no name set. The result is sorted by
            // ShowIndex ascending.
            List<MLoadConfig> myList = this.SubGetLoadConfigList();
            int index = this.BillFormConfig.SubModuleIds.Count;
            foreach (var mySubModuleId in BillFormConfig.SubModuleIds)
            {
                MLoadConfig localConfig = myList.Find(myItem => myItem.BillModuleId == mySubModuleId);
                if (localConfig == null)
                {
                    localConfig = this.CreateLocalConfig(mySubModuleId, index);
                    myList.Add(localConfig);
                    index++;
                }
                MModuleDefine define = UserPersonalize.UserInfo.ModuleList.Find(myItem => myItem.ModuleId == mySubModuleId);
                if (define == null)
                {
                    myList.Remove(localConfig);
                    continue; 
                }
                else localConfig.BillModuleName = define.ModuleName;
            }
            ObjectComparer<MLoadConfig> comparer = new ObjectComparer<MLoadConfig>(typeof(MLoadConfig), @"ShowIndex", Direction.ASC);
            myList.Sort(comparer);
            return myList;
        }

        /// <summary>
        /// 创建输入界面
        /// </summary>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        TabPage CreateEnteringPanel(MLoadConfig myConfig)
        {
            // A null panel from the factory stops the build with an error shown to the user.
            IGroupBills groupBills = this.BillFormConfig.OnCreateEnteringPanel(myConfig.BillModuleId);
            if (groupBills == null) throw new CysaRelException(String.Format(Resources.H_2123, myConfig), ExceptionType.Show);
            // The ReadBizObject delegate must already be set, since it supplies the starting model
            // for the new panel.
            groupBills.CurrentModel = this.ReadBizObject();
            myConfig.BindPanel = groupBills;  //绑定对象实例
            groupBills.BindPanel.Dock = DockStyle.Fill;
            this.EnterManager.AddBindControl(new Control[] { groupBills.BindPanel });
        
            TabPage page = new TabPage();
            page.Name = "NewBillPage_" + myConfig.BillModuleId;
            page.Text = myConfig.BillModuleName;
            page.BackColor = Color.Transparent;
            
            // The Tag is what RefreshData, the close handler and Selecting read to find this
            // page's config and panel.
            page.Tag = myConfig;
            //把panel放到tabpage
            page.Controls.Add(groupBills.BindPanel); 
            return page;
        }

        /// <summary>
        /// 点击添加单据按钮产生的处理方法
        /// </summary>
        void m_BindContainer_AfterClickAddButton(Rectangle myRect)
        {
            try
            {
                Point loc = myRect.Location;
                // Places the menu just below the add button: a button at (100, 5) that is 20 high
                // opens the menu at (100, 25) in BindContainer coordinates.
                loc.Offset(0, myRect.Height);
                this.BillsDropMenu.Show(this.BindContainer, loc);
            }
            catch (Exception e)
            {
                UMessageBox.Exception(e);
            }
        }

        /// <summary>
        /// 点击关闭单据按钮产生的处理方法
        /// </summary>
        void m_BindContainer_AfterClickCloseButton(Object sender, EventArgs e)
        {
            try
            {
                // The sender is the tab page being closed; its config is matched to the menu item
                // by BillModuleId.
                TabPage page = sender as TabPage;
                MLoadConfig config = page.Tag as MLoadConfig;
                foreach (ToolStripItem menuItem in this.BillsDropMenu.Items)
                {
                    MLoadConfig localConfig = menuItem.Tag as MLoadConfig;
                    if (localConfig == null) continue;
                    if (config.BillModuleId != localConfig.BillModuleId) continue;
                    ToolStripMenuItem item = menuItem as ToolStripMenuItem;
                    if (item == null) continue;
                    // Unchecking the item makes SetTabPageVisible remove the tab, which stays
                    // cached; the new visibility is then saved.
                    item.Checked = !item.Checked;
                    localConfig.IsVisible = item.Checked;
                    this.SetTabPageVisible(item, localConfig, false);
                    BizEntityHelper.UpdateModel(localConfig);
                    break;
                }
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }
        
        /// <summary>
        /// 切换标签时 保存切换前标签的数据 同时 刷新其他页面
        /// </summary>
        void m_BindContainer_Selecting(Object sender, TabControlCancelEventArgs e) 
        {
            if (this.m_PreviousPage == null) return;
            try
            {
                // Submits the page being left, then gives every other tab the left page's model
                // and refreshes it, so all tabs show the same object.
                MLoadConfig preConfig = this.m_PreviousPage.Tag as MLoadConfig;
                preConfig.BindPanel.SubmitData();
                foreach (TabPage page in this.BindContainer.TabPages)
                {   
                    MLoadConfig myConfig = page.Tag as MLoadConfig;
                    if (myConfig.BillModuleId == preConfig.BillModuleId) continue;
                    myConfig.BindPanel.CurrentModel = preConfig.BindPanel.CurrentModel;
                    myConfig.BindPanel.RefreshData(); 
                }
                // Reached only when submit and refresh succeed. On an exception the error is shown
                // and the switch is cancelled, so the user stays on the page whose edits failed.
                this.m_PreviousPage = e.TabPage;
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
                e.Cancel = true;
            }

        }

        /// <summary>
        /// 更新本地配置
        /// </summary>
        /// <param name="myCollection"></param>
        public void UpdateLocalConfig(List<MLoadConfig> myCollection)
        {
            // Saves every config in myCollection inside one transaction.
            BizEntityHelper.ExecuteInTransaction(myHelper =>
            {
                foreach (MLoadConfig myLocalConfig in myCollection)
                {
                    myHelper.ModifyModel(myLocalConfig, new String[0]);
                }
            });
        }


        /// <summary>
        /// 从服务端重新获取的配置加载信息
        /// </summary>
        List<MLoadConfig> SubGetLoadConfigList()
        {
            // Both values are embedded in the SQL text, with single quotes doubled by EscapeSql.
            String sqlcmd = String.Format(@"Select * From Sys_L_Group_Load With (Nolock) Where User_Sign = '{0}' And Form_Module_Id = '{1}'", 
                EscapeSql(UserPersonalize.UserInfo.UserId), EscapeSql(this.FormModuleId));
            List<MLoadConfig> myResult = BizEntityHelper.GetList<MLoadConfig>(sqlcmd, false, true);
            // Default configs are built only when the query returns null, each with ShowIndex
            // equal to its position and saved at once. An empty list gets none here, so
            // GetLoadConfigList numbers all sub-modules from SubModuleIds.Count: with three they
            // get 3, 4 and 5.
            if (myResult == null)
            {
                myResult = new List<MLoadConfig>();
                for (int index = 0; index < this.BillFormConfig.SubModuleIds.Count; index++)
                {
                    MLoadConfig config = this.CreateLocalConfig(this.BillFormConfig.SubModuleIds[index], index);
                    myResult.Add(config);
                }
            }
            return myResult;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        static String EscapeSql(String value)
        {
            // Doubles each single quote, so "ab'c" becomes "ab''c"; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 创建新的本地配置消息
        /// </summary>
        MLoadConfig CreateLocalConfig(String billModuleId, int myIndex)
        {
            // Gets a new UUID key and starts visible, and is saved right away, so a second
            // creation for the same bill adds another row.
            MLoadConfig myConfig = new MLoadConfig(true);
            myConfig.BillModuleId = billModuleId;
            myConfig.ConfigId = LocalCodeManage.CreateUUID();
            myConfig.FormModuleId = this.FormModuleId;
            myConfig.IsVisible = true;  //默认这些都是可加载的
            myConfig.ShowIndex = myIndex;
            myConfig.UserSign = UserPersonalize.UserInfo.UserId;
            BizEntityHelper.UpdateModel(myConfig);
            return myConfig;
        }

        /// <summary>
        /// 创建单据菜单选项
        /// </summary>
        ToolStripMenuItem CreateBillMenu(MLoadConfig myConfig)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = myConfig.BillModuleName;
            item.Name = "Tag_" + myConfig.BillModuleId;
            // The Tag is set by the caller, because myMenu_Click and SetTabPageVisible read the
            // config from it.
            item.Checked = myConfig.IsVisible;
            item.Click += new EventHandler(myMenu_Click);
            return item;
        }
     
        /// <summary>
        /// 单击添加单据菜单项
        /// </summary>
        void myMenu_Click(Object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            try
            {
                MLoadConfig config = item.Tag as MLoadConfig;
                // The check mark is toggled before SetTabPageVisible, which reads it to decide
                // whether to show or remove the tab; a shown tab is also selected. IsVisible is
                // updated and saved only after the tab change succeeds.
                item.Checked = !item.Checked;
                this.SetTabPageVisible(item, config, true);
                config.IsVisible = item.Checked;
                BizEntityHelper.UpdateModel(config);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 设置标签页是否显示
        /// </summary>
        void SetTabPageVisible(ToolStripMenuItem myMenu, MLoadConfig myConfig, Boolean isSelected)
        {
            // Unchecked removes the cached page from the tab control without discarding it.
            // Checked builds and caches the page if needed, refreshes its panel, appends it after
            // the existing tabs and selects it when isSelected is true.
            if (myMenu == null || myConfig == null) return;
            TabPage page = null;
            if (this.m_LoadPageList.ContainsKey(myConfig.BillModuleId)) page = this.m_LoadPageList[myConfig.BillModuleId];
            if (!myMenu.Checked)
            {
                if (page != null) this.BindContainer.TabPages.Remove(page);
            }
            else
            {
                if (page == null)
                {
                    page = this.CreateEnteringPanel(myConfig);
                    this.m_LoadPageList.Add(myConfig.BillModuleId, page);
                }
                myConfig.BindPanel.RefreshData();
                this.BindContainer.TabPages.Add(page);
                if (isSelected) this.BindContainer.SelectedTab = page;
            }
        }
    }
}
