/*
 * Shows one master row per record of a configured master table and unfolds a clicked row into a
 * list of matching detail records. Setting FoldingBindGridStyle clears the cached child grids and
 * rebuilds the columns. It also adds an image column for the fold icon and binds the master table.
 * AfterCellClick keeps at most one expanded row index in m_ExpandRow and makes or reuses a hidden
 * child grid per class value in m_DetailViewList. It then grows the row, and AfterRowPostPaint
 * places that child grid in the row's divider area on every repaint. The Add and Update detail
 * methods write into the cached child table and then resize or expand the matching master row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using BRIRITOR.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.FoldingGridEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// Master rows have a fixed 50-pixel content area, and an expanded row grows below it by 40
    /// pixels per detail row. That extra space is the row divider, which the child grid covers.
    /// </summary>
    public class UFoldingDataPanel : UDataGridViewExtend
    {
        #region[ ◇ PublicAttribute 定义属性]

        /// <summary>
        /// 获取设置当前绑定数据的数据源
        /// </summary>
        [Category("UStyle控件集"), Description("定义绑定的数据源样式集合")]
        [Browsable(false), Localizable(true)]
        public FoldingDataStyleConfig FoldingBindGridStyle
        {
            get { return m_FoldingBindGridStyle; }
            set
            {
                // IsReBindData is raised only when a config is being replaced, not on the first
                // assignment.
                if (m_FoldingBindGridStyle != null)
                    m_GridMenuManageObj.IsReBindData = true;

                m_FoldingBindGridStyle = value;

                // InitGridStyle returns at once for a null value, so assigning null leaves the
                // previous columns and source bound while the field becomes null.
                InitGridStyle();

                // Runs after the rebind so it works on the newly bound rows.
                base.CalculateHighlightRows();
            }
        }

        /// <summary>
        /// Read by InitGridSource when FoldingBindGridStyle is assigned, so it must be set before
        /// that to decide whether the icon column is added.
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前控件是否显示展开折叠图标")]
        [DefaultValue(true), Localizable(true)]
        public bool IsShowExpandCollapseIcon { get; set; }

        /// <summary>
        /// When null, no icon image is written, though the icon column is still added while
        /// IsShowExpandCollapseIcon is true.
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前控件展开折叠所使用的图标ImageList集合")]
        [Browsable(true), Localizable(true)]
        public ImageList ImageList { get; set; }

        /// <summary>
        /// Used as-is as an index into ImageList.Images whenever a row expands, with no range check
        /// here.
        /// </summary>
        [Category("UStyle控件集"), Description("定义当前控件展开列时所显示的图像的图像列表索引值")]
        [Browsable(true), Localizable(true)]
        public int ExpandImageIndex { get; set; }

        [Category("UStyle控件集"), Description("定义当前控件折叠列时所显示的图像的图像列表索引值")]
        [Browsable(true), Localizable(true)]
        public int CollapseImageIndex { get; set; }

        /// <summary>
        /// Invoked by DetailView_RowPrePaint with the child grid as sender; exceptions it throws
        /// are shown through UMessageBox instead of propagating.
        /// </summary>
        [Category("UStyle控件集"), Description("子面板单元格绘制之前触发的方法")]
        [Browsable(false), Localizable(true)]
        public DetailRowPrePaintEventHandle DetailRowPrePaint { get; set; }

        [Category("UStyle控件集"), Description("子面板单元格内容点击触发的方法")]
        [Browsable(false), Localizable(true)]
        public DetailCellContentClickEventHandle DetailCellContentClick { get; set; }

        #endregion

        #region[ ◇ Constructors 构造函数初始化]

        /// <summary>
        /// The fields are set before InitializeComponent and InitControlStyle, because the property
        /// setter and click handlers depend on the list, the cache and the 50-pixel default height.
        /// </summary>
        public UFoldingDataPanel()
        {
            m_ExpandRow = new List<int>();
            m_DataType = BindDataTypes.None;
            m_DetailViewList = new Dictionary<string, UDataGridViewExtend>();
            m_RowDefaultHeight = 50;
            m_RowMaxHeight = 65536;

            // 禁用设计器生成的初始化	
            components = null;

            // Replaces the null components with a new Container, which Dispose later releases.
            InitializeComponent();

            InitControlStyle();
            InitControlEvent();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, except that the control is first registered
        /// with the given container.
        /// </summary>
        public UFoldingDataPanel(System.ComponentModel.IContainer container)
        {
            m_ExpandRow = new List<int>();
            m_DataType = BindDataTypes.None;
            m_DetailViewList = new Dictionary<string, UDataGridViewExtend>();
            m_RowDefaultHeight = 50;
            m_RowMaxHeight = 65536;
            ///
            /// Windows.Forms 类撰写设计器支持所必需的
            ///
            container.Add(this);

            //
            // 禁用由设计器生成的初始化
            components = null;

            InitializeComponent();

            InitControlStyle();
            InitControlEvent();
        }

        #endregion

        #region[ ◇ PublicFunction 公共方法]

        /// <summary>
        /// Copies drNew's values by position into the master table, so drNew can belong to another
        /// table whose column order matches. When icons are shown, drNew's table needs a TS折叠图标
        /// column, which receives the collapse image because new rows start folded.
        /// </summary>
        public void AddMasterRow(DataRow drNew)
        {
            if (drNew == null)
                return;

            // 是否显示汇总箭头图片
            if (this.IsShowExpandCollapseIcon && this.ImageList != null)
                drNew["TS折叠图标"] = this.ImageList.Images[this.CollapseImageIndex];

            FoldingBindGridStyle.MasterBindSource.Rows.Add(drNew.ItemArray);
        }

        /// <summary>
        /// Copies drNew by position into the cached child table for relateColumnValue, when that
        /// child grid exists, and always into the full detail table. Then it resizes the matching
        /// master row, or expands it if it is not yet expanded.
        /// </summary>
        public void AddDetailRow(string relateColumnValue, DataRow drNew, bool isInsertInFirst = false)
        {
            if (this.FoldingBindGridStyle.MasterBindSource == null)
                return;

            if (drNew == null)
                return;

            if (string.IsNullOrEmpty(relateColumnValue))
                throw new UStyleException(ExceptionType.ArgumentIllegal, "分类列数据绑定的值，不能为空或者nul！");

            DataTable dtRelateBindSource = null;
            // 更新散数据集中属于分类列的数据值
            if (m_DetailViewList.Keys.Contains(relateColumnValue))
            {
                UDataGridViewExtend dataGridViewEx = this.m_DetailViewList[relateColumnValue];
                dtRelateBindSource = dataGridViewEx.DataSource as DataTable;
                // NewRow gives the row the child table's schema, and assigning ItemArray copies
                // the values by column position.
                DataRow drRelateRow = dtRelateBindSource.NewRow();
                drRelateRow.ItemArray = drNew.ItemArray;

                if (isInsertInFirst)
                    dtRelateBindSource.Rows.InsertAt(drRelateRow, 0);
                else
                    dtRelateBindSource.Rows.Add(drRelateRow);
            }

            // 更新所有的分类列数据集
            DataRow drTotalRow = this.FoldingBindGridStyle.DetailBindSource.NewRow();
            drTotalRow.ItemArray = drNew.ItemArray;

            if (isInsertInFirst)
                this.FoldingBindGridStyle.DetailBindSource.Rows.InsertAt(drTotalRow, 0);
            else
                this.FoldingBindGridStyle.DetailBindSource.Rows.Add(drTotalRow);

            // 更新子表格的高度
            this.ResetDetailRowHeight(relateColumnValue);
        }

        /// <summary>
        /// Overwrites one row of the cached child table in place. Only the child table changes; the
        /// full detail table is not updated. Example: with 3 child rows, updateRowIndex 1
        /// overwrites the second row and updateRowIndex 3 falls through to AddDetailRow, which
        /// appends.
        /// </summary>
        public void UpdateDetailRow(string relateColumnValue, DataRow drNew, int updateRowIndex)
        {
            if (this.FoldingBindGridStyle.MasterBindSource == null)
                return;

            if (drNew == null)
                return;

            if (string.IsNullOrEmpty(relateColumnValue))
                throw new UStyleException(ExceptionType.ArgumentIllegal, "分类列数据绑定的值，不能为空或者nul！");

            DataTable dtRelateBindSource = null;
            // 更新散数据集中属于分类列的数据值
            if (m_DetailViewList.Keys.Contains(relateColumnValue))
            {
                UDataGridViewExtend dataGridViewEx = this.m_DetailViewList[relateColumnValue];
                dtRelateBindSource = dataGridViewEx.DataSource as DataTable;

                if (updateRowIndex >= dtRelateBindSource.Rows.Count)
                {
                    // AddDetailRow appends to both tables and resets the row height. The in-place
                    // branch keeps the row count, so it needs no resize.
                    this.AddDetailRow(relateColumnValue, drNew);
                    return;
                }

                DataRow drRelateRow = dtRelateBindSource.Rows[updateRowIndex];
                drRelateRow.ItemArray = drNew.ItemArray;
            }
            else
                this.AddDetailRow(relateColumnValue, drNew);
        }

        /// <summary>
        /// Simulates a click on column 0 of the given row, so calling it on a row that is already
        /// expanded folds that row instead. Indices at or past the master row count are ignored
        /// silently.
        /// </summary>
        public void ExpandMaster(int index)
        {
            if (this.FoldingBindGridStyle.MasterBindSource == null
                || this.FoldingBindGridStyle.MasterBindSource.Rows.Count < 1)
                return;

            if (index >= this.FoldingBindGridStyle.MasterBindSource.Rows.Count)
                return;

            // Errors inside AfterCellClick are shown through UMessageBox and do not reach the
            // caller.
            AfterCellClick(this, new DataGridViewCellEventArgs(0, index));
        }

        /// <summary>
        /// Filters the child grid of the first entry in m_ExpandRow, which is the only expanded row
        /// after any click. It then resizes that row using the RelateColumnName value from the
        /// first row of the child's BindSource. That value is matched against the ClassColumnName
        /// values of the master rows, so the two columns must share values.
        /// </summary>
        public void ExpandDetailDataFilter(string fixedExpression)
        {
            if (string.IsNullOrEmpty(fixedExpression))
                return;

            if (this.m_ExpandRow.Count < 1)
                return;

            DataRowView drvCurrentRow = base.Rows[this.m_ExpandRow[0]].DataBoundItem as DataRowView;
            string relateColumnValue = drvCurrentRow[this.m_FoldingBindGridStyle.ClassColumnName].ToString();
            UDataGridViewExtend dataGridViewEx = null;

            if (m_DetailViewList.Keys.Contains(relateColumnValue))
            {
                dataGridViewEx = this.m_DetailViewList[relateColumnValue];
                dataGridViewEx.DataFilter(fixedExpression, "");
                DataTable dt = dataGridViewEx.BindGridStyle.BindSource as DataTable;
                // With an empty bound table the row height is left as it was.
                if (dt.Rows.Count > 0)
                {
                    string relatedName = dt.Rows[0][this.m_FoldingBindGridStyle.RelateColumnName].ToString();
                    this.ResetDetailRowHeight(relatedName);
                }
            }
        }

        #endregion

        #region[ ◇ MainFunction 核心方法]

        /// <summary>
        /// Row auto-sizing is turned off because expansion sets Height and DividerHeight by hand;
        /// auto-sizing would override them.
        /// </summary>
        private void InitControlStyle()
        {
            this.IsShowExpandCollapseIcon = true;
            // 设置DataGridViewEx的基础属性结构
            base.ColumnHeadersVisible = false;
            base.AllowUserToAddRows = false;
            base.AllowUserToDeleteRows = false;
            base.AllowUserToResizeColumns = false;
            base.AllowUserToResizeRows = false;
            base.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            base.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            base.MultiSelect = false;
            base.RowHeadersVisible = false;
            base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.ShowRowNum = false;

            // Created here so the FoldingBindGridStyle setter can flag a rebind on it; both
            // constructors call this before any property can be set.
            m_GridMenuManageObj = new ColumnStyleMenuManage(this);
        }

        /// <summary>
        /// CellClick toggles expansion and RowPostPaint keeps child grids positioned; both also
        /// rely on the fields set in the constructors.
        /// </summary>
        private void InitControlEvent()
        {
            this.CellClick += new DataGridViewCellEventHandler(AfterCellClick);
            this.RowPostPaint += new DataGridViewRowPostPaintEventHandler(AfterRowPostPaint);
        }

        /// <summary>
        /// The steps run in a fixed order: drop the old child grids and expanded indices, clear the
        /// columns, add the icon column to the source, then bind. That order makes the image column
        /// exist before DataSource is assigned.
        /// </summary>
        private void InitGridStyle()
        {
            if (m_FoldingBindGridStyle == null)
                return;

            ClearDetailView();

            // Without this the grid would add a column for every DataTable column, including the
            // icon data column, beside the configured ones.
            base.AutoGenerateColumns = false;
            base.Columns.Clear();
            
            // 智能初始化数据源
            InitGridSource();
            // 绑定数据
            this.BindGridStyle = m_FoldingBindGridStyle.MasterBindGridStyle;
            m_DataType = BindDataTypes.DataTable;
            base.DataSource = m_FoldingBindGridStyle.MasterBindGridStyle.BindSource;

            // 父表格绑定列菜单权限管理类
            m_GridMenuManageObj.LoadGridViewColumnStyle(
                m_FoldingBindGridStyle.MasterBindGridStyle,
                m_FoldingBindGridStyle.MasterBindGridStyle.ShowColumnMenu);

            // 对表格最后一列进行填充（Mono 的 GetLastColumn 总是返回 null，按显示顺序取最后一个可见列）
            if (m_FoldingBindGridStyle.MasterBindGridStyle.EndColumnAutoSize)
                base.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Last()
                    .AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // 设置表格相关属性
            base.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Both row colours are white, so alternating rows look the same and only the child
            // grid stands out.
            base.RowsDefaultCellStyle.BackColor = Color.White;
            base.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
        }

        /// <summary>
        /// Adds the icon column to the master style config and to the master DataTable. Every
        /// existing row gets the collapse image, because all rows start folded. If BindSource is
        /// not a DataTable, only the config column is added.
        /// </summary>
        private void InitGridSource()
        {
            if (!IsShowExpandCollapseIcon)
                return;

            // 标签分类列数据源初始化
            m_FoldingBindGridStyle.MasterBindGridStyle.AddImage("TS折叠图标", "", 40);
            DataTable dt = m_FoldingBindGridStyle.MasterBindGridStyle.BindSource as DataTable ;

            if (dt == null)
                return;

            dt.Columns.Add("TS折叠图标", typeof(Image));

            // 对相关列中数据
            foreach (DataRow dr in dt.Rows)
            {
                if (this.ImageList != null)
                    dr["TS折叠图标"] = this.ImageList.Images[this.CollapseImageIndex];
            }
        }

        /// <summary>
        /// 展开数据源并绑定
        /// </summary>
        private UDataGridViewExtend GetExpandDetailView(string classColumnValue)
        {
            UDataGridViewExtend aryDataGiridView = new UDataGridViewExtend();

            // 设置DataGridViewEx的基础属性结构
            aryDataGiridView.ColumnHeadersVisible = false;
            aryDataGiridView.AllowUserToAddRows = false;
            aryDataGiridView.AllowUserToDeleteRows = false;
            aryDataGiridView.AllowUserToResizeColumns = false;
            aryDataGiridView.AllowUserToResizeRows = false;
            aryDataGiridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            aryDataGiridView.MultiSelect = false;
            aryDataGiridView.RowHeadersVisible = false;
            aryDataGiridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            aryDataGiridView.ShowRowNum = false;
            aryDataGiridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            aryDataGiridView.RowTemplate.Height = 40;
            DataGridViewCellStyle rowDefaultCellStyle = new DataGridViewCellStyle();
            rowDefaultCellStyle.BackColor = Color.White;
            rowDefaultCellStyle.SelectionBackColor = Color.White;
            rowDefaultCellStyle.SelectionForeColor = Color.Black;
            aryDataGiridView.RowTemplate.DefaultCellStyle = rowDefaultCellStyle;
            aryDataGiridView.ScrollBars = ScrollBars.None;
            aryDataGiridView.ReadOnly = true;
            aryDataGiridView.BorderStyle = BorderStyle.None;

            // 绑定数据
            DataTable dtBindSource = m_FoldingBindGridStyle.GetSubDetailBindSource(classColumnValue);

            DataGridViewStyleConfig aryConfig = new DataGridViewStyleConfig();
            foreach (DataGridViewColumn column in this.FoldingBindGridStyle.DetailBindGridStyle.Items)
            {
                // Each child grid gets cloned columns, because a DataGridViewColumn can belong to
                // only one grid at a time.
                aryConfig.Add(column.Clone() as DataGridViewColumn);
            }
            aryConfig.BindSource = dtBindSource;
            aryDataGiridView.BindGridStyle = aryConfig;

            aryDataGiridView.RowsDefaultCellStyle.BackColor = Color.White;
            aryDataGiridView.AlternatingRowsDefaultCellStyle.BackColor = Color.White;
            // The detail config needs at least two columns, or this index throws.
            aryDataGiridView.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // 设置事件
            aryDataGiridView.RowPrePaint += new DataGridViewRowPrePaintEventHandler(DetailView_RowPrePaint);
            aryDataGiridView.CellContentClick += new DataGridViewCellEventHandler(DetailView_CellContentClick);

            // 绑定数据
            if (!m_DetailViewList.Keys.Contains(classColumnValue))
            {
                this.m_DetailViewList.Add(classColumnValue, aryDataGiridView);
                this.Controls.Add(aryDataGiridView);
                aryDataGiridView.Visible = false;
            }
            return aryDataGiridView;
        }

        private void AfterExpand(DataGridViewRow currentRow)
        {
            if (this.IsShowExpandCollapseIcon && this.ImageList != null)
                currentRow.Cells["TS折叠图标"].Value = this.ImageList.Images[this.ExpandImageIndex];
        }

        private void AfterCollapse(DataGridViewRow currentRow)
        {
            if (this.IsShowExpandCollapseIcon && this.ImageList != null)
                currentRow.Cells["TS折叠图标"].Value = this.ImageList.Images[this.CollapseImageIndex];
        }

        /// <summary>
        /// Finds the grid row whose ClassColumnName equals relateColumnValue by scanning the master
        /// DataTable. This assumes the table order matches the grid row order. When nothing
        /// matches, the loop leaves the index equal to the row count.
        /// </summary>
        private void ResetDetailRowHeight(string relateColumnValue)
        {
            DataTable dt = (this.DataSource as DataTable);
            int detailRowIndex = 0;
            foreach (DataRow dr in dt.Rows)
            {
                if (relateColumnValue.Equals(dr[this.m_FoldingBindGridStyle.ClassColumnName].ToString()))
                {
                    break;
                }
                detailRowIndex++;
            }

            if (!this.m_ExpandRow.Contains(detailRowIndex))
            {
                // A row that is not expanded is clicked open, which also sizes it, so nothing more
                // is done here.
                AfterCellClick(this, new DataGridViewCellEventArgs(0, detailRowIndex));
                return;
            }

            string curRow = string.Empty;
            foreach (int index in this.m_ExpandRow)
            {
                DataRowView drv = this.Rows[index].DataBoundItem as DataRowView;
                curRow = drv[this.FoldingBindGridStyle.ClassColumnName].ToString();

                if (relateColumnValue.Equals(curRow))
                {
                    if (!this.m_DetailViewList.Keys.Contains(relateColumnValue))
                        return;

                    UDataGridViewExtend dataGridViewEx = this.m_DetailViewList[relateColumnValue];

                    // Example: a child grid with 3 rows gives 50 + 40 * 3 = 170 pixels, capped at
                    // m_RowMaxHeight.
                    int rowHeight = this.m_RowDefaultHeight + 40 * dataGridViewEx.Rows.Count;
                    if (rowHeight > this.m_RowMaxHeight)
                        rowHeight = this.m_RowMaxHeight;

                    this.Rows[index].Height = rowHeight;
                    // The divider takes everything below the 50-pixel master area, so 170 leaves a
                    // 120-pixel strip for the child grid.
                    this.Rows[index].DividerHeight = rowHeight - this.m_RowDefaultHeight;
                    return;
                }
            }
        }

        /// <summary>
        /// Removes every cached child grid from Controls and empties both the cache and the
        /// expanded list, so no stale index or grid survives a rebind.
        /// </summary>
        private void ClearDetailView()
        {
            if (m_DetailViewList == null || m_DetailViewList.Count < 1)
                return;

            foreach (string skey in m_DetailViewList.Keys)
            {
                if (base.Controls.Contains(m_DetailViewList[skey]))
                    base.Controls.Remove(m_DetailViewList[skey]);
            }

            m_DetailViewList.Clear();
            this.m_ExpandRow.Clear();
        }

        /// <summary>
        /// Toggles a master row. Also called directly by ExpandMaster and ResetDetailRowHeight with
        /// column 0. An expanded row is folded back to 50 pixels with no divider. Any other row
        /// first folds the current expanded row and then becomes the single entry of m_ExpandRow.
        /// </summary>
        private void AfterCellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (m_ExpandRow.Contains(e.RowIndex))
                {
                    // 若已经展开
                    m_ExpandRow.Remove(e.RowIndex);
                    base.Rows[e.RowIndex].Height = m_RowDefaultHeight;
                    base.Rows[e.RowIndex].DividerHeight = 0;

                    // 重新设定表格行选择模式
                    this.ClearSelection();
                    this.Rows[e.RowIndex].Selected = true;

                    // 折叠之后行处理
                    this.AfterCollapse(this.Rows[e.RowIndex]);
                }
                else
                {
                    // 折叠其余已经展开的行
                    foreach (int iExpandRow in m_ExpandRow)
                    {
                        if (iExpandRow == e.RowIndex)
                            continue;

                        base.Rows[iExpandRow].Height = m_RowDefaultHeight;
                        base.Rows[iExpandRow].DividerHeight = 0;
                        this.AfterCollapse(this.Rows[iExpandRow]);
                    }

                    // After this the list holds at most the one row being expanded.
                    this.m_ExpandRow.Clear();

                    // 展开当前行处理
                    if (!m_ExpandRow.Contains(e.RowIndex))
                        m_ExpandRow.Add(e.RowIndex);

                    // 重新设定表格行选择模式
                    this.ClearSelection();
                    this.Rows[e.RowIndex].Selected = true;

                    // 获取绑定行的数据
                    DataRowView drvCurrent = base.Rows[e.RowIndex].DataBoundItem as DataRowView;
                    // 展开行主业务列的值
                    string currentValue = drvCurrent[this.m_FoldingBindGridStyle.ClassColumnName].ToString();

                    UDataGridViewExtend subView = new UDataGridViewExtend();
                    // Reuses the cached child grid for this class value; otherwise builds and
                    // caches a new one.
                    if (m_DetailViewList.Keys.Contains(currentValue))
                        subView = m_DetailViewList[currentValue];
                    else
                        subView = GetExpandDetailView(currentValue);

                    // 明细列表显示处理
                    foreach (string skey in m_DetailViewList.Keys)
                    {
                        if (skey.Equals(currentValue))
                            continue;

                        // 其余表格数据一律不显示
                        m_DetailViewList[skey].Visible = false;
                    }

                    // A child grid without a data source leaves the row at its old height. The
                    // index still stays in m_ExpandRow and the icon is not swapped.
                    if (subView.DataSource == null)
                        return;

                    int rowHeight = this.m_RowDefaultHeight + 40 * subView.Rows.Count;
                    if (rowHeight > this.m_RowMaxHeight)
                        rowHeight = this.m_RowMaxHeight;

                    base.Rows[e.RowIndex].Height = rowHeight;
                    // Same height rule as ResetDetailRowHeight: 50 plus 40 per child row, capped,
                    // with the divider as the space under the master area.
                    base.Rows[e.RowIndex].DividerHeight = rowHeight - this.m_RowDefaultHeight;

                    // 展开之后行处理
                    this.AfterExpand(this.Rows[e.RowIndex]);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown through UMessageBox instead of propagating, for user clicks
                // and programmatic calls alike.
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Runs after each master row paints and lines up that row's child grid with the current
        /// row bounds. This keeps the grid aligned after scrolling and resizing. Rows with no
        /// cached child grid are left alone.
        /// </summary>
        private void AfterRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                base.SuspendLayout();

                // 取得当前控件和行数据值
                DataGridView dgvCurrent = (DataGridView)sender;
                UDataGridViewExtend dataGridViewEx = new UDataGridViewExtend();
                DataRowView drv = base.Rows[e.RowIndex].DataBoundItem as DataRowView;
                string currentValue = drv[this.m_FoldingBindGridStyle.ClassColumnName].ToString();

                // 进行关联数据表格布局
                if (m_DetailViewList.Keys.Contains(currentValue))
                    dataGridViewEx = m_DetailViewList[currentValue];
                else
                    return;

                // 当前控件当前重新设置延展表格行高
                int currentRowHeight = base.Rows[e.RowIndex].Height;

                // 若当前数据行已展开
                if (m_ExpandRow.Contains(e.RowIndex))
                {
                    //用背影色填充为被DetailsView覆盖的单元格
                    Rectangle rect = new Rectangle(
                        e.RowBounds.X,
                        e.RowBounds.Y + this.m_RowDefaultHeight,
                        e.RowBounds.Width,
                        e.RowBounds.Height - this.m_RowDefaultHeight);

                    using (Brush gridBrush = new SolidBrush(Color.Transparent))
                    {
                        e.Graphics.FillRectangle(gridBrush, rect);
                    }

                    // Re-derived from the current height so the divider always equals the space
                    // below the 50-pixel master area.
                    dgvCurrent.Rows[e.RowIndex].DividerHeight = dgvCurrent.Rows[e.RowIndex].Height - this.m_RowDefaultHeight;

                    // 设置表格相关布局
                    if (e.RowIndex == 0)
                        dataGridViewEx.Location = new Point(
                            e.RowBounds.Left - 1,
                            e.RowBounds.Top + this.m_RowDefaultHeight);
                    else
                        dataGridViewEx.Location = new Point(
                            e.RowBounds.Left - 1,
                            e.RowBounds.Top + this.m_RowDefaultHeight - 1);

                    // Width runs to the row's right edge, with the left offset of -1 letting it
                    // overlap the left border.
                    dataGridViewEx.Width = e.RowBounds.Right;
                    dataGridViewEx.Height = dgvCurrent.Rows[e.RowIndex].DividerHeight;
                    dataGridViewEx.Visible = true;
                }
                else
                {
                    // A folded row hides its child grid, so a grid left visible from an earlier
                    // expansion disappears on the next paint.
                    dataGridViewEx.Visible = false;
                }

            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
            finally
            {
                // Runs even after the early return for rows without a child grid, which keeps
                // SuspendLayout and ResumeLayout paired.
                base.ResumeLayout();
            }
        }

        /// <summary>
        /// Child grids raise this for each row before it paints, and it forwards the event to the
        /// DetailRowPrePaint delegate when one is set. It is virtual, so a subclass can override
        /// the forwarding.
        /// </summary>
        protected virtual void DetailView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                if(this.DetailRowPrePaint != null)
                    this.DetailRowPrePaint(sender, e);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        /// <summary>
        /// Forwards content clicks in any child grid to DetailCellContentClick, with the child grid
        /// as sender.
        /// </summary>
        private void DetailView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.DetailCellContentClick != null)
                    this.DetailCellContentClick(sender, e);
            }
            catch (Exception ex)
            {
                UMessageBox.Exception(ex);
            }
        }

        #endregion

        #region[ ◇ PrivateAttribute 私有成员]

        /// <summary>
        /// Grid row positions, not class values, of expanded master rows; AfterCellClick keeps at
        /// most one entry.
        /// </summary>
        private List<int> m_ExpandRow; 
        private FoldingDataStyleConfig m_FoldingBindGridStyle;
        private ColumnStyleMenuManage m_GridMenuManageObj;
        private BindDataTypes m_DataType;
        /// <summary>
        /// One child grid per ClassColumnName value, keyed by that value as a string. The key is
        /// compared with ordinal string equality.
        /// </summary>
        private Dictionary<string, UDataGridViewExtend> m_DetailViewList;
        /// <summary>
        /// Height of a folded row and of the top master area of an expanded row.
        /// </summary>
        private int m_RowDefaultHeight;
        /// <summary>
        /// Upper bound on an expanded row's height, however many child rows there are.
        /// </summary>
        private int m_RowMaxHeight;

        #endregion

        #region[ ◇ WindowsFormDesign 设计器代码]

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components only holds the Container made in InitializeComponent; child grids are
            // controls in Controls, not in components.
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
        }

        #endregion
    }
}
