/*
 * Runs a list-and-tree screen for business records, and subclasses supply the parts that vary
 * through virtual factories and hooks. On load, the shared user configuration is read, the grid
 * reader, tree manager, menu manager and plugins are created, and the toolbar is locked when the
 * tree has no modules. Choosing a tree node, changing the date range or running a query builds a
 * filter and loads the paged grid. Afterwards AfterDataLoad puts the focus back on the remembered
 * row. New, open and copy open child forms that lock this window until they close. Saved changes
 * then refresh the tree counts and the grid from the current row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using BRIRITOR.Common;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.PaginationEx;
using BRIRITOR.CysaRel.Forms.BillsDate;
using BRIRITOR.CysaRel.Forms.BillsManage;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using BRIRITOR.CysaRel.Forms.BillsManage.BillsQuery;
using BRIRITOR.CysaRel.Forms.BillsManage.ConfigInfo;
using BRIRITOR.CysaRel.Forms.Search;
using BRIRITOR.CysaRel.Forms.BizBills;
using BRIRITOR.CysaRel.Forms.BizPlugin;
using BRIRITOR.CysaRel.Forms.BizPlugin.Model;
using BRIRITOR.CysaRel.PlugIn;
using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms
{
    public partial class ManageBaseForm : UBaseForm
    {
        #region ============变量定义============
        /// <summary>
        /// Reads and writes the persisted MUserManageConfig. Splitter moves, paging options and
        /// tree display-mode changes all go back through UpdateManageConfig on this instance.
        /// </summary>
        private BFormConfigManage m_FormConfigManage;
        //查询SQL
        private string m_QuerySql;

        //查询当前模块ID
        private string m_QueryModuleID;

        //旧的行
        private int m_OldRowIndex;

        //是否显示转变单据状态的菜单项
        private bool m_ShowChangeStatus;

        //业务管理的所有的配置信息
        private MUserManageConfig m_ManageConfig;

        //目录管理器
        private SortTreeAbstract m_TreeManager;

        //记录加载窗体
        private GridReadAbstract m_GridManager;

        //业务处理类
        private BBillsBizDeal m_BizDealManager;

        //单据业务插件管理
        private BBizManagePlugin m_PluginManager;

        //判断是否需要日期范围过滤
        private bool m_DateFilter;

        //绑定的跳转窗体
        private Action m_OpenNextForm;

        //禁止使用的菜单项
        private List<ToolStripItem> m_ForbiddenItems;
        #endregion


        #region ============属性============
        /// <summary>
        /// 获取或设置模板数据，默认不配置时为单据状态
        /// </summary>
        public string ModuleId { get; protected set; }

        /// <summary>
        /// 业务模块的名称
        /// </summary>
        public string BizModelName { get; protected set; }

        /// <summary>
        /// 日期过滤器的标题
        /// </summary>
        public string DateRangeTitle { get; protected set; }

        /// <summary>
        /// 日期查询逻辑的字段名
        /// </summary>
        public string DateFieldName { get; protected set; }

        /// <summary>
        /// 操作员类型。为空则为登记操作员
        /// </summary>
        public string OperFieldName { get; protected set; }

        /// <summary>
        /// 获取绑定的DataGridView的实例
        /// </summary>
        public UDataGridViewExtend BindDataGridView
        {
            // Goes straight to the grid inside the pagination control, so rows, selection and
            // filters seen here are the ones that control displays.
            get { return this.t_pgg_Bills.BindDataGridView; }
        }

        /// <summary>
        /// 是否支持状态拖动。默认在状态不同时进行拖动
        /// </summary>
        public bool SupportStateDrag { get; set; }

        /// <summary>
        /// 是否显示底部的Panel
        /// </summary>
        public bool ShowBottomPanel { get; set; }

        /// <summary>
        /// 树的标题
        /// </summary>
        public string TreeTitle { get; set; }

        /// <summary>
        /// 树的配置信息
        /// </summary>
        public MTreeSource TreeConfig 
        { 
            // Returns null until InitSortTree has created m_TreeManager during Load. Callers such
            // as GetCurrentSelectedRows and SubDeleteRecrod read TreeConfig members directly, so
            // they rely on Load having run.
            get 
            {
                if (m_TreeManager == null) return null;
                return m_TreeManager.CurrentSource;
            }
        }

        /// <summary>
        /// 是否显示转变状态菜单项
        /// </summary>
        public bool ShowChangeStatus
        {
            // The backing field starts as true in the constructor, so the change-status menu item
            // shows unless a subclass turns it off.
            get { return m_ShowChangeStatus; }
            set 
            { 
                // Keeps the field and the context menu item in step, so the item's visibility
                // follows the property even when it is set after Load.
                m_ShowChangeStatus = value;
                t_tsm_ChangeStatus.Visible = value;
            }
        }

        /// <summary>
        /// 新增或修改时是否以模式窗体显示。默认为false,以非模式窗体显示
        /// </summary>
        public bool IsModalDialogueBox { get; set; }

        /// <summary>
        /// 禁止临时存盘状态。仅当通过树上设置临时存盘状态时才启作用
        /// </summary>
        public bool DisableTempState { get; set; }

        /// <summary>
        /// 设置是否自动禁止无模块编号的菜单项。用于外键相关记录检查的单据禁用新增和复制
        /// </summary>
        public bool AutoDisableButtons { get; set; }

        /// <summary>
        /// 是否表示点击新增、修改或复制后弹出的窗口表示管理界面
        /// </summary>
        public bool IsShowManage { get; set; }
        #endregion


        #region ============构造函数============
        /// <summary>
        /// 构造函数
        /// </summary>
        public ManageBaseForm()
        {
            // Builds the designer controls first, because the defaults below and the plugin
            // manager binding refer to t_mem_Bill and t_tol_Main.
            InitializeComponent();

            // An empty query SQL means the grid shows a tree node's records. QueryBill sets it,
            // and GetModuleID then reads m_QueryModuleID rather than the tree selection.
            m_QuerySql = string.Empty;
            m_QueryModuleID = string.Empty;
            // Row index that AfterDataLoad tries to put the focus back on once a load finishes.
            // Zero means the first row.
            m_OldRowIndex = 0;
            m_ShowChangeStatus = true;
            // Date filtering stays on unless RemoveFunction(ButtonNames.DatePanel) takes the date
            // control away.
            m_DateFilter = true;
            AutoDisableButtons = true;
            IsShowManage = true;

            //设置窗体控制属性状态
            this.SupportEscapeExit = false;
            this.BizModelName = Resources.H_2069;
            this.SupportStateDrag = true;
            this.ShowBottomPanel = true;
            // The default operator column is S_LoginID. CreateDataFilter adds a data-permission
            // filter on it unless a subclass sets OperFieldName to empty.
            this.OperFieldName = "S_LoginID";

            //初始化插件管理的控件属性
            m_PluginManager = new BBizManagePlugin();
            // The plugin manager gets the context menu and toolbar before Load, so
            // LoadBizEnterPlugin can add its items to them.
            m_PluginManager.BindGridMenuStrip = t_mem_Bill;
            m_PluginManager.BindToolStrip = t_tol_Main;
        }
        #endregion


        #region ============操作============
        /// <summary>
        /// 获取当前模块ID,如果设置了查询相关信息时，先取查询的Module，若查询的和当前的模块为相同时取空值
        /// </summary>
        protected string GetModuleID()
        {
            // Outside query mode the module comes from the tree's selected node.
            if (string.IsNullOrEmpty(m_QuerySql))
            {
                return t_tvw_Module.GetSelectedModuleId();
            }
            else
            {
                // In query mode, a query over the form's own ModuleId returns empty, which callers
                // read as "no specific sub-module". NewBill then falls back to ModuleId, and the
                // New drop-down shows every entry.
                if (m_QueryModuleID == this.ModuleId) return string.Empty;
                return m_QueryModuleID;
            }
        }

        /// <summary>
        /// 获取当前选中的状态
        /// </summary>
        protected string GetStateId()
        {
            // Comes from the tree selection only. Unlike GetModuleID, it ignores query mode.
            return t_tvw_Module.GetSelectedStateId();
        }

        /// <summary>
        /// 获取当前选中的记录
        /// </summary>
        /// <param name="filterTempState">是否需要过滤临时保存单据</param>
        protected List<DataRowView> GetCurrentSelectedRows(bool filterTempState=false)
        {
            // Returns an empty list rather than null, so callers can iterate the result without
            // checking it.
            if (this.t_pgg_Bills.BindDataGridView.SelectedRows == null) return new List<DataRowView>();

            //暂存状态的状态列
            string myStateFieldName = this.TreeConfig.StateConfig?.FieldName;
            // With no state column configured, the temp-save filter cannot be evaluated, so it is
            // switched off and every selected row is returned.
            if (string.IsNullOrEmpty(myStateFieldName)) filterTempState = false;

            List<DataRowView> mySelectedRows = new List<DataRowView>();
            foreach (DataGridViewRow myRow in this.t_pgg_Bills.BindDataGridView.SelectedRows)
            {
                // DataBoundItem is the DataRowView behind each grid row, and the rest of the form
                // works with these views.
                DataRowView myDataRow = myRow.DataBoundItem as DataRowView;

                //过滤临时保存的单据
                if (filterTempState)
                {
                    string myState = myDataRow[myStateFieldName].ToString();
                    // This is a substring match. A state value containing TempSaveStateId anywhere
                    // counts as temp-saved and the row is skipped.
                    if (myState.Contains(FormConfig.TempSaveStateId)) continue;
                }
                mySelectedRows.Add(myDataRow);
            }

            //返回选中的记录
            return mySelectedRows;
        }
        #endregion


        #region ============窗体事件============
        /// <summary>
        /// Runs the setup in a fixed order. Visual settings come first. InitFormConfig creates
        /// m_BizDealManager and m_GridManager, which InitDateFilter and InitSortTree need. Menus
        /// and plugins follow. InitForbiddenMenus records the already disabled buttons before
        /// InitButtonState may lock the toolbar.
        /// </summary>
        private void ManageBaseForm_Load(object sender, EventArgs e)
        {
            // The designer creates the form without runtime services, so none of the configuration
            // or data loading runs there.
            if (this.DesignMode) return;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                //过滤查询操作
                if (FormConfig.ForbiddenManageFilter)
                {
                    t_txt_FilterValue.Visible = false;
                    t_btn_Filter.Visible = false;
                    t_uec_NodeSearch.Visible = false;
                }

                //设置背景颜色
                this.t_uec_DateFilter.BackColor = this.BackColor;
                // The form always opens maximized. The splitter distances set later in
                // InitManageSplitterDistance are therefore applied at the maximized size.
                this.WindowState = FormWindowState.Maximized;

                //设置日期过滤的逻辑样式
                if (string.IsNullOrEmpty(DateRangeTitle)) 
                    t_uec_DateFilter.Title = this.BizModelName;
                else 
                    t_uec_DateFilter.Title = this.DateRangeTitle;

                //设置右键菜单状态
                t_tsm_ChangeStatus.Visible = this.ShowChangeStatus;

                //控制树拖动样式
                if (this.ShowChangeStatus)
                    t_pgg_Bills.AllowDropGridData = this.SupportStateDrag;
                else
                    t_pgg_Bills.AllowDropGridData = false;

                //设置DataGrid的底部Panel是否显示
                t_spl_Bill.Panel2Collapsed = !this.ShowBottomPanel;

                //设置树的标题
                if (!string.IsNullOrEmpty(this.TreeTitle)) t_lbl_Title.Text = this.TreeTitle;

                //设置按钮标题
                this.SetButtonBizName();

                // Repaints before the configuration and tree loading, so the captions and
                // visibility set above show while the slower setup runs.
                this.Refresh();
                
                //初始化各种配置文件
                this.InitFormConfig();

                //初始化日期查询控件
                this.InitDateFilter();

                //初始化树的处理逻辑
                this.InitSortTree();

                //初始化菜单管理
                this.InitMenuManager();

                //加载业务插件
                m_PluginManager.LoadBizEnterPlugin(this.ModuleId, this, this.t_pnl_Receipt);

                //初始化禁用的菜单
                this.InitForbiddenMenus();

                //初始化设置按钮的状态
                this.InitButtonState();
            }
            catch (Exception myEx)
            {
                // Any setup failure, including the Notice exceptions thrown by base factories that
                // a subclass did not override, is shown to the user. Load then stops partway, so
                // later fields such as m_TreeManager or m_ForbiddenItems can stay null.
                UMessageBox.Exception(myEx);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion


        #region ============快捷键处理============
        /// <summary>
        /// 快捷键操作
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every key goes through this override, so the wait cursor is set and then reset in
            // finally even for keys passed on to the base class.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Handled shortcuts return true so the key goes no further. Keys not listed here
                // go to the base implementation.
                switch (keyData)
                {
                    case Keys.Control | Keys.Back | Keys.Space | Keys.Delete:
                        this.DeleteBill();
                        break;
                    case Keys.Control | Keys.O:
                        this.OpenBill();
                        break;
                    case Keys.Alt | Keys.N:
                    case Keys.Control | Keys.N:
                        this.NewBill();
                        break;
                    case Keys.Control | Keys.F:
                        this.QueryBill();
                        break;
                    case Keys.Control | Keys.C:
                        this.CopyBill();
                        break;
                    case Keys.Alt | Keys.Q:
                    case Keys.Control | Keys.Q:
                        // t_spl_Main is disabled only while SetInterfaceLockState has locked the
                        // window for a child form, so quitting by keyboard is blocked during that
                        // time.
                        if (this.t_spl_Main.Enabled) this.Close();
                        break;
                    case Keys.Escape:
                        if (this.t_spl_Main.Enabled) this.Close();
                        break;
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }

                return true;
            }
            catch(Exception myEx)
            {
                // When an action throws, the error is shown and the key still goes to the base
                // handler, which returns its own result instead of true.
                UMessageBox.Exception(myEx);

                return base.ProcessCmdKey(ref msg, keyData);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion


        #region ============初始化窗体============
        /// <summary>
        /// 配置功能按钮标题
        /// </summary>
        private void SetButtonBizName()
        {
            // Appends to the captions from the designer, with H_2170 formatted from BizModelName
            // and a key hint. A second call would append the text again.
            t_tsb_Query.Text += string.Format(Resources.H_2170, this.BizModelName, "(F5)");
            t_tsb_New.Text += string.Format(Resources.H_2170, this.BizModelName, "(F2)");
            t_tsb_Open.Text += string.Format(Resources.H_2170, this.BizModelName, "(F3)");
            t_tsb_Copy.Text += string.Format(Resources.H_2170, this.BizModelName, "(F4)");
            t_tsb_Delete.Text += string.Format(Resources.H_2170, this.BizModelName, "(F8)");

            //设置行记录的按钮
            this.t_tsm_Open.Text += this.BizModelName;
            this.t_tsm_Delete.Text += this.BizModelName;
        }

        /// <summary>
        /// 初始化窗体用户配置
        /// </summary>
        private void InitFormConfig()
        {
            // Created here because InitSortTree later sets its TreeConfig, and the delete and
            // state-change paths use it.
            m_BizDealManager = new BBillsBizDeal();

            //初始化表单布局设置
            m_FormConfigManage = new BFormConfigManage();
            // Per-module user layout and paging settings. The splitter and paging code below reads
            // them, and the event handlers write them back.
            m_ManageConfig = m_FormConfigManage.GetManageConfig(this.ModuleId);

            //创建记录加载器
            m_GridManager = this.CreateGridReader();
            // A subclass has to provide a grid reader, because every data load goes through it. A
            // null reader stops Load with a Notice exception.
            if (m_GridManager == null) throw new CysaRelException(ExceptionType.Notice, Resources.H_2083);
            m_GridManager.BindPageGrid = t_pgg_Bills;
            // Lets the grid reader enable or disable the main controls through a callback, for
            // example while it exports.
            m_GridManager.SetControlEnable = SetControlEnableOnExportExcel;

            //初始化主Panle的Splitter的距离
            this.InitManageSplitterDistance();

            //绑定控件的用户配置
            t_pgg_Bills.DataLoadMode = m_ManageConfig.DataLoadMode;
            // Paging settings the user saved earlier through OnSaveOption are applied to the grid
            // here.
            t_pgg_Bills.TopMaxRecord = m_ManageConfig.TopMaxRecord;
            t_pgg_Bills.PageMaxRecord = m_ManageConfig.PageMaxRecord;
            t_pgg_Bills.StatisticsCurrentPage = m_ManageConfig.StatisticsCurrentPage;

            // Hiding the drop-down arrow makes t_tsb_New_DropDownOpening return early, so no
            // per-module New menu is ever built.
            if (m_ManageConfig.NodeCreateType == NodeCreateTypes.ModulePriority) t_tsb_New.ShowDropDownArrow = false;
        }

        /// <summary>
        /// 初始化主窗体Panel的间距
        /// </summary>
        private void InitManageSplitterDistance()
        {
            MStdManageConfig myOutConfig = null;
            // A stored zero for either distance means no user value, so both distances are
            // replaced from the standard configuration, even if only one was zero.
            if (m_ManageConfig.MainSplitterDistance == 0 || m_ManageConfig.BillSplitterDistance ==0 )
            {
                //获取统一配置
                var myProcess = new BFormConfigManage();
                // Takes a separate BFormConfigManage rather than m_FormConfigManage. Only the two
                // distances are copied into the user config, and they are not saved back here.
                myOutConfig = myProcess.GetMStdManageConfig(this.ModuleId);

                //设置属性
                m_ManageConfig.MainSplitterDistance = myOutConfig.MainSplitterDistance;
                // BillSplitterDistance holds the height of the bottom panel, not the splitter
                // position, so that panel keeps its size when the window height changes.
                m_ManageConfig.BillSplitterDistance = myOutConfig.BillSplitterDistance;
            }

            //主布局的左侧面板的宽度
            t_spl_Main.SplitterDistance = m_ManageConfig.MainSplitterDistance;

            //记录Splitter下面板的高度。
            t_spl_Bill.SplitterDistance = t_spl_Bill.Height - m_ManageConfig.BillSplitterDistance;
        }

        /// <summary>
        /// 初始化系统禁止使用的菜单项
        /// </summary>
        private void InitForbiddenMenus()
        {
            // Items a subclass or plugin disabled before this point are remembered.
            // SetInterfaceLockState then leaves them disabled when it unlocks the window.
            m_ForbiddenItems = new List<ToolStripItem>();
            for (int i = 0; i < this.t_tol_Main.Items.Count; i++)
            {
                //正常不此情况
                var myItem = t_tol_Main.Items[i];
                // Quit is left out so that locking and unlocking never touch it.
                if (myItem == null || myItem == t_tsb_Quit) 
                    continue;

                if (!myItem.Enabled)
                {
                    m_ForbiddenItems.Add(myItem);
                }
            }
        }

        /// <summary>
        /// 初始化按钮，并判断是否存在模块相关的信息，如果不存在控制 树、按钮为不可用状态
        /// </summary>
        private void InitButtonState()
        {
            // When automatic disabling is off, the loading hint is hidden at once and the toolbar
            // is never locked here.
            if (!this.AutoDisableButtons)
                this.t_lbl_InitHint.Visible = false;
            else
            {
                // A tree source with no module configuration, no module list or an empty list has
                // nothing to create records under, so the whole screen is locked.
                if (m_TreeManager.CurrentSource.ModuleConfig == null || 
                    m_TreeManager.CurrentSource.ModuleConfig.ModuleList == null || 
                    m_TreeManager.CurrentSource.ModuleConfig.ModuleList.Count == 0)
                {
                    //界面锁定
                    this.SetInterfaceLockState(true);
                    // The tree has no modules to load, so the AfterInitTree callback that normally
                    // hides the hint may not come. The hint is hidden here instead.
                    this.t_lbl_InitHint.Visible = false;
                }
            }
        }

        /// <summary>
        /// 初始化目录管理器
        /// </summary>
        private void InitSortTree()
        {
            //设置获取用户数据书过滤的事件
            t_tvw_Module.ReadUserDataFilter = () => { return CreateDataFilter(false); };

            //根据Lable控件的宽度设置位置
            t_lbl_InitHint.Left = (this.Width - t_lbl_InitHint.Width) / 2;
            // Centers the hint across the form. With a width of 1000 and a label width of 182,
            // Left becomes (1000 - 182) / 2 = 409.
            t_lbl_InitHint.Visible = true;

            // Subclasses must override CreateSortTreeManage. The base version throws, and Load
            // then reports the error.
            m_TreeManager = this.CreateSortTreeManage();
            m_TreeManager.CurrentConfig = m_ManageConfig;
            m_TreeManager.BindSortTree = t_tvw_Module;
            // Called after the user changes how nodes are shown, so that SaveTreeMenuShowMode can
            // save the new mode.
            m_TreeManager.AfterChangeNodeDisplayMode = SaveTreeMenuShowMode;
            // The hint shown above stays visible until the tree reports that it has finished
            // initializing.
            m_TreeManager.AfterInitTree = () => { t_lbl_InitHint.Visible = false; };
            // Wiring comes first: the configuration, the bound tree and the callbacks must be set
            // before InitSortTree runs, because it uses them.
            m_TreeManager.InitSortTree();

            //设置业务管理的配置
            this.m_BizDealManager.TreeConfig = m_TreeManager.CurrentSource;

            //绑定节点查询控件
            this.t_uec_NodeSearch.BindTreeView(t_tvw_Module);
        }

        /// <summary>
        /// 保存节点的索引
        /// </summary>
        private void SaveTreeMenuShowMode()
        {
            try
            {
                //设置排序及显示模式
                this.m_ManageConfig.NodeDisplayMode = this.TreeConfig.NodeDisplayMode;
                // Copies the display mode from the live tree source into the user config and saves
                // it, so the next Load starts with the same mode.
                this.m_FormConfigManage.UpdateManageConfig(this.m_ManageConfig);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 创建SortTree管理器
        /// </summary>
        protected virtual SortTreeAbstract CreateSortTreeManage()
        {
            // Subclasses must override this. The base version throws a Notice exception naming the
            // method that is missing its override.
            throw new CysaRelException(Resources.H_2077 + "  CreateSortTreeManage()", ExceptionType.Notice);
        }
        #endregion


        #region ============树事件处理============
        /// <summary>
        /// 点击树上节点之前的事件，目前没有用处
        /// </summary>
        private void t_tvw_Module_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// 加载选中的树选项时的事件处理
        /// </summary>
        private void t_tvw_Module_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Guards against selection events that carry no node. Without a node there is no
            // module or state to load.
            if (e.Node == null) return;
            try
            {
                //清空过滤器条件
                m_OldRowIndex = 0;
                // Choosing a node ends query mode. GetModuleID and later loads go back to the
                // tree, and m_OldRowIndex = 0 above puts the focus on the first row.
                m_QuerySql = string.Empty;

                //取得树指定路径信息
                string myStateId;
                string myModuleID = t_tvw_Module.GetSelectedModuleId(out myStateId);

                // Loads the grid first, and then lets the tree manager react to the new module and
                // state.
                this.LoadBusinessData(myStateId, myModuleID);

                //处理选中节点的后续处理
                m_TreeManager.AfterSelectNode(myModuleID, myStateId);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 拖动树上的选中结点到指定的位置
        /// </summary>
        private void t_tvw_Module_DragDrop(object sender, DragEventArgs e)
        {
            // Dropping grid rows onto a tree node changes their state. The SupportStateDrag flag
            // switches this off.
            if (!this.SupportStateDrag) return;

            try
            {
                //当前选中的节点
                string mySelectStateId = t_tvw_Module.GetSelectedStateId();
                string myAfterStateId = GetAfterDropStateId(e);
                // Nothing happens when the drop found no node or landed on a node with the same
                // state as the current selection.
                if (string.IsNullOrEmpty(myAfterStateId) || mySelectStateId == myAfterStateId) return;

                //================保存数据到SQL SERVER中============
                var myChagneCollection = GetCurrentSelectedRows();
                this.ChangeSelectedBillState(myAfterStateId, myChagneCollection);

                //释放拖动节点信息,此时主要是为了设置绘制框的显示
                this.t_pgg_Bills.ReleaseDrag();
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion


        #region ============工具栏操作============
        /// <summary>
        /// 获取拖动放下之后的业务状态值
        /// </summary>
        private string GetAfterDropStateId(DragEventArgs e)
        {
            //当前鼠标位置
            Point myPoint = t_tvw_Module.PointToClient(new Point(e.X, e.Y));

            //在tree指定位置查找对应的节点
            TreeNode myNode = t_tvw_Module.GetNodeAt(myPoint);
            // An empty string tells t_tvw_Module_DragDrop to ignore the drop.
            if (myNode == null) return string.Empty;

            //禁止拖动相同的节点信息
            if (((TreeView)t_tvw_Module).SelectedNode == myNode) return string.Empty;

            //取出节点信息
            string moduleId, stateId;
            // The out parameters come in the order state, then module. Only the state is used.
            t_tvw_Module.GetModuleNodeId(myNode, out stateId, out moduleId);

            return stateId;
        }

        /// <summary>
        /// 从一个DataGridView中过滤出临时博存状态的记录。
        /// </summary>
        private List<DataRowView> GetTempStateFilterCollection(string newStateId, List<DataRowView> selectedRows)
        {
            // Returns null for every refusal or cancel, and ChangeSelectedBillState treats null as
            // "do nothing".
            if (selectedRows == null)
            {
                UMessageBox.Waring(string.Format(Resources.H_2173,this.BizModelName));
                return null;
            }

            //目前禁止设置临时存盘状态
            if (newStateId == FormConfig.TempSaveStateId && !this.DisableTempState)
            {
                UMessageBox.Waring(string.Format(Resources.H_2107,this.BizModelName));
                return null;
            }

            //暂存状态的状态列
            string myStateFieldName = this.TreeConfig?.StateConfig?.FieldName;
            // With no state column configured, all rows are returned unchanged and no confirmation
            // question is asked.
            if (string.IsNullOrEmpty(myStateFieldName)) return selectedRows;

            //根据选中的记录是不是都是暂时存盘的，如果是直接为True，否则过滤暂存记录
            List<DataRowView> myUsedrecords = null;
            // Moving to the delete state, or setting DisableTempState, keeps every selected row.
            // Otherwise rows whose state contains TempSaveStateId are dropped.
            if (newStateId == this.TreeConfig.StateConfig?.DeleteStateValue || this.DisableTempState)
                myUsedrecords = selectedRows;
            else
            {
                //过滤掉不是暂存状态的记录
                myUsedrecords = selectedRows.FindAll(myItem => !(myItem[myStateFieldName] as string).Contains(FormConfig.TempSaveStateId));

                //无状态退出
                if (myUsedrecords == null || myUsedrecords.Count == 0)
                {
                    UMessageBox.Waring(string.Format(Resources.H_2171, this.BizModelName));
                    return null;
                }
            }

            //提示消息
            string myStateName = this.t_tvw_Module.CurrentConfig.StateConfig.MappingNames[newStateId];
            string myMessage = string.Empty;
            // Picks the message by whether any rows were dropped. For example, 3 selected with 1
            // temp-saved gives 2 used rows and the H_2172 text. With none dropped it uses H_2095.
            if (myUsedrecords.Count == selectedRows.Count)
                myMessage = string.Format(Resources.H_2095, myStateName);
            else
                myMessage = string.Format(Resources.H_2172, myStateName);

            //进行提示
            var myResult = UMessageBox.Ask(myMessage, DialogSizes.Standard);
            // Answering No cancels the change, and nothing is written.
            if (myResult == DialogResult.No) return null;
            return myUsedrecords;
        }

        /// <summary>
        /// 变更所有选中的单据的状态
        /// </summary>
        protected bool ChangeSelectedBillState(string newStateId, List<DataRowView> selectedRows)
        {
            // Steps in order: filter and confirm, then BeforeStateChange may veto, then the
            // database update, then AfterStateChanged, then a refresh. A false return means the
            // process stopped before the update.
            List<DataRowView> myUsedrecords = GetTempStateFilterCollection(newStateId, selectedRows);
            if (myUsedrecords == null) return false;

            //保存之前主动选中时触发的事件
            bool myResult = this.BeforeStateChange(newStateId, myUsedrecords);
            if (!myResult) return false;

            //进行数据操作
            m_BizDealManager.UpdateBillsState(myUsedrecords, newStateId);

            //保存后续的信息
            this.AfterStateChanged(newStateId, myUsedrecords);

            //重新刷新树节点和记录节点.因为当前节点的记录值已经发生变化，需要重新刷新才正常
            RefreshBusinessData();

            return true;
        }
        /// <summary>
        /// 恢复删除状态
        /// </summary>
        protected void RestoreSelectedBillState(List<DataRowView> selectedRows)
        {
            // The business layer restores the rows. Nothing is reloaded when the restore reports
            // failure.
            bool IsSuccss = this.m_BizDealManager.RestoreBillState(selectedRows);

            //重新刷新树节点和记录节点.因为当前节点的记录值已经发生变化，需要重新刷新才正常
            if (IsSuccss) RefreshBusinessData();
        }

        /// <summary>
        /// 变更状态之前，用于处理约束处理
        /// </summary>
        protected virtual bool BeforeStateChange(string newStateId, List<DataRowView> selectedRows)
        {
            // Override this to check constraints. Returning false stops ChangeSelectedBillState
            // before any data is written.
            return true;
        }

        /// <summary>
        /// 改变状态后用于后续处理
        /// </summary>
        protected virtual void AfterStateChanged(string newStateId, List<DataRowView> selectedRows)
        {

        }
        #endregion


        #region ============查询DataGridView的事件============
        /// <summary>
        /// 在加载数据完成后进行的处理
        /// </summary>
        private void t_pgg_Bill_AfterDataLoad()
        {
            // Raised by the paging grid after each load. It resets the text filter, re-enables the
            // date filter that RefreshNodesAndBizDate disabled, and restores the focus row.
            try
            {
                //清空过滤控件的值
                t_txt_FilterValue.Text = string.Empty;
                // A new load replaces the data, so any text filter from t_btn_Filter_Click is
                // cleared along with the text box.
                t_pgg_Bills.BindDataGridView.ClearFilter();
                t_uec_DateFilter.Enabled = true;

                if (t_pgg_Bills.BindDataGridView.RowCount != 0)
                {
                    this.t_mem_Bill.Enabled = true;

                    //新加载的记录不超过移动的位置时就定位到最后一个记录上去
                    if (m_OldRowIndex >= this.t_pgg_Bills.BindDataGridView.RowCount)
                        m_OldRowIndex = this.t_pgg_Bills.BindDataGridView.RowCount - 1;

                    //移动过后的小于0容错处理
                    if (m_OldRowIndex < 0) m_OldRowIndex = 0;

                    //逐一查找可见的字段，找到以后再跳出
                    for (int i=0; i < this.t_pgg_Bills.BindDataGridView.ColumnCount; i++)
                    {
                        if (!this.t_pgg_Bills.BindDataGridView.Columns[i].Visible) continue;

                        //记录焦点
                        this.t_pgg_Bills.BindDataGridView.CurrentCell = this.t_pgg_Bills.BindDataGridView[i, m_OldRowIndex];

                        //位置未发生移动时，直接退出
                        if (this.t_pgg_Bills.BindDataGridView.CurrentRow.Index == m_OldRowIndex) break;

                        //焦点发生变化了
                        t_pgg_Bill_PositionChanged(this.t_pgg_Bills.BindDataGridView.CurrentRow, m_OldRowIndex);

                        //定位到一个可用的单元格
                        break;
                    }
                }
                else
                {
                    // An empty result disables the row context menu. Passing a null row with index
                    // -1 tells OnPositionChanged that there is no current record.
                    this.t_mem_Bill.Enabled = false;
                    t_pgg_Bill_PositionChanged(null, -1);
                }

                //加载业务插件
                string myModuleId = this.GetModuleID();
                // Plugins are told about each load, with the module that GetModuleID resolves,
                // which includes query mode.
                m_PluginManager.AfterLoadData(this.t_pgg_Bills.BindDataGridView, myModuleId);

            }
            catch(Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }

        }

        /// <summary>
        /// 改变记录位置后的处理
        /// </summary>
        private void t_pgg_Bill_PositionChanged(object sender, int myIndex)
        {
            try
            {
                //记录模块和状态ID
                string myModuleId = GetModuleID();
                string myStateId = t_tvw_Module.GetSelectedStateId();
                // Gathers the current module, which respects query mode, and the tree state. A
                // sender that is not a DataGridViewRow arrives as null.
                this.OnPositionChanged(myModuleId, myStateId, sender as DataGridViewRow);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 保存分页分面的配置信息
        /// </summary>
        private void t_pgg_Bill_OnSaveOption(UPaginationOption myOption)
        {
            try
            {
                // Copies the grid's paging choices into the user config and saves them.
                // InitFormConfig applies them again on the next Load.
                m_ManageConfig.DataLoadMode = myOption.DataLoadMode;
                m_ManageConfig.TopMaxRecord = myOption.TopMaxRecord;
                m_ManageConfig.PageMaxRecord = myOption.PageMaxRecord;
                m_ManageConfig.StatisticsCurrentPage = myOption.StatisticsCurrentPage;
                m_FormConfigManage.UpdateManageConfig(m_ManageConfig);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 保存统计项的字段列表进行处理
        /// </summary>
        private void t_pgg_Bill_OnSaveStatisItems(List<UStatisticsItem> myCollect)
        {
            try
            {
                string myModuleId = this.GetModuleID();
                // Statistics items are saved per module, so nothing is saved when GetModuleID
                // resolves to empty, for example in query mode over the form's own module.
                if (string.IsNullOrEmpty(myModuleId)) return;
                m_GridManager.SaveStatisItems(myModuleId, myCollect);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }

        }

        /// <summary>
        /// 双击单元格打开单据
        /// </summary>
        private void t_pgg_Bill_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on a header has a negative row or column index and does not open a
            // record.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.OpenBill();
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 获取当前的行号
        /// </summary>
        protected int GetCurrentRowIndex()
        {
            // Returns -1 when there is no current row. RefreshBusinessData passes that on, and
            // AfterDataLoad clamps it to 0.
            if (this.t_pgg_Bills.CurrentRow == null) return -1;
            return t_pgg_Bills.CurrentRow.Index;
        }

        /// <summary>
        /// 创建Grid记录加载器
        /// </summary>
        protected virtual GridReadAbstract CreateGridReader()
        {
            // Subclasses must override this. InitFormConfig calls it during Load, so the base
            // version stops Load there.
            throw new CysaRelException(Resources.H_2077 + "  CreateGridReader()", ExceptionType.Notice);
        }

        /// <summary>
        /// 记录出指针移动后要处理的信息
        /// </summary>
        /// <param name="myModuleId">当前模块编号</param>
        /// <param name="myStateId">当前状态编号</param>
        /// <param name="currentRow">记录焦点</param>
        protected virtual void OnPositionChanged(string myModuleId, string myStateId, DataGridViewRow currentRow)
        {

        }

        /// <summary>
        /// 设置新增菜单是否可用
        /// </summary>
        private void SetControlEnableOnExportExcel(bool isEnable)
        {
            // Does nothing before the window handle exists. Invoke runs the change on the UI
            // thread, so the grid reader may call this from another thread.
            if (this.Created)
                Invoke( new AnonymityEventHandle(()=>
                {
                    t_tol_Main.Enabled = isEnable;
                    t_mem_Bill.Enabled = isEnable;
                    t_tvw_Module.Enabled = isEnable;
                    t_uec_DateFilter.Enabled = isEnable;
                    t_pnl_Receipt.Enabled = isEnable;
                    t_btn_Filter.Enabled = isEnable;
                })
                );
        }
        #endregion


        #region ============工具栏事件============
        /// <summary>
        /// 工具栏点击的事件
        /// </summary>
        private void t_tol_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem == null) return;
                // Toolbar actions are refused while the grid is still loading, with an H_2101
                // message.
                if (t_pgg_Bills.IsLoadingData)
                {
                    UMessageBox.Enter(Resources.H_2101);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                //用户不同的操作
                switch (e.ClickedItem.Name)
                {
                    case "t_tsb_Query":
                        QueryBill();//查询
                        break;
                    case "t_tsb_New":
                        // A click on the New drop-down button itself comes here. The per-module
                        // sub-items use myItem_Click instead.
                        NewBill();//新增
                        break;
                    case "t_tsb_Open":
                        OpenBill();//打开
                        break;
                    case "t_tsb_Copy":
                        CopyBill();//复制
                        break;
                    case "t_tsb_Delete":
                        DeleteBill();//删除
                        break;
                    case "t_tsb_Quit":
                        this.Close();//退出
                        break;
                    default:
                        break;
                }
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 移除指定的功能操作
        /// </summary>
        /// <param name="myName">要移除的按钮值</param>
        protected void RemoveFunction(ButtonNames myName)
        {
            // Removes toolbar or context menu items outright rather than hiding them. Their
            // shortcuts in ProcessCmdKey still call the matching methods.
            switch (myName)
            {
                case ButtonNames.Copy:
                    t_tol_Main.Items.Remove(t_tsb_Copy);
                    break;
                case ButtonNames.Delete:
                    t_tol_Main.Items.Remove(t_tsb_Delete);
                    t_mem_Bill.Items.Remove(t_tsm_Delete);
                    break;
                case ButtonNames.New:
                    t_tol_Main.Items.Remove(t_tsb_New);
                    break;
                case ButtonNames.Open:
                    t_tol_Main.Items.Remove(t_tsb_Open);
                    t_mem_Bill.Items.Remove(t_tsm_Open);
                    break;
                case ButtonNames.Query:
                    t_tol_Main.Items.Remove(t_tsb_Query);
                    break;
                case ButtonNames.DatePanel:
                    t_spl_Main.Panel1.Controls.Remove(t_uec_DateFilter);
                    // Besides removing the date control, this makes CreateDataFilter skip the date
                    // condition from now on.
                    m_DateFilter = false;
                    break;
            }

            //如果开打的3,4两项都被移除时，则移除相应的分隔行
            if (!t_mem_Bill.Items.Contains(t_tsm_Delete) && !t_mem_Bill.Items.Contains(t_tsm_Open))
                t_mem_Bill.Items.Remove(t_tsm_Line1);
        }

        /// <summary>
        /// 单据查询
        /// </summary>
        private void QueryBill()
        {
            // Plugins can veto the query before the dialog opens. A query is not tied to a module,
            // so an empty id is passed.
            bool myResult= m_PluginManager.BeforeGroovyFunction(BizOperateType.Query, string.Empty);
            if (!myResult) return;

            //创建公用的查询器
            MCommonQuery myCommonQuery = CreateCommonQuery();
            // A subclass must provide the query definition. The base CreateCommonQuery throws, and
            // a null result throws here.
            if (myCommonQuery == null) throw new CysaRelException(ExceptionType.Notice, Resources.H_2099);

            //获取ModuleId和Status
            string myStatus, myModuleId;
            t_tvw_Module.GetModuleNodeId(t_tvw_Module.SelectedNode, out myStatus, out myModuleId);

            //进行选择画面的查询逻辑
            FrmCommonQuery myFormQuery = new FrmCommonQuery();

            myFormQuery.CurrentQuery = myCommonQuery;
            myFormQuery.ManageConfig = m_ManageConfig;
            myFormQuery.CurrentDateFilter = t_uec_DateFilter.GetFilterParam();
            myFormQuery.CurrentStatus = myStatus;
            myFormQuery.Title = this.BizModelName;
            myFormQuery.OperFieldName = this.OperFieldName;
            myFormQuery.MainTableAlias = this.m_GridManager.MainTableAlias;
            // With a module configuration, the dialog can offer the tree's modules. Without one it
            // is limited to this form's ModuleId.
            if (t_tvw_Module.CurrentConfig.ModuleConfig != null)
            {
                myFormQuery.CurrentModuleId = myModuleId;
                myFormQuery.ModuleNodeConfig = t_tvw_Module.CurrentConfig.ModuleConfig.MappingNames;
                myFormQuery.ExistModules = t_tvw_Module.ExistCollection;
            }
            else
                myFormQuery.CurrentModuleId = this.ModuleId;


            DialogResult result = myFormQuery.ShowDialog();
            // Query mode only begins after the dialog returns OK.
            if (result != DialogResult.OK) return;

            //记录查询SQL
            m_QuerySql = myFormQuery.QuerySql;

            //记录查询的模块ID
            if (myFormQuery.QueryModuleId == "99")
                m_QueryModuleID = this.ModuleId;
            else
                m_QueryModuleID = myFormQuery.QueryModuleId;

            //查询时需清空之前的加载的记录
            if (t_tvw_Module.SelectedNode != null)
            {
                // Resets the node's highlight and then clears the tree selection, so the grid is
                // no longer tied to a node while query mode lasts.
                t_tvw_Module.SelectedNode.BackColor = Color.White;
                t_tvw_Module.SelectedNode = null;
            }

            //定位焦点
            t_pgg_Bills.Focus();

            //判断当前重新选择的模块是否与树及目录相同。
            if (myFormQuery.CurrentModuleId != m_QueryModuleID)
                m_TreeManager.AfterSelectNode(m_QueryModuleID, myFormQuery.CurrentStatus);

            //加载数据
            m_GridManager.InitPageGrid(m_QueryModuleID, m_QuerySql, myFormQuery.ScriptCollection);
        }

        /// <summary>
        /// 单据新增
        /// </summary>
        protected void NewBill()
        {
            //执行前事件执行
            string myModuleId = this.GetModuleID();

            // Plugins may veto before any form is built.
            bool myResult = m_PluginManager.BeforeGroovyFunction(BizOperateType.NewEntity, myModuleId);
            if (!myResult) return;

            Form myForm = null;
            if (string.IsNullOrEmpty(myModuleId))
            {
                //如果未查询时按照本身的给定模块单据类型处理。但如果列表不为空时，就不处理
                if (t_tsb_New.DropDownItems.Count == 0)
                    myForm = OnClickNewBill(this.ModuleId);
            }
            else
            {
                myForm = OnClickNewBill(myModuleId);
            }

            if (myForm == null) return;
            // The refresh callback runs only if the child form reports saved data, as
            // RefreshDataAfterCloseForm checks.
            this.ShowChildForm(myForm, () =>
            {
                RefreshBusinessData();
            });
        }

        /// <summary>
        /// 单据打开及如下微调
        /// </summary>
        private void OpenBill()
        {
            // Open uses the grid's current row, not the full selection, and warns when no row is
            // current.
            if (this.t_pgg_Bills.CurrentRow == null)
            {
                UMessageBox.Waring(Resources.H_2104);
                return;
            }
            else
            {
                //执行前事件执行
                string myModuleId = this.GetModuleID();
                bool myResult = m_PluginManager.BeforeGroovyFunction(BizOperateType.OpenEntity, myModuleId);
                if (!myResult) return;

                // The base OnClickOpenBill returns null, so Open does nothing unless a subclass
                // builds a form.
                Form myForm = OnClickOpenBill(myModuleId, this.t_pgg_Bills.BindDataGridView.CurrentRow.DataBoundItem as DataRowView);
                if (myForm == null) return;
                this.ShowChildForm(myForm, ()=> 
                {
                    RefreshBusinessData();
                });

            }
        }

        /// <summary>
        /// 单据复制及其操作
        /// </summary>
        private void CopyBill()
        {
            if (this.t_pgg_Bills.CurrentRow == null)
            {
                UMessageBox.Waring(Resources.H_2102);
                return;
            }
            else
            {
                //执行前事件执行
                string myModuleId = this.GetModuleID();

                bool myResult = m_PluginManager.BeforeGroovyFunction(BizOperateType.CopyEntity, myModuleId);
                if (!myResult) return;

                // Copy starts from the current row's DataRowView, and the subclass decides what
                // the copy form shows.
                Form myForm = OnClickCopyBill(myModuleId, this.t_pgg_Bills.BindDataGridView.CurrentRow.DataBoundItem as DataRowView);
                if (myForm == null) return;
                this.ShowChildForm(myForm, () =>
                {
                    RefreshBusinessData();
                });
            }
        }

        /// <summary>
        /// 单据删除操作
        /// </summary>
        private void DeleteBill()
        {
            if (this.t_pgg_Bills.CurrentRow == null)
            {
                UMessageBox.Waring(Resources.H_2011);
                return;
            }

            //执行前事件执行
            string myModuleId = this.GetModuleID();

            bool myResult = m_PluginManager.BeforeGroovyFunction(BizOperateType.DeleteEntity, myModuleId);
            if (!myResult) return;

            //判断操作的结果
            bool IsSuccss = DeleteSelectedRecord(this.t_pgg_Bills.BindDataGridView.SelectedRows, myModuleId);

            //删除成功刷新树节点和记录节点
            if (IsSuccss)
            {
                RefreshBusinessData();
            }

            //重新绑定记录焦点
            if (this.t_pgg_Bills.CurrentRow != null && t_pgg_Bills.CurrentRow.Index == 0)
                t_pgg_Bill_PositionChanged(t_pgg_Bills.CurrentRow, 0);

        }

        /// <summary>
        /// 创建通用查询
        /// </summary>
        protected virtual MCommonQuery CreateCommonQuery()
        {
            throw new CysaRelException(Resources.H_2077 + "  CreateCommonQuery()", ExceptionType.Notice);
        }

        /// <summary>
        /// 显示新增的窗体
        /// </summary>
        protected virtual Form OnClickNewBill(string myModuleId)
        {
            // Returning null means "no form", and NewBill or myItem_Click then stop quietly.
            return null;
        }

        /// <summary>
        /// 显示查看的窗体
        /// </summary>
        protected virtual Form OnClickOpenBill(string myModuleId, DataRowView selectRow)
        {
            return null;
        }

        /// <summary>
        /// 显示复制的窗体
        /// </summary>
        protected virtual Form OnClickCopyBill(string myModuleId, DataRowView selectRow)
        {
            return null;
        }

        /// <summary>
        /// 保存另外的数据
        /// </summary>
        /// <param name="mySource">参考source参数</param>
        protected virtual void NoticeSaveOuterData(params object[] mySource)
        {

        }

        /// <summary>
        /// 续提取单据定义的其它数据有可以在保存后做相应操作
        /// </summary>
        private bool DeleteSelectedRecord(DataGridViewSelectedRowCollection selectRows, string moduleId)
        {
            // Splits the selection into rows already in the delete state and the rest. Rows
            // without a DataRowView are skipped.
            List<DataRowView> myNormalList = new List<DataRowView>();//正常的状态
            List<DataRowView> myDeleteList = new List<DataRowView>();//删除状态

            //遍历当前所有选中的记录
            foreach (DataGridViewRow myRow in selectRows)
            {
                DataRowView rowView = myRow.DataBoundItem as DataRowView;
                if (rowView == null) continue;

                bool IsDelete = m_BizDealManager.JudgeIsDeleteState(rowView);
                if (IsDelete)
                    myDeleteList.Add(rowView);
                else
                    myNormalList.Add(rowView);
            }
            return this.SubDeleteRecrod(moduleId,myNormalList, myDeleteList);
        }

        /// <summary>
        /// 执行单据的删除操作
        /// </summary>
        private bool SubDeleteRecrod(string moduleId, List<DataRowView> myNormalList, List<DataRowView> myDeleteList)
        {
            DialogResult result;
            bool IsSuccss = false;

            // Messages use the module's title, or the business name when the module has no title,
            // as with an empty module id.
            string myModuleTitle = this.TreeConfig.GetModuleTitle(moduleId);
            if (string.IsNullOrEmpty(myModuleTitle)) myModuleTitle = this.BizModelName;

            // Only rows already in the delete state: BeforeDeleteBills may veto, then after a Yes,
            // OnClickDeleteBills removes them. With no usable rows at all, both lists are empty
            // and this branch runs with an empty list.
            if (myNormalList.Count == 0)
            {
                IsSuccss = this.BeforeDeleteBills(moduleId, myDeleteList);
                if (IsSuccss)
                {
                    result = UMessageBox.Ask(string.Format(Resources.H_2110, myModuleTitle));
                    if (result == DialogResult.Yes) IsSuccss = OnClickDeleteBills(moduleId, myDeleteList);
                }
            }
            else if (myDeleteList.Count == 0)
            {
                // Only rows not yet deleted: after a Yes, they are moved to DeleteStateValue
                // through a state update rather than removed.
                result = UMessageBox.Ask(string.Format(Resources.H_2111, myModuleTitle));
                if (result == DialogResult.Yes)
                {
                    m_BizDealManager.UpdateBillsState(myNormalList, this.m_TreeManager.CurrentSource.StateConfig.DeleteStateValue);
                    IsSuccss = true;
                }
            }
            else
            {
                // A mixed selection: after the veto check and a Yes, normal rows are moved to the
                // delete state first, and then the already deleted rows go to OnClickDeleteBills.
                // The return value then comes from OnClickDeleteBills alone.
                IsSuccss = BeforeDeleteBills(moduleId, myDeleteList);
                if (IsSuccss)
                {
                    result = UMessageBox.Ask(string.Format(Resources.H_2109, myModuleTitle));

                    if (result == DialogResult.Yes)
                    {
                        m_BizDealManager.UpdateBillsState(myNormalList, this.m_TreeManager.CurrentSource.StateConfig.DeleteStateValue);
                        IsSuccss = OnClickDeleteBills(moduleId, myDeleteList);
                    }
                }
            }

            return IsSuccss;
        }

        /// <summary>
        /// 删除单据之前对状态记录的控制，约束判断等
        /// </summary>
        protected virtual bool BeforeDeleteBills(string myModuleId, List<DataRowView> myRows)
        {
            // Override to check rows in the delete state before final removal. Returning false
            // skips both the question and the removal.
            return true;
        }

        /// <summary>
        /// 显示删除的处理逻辑
        /// </summary>
        protected virtual bool OnClickDeleteBills(string myModuleId, List<DataRowView> myRows)
        {
            // Reached whenever rows already in the delete state are removed, so a subclass that
            // allows final deletion must override this.
            throw new CysaRelException(Resources.H_2077 + "  OnClickDeleteBills()", ExceptionType.Notice);
        }

        /// <summary>
        /// 在主菜单中添加一个菜单
        /// </summary>
        /// <param name="myItem">菜单项</param>
        /// <param name="myIndex">菜单的索引</param>
        protected void AddMainMenu(ToolStripItem myItem, int myIndex = -1)
        {
            // Without an index, the item goes before the last toolbar item. An index beyond the
            // end is clamped, so the item is appended.
            if (myIndex == -1)
            {
                myIndex = t_tol_Main.Items.Count - 1;
                t_tol_Main.Items.Insert(myIndex, myItem);
            }
            else
            {
                if (myIndex > t_tol_Main.Items.Count) myIndex = t_tol_Main.Items.Count;
                t_tol_Main.Items.Insert(myIndex, myItem);
            }
        }

        /// <summary>
        /// 初始化菜单管理器
        /// </summary>
        private void InitMenuManager()
        {
            var myManager = this.CreateMenuManager();
            // Subclasses that return no menu manager get no print menu, and CreatePluginMenu below
            // is not reached either.
            if (myManager == null) return;
            myManager.PluginManager = m_PluginManager;
            myManager.MenuName = this.BizModelName;
            // The menu manager checks and reads rows through these callbacks. It reads the
            // selection and module when it acts, not when it is set up.
            myManager.JudgeSelectedRecoreds = IsEnableUsingPrint;
            myManager.ReadSelectedRows = ReadPrintRecrods;
            myManager.ReadModuleId = GetModuleID;
            myManager.ReadStateId = () =>
            {
                return this.t_tvw_Module.GetSelectedStateId();
            };
            myManager.GetCurrentRow = () => { return this.t_pgg_Bills.CurrentRow; };
            myManager.DisableTempState = this.DisableTempState;

            //初始化右键菜单
            myManager.InitGridMenu(this.t_mem_Bill, this.t_tsm_ChangeStatus);
            //创建主菜单中的打印对象
            if (myManager.SupportPrint)
            {
                var myPrintItem = myManager.CreateMainPrintMenu();
                // Inserts the print button PrintItemOffset places from the end of the toolbar, so
                // the manager decides where it goes.
                int myIndex = this.t_tol_Main.Items.Count - myManager.PrintItemOffset;
                this.t_tol_Main.Items.Insert(myIndex, myPrintItem);
            }

            //创建主菜单中的插件控件
            this.CreatePluginMenu();
        }

        /// <summary>
        /// 在主菜单中加入一个插件项
        /// </summary>
        private void CreatePluginMenu()
        {
            // Plugins match on the first two characters of ModuleId. A drop-down is added only
            // when an installed plugin lists that prefix.
            if (PluginConfig.InstalledPlugins == null) return;

            //如果不存在插件的话，返回
            bool IsContains = PluginConfig.InstalledPlugins.Exists(mySub => mySub.ModuleIds.Contains(this.ModuleId.Substring(0, 2)));
            if (!IsContains) return;

            //加入插件菜单
            var myItem = new ToolStripDropDownButton();
            myItem.Name = "t_tsb_Plugin";
            myItem.Text = Resources.H_2043;
            myItem.Image = Resources.Appreciation;
            myItem.Margin = new Padding(0, 4, 8, 5);//左，上，右，下

            //将按钮放在【退出】按钮之前
            int myIndex = t_tol_Main.Items.Count - 2;
            t_tol_Main.Items.Insert(myIndex, myItem);
        }

        /// <summary>
        /// 读取打印的记录信息
        /// </summary>
        private List<DataRowView> ReadPrintRecrods(out string moduleId)
        {
            // Printing uses all selected rows with no temp-save filter, and the module that
            // GetModuleID resolves.
            moduleId = GetModuleID();

            var mySelectedRows = GetCurrentSelectedRows();
            return mySelectedRows;
        }

        /// <summary>
        /// 判断是否是否可以打印操作
        /// </summary>
        private bool IsEnableUsingPrint()
        {
            // Printing is refused while the grid loads or when no row is current. Only the loading
            // case shows a message.
            if (this.t_pgg_Bills.IsLoadingData)
            {
                UMessageBox.Enter(Resources.H_2101);
                return false;
            }

            //如果没有记录时提示
            if (this.t_pgg_Bills.CurrentRow == null) return false;
            return true;
        }

        /// <summary>
        /// 创建菜单管理器
        /// </summary>
        protected virtual ManageMenuAbstract CreateMenuManager()
        {
            return null;
        }

        /// <summary>
        /// 点击新增菜单时进行菜单构建
        /// </summary>
        private void t_tsb_New_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // When InitFormConfig hid the arrow, the sub-menu is never built or shown.
                if (!t_tsb_New.ShowDropDownArrow) return;

                //构建菜单
                if (t_tsb_New.DropDownItems.Count == 0) this.CreateNewBillMenu();
                string myModuleId = this.GetModuleID();

                //处理菜单显示状态
                if (string.IsNullOrEmpty(myModuleId))
                {
                    foreach (ToolStripItem myItem in this.t_tsb_New.DropDownItems)
                        myItem.Visible = true;
                }
                else
                {
                    foreach (ToolStripItem myItem in this.t_tsb_New.DropDownItems)
                        myItem.Visible = false;
                }
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 创建新增按钮的菜单选项
        /// </summary>
        private void CreateNewBillMenu()
        {
            // Without module mappings there is nothing to offer, and the drop-down stays empty.
            if (t_tvw_Module.CurrentConfig.ModuleConfig == null || t_tvw_Module.CurrentConfig.ModuleConfig.MappingNames == null)
                return;

            foreach (var myKey in t_tvw_Module.CurrentConfig.ModuleConfig.MappingNames.Keys)
            {
                ToolStripMenuItem myMuItem = new ToolStripMenuItem();
                myMuItem.Text = t_tvw_Module.CurrentConfig.ModuleConfig.MappingNames[myKey];
                myMuItem.Image = Resources.New;
                // The module key goes into Tag, and myItem_Click uses it as the module id for
                // OnClickNewBill.
                myMuItem.Tag = myKey;
                myMuItem.Click +=new EventHandler(myItem_Click);
                this.t_tsb_New.DropDownItems.Add(myMuItem);
            }
        }

        /// <summary>
        /// 点击菜单时对指定条码的进行新增
        /// </summary>
        private void myItem_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem myTagItem = sender as ToolStripMenuItem;
                if (myTagItem == null) return;
                // Items without a Tag are ignored, so only entries from CreateNewBillMenu create
                // records.
                if (myTagItem.Tag == null) return;

                //执行前事件执行
                Form myForm = this.OnClickNewBill(myTagItem.Tag.ToString());
                if (myForm == null) return;
                this.ShowChildForm(myForm, () =>
                {
                    // After a save from this menu, the refresh focuses row 0 rather than the
                    // previous row.
                    RefreshBusinessData(0);
                });
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion


        #region ============加载业务记录============
        /// <summary>
        /// 加载业务记录
        /// </summary>
        private void LoadBusinessData(string myStateId, string myModuleId)
        {
            // Loads only for a selected node. QueryBill clears the selection and loads through
            // m_GridManager directly.
            if (t_tvw_Module.SelectedNode == null) return;

            //设置筛选条件
            string myFilter = CreateDataFilter(true);

            //加载记录
            m_GridManager.InitPageGrid(myModuleId, myStateId, myFilter);
        }

        /// <summary>
        /// 创建当前日期过滤及操作人员过滤
        /// </summary>
        private string CreateDataFilter(bool addAlias)
        {
            string myDateField = this.DateFieldName;
            string myOperField = this.OperFieldName;
            // Prefixes the columns with the reader's main table alias when asked. For example,
            // alias "a" with DateFieldName "D" gives "a.D", and the operator column becomes
            // "a.S_LoginID".
            if (addAlias && !string.IsNullOrEmpty(this.m_GridManager.MainTableAlias))
            {
                myDateField = string.Format("{0}.{1}", this.m_GridManager.MainTableAlias, myDateField);
                if(!string.IsNullOrEmpty(myOperField)) myOperField = string.Format("{0}.{1}", this.m_GridManager.MainTableAlias, myOperField);
            }

            // The date condition comes from the date control unless RemoveFunction took that
            // control away.
            string myDateFilter = this.m_DateFilter ? t_uec_DateFilter.GetDateFilter(myDateField) : string.Empty;
            string myOperFilter = string.Empty;

            //若配置了操作人员字段，设置数据权限
            if (!string.IsNullOrEmpty(myOperField)) myOperFilter = UserPersonalize.GetDataPopedomFilter(myOperField, "");

            //合成过滤逻辑
            string myFilter = string.Empty;
            // Joins the non-empty parts with AND. Date and operator filters give "date AND oper".
            // Either one alone is used as it is, and with neither the filter is empty.
            if (string.IsNullOrEmpty(myDateFilter))
                myFilter = myOperFilter;
            else
            {
                myFilter = myDateFilter;
                if (!string.IsNullOrEmpty(myOperFilter)) myFilter = myFilter + " AND " + myOperFilter;
            }

            return myFilter;
        }

        /// <summary>
        /// 续提取单据定义的其它数据有可以在保存后做相应操作
        /// </summary>
        internal void SaveOuterData(params object[] mySource)
        {
            try
            {
                // Exceptions from the subclass hook are shown rather than passed to the caller.
                this.NoticeSaveOuterData(mySource);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 刷新数据记录,刷新时，直接在当前记录处刷新
        /// </summary>
        internal protected void RefreshBusinessData()
        {
            // Reloads while keeping the focus on the current row. The index is read before the
            // reload replaces the rows.
            int myOldRowIndex = this.GetCurrentRowIndex();
            this.RefreshBusinessData(myOldRowIndex);
        }

        /// <summary>
        /// 刷新数据记录,并绑定记录控制器
        /// </summary>
        protected void RefreshBusinessData(int oldIndex, PaginationGridConfig myPageConfig = null)
        {
            // Skips the refresh while the form is not created, is hidden, or has no config because
            // Load did not finish.
            if (!this.Created || !this.Visible) return;

            //视图不存在也不刷新
            if (m_ManageConfig == null) return;

            //绑定记录控制器
            m_OldRowIndex = oldIndex;

            //树状态刷新
            if (m_ManageConfig.NodeDisplayMode == NodeDisplayModes.DisplayExistBill)
                t_tvw_Module.ReSetNodeDisplayMode();
            else
                t_tvw_Module.CalculateNodeBillsCount(true);

            //刷新记录标题
            t_pgg_Bills.RefreshDataRecord(myPageConfig);
        }
        #endregion


        #region ============右键菜单============
        /// <summary>
        /// 选中全部行
        /// </summary>
        private void t_tsm_SelectAll_Click(object sender, EventArgs e)
        {
            t_pgg_Bills.BindDataGridView.SelectAll();
        }

        /// <summary>
        /// 转变单据状态操作
        /// </summary>
        private void t_tsm_ChangeStatus_Click(object sender, EventArgs e)
        {
            // Requires a current row. The change then applies to the whole selection, not just
            // that row.
            if (this.t_pgg_Bills.CurrentRow == null) return;
            try
            {
                string myStatus, myModuleID;
                myModuleID = this.t_tvw_Module.GetSelectedModuleId(out myStatus);
                FrmChangeState myForm = new FrmChangeState();
                // The dialog offers the tree's state mappings and starts from the selected module
                // and state.
                myForm.StateNodeConfig = t_tvw_Module.CurrentConfig.StateConfig.MappingNames;
                myForm.CurrentModuleId = myModuleID;
                myForm.CurrentStatus = myStatus;
                myForm.DisableTempState = this.DisableTempState;
                myForm.ShowDialog();

                //不需要变化状态的直接退出
                if (myForm.DialogResult != DialogResult.OK) return;

                //获取当前选中的记录
                var mySelectedRows = GetCurrentSelectedRows();

                //继续变化状态的操作
                this.ChangeSelectedBillState(myForm.NewStatus, mySelectedRows);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 行记录打开操作
        /// </summary>
        private void t_tsm_Open_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                this.OpenBill();
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// 行记录删除操作
        /// </summary>
        private void t_tsm_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                this.DeleteBill();
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion


        #region ============过滤及查询============
        /// <summary>
        /// 过滤工具
        /// </summary>
        private void t_btn_Filter_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing before any data has been loaded.
                if (t_pgg_Bills.BindDataGridView.DataSource == null) return;

                //清空选择
                foreach (DataGridViewRow myRow in t_pgg_Bills.BindDataGridView.SelectedRows)
                    myRow.Selected = false;

                //去掉左右的空格进行替换
                t_txt_FilterValue.Text = t_txt_FilterValue.Text.Trim();
                // Trims spaces and strips single quotes before filtering. For example, "  ab'c "
                // becomes "abc". The filter runs on the rows already loaded, not as a new query.
                string myFilterValue = t_txt_FilterValue.Text.Replace("'", "");
                t_pgg_Bills.BindDataGridView.DataFilter(myFilterValue, "");

                //进行过滤后为空的处理
                if (t_pgg_Bills.BindDataGridView.RowCount == 0)
                {
                    // An empty filter result calls the position handler with no row.
                    t_pgg_Bill_PositionChanged(null, -1);
                }
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// 查询过滤框按键事件
        /// </summary>
        private void t_txt_FilterValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Enter in the filter box runs the same path as the filter button. Null sender and
            // args are fine, because the handler uses neither.
            t_btn_Filter_Click(null, null);
        }

        /// <summary>
        /// 初始化日期及及相关信息
        /// </summary>
        private void InitDateFilter()
        {
            //确定是否需要数据权限过滤
            t_uec_DateFilter.ModuleId = this.ModuleId;

            //绑定事件和工具栏
            t_uec_DateFilter.AfterValueChanged += RefreshNodesAndBizDate;
            t_uec_DateFilter.InitDateConfig();
        }

        /// <summary>
        /// 刷新树节点和业务日期节点的信息
        /// </summary>
        /// <param name="sender"></param>
        private void RefreshNodesAndBizDate(MDateFilterParam sender)
        {
            try
            {
                //1,未选中时直接退出
                if (t_pgg_Bills.BindDataGridView.DataSource == null) return;
                // Disabled until AfterDataLoad enables it again, so a second change cannot start
                // while this reload is still running.
                t_uec_DateFilter.Enabled = false;

                //获取当前的模块及选中的ID
                string myStatus;
                string myModuleId = t_tvw_Module.GetSelectedModuleId(out myStatus);
                // Uses the tree's module and state, not query mode, so a date change leaves an
                // active query.
                string myFilter = CreateDataFilter(true);

                //2,创建分页Grid配置参数
                var myPageConfig = this.m_GridManager.CreatePaginationConfig(myModuleId, myStatus, myFilter);

                //3,刷新树和缺省当前节点的记录
                this.RefreshBusinessData(0, myPageConfig);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion


        #region ============处理移动事件============
        /// <summary>
        /// 主Splipt移动后的事件处理
        /// </summary>
        private void t_spl_Main_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                // Splitter moves are saved only after Load has created the config.
                if (m_ManageConfig == null) return;
                m_ManageConfig.MainSplitterDistance = this.t_spl_Main.SplitterDistance;
                m_FormConfigManage.UpdateManageConfig(m_ManageConfig);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }

        /// <summary>
        /// DataGrid的主Splipt移动后的事件处理
        /// </summary>
        private void t_spl_Bill_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                if (m_ManageConfig == null) return;
                // Stored as the bottom panel's height. For example, a height of 628 with the
                // splitter at 491 saves 137, which InitManageSplitterDistance reads back.
                m_ManageConfig.BillSplitterDistance = this.t_spl_Bill.Height - this.t_spl_Bill.SplitterDistance;
                m_FormConfigManage.UpdateManageConfig(m_ManageConfig);
            }
            catch (Exception myEx)
            {
                UMessageBox.Exception(myEx);
            }
        }
        #endregion


        #region ============释放资源============
        /// <summary>
        /// 设置界面为锁定状态，这样不允许操作界面
        /// </summary>
        protected void SetInterfaceLockState(bool isLock)
        {
            // Disabling t_spl_Main blocks the tree, grid and bottom panel at once. It is also what
            // the Quit and Escape keys check.
            t_spl_Main.Enabled = !isLock;
            for (int i = 0; i < this.t_tol_Main.Items.Count; i++)
            {
                var myItem = this.t_tol_Main.Items[i];
                if (myItem == null) continue;
                // Quit is never disabled, so the user can always leave.
                if (myItem == t_tsb_Quit) continue;

                if (isLock)
                {
                    myItem.Enabled = !isLock;
                }
                else
                {
                    // Unlocking turns on only items that were not disabled when Load recorded
                    // m_ForbiddenItems.
                    if (!m_ForbiddenItems.Contains(myItem)) myItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 显示子窗体并进行数据的刷新
        /// </summary>
        /// <param name="myForm">要显示的窗体</param>
        /// <param name="afterCloseForm">关闭子窗体以后的后续事件</param>
        private void ShowChildForm(Form myForm, Action afterCloseForm)
        {
            if (myForm == null) return;
            // Non-modal forms lock this window and refresh from FormClosed. Modal forms are
            // handled inline after ShowDialog returns.
            if (!this.IsModalDialogueBox)
            {
                //以非模态方式打开子窗体
                OpenFormByNonModal(myForm, afterCloseForm); 
            }
            else
            {
                //处理模态窗体的后续事件---如果带下一级的菜单窗体时弹出
                myForm.ShowDialog();

                //如果子窗体有导航的菜单就导航到另外窗体
                var myNext = myForm as INextForm;
                // A modal child can name a next module to open. Each form in the chain is shown
                // with the same refresh callback.
                if (myNext == null || string.IsNullOrEmpty(myNext.NextModuleId))
                    RefreshDataAfterCloseForm(myForm, afterCloseForm);
                else
                {
                    Form mySubForm = FormFactory.OnCreateForm(myNext.NextModuleId, null);
                    if (mySubForm != null)
                        this.ShowChildForm(mySubForm, afterCloseForm);
                    else
                        RefreshDataAfterCloseForm(myForm, afterCloseForm);
                }
            }
        }

        /// <summary>
        /// 以非模态的方式打开一个窗体
        /// </summary>
        /// <param name="sender">MForm</param>
        /// <param name="afterCloseForm">关闭后的后续事件</param>
        private void OpenFormByNonModal(Form sender, Action afterCloseForm)
        {
            //当对应的Form关闭以后的事件
            sender.FormClosed += (myForm, e) =>
            {
                //如果下级窗体带了导航到另一窗体时弹出
                var myNext = myForm as INextForm;
                // On close, either refresh and unlock, or pass to the next form. The window stays
                // locked while the chain goes on.
                if (myNext == null || string.IsNullOrEmpty(myNext.NextModuleId))
                {
                    //刷新记录窗体信息并解锁界面
                    this.RefreshDataAfterCloseForm(sender, afterCloseForm);
                    this.SetInterfaceLockState(false);
                }
                else
                    this.OpenNextForm(myNext, afterCloseForm);//继续显示下级窗体
            };

            //锁定界面并打开窗体
            this.SetInterfaceLockState(true);
            if (this.IsShowManage)
            {
                // Show(this) makes this form the owner, so the child stays in front of it.
                sender.Show(this);
            }
            else
            {
                sender.Show();
            }
        }

        /// <summary>
        /// 打开跳转窗体
        /// </summary>
        private void OpenNextForm(INextForm myForm, Action afterCloseForm)
        {
            //关闭第一个窗体后，异步打开窗体
            m_OpenNextForm = () =>
            {
                // The next form is opened from a separate call made after FormClosed returns.
                // Invoke brings the work back to the UI thread.
                Action myOpen = new Action(() =>
                {
                    try
                    {
                        Form mySubForm = FormFactory.OnCreateForm(myForm.NextModuleId, null);
                        if (mySubForm == null)
                        {
                            // When the factory gives no form, the chain ends: the closed form
                            // decides whether to refresh, and the window is unlocked.
                            this.RefreshDataAfterCloseForm(myForm as Form, afterCloseForm);
                            this.SetInterfaceLockState(false);
                        }
                        else
                            this.OpenFormByNonModal(mySubForm, afterCloseForm);//打开指定的窗体
                    }
                    catch (Exception myEx)
                    {
                        UMessageBox.Exception(myEx);
                    }
                });
                // Skips opening when this form's handle no longer exists.
                if (this.Created) this.Invoke(myOpen);
            };

            // The delegate's BeginInvoke runs the lambda on a thread-pool thread, so the
            // FormClosed handler returns before the next form is created.
            m_OpenNextForm.BeginInvoke(null, null);
        }

        /// <summary>
        /// 用于子窗体在弹出后刷新数据
        /// </summary>
        /// <param name="myForm">要显示的窗体</param>
        /// <param name="afterCloseForm">关闭子窗体以后的后续事件</param>
        private void RefreshDataAfterCloseForm(Form myForm, Action afterCloseForm)
        {
            //刷新记录！在OK或已更新数据的情况下
            bool IsUpdate = false;
            // A child counts as having updated data when it closed with OK, or when, as an
            // IBillsForm, it reports IsUpdateData.
            if (myForm.DialogResult == DialogResult.OK) IsUpdate = true;
            else
            {
                //新增操作时，不对Talbe表的数据操作时
                var mgForm = myForm as IBillsForm;
                if (mgForm != null) IsUpdate = mgForm.IsUpdateData;
            }

            if (IsUpdate)
            {
                //刷新数据
                if (afterCloseForm != null) afterCloseForm();
            }
        }

        /// <summary>
        /// 重新方法。用于释放内存
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the controls created with
            // this.components, before the base class disposes the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
