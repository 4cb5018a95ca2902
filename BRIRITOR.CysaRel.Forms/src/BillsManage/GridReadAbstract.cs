/*
 * Configures a paginated bill grid for one module, with display style, data paging, optional
 * statistics and Excel export. A caller assigns BindPageGrid and SetControlEnable and then calls
 * an InitPageGrid overload. That overload builds the style, asks the subclass for a simple or
 * advanced query config and wraps it through SubCreateSourceConfig. Both results are handed to the
 * grid's InitPaginationGrid. SubCreateSourceConfig stores the module id so that the grid's
 * pre-bind event can pass it to the FormatBindData override. Export callbacks are wired once in
 * the constructor and disable caller controls while an export runs.
 */
namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using BRIRITOR.CysaRel.Forms.BillsManage.GridStyle;
    using BRIRITOR.CysaRel.Forms.BillsManage.BillsStatis;
    using BRIRITOR.CysaRel;

    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.GridEx;
    using BRIRITOR.UStyle.PaginationEx;
    using BRIRITOR.UStyle.ControlEx;

    using BRIRITOR.CysaRel.Forms.Properties;

    /// <summary>
    /// Base for bill list readers; subclasses supply SQL through the Create*QueryConfig overrides
    /// and may reshape data before binding or export.
    /// </summary>
    public abstract class GridReadAbstract
    {
        private BStatisticsManage m_StatisticsManage;
        private BStyleManage m_GridStyleManager;
        private ExportExcelConfig m_ExcelConfig;
        private UPaginationGrid m_BindPageGrid;

        /// <summary>
        /// Holds the module of the most recent grid configuration so that the pre-bind handler,
        /// which receives only the table, can pass it on to overrides.
        /// </summary>
        private string m_CurrentModuleId;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GridReadAbstract()
        {
            // Simple (single-table) mode is the default; a subclass constructor runs after this
            // one, so it can switch the mode and the Support flags below.
            AdvancedModel = false;
            MainTableAlias = string.Empty;
            m_StatisticsManage = new BStatisticsManage();
            m_GridStyleManager = new BStyleManage();
            
            m_ExcelConfig = new ExportExcelConfig();
            // Both callbacks call SetControlEnable directly, so that delegate must be assigned
            // before any export starts.
            m_ExcelConfig.BeforeExportData = SetDataExportState;
            m_ExcelConfig.AfterExportData = AfterExportData;
            // This virtual call runs before any subclass constructor body, so an override must not
            // depend on fields that a subclass constructor sets.
            m_ExcelConfig.CustomExportMenu = CreateCustomExcelMenu();

            SupportExport = true;
            SupportColumnMenu = true;
            SupportStatistics = true;
        }
        #endregion


        #region 响应通知
        /// <summary>
        /// 绑定数据表格控件，主要处理数据表格控件格式化数据通知消息
        /// </summary>
        internal UPaginationGrid BindPageGrid 
        { 
            get
            {
                return m_BindPageGrid;
            }
            set
            {
                m_BindPageGrid = value;
                // The handler is added on every assignment, so each bind of the grid's data first
                // passes through FormatBindData(object).
                m_BindPageGrid.BeforeBindDataSource += this.FormatBindData;
            }
        }


        /// <summary>
        /// 设置控件是否可用，在导出数据时，排除其它不相关控件的误操作
        /// </summary>
        internal EnableControlEventHandle SetControlEnable { get; set; }
        #endregion

        #region 子类访问属性
        /// <summary>
        /// 默认表格配置模块标识
        /// </summary>
        protected string DefaultModuleId { get; set; }

        /// <summary>
        /// 是否为高级模式
        /// true：高级模式，配置字段别名和表别名的使用关系，false：单表模式，不会使用配置
        /// </summary>
        protected bool AdvancedModel { get; set; }

        /// <summary>
        /// 主表别名
        /// </summary>
        protected internal string MainTableAlias { get; set; }

        #region 工具栏按钮控制
        /// <summary>
        /// 是否使用导出功能
        /// </summary>
        protected bool SupportExport { get; set; }

        /// <summary>
        /// 是否使用列属性配置
        /// </summary>
        protected bool SupportColumnMenu { get; set; }

        /// <summary>
        /// 是否使用统计汇总功能
        /// </summary>
        protected bool SupportStatistics { get; set; }
        #endregion
        #endregion

        #region Protect Method

        /// <summary>
        /// 创建自定义导出菜单
        /// </summary>
        /// <returns></returns>
        protected virtual List<ToolStripMenuItem> CreateCustomExcelMenu()
        {
            // Returns null by default; the value is read once, in the constructor.
            return null;
        }

        #region Private Method

        /// <summary>
        /// 在进行数据导出时，设置某些控件的可用行，防止一些误操作
        /// </summary>
        /// <param name="exportSource">要导出的数据源</param>
        /// <param name="e">CancelEventArgs</param>
        private void SetDataExportState(ref object exportSource, CancelEventArgs e)
        {
            // Controls stay disabled until AfterExportData re-enables them, including when the
            // source is not a DataTable and the method returns early.
            this.SetControlEnable(false);

            DataTable sourceTable = exportSource as DataTable;
            if (sourceTable == null)
                return;

            // Copies the rows as the default view currently filters and sorts them, so overrides
            // can alter the copy without touching the bound table.
            DataTable viewTable = sourceTable.DefaultView.ToTable();
            
            // The override's result replaces the export source through the ref parameter.
            exportSource = this.BegforeExportData(viewTable,e);
        }

        /// <summary>
        /// 数据导出之后，重新激活可能被禁用的功能
        /// </summary>
        /// <param name="filePath"></param>
        private void AfterExportData(string filePath)
        {
            this.SetControlEnable(true);
        }

        /// <summary>
        /// 用于获取动态数据和查询的交集属性
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <param name="myConfig"></param>
        /// <returns></returns>
        private PaginationGridConfig SubCreateSourceConfig(string myModuleId, IManageQuery myConfig)
        {
            // Recorded before validation, so the module id is updated even when the config check
            // below throws.
            m_CurrentModuleId = myModuleId;

            // A null config means the Create*QueryConfig override for the current mode returned
            // nothing; the message names that mode.
            if (myConfig == null)
            {
                string errorInfo = string.Empty;
                if (this.AdvancedModel)
                    errorInfo = string.Format(Resources.H_2160, "AdvancedModel");
                else
                    errorInfo = string.Format(Resources.H_2160, "SimpleModel");
                throw new CysaRelException(errorInfo, Common.ExceptionType.BusinessException);
            }

            PaginationGridConfig myGridConfig = new PaginationGridConfig();
            myGridConfig.DatabaseType = FrameRunConfig.DBConnectionConfig.DbType;
            myGridConfig.DataSourceOrder = myConfig.OrderBy;
            myGridConfig.DataSource = myConfig.QuerySql;
            // The grid calls back into these two readers with its paged SQL and count SQL.
            myGridConfig.OnGetDataTable = this.ReadBillsBySql;
            myGridConfig.OnGetNumber = this.GetPageTotalCount;
            // The cast yields null when a simple query config is passed.
            myGridConfig.AdvancedConfig = myConfig as MAdvancedConfig;

            // Statistics definitions are read only when the feature is on; otherwise those config
            // properties are left unset here.
            if (this.SupportStatistics)
            {
                myGridConfig.StdStatistics = m_StatisticsManage.ReadStatisColumns(myModuleId);
                myGridConfig.UserStatistics = m_StatisticsManage.ReadUserStatisItems(myModuleId);
            }

            return myGridConfig;
        }

        /// <summary>
        /// 根据sql语句从数据库中读取返回数据
        /// </summary>
        /// <param name="sqlText">Sql语句</param>
        /// <returns>数据表</returns>
        private DataTable ReadBillsBySql(string sqlText)
        {
            // Empty or null SQL is rejected before any database call.
            if (string.IsNullOrEmpty(sqlText))
                throw new CysaRelException(Common.ExceptionType.DataValidation, "不能创建空Sql语句的数据库读取操作。");

            DataTable returnData = DataAccess.BizEntityHelper.DbHelper.GetDataTable(sqlText);

            return returnData;
        }

        /// <summary>
        /// 根据sql语句，返回列表记录总数
        /// </summary>
        /// <param name="sqlText">Sql语句</param>
        /// <returns>记录数</returns>
        private int GetPageTotalCount(string sqlText)
        {
            object recordQuantity = DataAccess.BizEntityHelper.DbHelper.GetObject(sqlText);

            // A null scalar counts as zero records; any other value goes through Convert.ToInt32.
            if (recordQuantity == null)
                return 0;
            else
                return Convert.ToInt32(recordQuantity);
        }



        /// <summary>
        /// 构建按数据表别名分组的查询条件
        /// </summary>
        /// <param name="myQueryList">查询条件</param>
        /// <returns>表别名与查询条件的组合描述</returns>
        private Dictionary<string, string> CreateQuerySql(List<UQueryScript> myQueryList)
        {
            // Groups conditions by table alias and joins same-alias ones with "and"; a null list
            // throws at the foreach.
            Dictionary<string, string> tableQuerys = new Dictionary<string, string>();
            foreach (UQueryScript query in myQueryList)
            {
                string singleQuery = query.QuerySql;
                string alias = this.MainTableAlias;
                // Example with MainTableAlias "m": inputs ("", "a=1"), ("d", "b=2"), ("", "c=3")
                // give m -> "a=1  and  c=3" and d -> "b=2".
                if (!string.IsNullOrEmpty(query.TableAlisa))
                    alias = query.TableAlisa;

                if (tableQuerys.ContainsKey(alias))
                {
                    string lastQuerySql = tableQuerys[alias];
                    lastQuerySql = lastQuerySql + "  and  " + singleQuery;
                    tableQuerys[alias] = lastQuerySql;
                }
                else
                {
                    tableQuerys.Add(alias, singleQuery);
                }
            }

            return tableQuerys;
        }

        /// <summary>
        /// 将模块风格转换为数据表格控件风格
        /// </summary>
        /// <param name="myModuleId">模块标识</param>
        /// <returns>数据表格控件配置信息</returns>
        private DataGridViewStyleConfig CreateGridBindStyle(string myModuleId)
        {
            DataGridViewStyleConfig currentBindStyle = null;
            // An empty module id falls back to DefaultModuleId.
            if (string.IsNullOrEmpty(myModuleId))
                currentBindStyle = m_GridStyleManager.CreateGridStyleConfig(this.DefaultModuleId);
            else
                currentBindStyle = m_GridStyleManager.CreateGridStyleConfig(myModuleId);

            // This can only switch the column menu off; when it is supported, the style's own
            // setting is kept.
            if (!this.SupportColumnMenu)
                currentBindStyle.ShowColumnMenu = false;

            return currentBindStyle;
        }
        #endregion


        /// <summary>
        /// 格式化要面板显示的数据
        /// </summary>
        /// <param name="moduleId">单据模块标识</param>
        /// <param name="mySource">原始的数据表</param>
        /// <returns>格式化后的数据</returns>
        protected virtual DataTable FormatBindData(string moduleId, DataTable mySource)
        {
            // Returning the same instance tells the pre-bind handler that nothing changed.
            return mySource;
        }

        /// <summary>
        /// 用于生成自定义单表查询条件的虚方法，在用户条件查询时，用于向系统提供Sql查询条件
        /// </summary>
        /// <param name="stateId">业务状态标识</param>
        /// <param name="extendFilter">快速搜索或扩展的查询条件</param>
        /// <returns></returns>
        protected virtual MSimpleQuery CreateSimpleQueryConfig(string moduleId, string stateId, string extendFilter)
        {
            return null;
        }

        /// <summary>
        /// 用于生成自定义多表查询条件的虚方法，在用户条件查询时，用于向系统提供Sql查询条件
        /// </summary>
        /// <param name="stateId">业务状态标识</param>
        /// <param name="myConditions">按表别名分组的查询条件</param>
        /// <returns></returns>
        protected virtual MAdvancedQuery CreateAdvancedQueryConfig(string moduleId, string stateId, Dictionary<string, string> myConditions)
        {
            return null;
        }

        /// <summary>
        /// 数据进入导出之前，允许对数据进行修改
        /// </summary>
        /// <param name="mySource">原始数据</param>
        /// <param name="e">取消事件</param>
        /// <returns>允许导出的数据</returns>
        protected virtual DataTable BegforeExportData(DataTable mySource, CancelEventArgs e)
        {
            return mySource;
        }
        #endregion

        #region Internal Method

        /// <summary>
        /// 创建分页参数
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <param name="myStateId"></param>
        /// <param name="myDateFilter"></param>
        /// <returns></returns>
        internal PaginationGridConfig CreatePaginationConfig(string myModuleId, string myStateId, string myDateFilter)
        {
            IManageQuery queryConfig = null;

            if (AdvancedModel)
            {
                Dictionary<string, string> advQueryParam = new Dictionary<string, string>();
                // The date filter goes under the string.Empty key whatever MainTableAlias holds,
                // unlike CreateQuerySql, which maps blank aliases to MainTableAlias.
                advQueryParam.Add(string.Empty, myDateFilter);
                queryConfig = this.CreateAdvancedQueryConfig(myModuleId, myStateId, advQueryParam);
            }
            else
                queryConfig = this.CreateSimpleQueryConfig(myModuleId, myStateId, myDateFilter);

            // Throws if the override for the current mode returned null.
            PaginationGridConfig gridConfig =  this.SubCreateSourceConfig(myModuleId, queryConfig);
            return gridConfig;
        }
        #endregion

        #region 调用方法

        /// <summary>
        /// 1、初始化数据表格控件并显示数据
        /// 2、用于读取可用的单据列表
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <param name="myStateId"></param>
        /// <param name="myDateFilter"></param>
        internal void InitPageGrid(string myModuleId, string myStateId, string myDateFilter)
        {
            DataGridViewStyleConfig gridViewConfig = this.CreateGridBindStyle(myModuleId);
            PaginationGridConfig gridConfig = this.CreatePaginationConfig(myModuleId, myStateId, myDateFilter);
            // A null export config is passed when export is turned off.
            ExportExcelConfig excelConfig = this.SupportExport ? m_ExcelConfig : null;
            // BindPageGrid must be assigned before this call.
            this.BindPageGrid.InitPaginationGrid(gridViewConfig, gridConfig, excelConfig);
        }

        /// <summary>
        /// 分派自定义条件的过程，暂时屏蔽状态条件
        /// </summary>
        /// <param name="myModuleId">单据模块标识</param>
        /// <param name="myQueryList">用户条件串</param>
        internal void InitPageGrid(string myModuleId, string querySql, List<UQueryScript> myQueryList)
        {
            // Used for user-entered conditions; the state id is passed as empty to both query
            // overrides.
            DataGridViewStyleConfig gridViewConfig = this.CreateGridBindStyle(myModuleId);
            
            IManageQuery queryConfig = null;
            if (this.AdvancedModel)
            {
                // Advanced mode uses the alias-grouped conditions and ignores querySql; simple
                // mode uses only querySql.
                Dictionary<string, string> allQuerys = this.CreateQuerySql(myQueryList);
                queryConfig = this.CreateAdvancedQueryConfig(myModuleId, string.Empty, allQuerys);
            }
            else
                queryConfig = this.CreateSimpleQueryConfig(myModuleId, string.Empty, querySql);

            PaginationGridConfig gridConfig = this.SubCreateSourceConfig(myModuleId, queryConfig);
            ExportExcelConfig excelConfig = this.SupportExport ? m_ExcelConfig : null;
            this.BindPageGrid.InitPaginationGrid(gridViewConfig, gridConfig, excelConfig);
        }

        /// <summary>
        /// 保存行统计的内容
        /// </summary>
        /// <param name="myModuleId"></param>
        /// <param name="myCollect"></param>
        internal void SaveStatisItems(string myModuleId, List<UStatisticsItem> myCollect)
        {

            // Both arguments are checked before the statistics manager is called.
            if(string.IsNullOrEmpty(myModuleId))
                throw new CysaRelException(Common.ExceptionType.DataValidation, "不能为空的模块标识。");

            if (myCollect == null)
                throw new CysaRelException(Common.ExceptionType.DataValidation, "用户统计内容不能为空！");

            m_StatisticsManage.SaveStatisItems(myModuleId, myCollect);
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// 数据绑定之前，对数据格式的一些进一步转换
        /// </summary>
        /// <param name="sender"></param>
        private void FormatBindData(object sender)
        {
            // The grid passes the table about to be bound as the sender.
            DataTable bindSource = sender as DataTable;
            DataTable formatted = this.FormatBindData(m_CurrentModuleId, bindSource);
            // Only a different, non-null result is copied in; when the override returns the same
            // table, nothing is done.
            if (bindSource != null && formatted != null && !object.ReferenceEquals(formatted, bindSource))
            {
                // Reset clears the bound table's rows and schema, and Merge then brings in the
                // formatted columns and rows, so the grid keeps binding to the same DataTable
                // instance.
                bindSource.Reset();
                bindSource.Merge(formatted);
            }
        }
        #endregion
        


    }
}
