/*
 * Drives the extension controls on the UI thread that UiThread.Run provides, one behaviour per
 * test: paginated and filtered grids over SQLite, Excel export read back with NPOI, the simple
 * query, the navigator, the combo box tree and grid, drop-down layout, date pickers, bar and QR
 * codes, the page container and grid filtering. WinForms timers answer modal dialogs by finding
 * the top modal form and pressing its buttons. UiThread.Pump and PumpUntil keep messages flowing
 * until a condition holds. Protected handlers are reached through small subclasses, and internal
 * members through reflection. Temporary files get GUID names and are deleted in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.Common.BarCode;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.GridEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.NavigatorEx;
using BRIRITOR.UStyle.PageContainerEx;
using BRIRITOR.UStyle.PaginationEx;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using BRIRITOR.Tests.P013;
using Xunit;

namespace BRIRITOR.Tests.P002
{
    /// <summary>
    /// The jobs of the extension controls, one short test each, under Xvfb on the one UI thread.
    /// </summary>
    public class ExtendControlsJobsTests
    {
        private static Form NewForm(params Control[] controls)
        {
            // StartPosition Manual is what lets Location place each test form at the screen
            // origin.
            Form form = new Form { Size = new Size(700, 500), ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            form.Controls.AddRange(controls);
            return form;
        }

        private static DataTable CodeTable(params string[] codeNamePairs)
        {
            DataTable table = new DataTable("Codes");
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Name", typeof(string));
            // Arguments alternate code and name. An odd count makes the last pair index past the
            // end and throw.
            for (int i = 0; i < codeNamePairs.Length; i += 2) table.Rows.Add(codeNamePairs[i], codeNamePairs[i + 1]);
            return table;
        }

        /// <summary>A SQLite file with Bill(Id 1..25, Name, Amount = Id) and Line(Id = bill id, Qty = Id % 3).</summary>
        private static string CreateBillDatabase()
        {
            string dbFile = Path.Combine(Path.GetTempPath(), "p002_page_" + Guid.NewGuid().ToString("N") + ".db");
            using (SqliteConnection con = new SqliteConnection("Data Source=" + dbFile + ";Version=3;"))
            {
                con.Open();
                // Two statements in one command create both tables.
                using (SqliteCommand cmd = new SqliteCommand("create table Bill (Id integer primary key, Name text, Amount real); create table Line (Id integer, Qty integer)", con)) cmd.ExecuteNonQuery();
                for (int i = 1; i <= 25; i++)
                {
                    // Each bill gets one line with the same Id, so Line.Id is the bill id, and Qty
                    // cycles 1, 2, 0 for Ids 1, 2, 3.
                    using (SqliteCommand cmd = new SqliteCommand("insert into Bill (Id, Name, Amount) values (@id, @name, @amount); insert into Line (Id, Qty) values (@id, @qty)", con))
                    {
                        cmd.Parameters.AddWithValue("@id", i);
                        cmd.Parameters.AddWithValue("@name", "N" + i);
                        cmd.Parameters.AddWithValue("@amount", (double)i);
                        cmd.Parameters.AddWithValue("@qty", i % 3);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            return dbFile;
        }

        private static DataTable Query(string dbFile, string sql)
        {
            // Each query opens a fresh connection, and the adapter opens and closes it itself
            // during Fill.
            using (SqliteConnection con = new SqliteConnection("Data Source=" + dbFile + ";Version=3;"))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, con))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        private static void DeleteDatabase(string dbFile)
        {
            // ClearAllPools releases pooled connections that would otherwise keep the file open,
            // so the delete can succeed.
            SqliteConnection.ClearAllPools();
            if (File.Exists(dbFile)) File.Delete(dbFile);
        }

        /// <summary>Shows a paginated grid of 10 rows a page over the config and waits for its first load.</summary>
        private static UPaginationGrid ShowPaginationGrid(PaginationGridConfig pageConfig, ExportExcelConfig excel, Func<int> loads, Action countLoad)
        {
            DataGridViewStyleConfig style = new DataGridViewStyleConfig();
            style.Add("Id", "Id", 60);
            style.Add("Name", "Name", 100);
            style.Add("Amount", "Amount", 80);
            // Pagination mode with 10 records a page turns the 25 bills into pages of 10, 10 and
            // 5.
            UPaginationGrid grid = new UPaginationGrid { Dock = DockStyle.Fill, DataLoadMode = DataLoadModes.Pagination, PageMaxRecord = 10 };
            NewForm(grid).Show();
            // The handler is attached before InitPaginationGrid so the first load is counted.
            // loads and countLoad read and increment the caller's counter.
            grid.AfterDataLoad += () => countLoad();
            grid.InitPaginationGrid(style, pageConfig, excel);
            // Waits until exactly one load has been reported and the grid is no longer loading.
            Assert.True(UiThread.PumpUntil(() => loads() == 1 && !grid.IsLoadingData), "first page not loaded");
            return grid;
        }

        private static void ClickPageButton(UPaginationGrid grid, string name)
        {
            // The paging buttons sit on the tool strip t_Menu_Setting inside the grid. Find
            // searches all descendants, and Single requires exactly one such strip.
            ToolStrip bar = (ToolStrip)grid.Controls.Find("t_Menu_Setting", true).Single();
            bar.Items[name].PerformClick();
        }

        [Fact]
        public void PaginatedGridPagesThroughASqliteTableAndSumsAColumn()
        {
            string dbFile = CreateBillDatabase();
            try
            {
                UiThread.Run(() =>
                {
                    PaginationGridConfig pageConfig = new PaginationGridConfig
                    {
                        DatabaseType = DatabaseTypes.SQLite,
                        DataSource = "select Id, Name, Amount from Bill",
                        DataSourceOrder = "Id",
                        OnGetDataTable = sql => Query(dbFile, sql),
                        OnGetNumber = sql => Convert.ToInt32(Query(dbFile, sql).Rows[0][0]),
                    };
                    // A Sum over Amount, whose text ends up in the export config's ExcelRemark.
                    pageConfig.UserStatistics.Add(new UStatisticsItem("Amount", "Amount", FunctionNames.Sum));
                    ExportExcelConfig excel = new ExportExcelConfig();
                    int loads = 0;
                    UPaginationGrid grid = ShowPaginationGrid(pageConfig, excel, () => loads, () => loads++);

                    Assert.Equal(25, grid.TotalRecord);
                    Assert.Equal(3, grid.TotalPage);
                    Assert.Equal(10, grid.BindDataGridView.Rows.Count);
                    // The first page holds Ids 1 to 10, and Amount equals Id, so the sum is 1 +
                    // ... + 10 = 55.
                    Assert.Contains("55.00", excel.ExcelRemark);

                    ClickPageButton(grid, "t_btn_Next");
                    Assert.True(UiThread.PumpUntil(() => loads == 2 && !grid.IsLoadingData), "second page not loaded");
                    Assert.Equal(10, grid.BindDataGridView.Rows.Count);
                    Assert.Equal("11", grid.BindDataGridView.Rows[0].Cells["Id"].Value.ToString());
                    // the statistics follow the page shown: 11 + ... + 20
                    Assert.Contains("155.00", excel.ExcelRemark);

                    ClickPageButton(grid, "t_btn_Last");
                    Assert.True(UiThread.PumpUntil(() => loads == 3 && !grid.IsLoadingData), "last page not loaded");
                    // The last page holds the remaining 5 of the 25 bills.
                    Assert.Equal(5, grid.BindDataGridView.Rows.Count);
                    grid.FindForm().Close();
                });
            }
            finally
            {
                DeleteDatabase(dbFile);
            }
        }

        [Fact]
        public void PaginatedGridFiltersBySqliteMainAndChildTableConditions()
        {
            string dbFile = CreateBillDatabase();
            try
            {
                UiThread.Run(() =>
                {
                    // The main table Bill appears under alias b and is keyed by Id, with a fixed
                    // condition on Amount.
                    MAdvancedConfig advanced = new MAdvancedConfig { MainTableName = "Bill", MainTableAlias = "b", PrimaryFieldName = "Id" };
                    advanced.AddMainQueryFieldName("b.Amount > 5");
                    advanced.InitChildTable(new System.Collections.Generic.Dictionary<string, string> { { "l", "Line" } });
                    // The child condition is given with its own leading "and" and is tied to alias
                    // l, which maps to Line.
                    advanced.AddChildQueryCondition("l", "and l.Qty > 1");
                    PaginationGridConfig pageConfig = new PaginationGridConfig
                    {
                        DatabaseType = DatabaseTypes.SQLite,
                        // the child conditions are qualified by the child's alias, so the source joins the child table
                        DataSource = "select b.Id, b.Name, b.Amount from Bill as b join Line as l on l.Id = b.Id",
                        DataSourceOrder = "b.Id",
                        AdvancedConfig = advanced,
                        OnGetDataTable = sql => Query(dbFile, sql),
                        OnGetNumber = sql => Convert.ToInt32(Query(dbFile, sql).Rows[0][0]),
                    };
                    int loads = 0;
                    UPaginationGrid grid = ShowPaginationGrid(pageConfig, null, () => loads, () => loads++);

                    // bills with a line of Qty 2 (Id % 3 == 2) and Amount above 5: 8, 11, 14, 17, 20, 23
                    Assert.Equal(6, grid.TotalRecord);
                    // Six records fit in one 10-record page.
                    Assert.Equal(1, grid.TotalPage);
                    Assert.Equal(new[] { "8", "11", "14", "17", "20", "23" },
                        grid.BindDataGridView.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Id"].Value.ToString()).ToArray());
                    grid.FindForm().Close();
                });
            }
            finally
            {
                DeleteDatabase(dbFile);
            }
        }

        [Fact]
        public void ExtendedGridExportsAnXlsThatNpoiReadsBack()
        {
            // The .xls sits in the temp directory under a GUID name and is removed in finally,
            // whether or not the export ran.
            string xlsFile = Path.Combine(Path.GetTempPath(), "p002_export_" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                UiThread.Run(() =>
                {
                    DataTable table = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
                    DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                    style.Add("Code", "Code", 80);
                    style.Add("Name", "Name", 120);
                    style.BindSource = table;

                    string exported = null;
                    ExportExcelConfig excel = new ExportExcelConfig { ExcelDefaultName = "codes" };
                    // AfterExportData receives the path written, and the test waits for it to be
                    // set.
                    excel.AfterExportData = path => exported = path;

                    UDataGridViewExtend grid = new UDataGridViewExtend { Dock = DockStyle.Fill };
                    Form form = NewForm(grid);
                    form.Show();
                    grid.ExcelExportConfig = excel;
                    grid.BindGridStyle = style;
                    // Pump lets the binding and layout messages run before the menu is used.
                    UiThread.Pump();

                    // the user answers the save dialog with the file name, then "No" to opening the file
                    Timer answer = AnswerSaveDialog(xlsFile);

                    ToolStripMenuItem excelMenu = grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Name == "ColumnMenu_Excel_");
                    excelMenu.PerformClick();
                    // Waits up to 20 s for the export callback and for every modal form to be
                    // gone, so the "No" answer has been given before the form closes.
                    Assert.True(UiThread.PumpUntil(() => exported != null && Application.OpenForms.Cast<Form>().All(f => !f.Modal), 20000, false), "export did not finish");
                    // The timer looks for any modal form, so it is stopped here to keep it from
                    // answering dialogs later on.
                    answer.Stop();
                    form.Close();
                    Assert.Equal(xlsFile, exported);
                });

                // The workbook is read after UiThread.Run has returned.
                using (FileStream stream = File.OpenRead(xlsFile))
                {
                    HSSFWorkbook book = new HSSFWorkbook(stream);
                    NPOI.SS.UserModel.ISheet sheet = book.GetSheetAt(0);
                    // Collects the text of every cell between the first and last row numbers. Rows
                    // that GetRow returns as null are skipped.
                    string[] cells = Enumerable.Range(sheet.FirstRowNum, sheet.LastRowNum - sheet.FirstRowNum + 1)
                        .Select(i => sheet.GetRow(i)).Where(r => r != null)
                        .SelectMany(r => r.Cells.Select(c => c.ToString())).ToArray();
                    Assert.Contains("Code", cells);
                    Assert.Contains("Beta", cells);
                    Assert.Contains("Gamma", cells);
                    // "03" must keep its leading zero, so the codes are written as text.
                    Assert.Contains("03", cells);
                }
            }
            finally
            {
                if (File.Exists(xlsFile)) File.Delete(xlsFile);
            }
        }

        [Fact]
        public void SimpleQueryBuildsTheWhereTextOfTwoConditions()
        {
            UiThread.Run(() =>
            {
                USimpleQuery query = new USimpleQuery { Dock = DockStyle.Fill };
                Form form = NewForm(query);
                form.Show();
                query.AddQueryConditionOfText("Name", "Name");
                query.AddQueryConditionOfText("Code", "Code");
                // Simple mode, with one cache entry per condition matched by ValueMember.
                query.InitQueryControl(UQueryModes.Simple, new System.Collections.Generic.List<UQueryCache>
                {
                    new UQueryCache { ValueMember = "Name" },
                    new UQueryCache { ValueMember = "Code" },
                });
                query.QueryCollection.Single(i => i.ValueMember == "Name").BindControl.Text = "Be";
                query.QueryCollection.Single(i => i.ValueMember == "Code").BindControl.Text = "02";

                string where = query.GetSimpleQuerySql(DatabaseTypes.SQLite);

                // Each typed value becomes a like pattern wrapped in %, and the patterns are
                // joined by AND in the order the conditions were added.
                Assert.Equal("Name like '%Be%' AND Code like '%02%'", where);
                form.Close();
            });
        }

        [Fact]
        public void SimpleQueryRefusesAValueWithAQuoteAndTellsTheUser()
        {
            UiThread.Run(() =>
            {
                USimpleQuery query = new USimpleQuery { Dock = DockStyle.Fill };
                Form form = NewForm(query);
                form.Show();
                query.AddQueryConditionOfText("Name", "Name");
                query.AddQueryConditionOfText("Code", "Code");
                query.InitQueryControl(UQueryModes.Simple, new System.Collections.Generic.List<UQueryCache>
                {
                    new UQueryCache { ValueMember = "Name" },
                    new UQueryCache { ValueMember = "Code" },
                });
                query.QueryCollection.Single(i => i.ValueMember == "Name").BindControl.Text = "O'Brien";
                query.QueryCollection.Single(i => i.ValueMember == "Code").BindControl.Text = "02";
                bool told = false;
                // GetSimpleQuerySql waits in the message box's modal loop, which still runs this
                // WinForms timer. The tick records that a box appeared and closes it, so the call
                // can return.
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (box == null) return;
                    told = true;
                    box.Close();
                };
                answer.Start();

                string where = query.GetSimpleQuerySql(DatabaseTypes.SQLite);

                answer.Stop();
                // A refused value yields null instead of a WHERE text.
                Assert.Null(where);
                Assert.True(told);
                form.Close();
            });
        }

        [Fact]
        public void NavigatorMovesThroughADataTableAndWritesAnEditBack()
        {
            UiThread.Run(() =>
            {
                DataTable table = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
                UTextBox name = new UTextBox { Name = "t_txt_Name", Location = new Point(10, 60), Width = 150 };
                UTextBox other = new UTextBox { Name = "t_txt_Other", Location = new Point(10, 90), Width = 150 };
                UNavigator navigator = new UNavigator { Dock = DockStyle.Top };
                Form form = NewForm(navigator, name, other);
                form.Show();

                UNavigatorSource source = new UNavigatorSource
                {
                    BindSource = table,
                    MappingCollection = new System.Collections.Generic.List<UNavigatorItem> { new UNavigatorItem(name, "Name") },
                };
                // Binding maps the Name column to the text box and shows the first of the three
                // rows.
                navigator.BindNavigator(source);
                UiThread.Pump();
                Assert.Equal(1, navigator.CurrRecord);
                Assert.Equal(3, navigator.TotalRecord);
                Assert.Equal("Alpha", name.Text);

                ((UButton)navigator.Controls.Find("t_btn_Next", true).Single()).PerformClick();
                UiThread.Pump();
                Assert.Equal(2, navigator.CurrRecord);
                Assert.Equal("Beta", name.Text);

                // Typing into the box and then moving focus to the other box commits the edit to
                // the current row. The second box is there only to take the focus.
                name.Focus();
                name.Text = "Beta2";
                other.Focus();
                UiThread.Pump();
                // Row index 1 is the second record, the one the navigator moved to.
                Assert.Equal("Beta2", table.Rows[1]["Name"]);
                form.Close();
            });
        }

        [Fact]
        public void NavigatorRefusesASourceThatIsNoDataTable()
        {
            UiThread.Run(() =>
            {
                UNavigator navigator = new UNavigator();
                // A string array is not a DataTable, so binding throws UStyleException, and the
                // record count must stay 0.
                UNavigatorSource source = new UNavigatorSource { BindSource = new[] { "a", "b" }, MappingCollection = new System.Collections.Generic.List<UNavigatorItem>() };
                Assert.Throws<UStyleException>(() => navigator.BindNavigator(source));
                Assert.Equal(0, navigator.TotalRecord);
                navigator.Dispose();
            });
        }

        [Fact]
        public void ComboBoxTreeSelectsAnItem()
        {
            UiThread.Run(() =>
            {
                // Codes share prefixes: 0101 and 0102 both start with 01.
                DataTable table = CodeTable("01", "Fruit", "0101", "Apple", "0102", "Pear", "02", "Tools");
                UComboBoxTree tree = new UComboBoxTree { Location = new Point(10, 10), Width = 200, DisplayMember = "Name", ValueMember = "Code" };
                Form form = NewForm(tree);
                form.Show();
                tree.BindDropTreeStyle(new UTreeViewSource { BindSource = table, DisplayMember = "Name", ValueMember = "Code", AutoMatchingCode = true });

                // Setting the value must also set the shown text and the selected record to the
                // matching row.
                tree.SelectedValue = "0102";

                Assert.Equal("Pear", tree.Text);
                Assert.Equal("0102", tree.SelectedValue.ToString());
                Assert.Equal("Pear", ((DataRowView)tree.SelectedRecord)["Name"]);
                form.Close();
            });
        }

        [Fact]
        public void ComboBoxGridSelectsTheItemTypedAndEntered()
        {
            UiThread.Run(() =>
            {
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.Add("Code", "Code", 60);
                style.Add("Name", "Name", 100);
                style.BindSource = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
                // The subclass only adds a way to press Enter.
                EnterableComboBoxGrid grid = new EnterableComboBoxGrid { Location = new Point(10, 10), Width = 200, DisplayMember = "Name", ValueMember = "Code" };
                Form form = NewForm(grid);
                form.Show();
                grid.DropGridStyle = style;
                int selected = 0;
                grid.AfterSelectedRecord += (s, e) => selected++;

                grid.Focus();
                // The typed text Gamma plus Enter must select the row with that Name and raise
                // AfterSelectedRecord exactly once.
                grid.Text = "Gamma";
                grid.PressEnter();

                Assert.Equal("03", grid.SelectedValue);
                Assert.Equal("Gamma", grid.SelectedText);
                Assert.Equal(1, selected);
                form.Close();
            });
        }

        [Fact]
        public void ComboBoxGridRefusesTypedTextThatMatchesNoRecordWhenValidating()
        {
            UiThread.Run(() =>
            {
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.Add("Code", "Code", 60);
                style.Add("Name", "Name", 100);
                style.BindSource = CodeTable("01", "Alpha", "02", "Beta");
                // ValidateRecord is set so that text matching no record goes through
                // AfterNoFindRecord.
                EnterableComboBoxGrid grid = new EnterableComboBoxGrid { Location = new Point(10, 10), Width = 200, DisplayMember = "Name", ValueMember = "Code", ValidateRecord = true };
                Form form = NewForm(grid);
                form.Show();
                grid.DropGridStyle = style;
                int notFound = 0;
                // The handler counts the miss and sets Cancel. The test then expects validation to
                // fail and no value to be selected.
                grid.AfterNoFindRecord += (s, e) => { notFound++; e.Cancel = true; };

                grid.Focus();
                grid.Text = "Zeta";
                grid.PressEnter();

                Assert.Equal(1, notFound);
                Assert.False(grid.IsValidatePass);
                Assert.Null(grid.SelectedValue);
                form.Close();
            });
        }

        private sealed class EnterableComboBoxGrid : UComboBoxGrid
        {
            /// <summary>
            /// Raises the protected key-down handler with Enter, as a real key press would reach
            /// it.
            /// </summary>
            public void PressEnter() { OnKeyDown(new KeyEventArgs(Keys.Enter)); }
        }

        /// <summary>
        /// Lays out a drop-down body as the radio combo box does: the list of the given size on top, the extension
        /// control below it.
        /// </summary>
        private static SplitContainer LayOutBelow(Control body, Size list, Size extension)
        {
            // InitInterface is found by its exact parameter types and called with a list of the
            // given size, an extension panel and Bottom placement.
            body.GetType().GetMethod("InitInterface", new[] { typeof(UTableLayoutPanel), typeof(Control), typeof(ExContainerLocations) })
                .Invoke(body, new object[] { new UTableLayoutPanel { Size = list }, new UPanel { Size = extension }, ExContainerLocations.Bottom });
            // t_scList is the split container that holds the list above the extension.
            return (SplitContainer)body.Controls.Find("t_scList", true).Single();
        }

        private static Control NewDropBody()
        {
            // UComboBoxPanel is reached by name through the assembly of UComboBoxGrid and created
            // with its parameterless constructor.
            return (Control)Activator.CreateInstance(typeof(UComboBoxGrid).Assembly.GetType("BRIRITOR.UStyle.BaseControl.UComboBoxPanel"));
        }

        [Fact]
        public void DropBodyKeepsTheFullHeightOfAListTallerThanItIsWide()
        {
            UiThread.Run(() =>
            {
                using (Control body = NewDropBody())
                {
                    // 600 is more than the body's width before the layout
                    SplitContainer split = LayOutBelow(body, new Size(200, 600), new Size(100, 30));

                    // The list panel must keep its full 600 pixels and not be cut down to the
                    // body's earlier width.
                    Assert.Equal(600, split.Panel1.Height);
                }
            });
        }

        [Fact]
        public void DropBodyIsAsWideAsAnExtensionWiderThanTheList()
        {
            UiThread.Run(() =>
            {
                using (Control body = NewDropBody())
                {
                    LayOutBelow(body, new Size(200, 100), new Size(300, 30));

                    // The body must widen to the 300 of the extension, not stay at the list's 200.
                    Assert.Equal(300, body.Width);
                }
            });
        }

        [Fact]
        public void DateTimePickerTakesATypedDate()
        {
            UiThread.Run(() =>
            {
                TypingDateTimePicker picker = new TypingDateTimePicker { Location = new Point(10, 10), Width = 200 };
                Form form = NewForm(picker);
                form.Show();
                // A known start value, so the typed date counts as exactly one change.
                picker.Value = new DateTime(2000, 1, 1);
                int changes = 0;
                picker.ValueChanged += (s, e) => changes++;

                picker.Focus();
                picker.SelectionStart = 0;
                // The digits are typed from the start of the text as year, month and day.
                picker.Type("20261213");
                // Leave raises LostFocus before Validating, the reverse of the TabOut order below.
                picker.Leave();

                Assert.Equal(new DateTime(2026, 12, 13), picker.Value.Date);
                // The whole typed date must raise exactly one ValueChanged.
                Assert.Equal(1, changes);
                form.Close();
            });
        }

        private sealed class TypingDateTimePicker : UDateTimePicker
        {
            public void Type(string keys)
            {
                // Each character goes to the protected key-press handler in turn.
                foreach (char c in keys) OnKeyPress(new KeyPressEventArgs(c));
            }

            /// <summary>
            /// new hides the inherited Leave event with a method of the same name.
            /// </summary>
            public new void Leave()
            {
                OnLostFocus(EventArgs.Empty);
                OnValidating(new CancelEventArgs());
            }
        }

        [Fact]
        public void Code128BarCodeAndQrCodeDraw()
        {
            UiThread.Run(() =>
            {
                UBarCode bar = new UBarCode { Location = new Point(10, 10), Size = new Size(300, 80), CodeType = CodeTypes.Code128B, CodeValue = "ABC-123" };
                UQRCode qr = new UQRCode { Location = new Point(10, 120), Size = new Size(200, 200), ScaleSize = 4, CodeValue = "BRIRITOR 002" };
                Form form = NewForm(bar, qr);
                form.Show();
                UiThread.Pump();

                using (Bitmap image = new Bitmap(bar.Width, bar.Height))
                {
                    bar.DrawToBitmap(image, new Rectangle(Point.Empty, bar.Size));
                    // Takes one scanline a third of the way down, through the bars, and counts
                    // each switch between dark and light pixels.
                    int y = bar.Height / 3;
                    int changes = 0;
                    for (int x = 1; x < image.Width; x++)
                        if (IsDark(image.GetPixel(x, y)) != IsDark(image.GetPixel(x - 1, y))) changes++;
                    // Code 128 of 7 characters: start, 7 symbols, check and stop give dozens of bar edges
                    Assert.True(changes > 40, "bar edges: " + changes + " " + image.GetPixel(5, y) + " " + image.GetPixel(bar.Width / 2, y));
                }

                using (Bitmap image = new Bitmap(qr.Width, qr.Height))
                {
                    qr.DrawToBitmap(image, new Rectangle(Point.Empty, qr.Size));
                    // past the quiet zone of 4 modules (4 px each), the finder pattern of the top left corner:
                    // dark ring, light ring, dark 3x3 centre
                    Assert.False(IsDark(image.GetPixel(2, 2)));
                    // At 4 px a module, the quiet zone ends at 16 px. The dark ring then spans 16
                    // to 19, the light ring 20 to 23, and the centre 24 to 35, so 18, 22 and 30
                    // fall in each in turn.
                    Assert.True(IsDark(image.GetPixel(18, 18)));
                    Assert.False(IsDark(image.GetPixel(22, 22)));
                    Assert.True(IsDark(image.GetPixel(30, 30)));
                }
                form.Close();
            });
        }

        private static bool IsDark(Color color)
        {
            // GetBrightness is the HSL lightness from 0 to 1, and below 0.5 counts as dark.
            return color.GetBrightness() < 0.5f;
        }

        [Fact]
        public void PageContainerLaysOutItsItemsOnPagesWithOneButtonAPage()
        {
            UiThread.Run(() =>
            {
                // Two rows by three columns gives six items a page. ShowPageButton adds the
                // numbered page buttons.
                UPageContainer container = new UPageContainer { Dock = DockStyle.Fill, RowCount = 2, ColumnCount = 3, ShowPageButton = true };
                Form form = NewForm(container);
                form.Show();
                MPageSource source = new MPageSource("p002");
                // Eight items: six on the first page and two on the second.
                for (int i = 1; i <= 8; i++) source.Add("item" + i, "Item " + i, "hint " + i);

                container.BindSource(source, new Size(90, 90));
                UiThread.Pump();

                // 2 rows x 3 columns a page: 8 items take two pages, each with its page button, side by side in the middle
                Assert.Equal(2, container.PageCount);
                Control pages = container.Controls.Find("t_plPages", true).Single();
                Assert.Equal(2, pages.Controls.Count);
                UButton first = (UButton)container.Controls.Find("PageButton_0", true).Single();
                UButton second = (UButton)container.Controls.Find("PageButton_1", true).Single();
                Assert.Equal("1", first.Text);
                Assert.Equal("2", second.Text);
                Assert.Equal(first.Top, second.Top);
                // Allows the buttons to touch but not overlap.
                Assert.True(second.Left > first.Right - 1);
                int middle = first.Parent.ClientSize.Width / 2;
                // The midpoint of the pair must lie within 2 px of the parent's centre, which
                // allows for integer rounding.
                Assert.InRange((first.Left + second.Right) / 2, middle - 2, middle + 2);
                form.Close();
            });
        }

        // ----- GridEx -----

        [Fact]
        public void ExtendedGridExportsTheSortedRowsIntoXlsPartFiles()
        {
            string xlsFile = Path.Combine(Path.GetTempPath(), "p002_parts_" + Guid.NewGuid().ToString("N") + ".xls");
            // The part files take _1 and _2 before the extension.
            string part1 = xlsFile.Replace(".xls", "_1.xls"), part2 = xlsFile.Replace(".xls", "_2.xls");
            try
            {
                UiThread.Run(() =>
                {
                    DataTable table = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
                    // The descending sort makes the grid show 03, 02, 01, the order the export
                    // must follow.
                    table.DefaultView.Sort = "Code DESC";
                    DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                    style.Add("Code", "Code", 80);
                    style.Add("Name", "Name", 120);
                    style.BindSource = table;

                    string exported = null;
                    // two rows a file: three rows give two part files
                    ExportExcelConfig excel = new ExportExcelConfig { ExcelDefaultName = "codes", ExcelMaxPageRow = 2 };
                    excel.AfterExportData = path => exported = path;
                    UDataGridViewExtend grid = new UDataGridViewExtend { Dock = DockStyle.Fill };
                    Form form = NewForm(grid);
                    form.Show();
                    grid.ExcelExportConfig = excel;
                    grid.BindGridStyle = style;
                    UiThread.Pump();

                    Timer answer = AnswerSaveDialog(xlsFile);
                    grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Name == "ColumnMenu_Excel_").PerformClick();
                    Assert.True(UiThread.PumpUntil(() => exported != null && Application.OpenForms.Cast<Form>().All(f => !f.Modal), 20000, false), "export did not finish");
                    answer.Stop();
                    form.Close();
                    // The callback gets the first part's path, not the name typed in the dialog.
                    Assert.Equal(part1, exported);
                });

                // the rows follow the order the grid shows, and each part is an .xls file
                Assert.Equal(new[] { "03", "02" }, XlsFirstColumn(part1));
                Assert.Equal(new[] { "01" }, XlsFirstColumn(part2));
            }
            finally
            {
                // Deletes every name the export might have produced, with and without the .xls
                // extension.
                foreach (string f in new[] { xlsFile, part1, part2, xlsFile.Replace(".xls", "_1"), xlsFile.Replace(".xls", "_2") })
                    if (File.Exists(f)) File.Delete(f);
            }
        }

        /// <summary>
        /// Rows for the list-bound tests, whose columns bind to Code and Name.
        /// </summary>
        public sealed class CodeItem
        {
            public string Code { get; set; }
            public string Name { get; set; }
        }

        private static List<CodeItem> CodeList(params string[] codeNamePairs)
        {
            List<CodeItem> list = new List<CodeItem>();
            for (int i = 0; i < codeNamePairs.Length; i += 2) list.Add(new CodeItem { Code = codeNamePairs[i], Name = codeNamePairs[i + 1] });
            return list;
        }

        [Fact]
        public void ExtendedGridOverAListExportsTheSourceThatTheBeforeExportHookGives()
        {
            string xlsFile = Path.Combine(Path.GetTempPath(), "p002_hook_" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.Add("Code", "Code", 80);
                style.Add("Name", "Name", 120);
                style.BindSource = CodeList("01", "Alpha", "02", "Beta", "03", "Gamma");

                // the hook hands over the rows to write in place of those the grid shows
                ExportThroughMenu(style, xlsFile, (ref object source, CancelEventArgs e) => source = CodeList("11", "Kilo", "12", "Lima", "13", "Mike"));

                Assert.Equal(new[] { "11", "12", "13" }, XlsFirstColumn(xlsFile));
            }
            finally
            {
                if (File.Exists(xlsFile)) File.Delete(xlsFile);
            }
        }

        /// <summary>
        /// Binds the style to a grid with the Excel menu, exports to the file through the menu and gives the text of
        /// the exception box that the export showed (closed), or null. A before-export hook may be given.
        /// </summary>
        private static string ExportThroughMenu(DataGridViewStyleConfig style, string xlsFile, BeforeExportDataEventHandler beforeExport = null)
        {
            // Set by the timer tick on the UI thread and returned after Run ends.
            string error = null;
            UiThread.Run(() =>
            {
                string exported = null;
                ExportExcelConfig excel = new ExportExcelConfig { ExcelDefaultName = "codes", BeforeExportData = beforeExport };
                excel.AfterExportData = path => exported = path;
                UDataGridViewExtend grid = new UDataGridViewExtend { Dock = DockStyle.Fill };
                Form form = NewForm(grid);
                form.Show();
                grid.ExcelExportConfig = excel;
                grid.BindGridStyle = style;
                UiThread.Pump();

                Timer answer = AnswerSaveDialog(xlsFile);
                // A second timer, every 100 ms, looks for a visible exception box by type name,
                // records its text and closes it so the export can finish.
                Timer closeError = new Timer { Interval = 100 };
                closeError.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "UExceptionBox" && f.Visible);
                    if (box == null) return;
                    // Joins the non-empty texts of all the box's descendant controls with " | ".
                    error = string.Join(" | ", UiThread.Descendants(box).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
                    box.Close();
                };
                closeError.Start();
                grid.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Name == "ColumnMenu_Excel_").PerformClick();
                Assert.True(UiThread.PumpUntil(() => exported != null && Application.OpenForms.Cast<Form>().All(f => !f.Modal), 20000, false), "export did not finish");
                answer.Stop();
                closeError.Stop();
                form.Close();
            });
            // null means no exception box appeared during the export.
            return error;
        }

        [Fact]
        public void EditableExtendedGridExportsItsRowsWithoutTheNewRecordRow()
        {
            string xlsFile = Path.Combine(Path.GetTempPath(), "p002_editable_" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                // an editable column: the grid shows the row for a new record below the three rows
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.Add("Code", "Code", 80, false);
                style.Add("Name", "Name", 120);
                style.BindSource = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");

                Assert.Null(ExportThroughMenu(style, xlsFile));
                // Only the three data rows are written.
                Assert.Equal(new[] { "01", "02", "03" }, XlsFirstColumn(xlsFile));
            }
            finally
            {
                if (File.Exists(xlsFile)) File.Delete(xlsFile);
            }
        }

        [Fact]
        public void ExtendedGridOverAListWithASelectColumnExportsItsRows()
        {
            string xlsFile = Path.Combine(Path.GetTempPath(), "p002_select_" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.AddSelectedColumn();
                style.Add("Code", "Code", 80);
                style.Add("Name", "Name", 120);
                style.BindSource = CodeList("01", "Alpha", "02", "Beta", "03", "Gamma");

                Assert.Null(ExportThroughMenu(style, xlsFile));
                // the select column, bound to no property, comes first and is empty
                using (FileStream stream = File.OpenRead(xlsFile))
                {
                    NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                    // Reads rows 1 to LastRowNum, after the title row. Cell index 2 is Name, since
                    // the select column takes index 0 and Code index 1.
                    Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).GetCell(2).ToString()).ToArray());
                }
            }
            finally
            {
                if (File.Exists(xlsFile)) File.Delete(xlsFile);
            }
        }

        [Fact]
        public void CheckBoxColumnWithoutTrueValueTogglesACheckedBooleanCell()
        {
            UiThread.Run(() =>
            {
                DataTable table = new DataTable("Tasks");
                table.Columns.Add("Done", typeof(bool));
                table.Rows.Add(true);
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                // a check box column of the general Add, whose TrueValue and FalseValue stay null
                style.Add("Done", "Done", 60, false, ColumnTypes.CheckBox, false);
                style.BindSource = table;
                ClickableGrid grid = new ClickableGrid { Dock = DockStyle.Fill };
                Form form = NewForm(grid);
                form.Show();
                grid.BindGridStyle = style;
                UiThread.Pump();

                // Clicks the centre of the check box in row 0, column 0, which holds true.
                grid.ClickBox(0, 0);

                // One click must turn the stored true into false.
                Assert.Equal(false, grid.Rows[0].Cells[0].Value);
                form.Close();
            });
        }

        private sealed class ClickableGrid : UDataGridViewExtend
        {
            public void ClickBox(int column, int row)
            {
                // ContentBounds is relative to the cell, and the event's X and Y are given in that
                // same cell-relative frame.
                Rectangle box = Rows[row].Cells[column].ContentBounds;
                Point at = new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
                // Only OnCellMouseUp is raised, with no mouse down before it.
                OnCellMouseUp(new DataGridViewCellMouseEventArgs(column, row, at.X, at.Y, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0)));
            }
        }

        /// <summary>Answers the save dialog with the file name, then "No" to opening the file.</summary>
        private static Timer AnswerSaveDialog(string xlsFile)
        {
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                // Each tick takes the last visible modal form: first the save dialog, later the
                // question box.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null) return;
                // A visible UButton tagged "No" marks the box asking whether to open the file. It
                // is clicked and the tick ends.
                UButton no = UiThread.Descendants(modal).OfType<UButton>().FirstOrDefault(b => b.Visible && (b.Tag as string) == "No");
                if (no != null) { no.PerformClick(); return; }
                // Otherwise the save dialog is recognised by an editable combo box and its accept
                // button. Until both are found, the tick does nothing and the timer retries.
                ComboBox name = UiThread.Descendants(modal).OfType<ComboBox>().FirstOrDefault(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown);
                Button save = UiThread.Descendants(modal).OfType<Button>().FirstOrDefault(b => b.Visible && modal.AcceptButton == b);
                if (name == null || save == null) return;
                name.Text = xlsFile;
                save.PerformClick();
            };
            answer.Start();
            // The caller must stop the timer once the export is done.
            return answer;
        }

        private static string[] XlsFirstColumn(string xlsFile)
        {
            using (FileStream stream = File.OpenRead(xlsFile))
            {
                NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                // sheet row 0 holds the titles
                return Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i)).Where(r => r != null)
                    .Select(r => r.GetCell(0).ToString()).ToArray();
            }
        }

        #region controls directly in BRIRITOR.UStyle.Extend/src

        /// <summary>Shows the table in an extended grid over a Code and a Name column and hands the grid to the filter calls.</summary>
        private static void FilterCodeGrid(DataTable table, Action<UDataGridViewExtend> filter)
        {
            UiThread.Run(() =>
            {
                DataGridViewStyleConfig style = new DataGridViewStyleConfig();
                style.Add("Code", "Code", 80);
                style.Add("Name", "Name", 120);
                style.BindSource = table;
                // .NET's binding types the columns from the table; Mono's leaves them untyped
                foreach (DataGridViewColumn column in style.Items) column.ValueType = typeof(string);
                UDataGridViewExtend grid = new UDataGridViewExtend { Dock = DockStyle.Fill };
                Form form = NewForm(grid);
                form.Show();
                grid.BindGridStyle = style;
                UiThread.Pump();

                // Runs the test's filtering and assertions while the form is still shown.
                filter(grid);
                form.Close();
            });
        }

        [Fact]
        public void ExtendedGridFiltersItsRowsByTheTypedText()
        {
            DataTable table = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
            FilterCodeGrid(table, grid =>
            {
                // as the bill list's filter box calls it: a typed value and no fixed expression
                grid.DataFilter("Bet", "");

                // The filter acts on the table's DefaultView, so the view's count shows the
                // matching rows.
                Assert.Equal(1, table.DefaultView.Count);
                Assert.Equal("Beta", table.DefaultView[0]["Name"]);
            });
        }

        [Fact]
        public void ExtendedGridFiltersTheSameTextByANewFixedExpression()
        {
            DataTable table = CodeTable("01", "Alpha", "02", "Beta", "03", "Gamma");
            FilterCodeGrid(table, grid =>
            {
                // the same typed text, first within one fixed range, then within another
                grid.DataFilter("a", "Code <> '03'");
                // The second expression must replace the first, not add to it. With Code <> '03'
                // also applied, Gamma would be dropped.
                grid.DataFilter("a", "Code <> '01'");

                Assert.Equal(new[] { "Beta", "Gamma" }, table.DefaultView.Cast<DataRowView>().Select(r => (string)r["Name"]).ToArray());
            });
        }

        [Theory]
        [InlineData("[1", "A[1]")]
        [InlineData("B*2", "B*2")]
        public void ExtendedGridFiltersByTextHoldingABracketOrAWildcard(string typed, string shown)
        {
            // Names hold brackets and an asterisk, which a DataView LIKE filter would otherwise
            // read as pattern syntax.
            DataTable table = CodeTable("01", "A[1]", "02", "B*2", "03", "C");
            FilterCodeGrid(table, grid =>
            {
                // the text is looked for as typed, its brackets and wildcards as plain characters
                grid.DataFilter(typed, "");

                Assert.Equal(new[] { shown }, table.DefaultView.Cast<DataRowView>().Select(r => (string)r["Name"]).ToArray());
            });
        }

        [Fact]
        public void DateTimePickerKeepsADateTypedAndLeftWithTab()
        {
            UiThread.Run(() =>
            {
                TabbingDateTimePicker picker = new TabbingDateTimePicker { Location = new Point(10, 10), Width = 200 };
                Form form = NewForm(picker);
                form.Show();
                picker.Value = new DateTime(2000, 1, 1);

                picker.Focus();
                picker.SelectionStart = 0;
                // The same digits as in the first picker test, but left with TabOut.
                foreach (char c in "20261213") picker.Press(c);
                picker.TabOut();

                // The date must survive Validating arriving before LostFocus.
                Assert.Equal(new DateTime(2026, 12, 13), picker.Value.Date);
                form.Close();
            });
        }

        private sealed class TabbingDateTimePicker : UDateTimePicker
        {
            public void Press(char key) { OnKeyPress(new KeyPressEventArgs(key)); }

            /// <summary>Tab raises Validating before LostFocus.</summary>
            public void TabOut()
            {
                OnValidating(new CancelEventArgs());
                OnLostFocus(EventArgs.Empty);
            }
        }

        [Fact]
        public void MultiDateSelectorOpensItsCalendarAndAddsThePickedDate()
        {
            UiThread.Run(() =>
            {
                UMultiDateSelector selector = new UMultiDateSelector { Location = new Point(10, 10) };
                Form form = NewForm(selector);
                form.Show();
                UiThread.Pump();

                Control add = selector.Controls.Find("t_lbl_Add", true).Single();
                // Control.OnClick is protected, so reflection raises it on the add label to open
                // the calendar.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(add, new object[] { EventArgs.Empty });
                // bindCalendar is read from the selector's non-public instance field.
                MonthCalendar calendar = (MonthCalendar)typeof(UMultiDateSelector).GetField("bindCalendar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(selector);
                DateTime day = new DateTime(2026, 12, 13);
                // OnDateSelected is raised for a one-day range, as a click on that day would raise
                // it.
                typeof(MonthCalendar).GetMethod("OnDateSelected", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(calendar, new object[] { new DateRangeEventArgs(day, day) });

                // GetValues must hold only the picked day.
                Assert.Equal(new[] { day }, selector.GetValues().Select(d => d.Date).ToArray());
                form.Close();
            });
        }

        #endregion
    }
}
