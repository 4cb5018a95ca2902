/*
 * Tests of the bill management classes on a real shown form with a UPaginationGrid in pagination
 * mode. BillList builds its query from a state prefix and an optional extra filter, and Load hooks
 * AfterDataLoad and waits through ExceptionBoxes.Run until the background load ends. The tests
 * check record counts under state and date filters, a state change through BBillsBizDeal, the
 * formatting hook, and a print menu rebuilt for each module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRITOR.CysaRel.Forms.BillsDate;
using BRIRITOR.CysaRel.Forms.BillsManage;
using BRIRITOR.CysaRel.Forms.BillsManage.BindTree;
using BRIRITOR.UStyle;
using BRIRITOR.UStyle.PaginationEx;
using Xunit;

namespace BRIRITOR.Tests.P011
{
    public class ManageTests
    {
        const string ColumnStyleTable = "CREATE TABLE Sys_C_Column_Style (Column_Id TEXT PRIMARY KEY, Style_Name TEXT, Column_Name TEXT, Column_Caption TEXT, Column_Type INT, Column_Index INT, Column_Width INT, Column_Visible INT, Update_Sign TEXT)";
        const string UserColumnStyleTable = "CREATE TABLE Sys_L_Column_Style (Record_Id TEXT PRIMARY KEY, Column_Id TEXT, Style_Name TEXT, Column_Name TEXT, Column_Caption TEXT, Column_Type INT, Column_Index INT, Column_Width INT, Column_Visible INT, User_Sign TEXT, Biz_Mark TEXT, Update_Sign TEXT)";
        const string BillTable = "CREATE TABLE T_Bill (Bill_Id TEXT PRIMARY KEY, Bill_Code TEXT, Bill_State TEXT, Customer TEXT, Bill_Date TEXT)";

        /// <summary>The list of a management form: bills of the chosen state, filtered by the date filter.</summary>
        private sealed class BillList : GridReadAbstract
        {
            public BillList()
            {
                // The module id the grid is bound under.
                DefaultModuleId = "0101";
                SupportStatistics = false;
            }

            protected override MSimpleQuery CreateSimpleQueryConfig(string moduleId, string stateId, string extendFilter)
            {
                // A prefix match on the state: "1" matches b1 and b2, and an empty state gives
                // '%', which matches every bill.
                string sql = "select * from T_Bill where Bill_State like '" + stateId + "%'";
                // Any extra condition, such as the date filter's SQL, is joined with and.
                if (!string.IsNullOrEmpty(extendFilter)) sql += " and " + extendFilter;
                // Ordering by Bill_Code makes row 0 predictable in the tests.
                return new MSimpleQuery { QuerySql = sql, OrderBy = "Bill_Code" };
            }

            /// <summary>The form's own formatting of the list (none unless set).</summary>
            public Func<DataTable, DataTable> Format;

            protected override DataTable FormatBindData(string moduleId, DataTable mySource)
            {
                // Without a Format the queried table is shown as is.
                return Format == null ? mySource : Format(mySource);
            }
        }

        /// <summary>The print menu of a management form, with print items for module "A" only.</summary>
        private sealed class BillMenus : ManageMenuAbstract
        {
            protected override List<ToolStripItem> CreatePrintModuleMenus(string moduleId)
            {
                // Any other module gets null, meaning no print items.
                return moduleId == "A" ? new List<ToolStripItem> { new ToolStripMenuItem("Order slip") } : null;
            }
        }

        /// <summary>Runs a (re)load of the grid and waits for its background load to end.</summary>
        private static void Load(UPaginationGrid grid, Action reload)
        {
            bool done = false;
            // Set by AfterDataLoad; ExceptionBoxes.Run pumps messages until it is true, an
            // exception box appears, or ten seconds pass.
            NullParamVoidDelegate onLoaded = () => done = true;
            grid.AfterDataLoad += onLoaded;
            ExceptionBoxes.Run(reload, () => done);
            // Unhooked so a later Load's flag is not set by this handler.
            grid.AfterDataLoad -= onLoaded;
        }

        [Fact]
        public void ManageList_ListsQueriesAndCounts_AndChangesAState()
        {
            using (BizDatabase db = new BizDatabase(ColumnStyleTable, UserColumnStyleTable, BillTable,
                "INSERT INTO Sys_C_Column_Style VALUES ('c1','BGridView_0101','Bill_Code','No',0,0,80,1,'')",
                "INSERT INTO Sys_C_Column_Style VALUES ('c2','BGridView_0101','Customer','Customer',0,1,80,1,'')",
                "INSERT INTO Sys_C_Column_Style VALUES ('c3','BGridView_0101','Bill_State','State',0,2,40,1,'')",
                "INSERT INTO T_Bill VALUES ('b1','BK01','1','A','2020-01-05 10:00:00')",
                "INSERT INTO T_Bill VALUES ('b2','BK02','1','B','2099-01-05 10:00:00')",
                "INSERT INTO T_Bill VALUES ('b3','BK03','2','C','2099-01-06 10:00:00')"))
            using (Form form = new Form())
            {
                UPaginationGrid grid = new UPaginationGrid();
                grid.DataLoadMode = DataLoadModes.Pagination;
                form.Controls.Add(grid);
                form.Show();
                BillList list = new BillList();
                list.BindPageGrid = grid;

                Load(grid, () => list.InitPageGrid("0101", "1", string.Empty));
                // State "1" gives b1 and b2, so 2 records and 2 rows on the page.
                Assert.Equal(2, grid.TotalRecord);
                Assert.Equal(2, grid.BindDataGridView.Rows.Count);

                MDateFilterParam filter = new MDateFilterParam();
                filter.DateFilterType = DateFilterTypes.Custom;
                filter.StartDate = new DateTime(2099, 1, 1);
                filter.EndDate = new DateTime(2099, 1, 5);
                // Only b2 matches: it falls at 10:00 on the end day and still counts, so the
                // filter takes in the whole end day; b1 is far earlier and b3 has state 2.
                Load(grid, () => list.InitPageGrid("0101", "1", filter.GetFilterSql("Bill_Date")));
                Assert.Equal(1, grid.TotalRecord);
                Assert.Equal("BK02", ((DataRowView)grid.BindDataGridView.Rows[0].DataBoundItem)["Bill_Code"]);

                // An empty state matches all three bills.
                Load(grid, () => list.InitPageGrid("0101", string.Empty, string.Empty));
                Assert.Equal(3, grid.TotalRecord);

                MTreeSource tree = new MTreeSource { DefaultTableName = "T_Bill", DefaultPrmaryName = "Bill_Id" };
                tree.StateConfig = new MStateNode { FieldName = "Bill_State" };
                tree.StateConfig.AddState('1', "New");
                tree.StateConfig.AddState('3', "Closed");
                // With all three loaded and ordered by code, row 0 is b1 (BK01).
                DataRowView selected = (DataRowView)grid.BindDataGridView.Rows[0].DataBoundItem;
                // The row's Bill_Id is used as the primary key named in the tree config to update
                // b1 to state "3".
                new BBillsBizDeal { TreeConfig = tree }.UpdateBillsState(new List<DataRowView> { selected }, "3");
                Assert.Equal("3", db.Scalar("select Bill_State from T_Bill where Bill_Id='b1'"));

                Load(grid, () => list.InitPageGrid("0101", "1", string.Empty));
                // b1 has left state 1, so only b2 remains.
                Assert.Equal(1, grid.TotalRecord);
            }
        }

        [Fact]
        public void ManageList_ShowsTheTableItsFormattingReturns()
        {
            using (BizDatabase db = new BizDatabase(ColumnStyleTable, UserColumnStyleTable, BillTable,
                "INSERT INTO Sys_C_Column_Style VALUES ('c1','BGridView_0101','Bill_Code','No',0,0,80,1,'')",
                "INSERT INTO Sys_C_Column_Style VALUES ('c3','BGridView_0101','Bill_State','State',0,1,40,1,'')",
                "INSERT INTO T_Bill VALUES ('b1','BK01','1','A','2020-01-05 10:00:00')"))
            using (Form form = new Form())
            {
                UPaginationGrid grid = new UPaginationGrid();
                grid.DataLoadMode = DataLoadModes.Pagination;
                form.Controls.Add(grid);
                form.Show();
                BillList list = new BillList();
                list.BindPageGrid = grid;
                list.Format = source =>
                {
                    // Works on a copy, so the table passed in is left unchanged; the grid shows
                    // whatever table is returned.
                    DataTable named = source.Copy();
                    foreach (DataRow row in named.Rows) row["Bill_State"] = "New";
                    return named;
                };

                Load(grid, () => list.InitPageGrid("0101", "1", string.Empty));
                // The row shows "New" instead of the stored "1", so the grid binds the formatted
                // table.
                Assert.Equal("New", ((DataRowView)grid.BindDataGridView.Rows[0].DataBoundItem)["Bill_State"]);
            }
        }

        [Fact]
        public void PrintMenu_ShowsAModulesItems_AgainAfterAModuleWithout()
        {
            string module = "A";
            BillMenus menus = new BillMenus { MenuName = "Bills" };
            // The lambda reads the local variable, so reassigning module changes what each later
            // opening sees.
            menus.ReadModuleId = () => module;
            ToolStripSplitButton print = (ToolStripSplitButton)menus.CreateMainPrintMenu();
            // Invokes the private DropDownOpening handler through reflection with the button as
            // sender, as opening the drop-down would.
            Action open = () => typeof(ManageMenuAbstract).GetMethod("m_MainPrintMenu_DropDownOpening", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menus, new object[] { print, EventArgs.Empty });
            Func<bool> listed = () => print.DropDownItems.Cast<ToolStripItem>().Any(item => item.Text == "Order slip");

            ExceptionBoxes.Run(open);
            Assert.True(listed());
            module = "B";
            // Module B returns null, and the item is gone, so an opening clears items left by the
            // previous module.
            ExceptionBoxes.Run(open);
            Assert.False(listed());
            module = "A";
            ExceptionBoxes.Run(open);
            // Back on A the item is listed again, so the items are rebuilt on each opening rather
            // than kept once.
            Assert.True(listed());
        }
    }
}
