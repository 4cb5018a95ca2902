/*
 * A WinForms user control that wraps an extended DataGridView with a bottom tool strip for paging,
 * a load-mode menu and a statistics strip. Rows come from a collector built from the pagination
 * config, in one of three modes: all records, the newest N records, or one page at a time. Each
 * load first shows the waiting state, then hands a PaginationCache to DataLoadThread. The work
 * step fetches a DataTable, stores it in the style config's BindSource and starts statistics.
 * EndAsyncLoadData then binds that style to the grid, restores the sort, refreshes counters and
 * raises events. InitPaginationGrid must run before any reload, and m_CurrentPage, TotalRecord and
 * TotalPage are shared by the work step and the UI handlers.
 */
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.PaginationEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.Common.Text;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// U分页组件
    /// </summary>
    [ToolboxBitmap(typeof(DataGridView))]
    public class UPaginationGrid : UUserControl, IUStyle
    {
        /// <summary>
        /// InitializeComponent must run first because InitControlStyle assigns skin images to the
        /// tool strip buttons it creates; the load manager and the empty ignore list are then ready
        /// before any event can fire.
        /// </summary>
        public UPaginationGrid()
        {
            InitializeComponent();
            this.InitControlStyle();

            BControlSecurity.ValidateLicense();
            this.m_ThradManager = new DataLoadThread(this);
            this.m_IgnoreDropCollect = new List<String>();
        }

        #region InnerField

        // 数据采集器
        private IDataCollector m_DataCollector;

        // 表格当前使用的样式配置
        private GridEx.DataGridViewStyleConfig m_CurrentStyleConfig;

        // 数据加载模式
        private DataLoadModes m_DataLoadMode = DataLoadModes.AllRecord;

        // 统计管理
        private StatisticsManage m_StatisticsManage;

        // 分页配置
        private PaginationGridConfig m_PaginationConfig;

        // 统计当前页面
        private Boolean m_StatisticsCurrentPage = true;

        /// <summary>
        /// Row total shown in the record label: in AllRecord mode it is taken from the grid's row
        /// count after binding, otherwise from the collector's GetRecordNum.
        /// </summary>
        private int m_TotalRecord = 0;

        /// <summary>
        /// Starts at 1 and is recomputed only when a pagination load runs with counting enabled; it
        /// can become 0 when the source has no rows.
        /// </summary>
        private int m_TotalPage = 1;

        /// <summary>
        /// Rows per page, also used to turn a page-local row index into an overall record number;
        /// the setter keeps it at 10 or more, so page-count division never divides by zero.
        /// </summary>
        private int m_PageMaxRecord = 30;

        /// <summary>
        /// Row count requested in TopRecord mode through GetTopRecord.
        /// </summary>
        private int m_TopMaxRecord = 100;

        /// <summary>
        /// One-based page number; AsyncLoadPaginationRecord subtracts one before asking the
        /// collector for that page.
        /// </summary>
        private int m_CurrentPage = 1;

        // 数据加载多线程管理
        private DataLoadThread m_ThradManager;

        // 不应用拖放的列集合
        private List<String> m_IgnoreDropCollect;

        // 当前被拖中的行数据
        private DataGridViewSelectedRowCollection m_DragRows;

        #endregion

        #region UnderControl

        /// <summary>
        /// Created lazily on first use. The all-page callback routes whole-source statistics
        /// queries back to the collector. EndAsyncLoadData reads m_StatisticsManage directly and
        /// relies on an earlier work step having created it through this property.
        /// </summary>
        internal StatisticsManage StatisticsInstance
        {
            get
            {
                if (this.m_StatisticsManage == null)
                {
                    this.m_StatisticsManage = new StatisticsManage(this.t_Menu_Statistics);
                    this.m_StatisticsManage.OnStatisticsAllPage = new PaginationGridGetDataTableHandler(OnStatisticsAllPage);
                }

                return this.m_StatisticsManage;
            }
        }

        #endregion

        #region PublicProperty

        /// <summary>
        /// 控件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UPaginationGrid;
            }
        }

        /// <summary>
        /// 绑定的表格对象
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件绑定的表格控件")]
        public UDataGridViewExtend BindDataGridView
        {
            get
            {
                return this.t_dgv_MainGrid;
            }
        }

        /// <summary>
        /// 当前单元格的行
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件包含当前单元格的行")]
        public DataGridViewRow CurrentRow
        {
            get
            {
                return this.t_dgv_MainGrid.CurrentRow;
            }
        }

        /// <summary>
        /// 表格右键菜单
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("当用户右击该控件时显示的快捷菜单")]
        public override ContextMenuStrip ContextMenuStrip
        {
            // Forwarded to the inner grid, so the menu opens on right-clicks over the grid rather
            // than on the surrounding control.
            get
            {
                return this.t_dgv_MainGrid.ContextMenuStrip;
            }
            set
            {
                this.t_dgv_MainGrid.ContextMenuStrip = value;
            }
        }
        
        /// <summary>
        /// 数据加载模式
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(DataLoadModes.AllRecord)]
        [Description("定义分页控件的数据加载模式")]
        public DataLoadModes DataLoadMode
        {
            get
            {
                return this.m_DataLoadMode;
            }
            // Only stores the mode; check marks, navigation buttons and data follow only after
            // ReSetDataLoadMode and ReloadBindData run, as the menu handlers do.
            set
            {
                this.m_DataLoadMode = value;
            }
        }

        /// <summary>
        /// 是否只统计当前页
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(true)]
        [Description("定义分页控件是否只统计当前页")]
        public Boolean StatisticsCurrentPage
        {
            get
            {
                return this.m_StatisticsCurrentPage;
            }
            // Passed to StatisticsManage on every StartStatistics and EndStatistics call to choose
            // between current-page and all-page totals.
            set
            {
                this.m_StatisticsCurrentPage = value;
            }
        }

        /// <summary>
        /// 总记录数
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件的总记录数")]
        public int TotalRecord
        {
            get
            {
                return this.m_TotalRecord;
            }
            private set
            {
                this.m_TotalRecord = value;
            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件的总页数")]
        public int TotalPage
        {
            get
            {
                return this.m_TotalPage;
            }
            // Keeps the "/N页" label in step with the stored value, for example 7 gives "/7页". The
            // label is updated through Invoke when the setter runs off the UI thread, as it can
            // from a pagination work step.
            private set
            {
                this.m_TotalPage = value;
                if (this.InvokeRequired)
                    this.Invoke(new Action(() => this.t_lb_TotalPage.Text = String.Format("/{0}页", value)));
                else
                    this.t_lb_TotalPage.Text = String.Format("/{0}页", value);
            }
        }

        /// <summary>
        /// 每页最大记录数
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(30)]
        [Description("定义分页控件的每页最大记录数")]
        public int PageMaxRecord
        {
            get
            {
                return this.m_PageMaxRecord;
            }
            set
            {
                // Values below 10 are dropped silently, so setting 5 leaves the previous size, 30
                // by default, in place.
                if (value < 10) return;

                this.m_PageMaxRecord = value;
            }
        }

        /// <summary>
        /// 最大记录数
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [DefaultValue(100)]
        [Description("定义分页控件显示前指定条记录的最大值")]
        public int TopMaxRecord
        {
            get
            {
                return this.m_TopMaxRecord;
            }
            set
            {
                // Same lower bound as PageMaxRecord. A valid value also relabels the menu item,
                // for example 50 gives "最新50条".
                if (value < 10) return;

                this.m_TopMaxRecord = value;
                this.t_btn_TopRecord.Text = String.Format("最新{0}条", value);
            }
        }

        /// <summary>
        /// 是否正在加载数据
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件是否正在加载数据")]
        public Boolean IsLoadingData
        {
            // The loading label's visibility doubles as the busy flag; ReSetWaitingStatus is the
            // only code here that toggles it.
            get
            {
                return this.t_lb_Loading.Visible;
            }
        }

        /// <summary>
        /// 是否允许拖动
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义分页控件是否允许拖放数据")]
        public Boolean AllowDropGridData
        {
            get
            {
                return this.t_dgv_MainGrid.AllowDrop;
            }
            // Besides enabling drop on the grid, this flag gates the drag start in the MouseDown
            // handler.
            set
            {
                this.t_dgv_MainGrid.AllowDrop = value;
            }
        }

        /// <summary>
        /// 当前的拖动行
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        [Category("UStyle控件集")]
        [Description("定义分页控件当前正在拖放的行数据")]
        public DataGridViewSelectedRowCollection DragRows
        {
            // Holds the selection handed to the last DoDragDrop call; it is not cleared when the
            // drag ends.
            get
            {
                return this.m_DragRows;
            }
        }

        /// <summary>
        /// 禁用加载统计配置选项
        /// </summary>
        [DefaultValue(false)]
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("定义分页控件是否显示设置功能")]
        public Boolean DisableOption
        {
            get
            {
                return !this.t_btn_Setting.Visible;
            }
            // Inverted view of the settings button's visibility, so true hides the whole mode and
            // statistics menu.
            set
            {
                this.t_btn_Setting.Visible = !value;
            }
        }

        #endregion

        #region PublicEvent

        /// <summary>
        /// 加载数据后触发
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在分页表格控件加载数据后触发")]
        public event NullParamVoidDelegate AfterDataLoad;

        /// <summary>
        /// 在绑定数据源前触发
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在绑定数据源前触发")]
        public event ObjectParamVoidDelegate BeforeBindDataSource;

        /// <summary>
        /// 行位置绑定后触发
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在分页表格的行位置变化后发生")]
        public event PositionChangedEventHandler PositionChanged;

        /// <summary>
        /// 保存配置时触发
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在分页表格进行保存配置参数时发生")]
        public event SaveOptionEventHandler OnSaveOption;

        /// <summary>
        /// 保存统计项时触发
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在分页表格进行保存统计项参数时发生")]
        public event SaveStatisItemsEventHandler OnSaveStatisItems;

        /// <summary>
        /// 单元格双击事件
        /// </summary>
        [Localizable(true)]
        [Category("UStyle控件集")]
        [Description("在分页表格双击单元格时发生")]
        public event DataGridViewCellEventHandler CellDoubleClick;

        #endregion

        #region PublicMethod

        /// <summary>
        /// 初始化分页表格控件
        /// </summary>
        /// <param name="styleConfig">表格样式</param>
        /// <param name="pageConfig">分页配置</param>
        /// <param name="excelConfig">导出Excel配置</param>
        public void InitPaginationGrid(DataGridViewStyleConfig styleConfig, PaginationGridConfig pageConfig, ExportExcelConfig excelConfig = null)
        {
            // Both configs are required because every load path reads the style config and the
            // collector is built from the pagination config; excelConfig may be null, which leaves
            // the Excel remark untouched after loads.
            if (styleConfig == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ParameterNotDefindNull, "启动失败，采集器不允许为空 InitPaginationGrid");
            if (pageConfig == null)
                throw new UStyleException(BRIRITOR.Common.ExceptionType.ParameterNotDefindNull, "启动失败，分页委托配置不允许为空 InitPaginationGrid");

            //设置表头的名和导出标题显示的名
            this.t_dgv_MainGrid.ExcelExportConfig = excelConfig;

            // The page is reset in both the field and the text box because GetCurentPageNo reads
            // the text box when it works out the next target page.
            this.m_CurrentStyleConfig = styleConfig;
            this.m_PaginationConfig = pageConfig;
            this.m_CurrentPage = 1;
            this.t_txt_CurrPage.Text = "1";

            //实例化采集工厂
            PaginationEx.DataAccess.CollectorFactory factory = new PaginationEx.DataAccess.CollectorFactory();
            // Every data read, including page fetches, counts and all-page statistics, goes
            // through this collector until a new config replaces it.
            this.m_DataCollector = factory.CreateCollector(this.m_PaginationConfig);

            // 重置统计配置
            this.ReSetStatisticsFunction();

            // 重置显示模式
            this.ReSetDataLoadMode();

            // 开始绑定
            this.ReloadBindData(true);
        }

        /// <summary>
        /// 刷新分页表格控件，并允许在刷新时设置新配置
        /// </summary>
        /// <param name="pageConfig">新的配置</param>
        public void RefreshDataRecord(PaginationGridConfig pageConfig = null)
        {
            // Always forces statistics to be recomputed. A non-null config replaces the collector
            // first, and the call does nothing until InitPaginationGrid has stored a style config.
            this.ReloadBindData(true,pageConfig);
        }

        /// <summary>
        /// 添加忽略拖放的列
        /// </summary>
        /// <param name="myColumn">列名</param>
        public void AddIgnoreDropColumn(String myColumn)
        {
            // Null or empty names are skipped and duplicates are kept; entries are matched against
            // a column's DataPropertyName, not its Name.
            if (String.IsNullOrEmpty(myColumn)) return;
            this.m_IgnoreDropCollect.Add(myColumn);
        }

        /// <summary>
        /// 解除拖动状态
        /// </summary>
        public void ReleaseDrag()
        {
            // Sends a left-button release through the wrapped mouse_event call; the DragDrop
            // handler calls this after a drop.
            Common.WindowsAPI.mouse_event(Common.MouseOperate.MOUSEEVENTF_LEFTUP, 128, 170, 0, 0);
        }

        #endregion

        #region EventControl

        #region ToolStrip

        /// <summary>
        /// 首页
        /// </summary>
        private void t_btn_First_Click(object sender, EventArgs e)
        {
            this.PageOperator(OperateTypes.First);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        private void t_btn_Previous_Click(object sender, EventArgs e)
        {
            this.PageOperator(OperateTypes.Previous);
        }

        /// <summary>
        /// 下一页
        /// </summary>
        private void t_btn_Next_Click(object sender, EventArgs e)
        {
            this.PageOperator(OperateTypes.Next);
        }

        /// <summary>
        /// 末页
        /// </summary>
        private void t_btn_Last_Click(object sender, EventArgs e)
        {
            this.PageOperator(OperateTypes.Last);
        }

        /// <summary>
        /// 回车跳转指定页
        /// </summary>
        private void t_txt_CurrPage_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter triggers navigation; Local mode reloads whatever page is typed, even when
            // it equals the current one.
            if (e.KeyCode == Keys.Return)
                this.PageOperator(OperateTypes.Local);
        }

        #endregion

        #region 下拉菜单

        /// <summary>
        /// 前n条记录模式
        /// </summary>
        private void t_btn_TopRecord_Click(object sender, EventArgs e)
        {
            // Clicking the mode that is already checked does nothing. Otherwise the new mode is
            // saved asynchronously, the check marks and buttons are reset, and data reloads
            // without forcing statistics.
            if (this.t_btn_TopRecord.Checked) return;

            this.DataLoadMode = DataLoadModes.TopRecord;
            this.SaveOption();
            this.ReSetDataLoadMode();
            this.ReloadBindData();
        }

        /// <summary>
        /// 分页模式
        /// </summary>
        private void t_btn_Pagination_Click(object sender, EventArgs e)
        {
            if (this.t_btn_Pagination.Checked) return;

            this.DataLoadMode = DataLoadModes.Pagination;
            this.SaveOption();
            this.ReSetDataLoadMode();
            this.ReloadBindData();
        }

        /// <summary>
        /// 加载全部记录
        /// </summary>
        private void t_btn_AllRecord_Click(object sender, EventArgs e)
        {
            if (this.t_btn_AllRecord.Checked) return;

            this.DataLoadMode = DataLoadModes.AllRecord;
            this.SaveOption();
            this.ReSetDataLoadMode();
            this.ReloadBindData();
        }

        /// <summary>
        /// 统计
        /// </summary>
        private void t_btn_Statistics_Click(object sender, EventArgs e)
        {
            // Toggles only the visibility of the statistics strip; no statistics are recomputed.
            this.t_btn_Statistics.Checked = !this.t_btn_Statistics.Checked;
            this.t_Menu_Statistics.Visible = this.t_btn_Statistics.Checked;
        }

        /// <summary>
        /// 打开分页配置页
        /// </summary>
        private void t_btn_GridOption_Click(object sender, EventArgs e)
        {
            // The dialog works on a copy of the current settings, so nothing changes unless it
            // closes with OK.
            UPaginationOption paramOption = new UPaginationOption();
            paramOption.DataLoadMode = this.DataLoadMode;
            paramOption.PageMaxRecord = this.PageMaxRecord;
            paramOption.TopMaxRecord = this.TopMaxRecord;
            paramOption.StatisticsCurrentPage = this.StatisticsCurrentPage;

            UPaginationOptionForm frmOption = new UPaginationOptionForm();
            // The settings button starts disabled and is enabled only after a load or a cancel, so
            // m_PaginationConfig is already set when this runs.
            frmOption.ShowStatisticsConfig = this.m_PaginationConfig.StdStatistics != null && this.m_PaginationConfig.StdStatistics.Count != 0 ? true : false;
            frmOption.OptionParam = paramOption;
            frmOption.ShowDialog();

            if (frmOption.DialogResult != DialogResult.OK) return;

            // 重置当前页码为第1页
            this.m_CurrentPage = 1;
            this.t_txt_CurrPage.Text = "1";

            // 应用配置到属性
            this.DataLoadMode = paramOption.DataLoadMode;
            // These go through the property setters, so values below 10 from the dialog leave the
            // previous sizes in place.
            this.PageMaxRecord = paramOption.PageMaxRecord;
            this.TopMaxRecord = paramOption.TopMaxRecord;
            this.StatisticsCurrentPage = paramOption.StatisticsCurrentPage;

            // 触发保存功能
            if (this.OnSaveOption != null) this.OnSaveOption(paramOption);

            // 重置显示模式
            this.ReSetDataLoadMode();

            // 重新加载数据
            this.ReloadBindData(true);
        }

        /// <summary>
        /// 统计选项
        /// </summary>
        private void t_btn_StatisticsItemOption_Click(object sender, EventArgs e)
        {
            // The form edits the user statistics chosen from the standard set, using the grid's
            // columns.
            UStatisticsOptionForm frmStatistics = new UStatisticsOptionForm(this.t_dgv_MainGrid);
            frmStatistics.UserStatistics = this.m_PaginationConfig.UserStatistics;
            frmStatistics.StdStatistics = this.m_PaginationConfig.StdStatistics;
            frmStatistics.InitOptionForm();
            frmStatistics.ShowDialog();

            if (frmStatistics.DialogResult != DialogResult.OK) return;
            // Only the user selection is replaced; the standard statistics list stays as
            // configured.
            this.m_PaginationConfig.UserStatistics = frmStatistics.UserStatistics;

            // Clears the cached all-page result so the next statistics run queries the source
            // again instead of reusing old totals.
            this.StatisticsInstance.HasStatisticsAllPage = false;
            Boolean isVisible = this.m_PaginationConfig.UserStatistics != null && this.m_PaginationConfig.UserStatistics.Count != 0 ? true : false;
            this.t_btn_Statistics.Checked = isVisible;
            this.t_Menu_Statistics.Visible = isVisible;

            // With items, statistics rerun on the rows already bound and no data is reloaded; with
            // none, the strip and its check mark are turned off.
            if (this.m_PaginationConfig.UserStatistics.Count > 0)
            {
                this.BeginStatistics();
            }
            else
            {
                this.t_btn_Statistics.Checked = false;
                this.t_Menu_Statistics.Visible = false;
            }

            // 触发保存统计项功能
            if (this.OnSaveStatisItems != null) this.OnSaveStatisItems(this.m_PaginationConfig.UserStatistics);
        }

        #endregion

        #region BindDataGridView

        /// <summary>
        /// 行位置变化
        /// </summary>
        private void t_dgv_MainGrid_PositionChanged(object sender, int index)
        {
            // The record label follows every row move. The public event is held back while loading
            // so rebinding does not raise it for every row; EndAsyncLoadData raises it once
            // afterwards.
            this.ReSetRecordNum(false);

            if (this.PositionChanged != null && this.IsLoadingData == false)
                this.PositionChanged(sender, index);
        }

        /// <summary>
        /// 双击绑定数据表格
        /// </summary>
        private void t_dgv_MainGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.CellDoubleClick != null) this.CellDoubleClick(sender, e);
        }

        #endregion

        #region ButtomPanel

        /// <summary>
        /// 取消指令发送
        /// </summary>
        private void t_btn_CancelLoad_Click(object sender, EventArgs e)
        {
            // PageOperator has already moved m_CurrentPage to the target, but the text box changes
            // only when a load completes. Reading it back restores the page still on screen: on
            // page 3, Next sets 4, and Cancel returns to 3.
            this.m_CurrentPage = this.GetCurentPageNo(this.m_CurrentPage);
            this.m_ThradManager.CancelDataLoad();
            this.ReSetWaitingStatus(false);
        }

        private void t_btn_CancelLoad_MouseEnter(object sender, EventArgs e)
        {
            // Shows a normal pointer over the cancel link while the rest of the control shows the
            // wait cursor.
            this.Cursor = Cursors.Default;
        }

        private void t_btn_CancelLoad_MouseLeave(object sender, EventArgs e)
        {
            // The wait cursor is restored only if a load is still running, that is while the
            // cancel button is visible.
            if (this.t_btn_CancelLoad.Visible)
                this.Cursor = Cursors.WaitCursor;
        }

        #endregion

        #region Drag

        /// <summary>
        /// 鼠标按下
        /// </summary>
        private void t_dgv_MainGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag starts only when dropping is allowed, the left button is pressed and there is
            // both a row selection and a current cell.
            if (!this.AllowDropGridData) return;
            if (e.Button != MouseButtons.Left) return;

            if (this.t_dgv_MainGrid.SelectedRows.Count == 0 || this.t_dgv_MainGrid.CurrentCell == null)
                return;
            try
            {
                // The current cell's bound property name decides whether the drag is suppressed;
                // unbound columns have an empty name and are suppressed only if an empty entry
                // exists, which AddIgnoreDropColumn never adds.
                String myColName = this.t_dgv_MainGrid.Columns[this.t_dgv_MainGrid.CurrentCell.ColumnIndex].DataPropertyName;
                //要求忽略拖动的列不做拖动
                if (this.m_IgnoreDropCollect.Contains(myColName)) return;

                Rectangle myRect;
                // For one row the hit area is the current cell; for several it is the block of
                // rows computed by GetSelectRowsRectangle. The press must fall inside it, so
                // clicks elsewhere still just select rows.
                if (this.t_dgv_MainGrid.SelectedRows.Count == 1)
                {
                    myRect = this.t_dgv_MainGrid.GetCellDisplayRectangle(this.t_dgv_MainGrid.CurrentCell.ColumnIndex, this.t_dgv_MainGrid.CurrentCell.RowIndex, true);
                }
                else
                {
                    myRect = this.GetSelectRowsRectangle();
                }

                if (myRect.Contains(e.Location))
                {
                    this.m_DragRows = this.t_dgv_MainGrid.SelectedRows;
                    // The drag is started on this control with the selected row collection as its
                    // data and Move as the only allowed effect.
                    this.DoDragDrop(this.m_DragRows, DragDropEffects.Move);
                }
            }
            catch (Exception ex)
            {
                // Any failure while working out or starting the drag is shown to the user and not
                // rethrown.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// 拖动进入
        /// </summary>
        private void t_dgv_MainGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Only data carried as a selected-row collection is accepted; anything else is refused
            // with no effect.
            if (e.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection))) e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// 拖动放置
        /// </summary>
        private void t_dgv_MainGrid_DragDrop(object sender, DragEventArgs e)
        {
            // The drop moves no rows here; it only calls ReleaseDrag.
            this.ReleaseDrag();
        }

        #endregion

        #endregion

        #region PrivateMethod

        /// <summary>
        /// 加载无分页数据
        /// </summary>
        private void LoadNoPaginationRecord()
        {
            // 启用等待状态
            this.ReSetWaitingStatus(true);

            // 准备属性参数
            PaginationCache myCache = new PaginationCache();
            // The sort column and direction are captured before reloading so RecoverGridSort can
            // reapply them once the new table is bound.
            if (this.t_dgv_MainGrid.SortOrder != SortOrder.None)
            {
                myCache.EnableSort = true;
                myCache.BeforeSort = this.t_dgv_MainGrid.SortOrder;
                myCache.SortedColumnName = this.t_dgv_MainGrid.SortedColumn.Name;
            }

            // 异步执行
            this.m_ThradManager.BeginLoadData(delegate(object sender)
            {
                this.m_ThradManager.ExecuteMethodInThread(
                    (myAwaitObj) => // 待异步执行的方法
                    {
                        this.AsyncLoadNoPaginationRecord(myAwaitObj);
                    },
                    (myEngObj) => // 执行结束后发送至主线程
                    {
                        this.EndAsyncLoadData(myEngObj);
                    },
                    myCache
                 );
            }, myCache);

        }

        /// <summary>
        /// 异步加载无分页数据
        /// </summary>
        /// <param name="sender"></param>
        private void AsyncLoadNoPaginationRecord(Object sender)
        {
            // In AllRecord mode TotalRecord is not fetched here; EndAsyncLoadData sets it from the
            // bound row count. In TopRecord mode the total comes from a separate count, so the
            // label can read for example 1/5000 while only 100 rows are shown.
            DataTable myTable = null;

            // 判断是全部数据还是其它数据，如果选择全部数据则不需要重新读取数据总数
            if (this.DataLoadMode == DataLoadModes.AllRecord)
            {
                myTable = this.m_DataCollector.GetAllRecord();
            }
            else
            {
                this.TotalRecord = this.m_DataCollector.GetRecordNum();
                myTable = this.m_DataCollector.GetTopRecord(this.TopMaxRecord);
            }
            // Raised from the work step with the fetched table before it is bound, so subscribers
            // see and can change the rows the grid will receive.
            if (this.BeforeBindDataSource != null) this.BeforeBindDataSource(myTable);

            // 设置绑定配置
            this.m_CurrentStyleConfig.BindSource = myTable;

            // 开启统计
            this.StatisticsInstance.StartStatistics(myTable, this.m_PaginationConfig.UserStatistics, this.StatisticsCurrentPage);
        }

        /// <summary>
        /// 分页操作
        /// </summary>
        /// <param name="myType">操作类型</param>
        private void PageOperator(OperateTypes myType, Boolean calculateCount = false)
        {
            // 如果点击当前页且不是本地模式则不做任何操作
            int targetPageNo = this.GetTargetPageNo(myType);
            // Pressing Next on the last page or Previous on the first gives a target equal to the
            // current page and returns without loading. Local always reloads so a typed page or a
            // recount takes effect.
            if (m_CurrentPage == targetPageNo && myType != OperateTypes.Local) return;

            // 将当前页码设置为目标页码
            this.m_CurrentPage = targetPageNo;

            // 先启用等待状态
            this.ReSetWaitingStatus(true);

            // 准备属性参数
            PaginationCache myCache = new PaginationCache();
            if (this.t_dgv_MainGrid.SortOrder != SortOrder.None)
            {
                myCache.EnableSort = true;
                myCache.BeforeSort = this.t_dgv_MainGrid.SortOrder;
                myCache.SortedColumnName = this.t_dgv_MainGrid.SortedColumn.Name;
            }
            // Only ReloadBindData asks for a recount; plain navigation reuses the existing
            // TotalRecord and TotalPage.
            myCache.EnableCalculate = calculateCount; // 是否重新计算记录数

            // 异步执行
            this.m_ThradManager.BeginLoadData(delegate(object sender)
            {
                this.m_ThradManager.ExecuteMethodInThread(
                    (myAwaitObj) => // 待异步执行的方法
                    {
                        this.AsyncLoadPaginationRecord(myAwaitObj);
                    },
                    (myEngObj) => // 执行结束后发送至主线程
                    {
                        this.EndAsyncLoadData(myEngObj);
                    },
                    myCache
                 );
            }, myCache);
        }

        /// <summary>
        /// 加载分页记录
        /// </summary>
        private void AsyncLoadPaginationRecord(Object sender)
        {
            // The cache built in PageOperator carries the recount flag into the work step.
            PaginationCache myCache = sender as PaginationCache;
            if (myCache.EnableCalculate)
            {
                // After a recount the page is clamped into range: 95 records with 30 per page
                // gives 4 pages, so a current page of 6 drops to 4. With no records TotalPage is
                // 0, the first check sets 0 and the second raises it to 1.
                this.TotalRecord = this.m_DataCollector.GetRecordNum();
                this.TotalPage = this.GetTotalPageNum();

                // 如果重新计算总页数时发现当前页码比总页数大则取总页数，避免当前页码超出时抛出异常
                if (this.m_CurrentPage > this.TotalPage) this.m_CurrentPage = this.TotalPage;
                if (this.m_CurrentPage < 1) this.m_CurrentPage = 1;
            }

            // The collector takes a zero-based page index, so page 3 is requested as index 2 with
            // PageMaxRecord as the page size.
            int nextPageNo = this.m_CurrentPage - 1;
            DataTable myTable = this.m_DataCollector.GetRecordByPage(nextPageNo, this.PageMaxRecord);

            if (this.BeforeBindDataSource != null) this.BeforeBindDataSource(myTable);

            // 设置绑定配置
            this.m_CurrentStyleConfig.BindSource = myTable;

            // 开始统计
            this.StatisticsInstance.StartStatistics(myTable, this.m_PaginationConfig.UserStatistics, this.StatisticsCurrentPage);
        }

        /// <summary>
        /// 获取即将操作页码
        /// </summary>
        /// <param name="myType">操作类型</param>
        /// <returns>结果</returns>
        private int GetTargetPageNo(OperateTypes myType)
        {
            // 先获取当前页的页码
            int targetPageNo = this.GetCurentPageNo(this.m_CurrentPage);

            // Previous and Next stop at the first and last page. Local has no case and keeps the
            // typed value.
            switch (myType)
            {
                case OperateTypes.First: // 首页
                    targetPageNo = 1;
                    break;
                case OperateTypes.Previous: // 上一页
                    if (targetPageNo > 1) targetPageNo--;
                    break;
                case OperateTypes.Next: // 下一页
                    if (targetPageNo < this.TotalPage) targetPageNo++;
                    break;
                case OperateTypes.Last: // 尾页
                    targetPageNo = this.TotalPage;
                    break;
            }

            return targetPageNo;
        }

        /// <summary>
        /// 获取选中的矩形区域
        /// </summary>
        private Rectangle GetSelectRowsRectangle()
        {
            // The first and last entries of SelectedRows are compared and the smaller index is
            // taken as the top row, since their order follows selection order rather than
            // position.
            Rectangle myResult;
            int startRow = this.t_dgv_MainGrid.SelectedRows[0].Index;
            int endRow = this.t_dgv_MainGrid.SelectedRows[this.t_dgv_MainGrid.SelectedRows.Count - 1].Index;
            if (startRow > endRow) startRow = endRow;

            // 执行
            Rectangle rectRow = this.t_dgv_MainGrid.GetRowDisplayRectangle(startRow, true);
            // The height is the top row's height times the number of selected rows, so rows 5 to 7
            // at 23 pixels give a 69-pixel block. Selections that are not adjacent are still
            // treated as one block starting at the top row.
            myResult = new Rectangle(rectRow.Location, new Size(rectRow.Width, rectRow.Height * this.t_dgv_MainGrid.SelectedRows.Count));

            return myResult;
        }

        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            // Images come from the active skin. Any failure is swallowed, which leaves the
            // navigation buttons without images rather than failing construction.
            try
            {
                this.t_btn_First.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(StyleManage.UStyleSkinConfig.Navigator_First);
                this.t_btn_Previous.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(StyleManage.UStyleSkinConfig.Navigator_Previous);
                this.t_btn_Next.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(StyleManage.UStyleSkinConfig.Navigator_Next);
                this.t_btn_Last.Image = StyleManage.SkinStyleManage.CurrentSkin.ReadImage(StyleManage.UStyleSkinConfig.Navigator_Last);
            }
            catch { }
        }

        /// <summary>
        /// 重置数据加载模式
        /// </summary>
        private void ReSetDataLoadMode()
        {
            // Keeps exactly one mode item checked; only pagination mode shows and enables the page
            // navigation controls.
            switch (this.DataLoadMode)
            {
                case DataLoadModes.TopRecord:
                    this.t_btn_TopRecord.Checked = true;
                    this.t_btn_Pagination.Checked = false;
                    this.t_btn_AllRecord.Checked = false;
                    this.ReSetProcessButton(false);
                    break;

                case DataLoadModes.AllRecord:
                    this.t_btn_AllRecord.Checked = true;
                    this.t_btn_TopRecord.Checked = false;
                    this.t_btn_Pagination.Checked = false;
                    this.ReSetProcessButton(false);
                    break;

                case DataLoadModes.Pagination:
                    this.t_btn_Pagination.Checked = true;
                    this.t_btn_TopRecord.Checked = false;
                    this.t_btn_AllRecord.Checked = false;
                    this.ReSetProcessButton(true);
                    break;
            }
        }

        /// <summary>
        /// 重置操作按钮
        /// </summary>
        /// <param name="isEnabled">是否可用</param>
        private void ReSetProcessButton(Boolean isEnabled)
        {
            // The page box and total label are hidden rather than disabled outside pagination
            // mode; EndAsyncLoadData enables them again after each pagination load.
            this.t_btn_First.Enabled = isEnabled;
            this.t_btn_Previous.Enabled = isEnabled;
            this.t_btn_Next.Enabled = isEnabled;
            this.t_btn_Last.Enabled = isEnabled;
            this.t_txt_CurrPage.Visible = isEnabled;
            this.t_lb_TotalPage.Visible = isEnabled;
        }

        /// <summary>
        /// 重置数据加载状态
        /// </summary>
        private void ReSetWaitingStatus(Boolean isEnabled)
        {
            // 设置光标
            if (isEnabled)
                this.Cursor = Cursors.WaitCursor;
            else
                this.Cursor = Cursors.Default;

            // Besides the busy indicator, the settings menu and the grid are disabled during a
            // load, which blocks mode changes and row interaction until EndAsyncLoadData or Cancel
            // clears the state.
            this.t_lb_Loading.Visible = isEnabled;
            this.t_btn_CancelLoad.Visible = isEnabled;
            this.t_btn_Setting.Enabled = !isEnabled;
            this.t_dgv_MainGrid.Enabled = !isEnabled;
        }

        /// <summary>
        /// 重置记录总数
        /// </summary>
        private void ReSetRecordNum(Boolean resetWidth)
        {
            // 设置当前行号，x条/总x条
            if (this.t_dgv_MainGrid.CurrentRow == null)
            {
                // The resource format takes the current position and the total; with no current
                // row the position shows as 0.
                this.t_lb_RecordNum.Text = String.Format(ResourcesEx.H_075, 0, this.TotalRecord);
            }
            else
            {
                // In pagination mode the page-local row becomes an overall record number: row
                // index 4 on page 3 with 30 per page gives 5 + 2 × 30 = 65.
                int currentRowIndex = this.t_dgv_MainGrid.CurrentRow.Index + 1;
                if (this.DataLoadMode == DataLoadModes.Pagination)
                    currentRowIndex = currentRowIndex + (this.m_CurrentPage - 1) * this.PageMaxRecord;

                this.t_lb_RecordNum.Text = String.Format(ResourcesEx.H_075, currentRowIndex, this.TotalRecord);
            }

            // 根据记录数计算行显示长度是否需要增加
            int recordNum = this.TotalRecord.ToString().Length;
            // Each digit of the total beyond two adds 12 pixels to the 80-pixel label: 12345
            // records gives (5 − 2) × 12 = 36, so the width is 116. The label never narrows here.
            if (recordNum > 2)
            {
                int addWidth = (recordNum - 2) * 2 * 6; // length * unicode len * width
                this.t_lb_RecordNum.Width = 80 + addWidth;
            }
        }

        /// <summary>
        /// 获取页码
        /// </summary>
        private int GetTotalPageNum()
        {
            // Ceiling division: 95 records at 30 per page gives 3 with a remainder of 5, so 4
            // pages. Zero records gives 0 pages.
            int myTotalPage = TotalRecord / PageMaxRecord;
            if (TotalRecord % PageMaxRecord > 0) myTotalPage++;

            return myTotalPage;
        }

        /// <summary>
        /// 恢复表格排序
        /// </summary>
        private void RecoverGridSort(PaginationCache myCache)
        {
            // The sort is reapplied only if a column with the saved name still exists and is
            // data-bound; a saved direction of None leaves the grid unsorted.
            if (myCache != null && myCache.EnableSort)
            {
                DataGridViewColumn newSortCol = this.t_dgv_MainGrid.Columns[myCache.SortedColumnName];
                if (newSortCol != null && newSortCol.IsDataBound)
                {
                    if (myCache.BeforeSort == SortOrder.Ascending)
                        this.t_dgv_MainGrid.Sort(newSortCol, ListSortDirection.Ascending);
                    else if (myCache.BeforeSort == SortOrder.Descending)
                        this.t_dgv_MainGrid.Sort(newSortCol, ListSortDirection.Descending);
                }
            }
        }

        /// <summary>
        /// 分页统计所有页面
        /// </summary>
        private DataTable OnStatisticsAllPage(String sqlText)
        {
            // Installed as the statistics manager's all-page callback; it passes the statistics
            // SQL text to the current collector and returns its table.
            return this.m_DataCollector.StatisticsAllPage(sqlText);
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private void SaveOption()
        {
            // The current settings are copied into an option object for OnSaveOption subscribers.
            UPaginationOption paramOption = new UPaginationOption();
            paramOption.DataLoadMode = this.DataLoadMode;
            paramOption.PageMaxRecord = this.PageMaxRecord;
            paramOption.TopMaxRecord = this.TopMaxRecord;
            paramOption.StatisticsCurrentPage = this.StatisticsCurrentPage;

            Action actionSave = new Action(delegate
            {
                if (this.OnSaveOption != null) this.OnSaveOption(paramOption);
            });
            // BeginInvoke runs the save handlers on a pool thread, so they must not touch UI
            // controls directly, and the reload that follows does not wait for them.
            actionSave.BeginInvoke(null, null);
        }

        /// <summary>
        /// 重置统计功能
        /// </summary>
        private void ReSetStatisticsFunction()
        {
            // The statistics menu entries and their separator appear only when standard statistics
            // are configured.
            Boolean hasStatistics = this.m_PaginationConfig.StdStatistics != null && this.m_PaginationConfig.StdStatistics.Count != 0 ? true : false;
            // 显示或隐藏统计入口
            this.t_btn_Statistics.Visible = hasStatistics;
            this.t_btn_StatisticsItemOption.Visible = hasStatistics;
            this.t_tool_Sep.Visible = hasStatistics;

            // 重置统计菜单
            this.t_Menu_Statistics.Items.Clear();

            // The strip starts visible only when the user has chosen statistics items; its
            // contents were cleared just above.
            Boolean isVisible = this.m_PaginationConfig.UserStatistics != null && this.m_PaginationConfig.UserStatistics.Count != 0 ? true : false;
            this.t_btn_Statistics.Checked = isVisible;
            this.t_Menu_Statistics.Visible = isVisible;
        }

        /// <summary>
        /// 获取当前页码
        /// </summary>
        /// <param name="defValue">默认值，文本框中的值非法时提取此值</param>
        /// <returns>页码</returns>
        private int GetCurentPageNo(int defValue)
        {
            // Text that is not an integer falls back to defValue. The result is then clamped to at
            // least 1 and at most TotalPage: "abc" with a default of 3 gives 3, and "0" gives 1.
            int currentPageNo = 0;
            Boolean isTrue = TextToCheck.Instance.IsInt(this.t_txt_CurrPage.Text);
            if (isTrue)
                currentPageNo = Int32.Parse(this.t_txt_CurrPage.Text);
            else
                currentPageNo = defValue;

            if (currentPageNo > this.TotalPage) currentPageNo = this.TotalPage;
            if (currentPageNo <= 0) currentPageNo = 1;

            return currentPageNo;
        }

        /// <summary>
        /// 开始统计
        /// </summary>
        private void BeginStatistics()
        {
            // Statistics run on the table already bound to the grid and no data is reloaded; a
            // data source that is not a DataTable reaches StartStatistics as null.
            DataTable sourceTable = this.t_dgv_MainGrid.DataSource as DataTable;

            Action newTable = new Action(delegate()
            {
                this.StatisticsInstance.StartStatistics(sourceTable, this.m_PaginationConfig.UserStatistics, this.StatisticsCurrentPage);
            });

            // 委托结束后执行
            newTable.BeginInvoke(delegate(IAsyncResult ar)
            {
                Action action = new Action(delegate()
                {
                    this.StatisticsInstance.EndStatistics(this.StatisticsCurrentPage);
                    if (this.t_dgv_MainGrid.ExcelExportConfig != null)
                        this.t_dgv_MainGrid.ExcelExportConfig.ExcelRemark = this.m_StatisticsManage.StatisticsRemark;
                });
                if (this.Created) this.Invoke(action);
            }, null);
        }

        #endregion

        #region TopClass

        #region UScorllData

        /// <summary>
        /// 结束异步加载数据
        /// </summary>
        private void EndAsyncLoadData(Object myResult)
        {
            // 重新绑定表格样式参数
            this.t_dgv_MainGrid.BindGridStyle = this.m_CurrentStyleConfig;

            // 结束统计任务
            this.m_StatisticsManage.EndStatistics(this.StatisticsCurrentPage);

            // 设置导出配置中的统计信息
            if (this.t_dgv_MainGrid.ExcelExportConfig != null)
                this.t_dgv_MainGrid.ExcelExportConfig.ExcelRemark = this.m_StatisticsManage.StatisticsRemark;

            // A result that is not a PaginationCache becomes null, which RecoverGridSort treats as
            // no sort to restore.
            PaginationCache paginationCache = myResult as PaginationCache;
            this.RecoverGridSort(paginationCache);

            // AllRecord mode has no separate count, so the total is the number of rows just bound;
            // it must be set before ReSetRecordNum draws the label.
            if (this.DataLoadMode == DataLoadModes.AllRecord)
                this.TotalRecord = this.t_dgv_MainGrid.Rows.Count;

            this.ReSetRecordNum(true);
            // Raised once here, with the current row as the sender, because the grid's own
            // position events were suppressed while loading.
            if (this.PositionChanged != null && this.t_dgv_MainGrid.CurrentRow != null)
                this.PositionChanged(this.t_dgv_MainGrid.CurrentRow, this.t_dgv_MainGrid.CurrentRow.Index);

            if (this.AfterDataLoad != null) this.AfterDataLoad();

            switch (this.DataLoadMode)
            {
                case DataLoadModes.AllRecord: // 全部记录
                    this.TotalRecord = this.t_dgv_MainGrid.Rows.Count;
                    break;
                case DataLoadModes.Pagination: // 分页模式
                    // An empty source shows "0" in the page box; pressing Enter on it clamps to
                    // page 1 through GetCurentPageNo.
                    if (this.TotalPage > 0)
                        this.t_txt_CurrPage.Text = m_CurrentPage.ToString();
                    else
                        this.t_txt_CurrPage.Text = "0";
                    this.ReSetProcessButton(true);
                    break;
            }

            // The busy state is cleared last, so IsLoadingData stays true through all the
            // callbacks raised above.
            this.ReSetWaitingStatus(false);
        }
        #endregion
        #region RefreshWindow

        /// <summary>
        /// 重新绑定数据
        /// </summary>
        private void ReloadBindData(Boolean forceStatistics = false, PaginationGridConfig pageConfig = null)
        {
            // Does nothing until InitPaginationGrid has stored a style config, which makes
            // RefreshDataRecord and the mode items safe to call earlier.
            if (this.m_CurrentStyleConfig == null) return;

            // 当传入了新参数时重新创建采集器并更新绑定配置
            if (pageConfig != null)
            {
                // A new config replaces the collector, so later page, count and statistics queries
                // use the new source.
                this.m_PaginationConfig = pageConfig;

                // 实例化采集工厂
                PaginationEx.DataAccess.CollectorFactory factory = new PaginationEx.DataAccess.CollectorFactory();
                this.m_DataCollector = factory.CreateCollector(this.m_PaginationConfig);
            }

            // 如果强制重统计则清空缓存中的值
            if (forceStatistics) this.StatisticsInstance.HasStatisticsAllPage = false;

            // TopRecord and AllRecord share the no-paging loader. Pagination reloads the typed
            // page with a recount, so the page is kept but clamped if the total has shrunk.
            switch (this.DataLoadMode)
            {
                case DataLoadModes.TopRecord: // 前n条记录
                case DataLoadModes.AllRecord: // 全部记录

                    this.LoadNoPaginationRecord();

                    break;

                case DataLoadModes.Pagination: // 分页模式

                    this.PageOperator(OperateTypes.Local, true);

                    break;
            }
        }

        #endregion
        #region DesignerCode

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip t_Menu_Setting;
        private System.Windows.Forms.ToolStripButton t_btn_First;
        private System.Windows.Forms.ToolStripButton t_btn_Previous;
        private System.Windows.Forms.ToolStripTextBox t_txt_CurrPage;
        private System.Windows.Forms.ToolStripLabel t_lb_TotalPage;
        private System.Windows.Forms.ToolStripButton t_btn_Next;
        private System.Windows.Forms.ToolStripButton t_btn_Last;
        private System.Windows.Forms.ToolStripSeparator t_Separ2;
        private System.Windows.Forms.ToolStripDropDownButton t_btn_Setting;
        /// <summary>
        /// Every public data, selection, drag and context-menu member of this control is served by
        /// this grid.
        /// </summary>
        private UDataGridViewExtend t_dgv_MainGrid;
        private System.Windows.Forms.ToolStripMenuItem t_btn_TopRecord;
        private System.Windows.Forms.ToolStripMenuItem t_btn_Pagination;
        private System.Windows.Forms.ToolStripMenuItem t_btn_AllRecord;
        private System.Windows.Forms.ToolStripSeparator t_Separ3;
        private System.Windows.Forms.ToolStripMenuItem t_btn_Statistics;
        private System.Windows.Forms.ToolStripMenuItem t_btn_GridOption;
        private System.Windows.Forms.ToolStripLabel t_lb_RecordNum;
        /// <summary>
        /// Its visibility is the busy flag read by IsLoadingData.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel t_lb_Loading;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Passed to StatisticsManage, which uses this strip to display the statistics it computes.
        /// </summary>
        private System.Windows.Forms.StatusStrip t_Menu_Statistics;
        private System.Windows.Forms.ToolStripMenuItem t_btn_StatisticsItemOption;
        private System.Windows.Forms.ToolStripSeparator t_tool_Sep;
        private System.Windows.Forms.ToolStripButton t_btn_CancelLoad;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container that owns the inner grid and other components before the base
            // control disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UPaginationGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t_Menu_Setting = new System.Windows.Forms.ToolStrip();
            this.t_lb_RecordNum = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.t_btn_First = new System.Windows.Forms.ToolStripButton();
            this.t_btn_Previous = new System.Windows.Forms.ToolStripButton();
            this.t_txt_CurrPage = new System.Windows.Forms.ToolStripTextBox();
            this.t_lb_TotalPage = new System.Windows.Forms.ToolStripLabel();
            this.t_btn_Next = new System.Windows.Forms.ToolStripButton();
            this.t_btn_Last = new System.Windows.Forms.ToolStripButton();
            this.t_Separ2 = new System.Windows.Forms.ToolStripSeparator();
            this.t_btn_Setting = new System.Windows.Forms.ToolStripDropDownButton();
            this.t_btn_TopRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.t_btn_Pagination = new System.Windows.Forms.ToolStripMenuItem();
            this.t_btn_AllRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.t_Separ3 = new System.Windows.Forms.ToolStripSeparator();
            this.t_btn_Statistics = new System.Windows.Forms.ToolStripMenuItem();
            this.t_btn_StatisticsItemOption = new System.Windows.Forms.ToolStripMenuItem();
            this.t_tool_Sep = new System.Windows.Forms.ToolStripSeparator();
            this.t_btn_GridOption = new System.Windows.Forms.ToolStripMenuItem();
            this.t_lb_Loading = new System.Windows.Forms.ToolStripLabel();
            this.t_btn_CancelLoad = new System.Windows.Forms.ToolStripButton();
            this.t_Menu_Statistics = new System.Windows.Forms.StatusStrip();
            this.t_dgv_MainGrid = new BRIRITOR.UStyle.UDataGridViewExtend(this.components);
            this.t_Menu_Setting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_MainGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // t_Menu_Setting
            // 
            this.t_Menu_Setting.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.t_Menu_Setting.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.t_Menu_Setting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_lb_RecordNum,
            this.toolStripSeparator1,
            this.t_btn_First,
            this.t_btn_Previous,
            this.t_txt_CurrPage,
            this.t_lb_TotalPage,
            this.t_btn_Next,
            this.t_btn_Last,
            this.t_Separ2,
            this.t_btn_Setting,
            this.t_lb_Loading,
            this.t_btn_CancelLoad});
            this.t_Menu_Setting.Location = new System.Drawing.Point(0, 372);
            this.t_Menu_Setting.Name = "t_Menu_Setting";
            this.t_Menu_Setting.Size = new System.Drawing.Size(609, 30);
            this.t_Menu_Setting.TabIndex = 0;
            // 
            // t_lb_RecordNum
            // 
            this.t_lb_RecordNum.AutoSize = false;
            this.t_lb_RecordNum.Margin = new System.Windows.Forms.Padding(10, 4, 0, 5);
            this.t_lb_RecordNum.Name = "t_lb_RecordNum";
            this.t_lb_RecordNum.Size = new System.Drawing.Size(80, 21);
            this.t_lb_RecordNum.Text = "                  ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // t_btn_First
            // 
            this.t_btn_First.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.t_btn_First.Enabled = false;
            this.t_btn_First.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_First.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_First.Name = "t_btn_First";
            this.t_btn_First.Size = new System.Drawing.Size(23, 21);
            this.t_btn_First.Text = "首页";
            this.t_btn_First.Click += new System.EventHandler(this.t_btn_First_Click);
            // 
            // t_btn_Previous
            // 
            this.t_btn_Previous.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.t_btn_Previous.Enabled = false;
            this.t_btn_Previous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Previous.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Previous.Name = "t_btn_Previous";
            this.t_btn_Previous.Size = new System.Drawing.Size(23, 21);
            this.t_btn_Previous.Text = "上一页";
            this.t_btn_Previous.Click += new System.EventHandler(this.t_btn_Previous_Click);
            // 
            // t_txt_CurrPage
            // 
            this.t_txt_CurrPage.AutoSize = false;
            this.t_txt_CurrPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.t_txt_CurrPage.MaxLength = 6;
            this.t_txt_CurrPage.Name = "t_txt_CurrPage";
            this.t_txt_CurrPage.Size = new System.Drawing.Size(50, 23);
            this.t_txt_CurrPage.Text = "1";
            this.t_txt_CurrPage.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.t_txt_CurrPage.Visible = false;
            this.t_txt_CurrPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.t_txt_CurrPage_KeyDown);
            // 
            // t_lb_TotalPage
            // 
            this.t_lb_TotalPage.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_lb_TotalPage.Name = "t_lb_TotalPage";
            this.t_lb_TotalPage.Size = new System.Drawing.Size(32, 21);
            this.t_lb_TotalPage.Text = "/0页";
            this.t_lb_TotalPage.Visible = false;
            // 
            // t_btn_Next
            // 
            this.t_btn_Next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.t_btn_Next.Enabled = false;
            this.t_btn_Next.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Next.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Next.Name = "t_btn_Next";
            this.t_btn_Next.Size = new System.Drawing.Size(23, 21);
            this.t_btn_Next.Text = "下一页";
            this.t_btn_Next.Click += new System.EventHandler(this.t_btn_Next_Click);
            // 
            // t_btn_Last
            // 
            this.t_btn_Last.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.t_btn_Last.Enabled = false;
            this.t_btn_Last.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Last.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_Last.Name = "t_btn_Last";
            this.t_btn_Last.Size = new System.Drawing.Size(23, 21);
            this.t_btn_Last.Text = "尾页";
            this.t_btn_Last.Click += new System.EventHandler(this.t_btn_Last_Click);
            // 
            // t_Separ2
            // 
            this.t_Separ2.Name = "t_Separ2";
            this.t_Separ2.Size = new System.Drawing.Size(6, 30);
            // 
            // t_btn_Setting
            // 
            this.t_btn_Setting.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.t_btn_Setting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.t_btn_Setting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.t_btn_TopRecord,
            this.t_btn_Pagination,
            this.t_btn_AllRecord,
            this.t_Separ3,
            this.t_btn_Statistics,
            this.t_btn_StatisticsItemOption,
            this.t_tool_Sep,
            this.t_btn_GridOption});
            this.t_btn_Setting.Enabled = false;
            this.t_btn_Setting.Image = ((System.Drawing.Image)(resources.GetObject("t_btn_Setting.Image")));
            this.t_btn_Setting.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.t_btn_Setting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_Setting.Margin = new System.Windows.Forms.Padding(0, 4, 10, 5);
            this.t_btn_Setting.Name = "t_btn_Setting";
            this.t_btn_Setting.Size = new System.Drawing.Size(29, 21);
            this.t_btn_Setting.Text = "设置";
            // 
            // t_btn_TopRecord
            // 
            this.t_btn_TopRecord.Name = "t_btn_TopRecord";
            this.t_btn_TopRecord.Size = new System.Drawing.Size(172, 22);
            this.t_btn_TopRecord.Text = "加载前100条记录";
            this.t_btn_TopRecord.Click += new System.EventHandler(this.t_btn_TopRecord_Click);
            // 
            // t_btn_Pagination
            // 
            this.t_btn_Pagination.Name = "t_btn_Pagination";
            this.t_btn_Pagination.Size = new System.Drawing.Size(172, 22);
            this.t_btn_Pagination.Text = "加载分页列表";
            this.t_btn_Pagination.Click += new System.EventHandler(this.t_btn_Pagination_Click);
            // 
            // t_btn_AllRecord
            // 
            this.t_btn_AllRecord.Checked = true;
            this.t_btn_AllRecord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.t_btn_AllRecord.Name = "t_btn_AllRecord";
            this.t_btn_AllRecord.Size = new System.Drawing.Size(172, 22);
            this.t_btn_AllRecord.Text = "加载全部记录";
            this.t_btn_AllRecord.Click += new System.EventHandler(this.t_btn_AllRecord_Click);
            // 
            // t_Separ3
            // 
            this.t_Separ3.Name = "t_Separ3";
            this.t_Separ3.Size = new System.Drawing.Size(169, 6);
            // 
            // t_btn_Statistics
            // 
            this.t_btn_Statistics.Checked = true;
            this.t_btn_Statistics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.t_btn_Statistics.Name = "t_btn_Statistics";
            this.t_btn_Statistics.Size = new System.Drawing.Size(172, 22);
            this.t_btn_Statistics.Text = "显示统计栏";
            this.t_btn_Statistics.Click += new System.EventHandler(this.t_btn_Statistics_Click);
            // 
            // t_btn_StatisticsItemOption
            // 
            this.t_btn_StatisticsItemOption.Image = ((System.Drawing.Image)(resources.GetObject("t_btn_StatisticsItemOption.Image")));
            this.t_btn_StatisticsItemOption.Name = "t_btn_StatisticsItemOption";
            this.t_btn_StatisticsItemOption.Size = new System.Drawing.Size(172, 22);
            this.t_btn_StatisticsItemOption.Text = "统计项设置...";
            this.t_btn_StatisticsItemOption.Click += new System.EventHandler(this.t_btn_StatisticsItemOption_Click);
            // 
            // t_tool_Sep
            // 
            this.t_tool_Sep.Name = "t_tool_Sep";
            this.t_tool_Sep.Size = new System.Drawing.Size(169, 6);
            // 
            // t_btn_GridOption
            // 
            this.t_btn_GridOption.Image = ((System.Drawing.Image)(resources.GetObject("t_btn_GridOption.Image")));
            this.t_btn_GridOption.Name = "t_btn_GridOption";
            this.t_btn_GridOption.Size = new System.Drawing.Size(172, 22);
            this.t_btn_GridOption.Text = "加载设置...";
            this.t_btn_GridOption.Click += new System.EventHandler(this.t_btn_GridOption_Click);
            // 
            // t_lb_Loading
            // 
            this.t_lb_Loading.Image = ((System.Drawing.Image)(resources.GetObject("t_lb_Loading.Image")));
            this.t_lb_Loading.Margin = new System.Windows.Forms.Padding(5, 4, 0, 5);
            this.t_lb_Loading.Name = "t_lb_Loading";
            this.t_lb_Loading.Size = new System.Drawing.Size(105, 21);
            this.t_lb_Loading.Tag = "";
            this.t_lb_Loading.Text = "正在加载数据...";
            this.t_lb_Loading.Visible = false;
            // 
            // t_btn_CancelLoad
            // 
            this.t_btn_CancelLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.t_btn_CancelLoad.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.t_btn_CancelLoad.ForeColor = System.Drawing.SystemColors.ControlText;
            this.t_btn_CancelLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.t_btn_CancelLoad.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.t_btn_CancelLoad.Name = "t_btn_CancelLoad";
            this.t_btn_CancelLoad.Size = new System.Drawing.Size(60, 21);
            this.t_btn_CancelLoad.Text = "取消加载";
            this.t_btn_CancelLoad.Visible = false;
            this.t_btn_CancelLoad.Click += new System.EventHandler(this.t_btn_CancelLoad_Click);
            this.t_btn_CancelLoad.MouseEnter += new System.EventHandler(this.t_btn_CancelLoad_MouseEnter);
            this.t_btn_CancelLoad.MouseLeave += new System.EventHandler(this.t_btn_CancelLoad_MouseLeave);
            // 
            // t_Menu_Statistics
            // 
            this.t_Menu_Statistics.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.t_Menu_Statistics.Location = new System.Drawing.Point(0, 350);
            this.t_Menu_Statistics.Name = "t_Menu_Statistics";
            this.t_Menu_Statistics.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.t_Menu_Statistics.Size = new System.Drawing.Size(609, 22);
            this.t_Menu_Statistics.SizingGrip = false;
            this.t_Menu_Statistics.TabIndex = 10;
            // 
            // t_dgv_MainGrid
            // 
            this.t_dgv_MainGrid.AllowFilter = false;
            this.t_dgv_MainGrid.AllowUserToAddRows = false;
            this.t_dgv_MainGrid.AllowUserToDeleteRows = false;
            this.t_dgv_MainGrid.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.t_dgv_MainGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.t_dgv_MainGrid.BackgroundColor = System.Drawing.Color.White;
            this.t_dgv_MainGrid.BindGridStyle = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.t_dgv_MainGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.t_dgv_MainGrid.ColumnHeadersHeight = 32;
            this.t_dgv_MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.t_dgv_MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.t_dgv_MainGrid.EnableSort = true;
            this.t_dgv_MainGrid.ExcelExportConfig = null;
            this.t_dgv_MainGrid.Location = new System.Drawing.Point(0, 0);
            this.t_dgv_MainGrid.Name = "t_dgv_MainGrid";
            this.t_dgv_MainGrid.RowHeadersWidth = 24;
            this.t_dgv_MainGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(240)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.t_dgv_MainGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.t_dgv_MainGrid.RowTemplate.Height = 23;
            this.t_dgv_MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.t_dgv_MainGrid.Size = new System.Drawing.Size(609, 350);
            this.t_dgv_MainGrid.TabIndex = 11;
            this.t_dgv_MainGrid.PositionChanged += new PositionChangedEventHandler(this.t_dgv_MainGrid_PositionChanged);
            this.t_dgv_MainGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.t_dgv_MainGrid_CellDoubleClick);
            this.t_dgv_MainGrid.DragDrop += new DragEventHandler(this.t_dgv_MainGrid_DragDrop);
            this.t_dgv_MainGrid.DragEnter += new DragEventHandler(this.t_dgv_MainGrid_DragEnter);
            this.t_dgv_MainGrid.MouseDown += new MouseEventHandler(this.t_dgv_MainGrid_MouseDown);
            // 
            // UPaginationGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.t_dgv_MainGrid);
            this.Controls.Add(this.t_Menu_Statistics);
            this.Controls.Add(this.t_Menu_Setting);
            this.Name = "UPaginationGrid";
            this.Size = new System.Drawing.Size(609, 402);
            this.t_Menu_Setting.ResumeLayout(false);
            this.t_Menu_Setting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.t_dgv_MainGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
    }
}
