/*
 * Exports a grid's rows to .xls workbooks, started from an item in the grid's right-click menu.
 * LoadExcelMenuColumn stores the config and adds or removes that item. Clicking it, or its default
 * sub-item when custom menus exist, runs the click handler on the UI thread. The handler checks
 * the data, asks for a save path and shows a progress panel, then runs ExecuteExport on a
 * thread-pool thread through the delegate's BeginInvoke. ExecuteExport reads the column layout
 * back on the UI thread and writes one or more files through NPOI. AfterExport then marshals back
 * to offer opening the file; m_CurrentConfig and m_OpenFilePath are shared between both threads.
 */
using BRIRITOR.Common;
using BRIRITOR.Common.IO;
using BRIRITOR.Common.Text;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// DataGridViewEx的Excel管理组件
    /// </summary>
    /// <remarks>
    /// 主要用来提供Excel的导出
    /// </remarks>
    internal class ExportExcelManage
    {
        ///<summary>
        /// 当前关联的表格
        ///</summary>
        private UDataGridViewExtend m_CurrentGridView;
        /// <summary>
        /// 当前的Excel导出配置
        /// </summary>
        private ExportExcelConfig m_CurrentConfig;

        /// <summary>
        /// 此组件所在的菜单
        /// </summary>
        private ContextMenuStrip m_MainColumnMenu;
        /// <summary>
        /// Excel菜单
        /// </summary>
        private ToolStripMenuItem m_ExcelColumnMenu;
        /// <summary>
        /// Built on first use and added to the grid's controls; the click handler shows it and
        /// AfterExport hides it.
        /// </summary>
        private UProgressPanel m_UProgressPanel;
        private SaveFileDialog m_ExcelSaveDialog;
        /// <summary>
        /// Path offered for opening after an export; PagingExportData sets it on the worker thread
        /// and AfterExport reads it on the UI thread. For a paged export it holds the first part's
        /// path.
        /// </summary>
        private string m_OpenFilePath;
        /// <summary>
        /// 构造组件
        /// </summary>
        /// <param name="sender">关联的表格</param>
        public ExportExcelManage(UDataGridViewExtend sender)
        {
            // Only the grid is kept here; the menus, dialog and progress panel are built lazily on
            // first access.
            m_CurrentGridView = sender;
        }

        /// <summary>
        /// DataGridView表格的右击菜单
        /// </summary>
        private ContextMenuStrip MainColumnMenu
        {
            get
            {
                // This menu is attached only when the grid has no context menu of its own (see
                // CreateColumnMenu).
                if (m_MainColumnMenu == null)
                {
                    m_MainColumnMenu = new ContextMenuStrip();
                    m_MainColumnMenu.Name = "ContextMenu_Columns_";
                }
                return m_MainColumnMenu;
            }
            set { m_MainColumnMenu = value; }
        }

        /// <summary>
        /// Excel的右击菜单
        /// </summary>
        private ToolStripMenuItem ExcelColumnMenu
        {
            get
            {
                // The wiring is chosen once, at creation: with custom menus the item becomes a
                // parent whose default child runs the export, otherwise the item runs it itself.
                // The choice reads the grid's ExcelExportConfig, so a later change in custom menus
                // takes effect only after IsReSetConfig drops this cached item.
                if (m_ExcelColumnMenu == null)
                {
                    m_ExcelColumnMenu = new ToolStripMenuItem();
                    m_ExcelColumnMenu.Name = "ColumnMenu_Excel_";
                    m_ExcelColumnMenu.Text = ResourcesEx.H_015;
                    m_ExcelColumnMenu.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.ColumnStyle_Excel);
                    m_ExcelColumnMenu.Tag = string.Empty;
                    if (m_CurrentGridView.ExcelExportConfig.CustomExportMenu != null)
                    {
                        // CreateCustomExportMenu reads the m_ExcelColumnMenu field directly, so it
                        // must run after the field is assigned above.
                        CreateCustomExportMenu();
                    }
                    else
                    {
                        m_ExcelColumnMenu.Click += new EventHandler(m_ExcelColumnMenu_Click);
                    }
                }
                return m_ExcelColumnMenu;
            }
            set { m_ExcelColumnMenu = value; }
        }

        /// <summary>
        /// 进度显示条
        /// </summary>
        private UProgressPanel ProgressPanel
        {
            get
            {
                // Adding the panel to the grid's Controls is what makes it appear over the grid.
                if (m_UProgressPanel == null)
                {
                    m_UProgressPanel = new UProgressPanel();
                    m_CurrentGridView.Controls.Add(m_UProgressPanel);
                }
                return m_UProgressPanel;
            }
        }

        /// <summary>
        /// Excel的文件对话框
        /// </summary>
        private SaveFileDialog ExcelSaveDialog
        {
            get
            {
                if (m_ExcelSaveDialog == null)
                {
                    m_ExcelSaveDialog = new SaveFileDialog();
                    // The .xls filter matches the HSSFWorkbook format that SubExportData writes.
                    m_ExcelSaveDialog.Filter = "Microsoft Office Excel 2003 .xls|*.xls";
                    m_ExcelSaveDialog.DefaultExt = ".xls";
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes.
                    m_ExcelSaveDialog.RestoreDirectory = true;
                }
                return m_ExcelSaveDialog;
            }
        }

        /// <summary>
        /// 是否重设导出配置
        /// </summary>
        public bool IsReSetConfig { get; set; }

        #region 事件
        #region ColumnMenu - Excel菜单单击事件

        /// <summary>
        /// Excel菜单单击事件
        /// </summary>
        private void m_ExcelColumnMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Step.1 验证数据
                if (m_CurrentGridView.DataSource == null || m_CurrentGridView.Rows.Count == 0)
                {
                    // With no data source or no rows there is nothing to export, so the user is
                    // warned before any dialog opens.
                    UMessageBox.Waring(ResourcesEx.H_017);
                    return;
                }

                // Step.2 设置保存路径
                string fileName = m_CurrentConfig.ExcelDefaultName + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                // The suggested name is ExcelDefaultName followed by a 14-digit timestamp; a null
                // or empty prefix leaves just the timestamp.
                ExcelSaveDialog.FileName = fileName;
                DialogResult myResult = ExcelSaveDialog.ShowDialog();
                if (myResult == DialogResult.Cancel) return;

                // 验证将要生成的文件是否被打开
                bool isOpenFile = BRIRITOR.Common.IO.FileInfo.IsFileOpened(ExcelSaveDialog.FileName);
                // A file held open elsewhere cannot be replaced, so the export stops with a
                // warning.
                if (isOpenFile)
                {
                    UMessageBox.Waring(ResourcesEx.H_070);
                    return;
                }

                // 如果文件已经存在，那么直接删除
                if (File.Exists(ExcelSaveDialog.FileName))
                {
                    // Deleting first matters because SubExportData opens with
                    // FileMode.OpenOrCreate, which does not truncate, so a longer old file would
                    // leave trailing bytes.
                    File.Delete(ExcelSaveDialog.FileName);
                }

                // The wait cursor and progress panel are set before the background work is queued.
                m_CurrentGridView.Cursor = Cursors.WaitCursor;
                ProgressPanel.Visible = true;

                //  异步导出数据
                ExecuteExportDelegate myDelegate = new ExecuteExportDelegate(this.ExecuteExport);
                // BeginInvoke queues ExecuteExport on a thread-pool thread and returns at once.
                // AfterExport is called on that thread when ExecuteExport ends, which also happens
                // after a cancel or a caught exception. AfterExport does not read the state
                // object.
                myDelegate.BeginInvoke(ExcelSaveDialog.FileName, m_CurrentGridView.DataSource, new AsyncCallback(this.AfterExport), ExcelSaveDialog.FileName);
            }
            catch (System.Exception ex)
            {
                // Only failures in the UI-thread steps above arrive here; ExecuteExport catches
                // its own exceptions on the worker thread.
                throw new UStyleException(ExceptionType.SystemException, ex.Message);
            }

            // Runs as soon as the export is queued, not when it finishes; the early returns above
            // skip it, but they never set the wait cursor.
            m_CurrentGridView.Cursor = Cursors.Default;
        }
        #endregion
        #endregion

        #region 方法
        /// <summary>
        /// 初始化Excel菜单
        /// </summary>
        /// <param name="sender">导出配置，为空时隐藏菜单</param>
        public void LoadExcelMenuColumn(ExportExcelConfig sender)
        {
            // Kept for the click handler and the worker thread; a null config removes the menu
            // item instead of adding it.
            m_CurrentConfig = sender;
            if (sender != null) CreateColumnMenu();
            else HideColumnMenu();
        }

        #region (private)CreateColumnMenu
        /// <summary>
        /// 创建右击菜单
        /// </summary>
        private void CreateColumnMenu()
        {
            // 如果重设
            if (IsReSetConfig)
            {
                // On a reset, the old item is taken off the grid's menu and the cache cleared, so
                // the next ExcelColumnMenu access rebuilds it from the current config. Clearing
                // the flag limits this to once per request.
                if (m_CurrentGridView.ContextMenuStrip != null)
                {
                    if (m_CurrentGridView.ContextMenuStrip.Items.Contains(ExcelColumnMenu)) m_CurrentGridView.ContextMenuStrip.Items.Remove(ExcelColumnMenu);
                }
                
                m_ExcelColumnMenu = null;
                IsReSetConfig = false;
            }

            // A grid with no context menu gets the lazily built MainColumnMenu, holding just the
            // export item.
            if (m_CurrentGridView.ContextMenuStrip == null)
            {
                m_CurrentGridView.ContextMenuStrip = this.MainColumnMenu;
                MainColumnMenu.Items.Add(ExcelColumnMenu);
            }
            else
            {
                // When the grid's menu already has an item keyed "ColumnMenu_CustomExportMenu_",
                // the export item goes directly before it; IndexOfKey returns -1 when no such key
                // exists, and then the item is appended.
                int columnMenuIndex = m_CurrentGridView.ContextMenuStrip.Items.IndexOfKey("ColumnMenu_CustomExportMenu_");
                if (columnMenuIndex == -1)
                    m_CurrentGridView.ContextMenuStrip.Items.Add(ExcelColumnMenu);
                else
                {
                    m_CurrentGridView.ContextMenuStrip.Items.Insert(columnMenuIndex, ExcelColumnMenu);
                }
            }
        }
        /// <summary>
        /// 隐藏菜单
        /// </summary>
        private void HideColumnMenu()
        {
            // Without a context menu there is nothing to remove.
            if (m_CurrentGridView.ContextMenuStrip == null) return;

            // Removal is by the name that ExcelColumnMenu gives the item; the cached item stays in
            // the field for later reuse.
            if (m_CurrentGridView.ContextMenuStrip.Items.ContainsKey("ColumnMenu_Excel_"))
                m_CurrentGridView.ContextMenuStrip.Items.RemoveByKey("ColumnMenu_Excel_");
        }
        #endregion

        #region (private)CreateCustomExportMenu - 自定义Excel导出菜单
        /// <summary>
        /// 创建自定义导出的菜单
        /// </summary>
        private void CreateCustomExportMenu()
        {
            // The caller assigns m_ExcelColumnMenu before calling, so the field is not null here.
            ToolStripItemCollection dropMenus = m_ExcelColumnMenu.DropDownItems;
            // 默认Excel导出菜单
            ToolStripMenuItem defaultMenu = new ToolStripMenuItem();
            defaultMenu.Name = "CustomColumnMenu_DefaultExport_";
            defaultMenu.Text = ResourcesEx.H_016;
            defaultMenu.Image = BRIRITOR.UStyle.StyleManage.SkinStyleManage.CurrentSkin.ReadImage(BRIRITOR.UStyle.StyleManage.UStyleSkinConfig.ColumnStyle_Excel);
            defaultMenu.Tag = string.Empty;
            // The default sub-item runs the same handler as the plain item does when there are no
            // custom menus.
            defaultMenu.Click += new EventHandler(m_ExcelColumnMenu_Click);
            dropMenus.Add(defaultMenu);

            // Custom items are added in list order; this class attaches no handler to them, so
            // they act only through their own Click events.
            foreach (ToolStripItem customMenuItem in m_CurrentConfig.CustomExportMenu)
            {
                dropMenus.Add(customMenuItem);
            }
        }
        #endregion

        #region (private)ExecuteExport - 执行数据导出
        /// <summary>
        /// Its signature matches ExecuteExport so the export can be started asynchronously with
        /// BeginInvoke.
        /// </summary>
        private delegate void ExecuteExportDelegate(string savePath, object exportSource);

        /// <summary>
        /// 执行导出
        /// </summary>
        /// <param name="savePath">保存路径</param>
        /// <param name="exportSource">导出的数据源</param>
        private void ExecuteExport(string savePath, object exportSource)
        {
            try
            {
                // The hook receives the source by ref, so it can replace what is exported; setting
                // Cancel stops before any file is written, but AfterExport still runs.
                if (m_CurrentConfig.BeforeExportData != null)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    m_CurrentConfig.BeforeExportData(ref exportSource, e);
                    if (e.Cancel) return;
                }
                
                // 格式化数据源
                List<ExportExcelMapped> myColumns = FormatDataSource();
                // 执行分页
                PagingExportData(savePath, exportSource, myColumns);
            }
            catch (Exception ex)
            {
                // The worker thread cannot touch controls, so the error box is shown through
                // Invoke on the UI thread, and only while the grid's handle exists.
                AnonymityEventHandle efh = delegate()
                {
                    UMessageBox.Exception(ex);
                };
                if (m_CurrentGridView.Created) m_CurrentGridView.Invoke(efh);
            }
        }
        #endregion

        #region (private)FormatDataSource - 按照展示效果格式化数据源
        /// <summary>
        /// 按照展示效果格式化数据源
        /// </summary>
        private List<ExportExcelMapped> FormatDataSource()
        {
            // The list is filled inside a delegate run on the UI thread, because columns are UI
            // state. Invoke blocks until the delegate finishes, so the list is complete when
            // returned; if the grid is not created, the list comes back empty.
            List<ExportExcelMapped> myCollect = new List<ExportExcelMapped>();
            AnonymityEventHandle mah = delegate()
            {
                // 添加Excel输出的列
                foreach (DataGridViewColumn gridColumn in m_CurrentGridView.Columns)
                {
                    // Only visible columns are exported, and button columns are skipped.
                    if (!(gridColumn.Visible && !(gridColumn is DataGridViewButtonColumn)))// 限制是显示列并且列对象不是ButtonColumn（因为ButtonColumn中的文字会画到单元格中，这和实际输出的数据是无联系的）
                        continue;

                    // Image columns are skipped because a picture has no text value for a cell.
                    if (gridColumn.ValueType != null && gridColumn.ValueType == typeof(System.Drawing.Image)) continue;

                    ExportExcelMapped myColumn = new ExportExcelMapped();
                    myColumn.DisplayIndex = gridColumn.DisplayIndex;
                    // DataPropertyName is the key used to read each row's value; an unbound column
                    // leaves it empty, and its cells come out empty.
                    myColumn.ColumnName = gridColumn.DataPropertyName;
                    myColumn.Caption = gridColumn.HeaderText;
                    myCollect.Add(myColumn);
                }
                // Sorting by DisplayIndex makes the sheet follow the on-screen order rather than
                // the collection order; columns at display indices 2, 0, 1 are written as 0, 1, 2.
                ObjectComparer<ExportExcelMapped> myComparer = new ObjectComparer<ExportExcelMapped>(typeof(ExportExcelMapped), "DisplayIndex", Direction.ASC);
                myCollect.Sort(myComparer);
            };

            if (m_CurrentGridView.Created) m_CurrentGridView.Invoke(mah);
            return myCollect;
        }
        #endregion

        #region (private)PagingExportData - 按照分页进行导出
        /// <summary>
        /// 按照分页进行导出
        /// </summary>
        /// <param name="savePath">保存路径</param>
        /// <param name="exportSource">导出的数据源</param>
        /// <param name="myColumns">导出的列</param>
        private void PagingExportData(string savePath, object exportSource, List<ExportExcelMapped> myColumns)
        {
            // RowCount includes the grid's new-record row when it has one. With 70000 rows and a
            // limit of 30000, 70000 / 30000 gives 2, and the remainder of 10000 adds a third file,
            // starting at rows 0, 30000 and 60000.
            if (m_CurrentGridView.RowCount <= m_CurrentConfig.ExcelMaxPageRow)
            {
                m_OpenFilePath = savePath;
                SubExportData(savePath, exportSource, myColumns, 0, m_CurrentConfig.ExcelRemark);
            }
            else
            {
                int totalPage = (m_CurrentGridView.RowCount / m_CurrentConfig.ExcelMaxPageRow);
                if (m_CurrentGridView.RowCount % m_CurrentConfig.ExcelMaxPageRow != 0) totalPage++;
                int startRow = 0;
                string iRemark = string.Empty;
                for (int i = 0; i < totalPage; i++)
                {
                    startRow = i * m_CurrentConfig.ExcelMaxPageRow;
                    string addFileName = string.Format("_{0}", i + 1);
                    // Part n is written with _n inserted before the ".xls" text in the chosen path.
                    string iSavePath = savePath.Replace(".xls", addFileName + ".xls");
                    // The first part is the file later offered for opening.
                    if (i == 0) m_OpenFilePath = iSavePath;
                    // Only the last part carries the remark; earlier parts pass an empty string,
                    // so CreateRemarkRow writes nothing for them.
                    if (i == totalPage - 1) iRemark = m_CurrentConfig.ExcelRemark;
                    SubExportData(iSavePath, exportSource, myColumns, startRow, iRemark);
                }
            }
        }
        #endregion

        #region (private)SubExportData - 数据导出
        /// <summary>
        /// 子导出方法
        /// </summary>
        /// <param name="savePath">保存路径</param>
        /// <param name="mySource">导出的数据源</param>
        /// <param name="myColumns">导出的列</param>
        /// <param name="startRowNo">起始行</param>
        /// <param name="remark">备注</param>
        private void SubExportData(string savePath, object mySource, List<ExportExcelMapped> myColumns, int startRowNo, string remark)
        {
            // 创建Sheet表
            NPOI.HSSF.UserModel.HSSFWorkbook myWorkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            // Each part is a new workbook with a single sheet, so the row limit applies per file.
            NPOI.SS.UserModel.ISheet mySheet = myWorkbook.CreateSheet("Sheet1");

            // One style is shared by the header and data cells; the remark row is left unstyled.
            NPOI.SS.UserModel.ICellStyle cellStyle = this.CreateCellStyle(myWorkbook);

            CreateTitleRow(mySheet, cellStyle, myColumns); // 创建标题行
            // The returned index is the first free row, so the remark goes directly under the last
            // data row.
            int newRowNo = CreateGridRow(mySheet, cellStyle, mySource, myColumns, startRowNo); // 创建数据行
            CreateRemarkRow(mySheet, newRowNo, remark);// 创建备注行

            // Indices 0 to Count-1 match the cell indices used for the header and data.
            for (int f = 0; f < myColumns.Count; f++) mySheet.AutoSizeColumn(f);// 自适应单元格长宽

            // 创建文件流
            using (FileStream fileStream = new FileStream(savePath, FileMode.OpenOrCreate))
            {
                // The Flush follows the Write and comes before disposal closes the stream.
                myWorkbook.Write(fileStream);
                fileStream.Flush();
            }
        }

        /// <summary>
        /// 创建表格样式
        /// </summary>
        private NPOI.SS.UserModel.ICellStyle CreateCellStyle(NPOI.HSSF.UserModel.HSSFWorkbook myWorkbook)
        {
            // Thin borders on all four sides and centered text in both directions.
            NPOI.SS.UserModel.ICellStyle createStyle = myWorkbook.CreateCellStyle();
            createStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
            createStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
            createStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
            createStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;

            createStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            createStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            return createStyle;
        }
        /// <summary>
        /// 创建标题
        /// </summary>
        private void CreateTitleRow(NPOI.SS.UserModel.ISheet mySheet, NPOI.SS.UserModel.ICellStyle myCellStyle, List<ExportExcelMapped> myColumns)
        {
            // The header takes sheet row 0, so data starts at row 1.
            NPOI.SS.UserModel.IRow myRow = mySheet.CreateRow(0);
            myRow.HeightInPoints = 22F;
            for (int i = 0; i < myColumns.Count; i++)
            {
                ExportExcelMapped myColumn = myColumns[i];
                NPOI.SS.UserModel.ICell myCell = myRow.CreateCell(i);
                myCell.CellStyle = myCellStyle;
                myCell.SetCellValue(myColumn.Caption);
            }
        }
        /// <summary>
        /// 创建表格数据行
        /// </summary>
        /// <returns>下一个可用的行号</returns>
        private int CreateGridRow(NPOI.SS.UserModel.ISheet mySheet, NPOI.SS.UserModel.ICellStyle myCellStyle, object mySource, List<ExportExcelMapped> myColumns, int startRowNo)
        {
            // rowId counts sheet rows and j counts grid rows. On the second page with a limit of
            // 30000, j runs from 30000 while rowId writes sheet rows 1 to 30000.
            int rowId = 1;
            // The end row is exclusive: this page covers grid rows startRowNo to startRowNo +
            // ExcelMaxPageRow - 1.
            int endRowCount = startRowNo + m_CurrentConfig.ExcelMaxPageRow;

            for (int j = startRowNo; j < m_CurrentGridView.RowCount; j++)
            {
                // The row for a new record, last when the user may add rows, holds no data and
                // ends the rows too.
                if (j >= endRowCount || j == m_CurrentGridView.NewRowIndex)
                {
                    break;
                }
                NPOI.SS.UserModel.IRow myRow = mySheet.CreateRow(rowId);
                myRow.HeightInPoints = 15F;
                for (int i = 0; i < myColumns.Count; i++)
                {
                    ExportExcelMapped myColumn = myColumns[i];
                    // 填充行内容
                    string cellData = string.Empty;

                    // DataTable sources are read through their default view, list sources by
                    // row index, and other sources from the grid row's bound item.
                    if (m_CurrentGridView.DataType == BindDataTypes.DataTable) cellData = CreateCellDataByDataTable(mySource, myColumn, j);
                    else cellData = CreateCellDataByListT(mySource, myColumn, j);

                    // Every value is written as a text cell, whatever its type in the source.
                    NPOI.SS.UserModel.ICell myCell = myRow.CreateCell(i);
                    myCell.CellStyle = myCellStyle;
                    myCell.SetCellValue(cellData);
                }
                rowId++;
            }
            // The result is one past the last data row; with three data rows it is 4.
            return rowId;
        }

        #region (private)CreateCellDataByDataTable - 从DataTable中获取单元格数据
        /// <summary>
        /// 从DataTable中获取单元格数据
        /// </summary>
        private string CreateCellDataByDataTable(object mySource, ExportExcelMapped myColumn, int rowNo)
        {
            // A column whose name is not in the table gives a null, empty cell.
            DataTable myDataTable = mySource as DataTable;
            if (!myDataTable.Columns.Contains(myColumn.ColumnName)) return null;

            // The grid row index is used as the index into the table's default view, which holds the current sort and filter.
            object value = myDataTable.DefaultView[rowNo][myColumn.ColumnName];

            // The value's ToString is exported; for a DBNull cell that is an empty string.
            if (value == null) return null;
            else return value.ToString();
        }
        #endregion

        #region (private)CreateCellDataByListT - 从ListT中获取单元格数据
        /// <summary>
        /// 从ListT中获取单元格数据
        /// </summary>
        private string CreateCellDataByListT(object mySource, ExportExcelMapped myColumn, int rowNo)
        {
            // A column bound to no property, such as the select column, gives an empty cell, as a
            // column missing from a DataTable does.
            if (string.IsNullOrEmpty(myColumn.ColumnName)) return null;
            // Reads the item at the grid row's index in the source, which is the grid's own list
            // unless the before-export hook replaced it, so values follow the grid's current row
            // order. A source that is no list falls back to the item behind the grid row.
            System.Collections.IList list = mySource as System.Collections.IList;
            object item = list != null ? list[rowNo] : m_CurrentGridView.Rows[rowNo].DataBoundItem;
            // The value is looked up on the item by the bound property name through the FormatText
            // helper.
            object value = FormatText.Instance.GetAttributeValue<object>(item, myColumn.ColumnName);
            if (value == null) return null;
            else return value.ToString();
        }
        #endregion

        /// <summary>
        /// 创建备注行
        /// </summary>
        private void CreateRemarkRow(NPOI.SS.UserModel.ISheet mySheet, int rowNo, string myRemark)
        {
            // A null or empty remark adds no row.
            if (string.IsNullOrEmpty(myRemark)) return;

            // The remark goes in the first cell of the row returned by CreateGridRow.
            NPOI.SS.UserModel.IRow myRow = mySheet.CreateRow(rowNo);
            myRow.HeightInPoints = 22F;
            NPOI.SS.UserModel.ICell myCell = myRow.CreateCell(0);
            myCell.SetCellValue(myRemark);
        }
        #endregion

        #region (private)AfterExport - 导出Excel成功之后的处理

        /// <summary>
        /// 导出Excel成功之后的处理
        /// </summary>
        /// <param name="callback">异步结果</param>
        private void AfterExport(IAsyncResult callback)
        {
            // The callback runs on the worker thread, so all work with hooks and controls is
            // wrapped for Invoke on the UI thread.
            AnonymityEventHandle handle = delegate()
            {
                // The after hook runs before the prompt, with whatever m_OpenFilePath holds,
                // whether or not ExecuteExport wrote a file this time.
                if (m_CurrentConfig.AfterExportData != null) m_CurrentConfig.AfterExportData(m_OpenFilePath);

                try
                {
                    ProgressPanel.Visible = false;
                    // Answering No skips opening the file.
                    DialogResult myResult = UMessageBox.Ask(ResourcesEx.H_018);
                    if (myResult == DialogResult.No) return;

                    // Process.Start opens the path with the application that the shell associates
                    // with it.
                    System.Diagnostics.Process.Start(m_OpenFilePath);
                }
                catch (System.Exception ex)
                {
                    UMessageBox.Exception(ex);
                }
            };
            // If the grid's handle no longer exists, nothing runs, so neither the hook nor the
            // prompt happens.
            if (m_CurrentGridView.Created) m_CurrentGridView.Invoke(handle);
        }
        #endregion
        #endregion
    }
}
